/*
 * Base for screens: each GameEvent is cleared right after it fires, and Close also hides the
 * screen's GameObject after running onClose.
 */
using UnityEngine;

class AUIBase : MonoBehaviour {


	public GameEvent onClose;



	public GameEvent onGoNext;

	public GameEvent onGoBack;

	protected  void GoNext()
	{
		if(onGoNext!=null)
		{
			onGoNext ();
			onGoNext = null;
		}
	}

	protected  void GoBack()
	{
		if(onGoBack!=null)
		{
			onGoBack ();
			onGoBack = null ;
		}
	}


	internal void Close()
	{
		if(onClose!=null)
		{
			onClose ();
			onClose = null;
		}
		gameObject.SetActive (false);
	}
}
