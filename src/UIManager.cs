/*
 * Keeps one registry of screens under this canvas, keyed by GameObject name. Each screen is loaded
 * on first request, from a child of the same name or else from a prefab under Resources/UI. Awake
 * registers every existing child and closes it, so screens start hidden. GetUI then reactivates a
 * screen and sets its order among its siblings. The pointer checks report whether a mouse or touch
 * press, hold or release happened away from any UI element.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

class UIManager : MonoBehaviour{

	static UIManager instance;
	public static UIManager Instance{
		get{ 
			return instance;
		}
	}

	internal Canvas Canvas{
		get{ 
			return GetComponent<Canvas> ();
		}
	}

	Dictionary<string ,GameObject> loadedUI = new Dictionary<string, GameObject>();

	// Use this for initialization
	void Awake () {
		// Only the first instance is stored; later managers still run their Awake, but Instance
		// keeps pointing at the first.
		if (instance == null) {
			instance = this;
		}
		for(int i=0; i< transform.childCount; i++){
			string name = transform.GetChild (i).gameObject.name;
			// Duplicate child names are registered once, using whichever child transform.Find
			// returns for that name.
			if(!loadedUI.ContainsKey(name)){
				LoadUI (name);
				CloseUI (name);
			}
		}
	}


	AUIBase LoadUI(string name)
	{
		if(!loadedUI.ContainsKey(name)){
			GameObject go;
			if(transform.Find(name) == null){
				go = Resources.Load<GameObject>("UI/"+name);
				if(go!=null){
					go = Instantiate(go , transform);
					go.name = name;
				}
			}else{
				go = transform.Find (name).gameObject;
			}
			if(go!=null){
				loadedUI.Add(name , go);
			}else{
				// When there is neither a child nor a prefab, nothing is registered and the result
				// is null.
				return null;
			}
		}
		return loadedUI[name].GetComponent<AUIBase>();
	}

	internal AUIBase GetUI(string name)
	{
		AUIBase ui = LoadUI (name);
		if (!loadedUI [name].activeInHierarchy) {
			loadedUI[name].SetActive (true);
		}
		// Later children draw on top in a UI canvas, so SetAsFirstSibling puts the screen beneath
		// its siblings; the two-argument overload can move it to the top instead.
		loadedUI[name].transform.SetAsFirstSibling ();
		return ui;
	}


	internal bool IsOpend(string name){
		try {
			// An unregistered name makes the indexer throw KeyNotFoundException, which the catch
			// turns into false.
			return loadedUI [name].activeInHierarchy;
		}catch{
			return false;
		}
	}

	internal AUIBase GetUI(string name , bool onTop)
	{
		var ui = GetUI (name);
		 
		TextFit (ui);

		if(onTop)
			loadedUI [name].transform.SetAsLastSibling ();
		return ui;
	}

	internal void CloseUI(string name)
	{
		if(loadedUI.ContainsKey(name)){
			loadedUI[name].GetComponent<AUIBase>().Close();
		}
	}

	internal bool TouchUI(){
		// The mouse pointer is checked first, then each active touch by its fingerId; any hit
		// makes the result true.
		bool result = EventSystem.current.IsPointerOverGameObject ();
		for(int i=0; i< Input.touchCount ; i++){
			if(EventSystem.current.IsPointerOverGameObject(Input.GetTouch (i).fingerId)){
				result = true;
				break;
			}
		}
		return result;
	}

	internal bool IsTouchDownOutUI()
	{
		// Only the first touch's phase decides whether a press happened, but TouchUI tests every
		// touch against the UI.
		if(Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)){
			if(!TouchUI()){
				return true;
			}
		}
		return false;
	}

	internal bool IsTouchOutUI()
	{
		if(Input.GetMouseButton(0) || (Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Stationary || Input.GetTouch(0).phase == TouchPhase.Moved))){
			if(!TouchUI()){
				return true;
			}
		}
		return false;
	}


	internal bool IsTouchUpOutUI()
	{
		if(Input.GetMouseButtonUp(0) || (Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled))){
			if(!TouchUI()){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Scales text shadow and outline offsets by device model; other devices keep the prefab values.
	/// </summary>
	void TextFit(AUIBase ui)
	{
		Shadow[] shadows = ui.GetComponentsInChildren<Shadow> (true);
		Outline[] outlines = ui.GetComponentsInChildren<Outline> (true);
		if(SystemInfo.deviceModel.Contains("iPhone"))
		{
			foreach(Shadow shadow in shadows){
				shadow.effectDistance = new Vector2 (0 , -5);
			}

			foreach(Outline outline in outlines){
				outline.effectDistance = new Vector2 (5 , 0);
			}
		}else if(SystemInfo.deviceModel.Contains("iPad"))
		{
			foreach(Shadow shadow in shadows){
				shadow.effectDistance = new Vector2 (0 , -2);
			}

			foreach(Outline outline in outlines){
				outline.effectDistance = new Vector2 (2 , 0);
			}
		}
	}
}
