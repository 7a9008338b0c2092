/*
 * Level-clear screen. Init pauses the game, shows the current and next level, and chains the given
 * event after ResetPause on onClose. Each opening replays the scale tween and alternates between
 * an interstitial and a rating prompt. Restart and Return replace onClose with ResetPause alone
 * before closing. Continue activates the gameplay screen and closes with the chain built by Init,
 * so only that path runs the given event.
 */
using UnityEngine;
using UnityEngine.UI;
using VacuumShaders;
class UI_Win : AUIBase {
	GameEvent GoLobby;
	GameEvent GoRestart;

	Text title;
	Button restartBtn;
	Button returnBtn;
	Button continueBtn;
	Button rateBtn;
	Text rateText;
	
	[SerializeField]
	Text Tip;

	[SerializeField]
	private Text First;

	[SerializeField]
	private Text Last;

	/// <summary>
	/// Counts openings: even openings show an interstitial, odd ones the rate prompt, so first open
	/// (openCount=1) rates and second (openCount=2) shows an ad.
	/// </summary>
	int openCount;

	void Awake(){
		title = transform.Find ("Title").GetComponent<Text> ();
		restartBtn = transform.Find ("RestartBtn").GetComponent<Button> ();
		returnBtn = transform.Find ("ReturnBtn").GetComponent<Button> ();
		continueBtn = transform.Find ("ContinueBtn").GetComponent<Button> ();
		rateBtn = transform.Find ("RateBtn").GetComponent<Button> ();
		rateText = transform.Find ("RateBtn/Text").GetComponent<Text> ();
		
		restartBtn.onClick.AddListener (RestartClick);
		returnBtn.onClick.AddListener (GoMainClick);
		continueBtn.onClick.AddListener (ContinueClick);
		rateBtn.onClick.AddListener (StarRate);
	}
	private void Start(){
		InitByLanguage ();
	}


	private void Update() {

	}

	private void OnEnable() {
		// ResetToBeginning before PlayForward makes the tween start over each time the screen is
		// shown.
		transform.GetComponent<TweenScale> ().ResetToBeginning();
		transform.GetComponent<TweenScale> ().PlayForward();
		openCount++;
		if(openCount%2 ==0 ){
			GameDefine.ShowInterstitial ();
		}else{
			GameDefine.ResultRate ();
		}
		
		GameDefine.HideBanner ();
	}
	public void Init(GameEvent gameEvent, GameEvent goLobby, GameEvent goRestart)
	{
		GoLobby = goLobby;
		GoRestart = goRestart;
		// Unpausing is placed first, so when Close invokes onClose the game resumes before
		// gameEvent runs.
		onClose = new GameEvent (ResetPause);
		onClose += gameEvent;

		TimeScale.Pause = true;
		
			Tip.text = "时间+90s";
			
		
		// At level 3, First reads Lv3 and Last reads Lv4.
		First.text ="Lv" +( GameMain.Instance.level);
		Last.text = "Lv" +( GameMain.Instance.level+1);
	}
	void InitByLanguage()
	{
		if (!AndroidSDK.Instance.IsTranslate ()) {
			title.text = "Win";
            rateText.text = "Rate";
		} else {
			title.text = "恭喜过关";
            rateText.text = "评价我们";
		}
	}

    private void RestartClick()
    {
        Debug.Log("重新开始");
        // Close runs only when a handler is set, so with none the screen stays open and paused.
        // Closing then only unpauses: the next level belongs to Continue.
        if (GoRestart != null)
        {
            onClose = new GameEvent(ResetPause);
            GoRestart();
            Close();
        }
    }

    private void GoMainClick()
    {
        Debug.Log("返回主界面");
        if (GoLobby != null)
        {
            onClose = new GameEvent(ResetPause);
            GoLobby();
            Close();
        }
    }

    UI_GamePlay ui;
    private void ContinueClick()
    {
        // GetUI activates the gameplay screen if needed and moves it first among its siblings; the
        // cast throws InvalidCastException if that screen's AUIBase is another type.
        ui = (UI_GamePlay)UIManager.Instance.GetUI("UI_GamePlay");
        ui.gameObject.SetActive(true);
        Debug.Log("+++++++++++++++++++++++++++++++++++");
        GameDefine.Showbanner();
        Close();
    }

    void StarRate()
    {
        AndroidSDK.Instance.Rate(null, true);
    }

    void ResetPause()
    {
        Debug.Log("dddd");
        TimeScale.Pause = false;
    }
}
