/*
 * On each enable, turns on the configured GameObject whose language equals
 * Application.systemLanguage and turns off the other configured ones. Children missing from
 * configs stay active only when no language matched, so they act as the fallback.
 */
using UnityEngine;
using System.Collections.Generic;

public class Localization : MonoBehaviour
{
	[System.Serializable]
	public class Config
	{
		public SystemLanguage language;
		public GameObject	  activeGameObject;
	}

	[SerializeField]
	private Config[] configs;

	private GameObject inUse;
	private List<GameObject> unUse = new List<GameObject>();

	private void OnEnable()
	{
		inUse = null;
		unUse.Clear();

		foreach (Config config in configs)
		{
			if (Application.systemLanguage == config.language)
			{
				inUse = config.activeGameObject;
				config.activeGameObject.SetActive(true);
			}
			else
			{
				if (!unUse.Contains(config.activeGameObject))
				{
					unUse.Add(config.activeGameObject);
				}

				// If several configs share one GameObject, it ends up active when any of them
				// matched, whatever order the configs come in.
				if (inUse != config.activeGameObject)
				{
					config.activeGameObject.SetActive(false);
				}
			}
		}

		for (int i = 0; i < transform.childCount; i++)
		{
			if (transform.GetChild(i).gameObject != inUse
			&& !unUse.Contains(transform.GetChild(i).gameObject))
			{
				transform.GetChild(i).gameObject.SetActive(inUse == null);
			}
		}
	}
}
