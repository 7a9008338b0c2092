/*
 * Shop screen that starts store purchases through the PurchaseManager on the same object and shows
 * a loading screen until a result arrives. lockUI blocks a second purchase until the success or
 * failure callback runs. A successful purchase runs the one-shot gold event set by SetEvent, while
 * the ad-removal product sets GameSave's IsRemoveAD flag instead. Without internet, the failure
 * screen opens directly.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Purchasing;
class UI_Shop : AUIBase
{
	[System.Serializable]
	public class Config
	{
		public int price;
		public string commodityId;
	}

	GameEvent onUpdateGold;

	public Config[] configs;
	public Transform[] recharge;

	private Dictionary<string, int> goodsInfo = new Dictionary<string, int>();

	PurchaseManager purchaseManager;

	/// <summary>
	/// This flag is set when a purchase starts and cleared only by the success and failure
	/// callbacks.
	/// </summary>
	bool lockUI;
	 
	[SerializeField]
	Button ReMoveAD;
	
	[SerializeField]
	Button Recovery;
	
	public const string reMoveAD = "BlackHole_NOAD";

	Button closeBtn;

	public bool isGameUI;


	public void SetEvent(GameEvent updateGold){
		this.onUpdateGold = updateGold ;
	}


	void UpdateGold(){
		// The event is cleared after it runs, so each SetEvent yields at most one gold update.
		if (onUpdateGold != null) {
			onUpdateGold ();
			onUpdateGold = null;
		}
	}

	void Awake(){
		ReMoveAD.onClick.AddListener (RemoveAD);
		Recovery.onClick.AddListener (RecoveryAD);
		closeBtn = transform.Find ("CloseBtn").GetComponent<Button> ();
		closeBtn.onClick.AddListener (CloseUI);
		InitInfo ();
	}


	void OnEnable(){
		//关闭banner广告
		GameDefine.HideBanner ();
	}


	void InitInfo()
	{
		purchaseManager = GetComponent<PurchaseManager>();
	}


	void AddOnclick(Button btn , int index)
	{
	}

	// 当有人点击购买按钮后，调用  "购买商品" 这个方法
	void Buy(string commodityId)
	{
		if (PurchaseManager.InternetAvailable) {
			if (!lockUI) {
				lockUI = true;
				OpenLoading ();
				// The callbacks are assigned before the purchase call so the result reaches this
				// screen; each handler then clears success.
				purchaseManager.success = PurchaseSuccess;
				purchaseManager.failed = PurchaseFailed;
				purchaseManager.OnPurchaseClicked (commodityId);
			}
		}else{
			Debug.Log ("初始化失败");

			UIManager.Instance.GetUI ("UI_PurchaseFailed" , true) ;

		}
	}

	void PurchaseSuccess(string id)
	{
		lockUI = false;
		CloseLoading ();
		int gold = goodsInfo [id];
		

		UpdateGold ();

		Debug.Log ("购买成功");

		UIManager.Instance.GetUI ("UI_PurchaseSuccess", true);
		purchaseManager.success = null;
	}

	void PurchaseFailed()
	{
		lockUI = false;
		CloseLoading ();

		UIManager.Instance.GetUI ("UI_PurchaseFailed" , true) ;
		purchaseManager.success = null;
	}
	#region 点击购买
	private void BuyOnclick_0()
	{

		Buy (configs [0].commodityId);
	}
		#endregion

	void OpenLoading(){
		UIManager.Instance.GetUI ("UI_Loading" , true);
	}

	void CloseLoading(){
		UIManager.Instance.CloseUI ("UI_Loading");
	}


	void RemoveAD(){
		Debug.Log ("去除广告");

		if (PurchaseManager.InternetAvailable) {
			if (!lockUI) {
				lockUI = true;
				UIManager.Instance.GetUI ("UI_Loading" , true);
				purchaseManager.success = RemoveAdSuccess;
				purchaseManager.failed = PurchaseFailed;

				purchaseManager.OnPurchaseClicked (reMoveAD);
			}
		}else{
			UIManager.Instance.GetUI ("UI_PurchaseFailed" , true) ;
		}
	}

	void RemoveAdSuccess(string id){
		lockUI = false;
		Debug.Log ("移除广告的商品id: "  + id);
		GameSave.Instance.IsRemoveAD = true;
		CloseLoading ();

		UIManager.Instance.GetUI ("UI_PurchaseSuccess" , true);

		purchaseManager.success = null;
	}

	void RecoveryAD()
	{
		// A restore is requested only while ads are not yet marked as removed.
		if (!GameSave.Instance.IsRemoveAD) {
			purchaseManager.OnRestore ();
		}else{
			Debug.Log ("广告已去除");
		}

	}

	/// <summary>
	/// This hides the screen directly rather than through AUIBase.Close, so onClose does not run;
	/// the banner comes back only when isGameUI is set.
	/// </summary>
	void CloseUI(){
		if (isGameUI) {
			GameDefine.Showbanner ();
		}
		gameObject.SetActive (false);
	}
}
