/*
 * Runs the revive prompt. Init arms a GameDefine.REBORN_TIME countdown and wires the yes and no
 * buttons, and Update drains the radial timer and pulses the revive icon. The outcome goes out
 * through goNext: true after the interstitial ad callback, false when the player declines or the
 * countdown ends. UIRebornExit detaches the listeners and the callback.
 */
using UnityEngine;
using UnityEngine.UI;

internal class UI_GameReborn : AUIBase {

    [SerializeField] private Button rebornYes;
    [SerializeField] private Button rebornNo;
    [SerializeField] Text score;
    GameEvent<bool> goNext;
    Text title;
    Text revive;
    [SerializeField] Image Reborntime;
    [SerializeField] Image Reborn;
    float timeCount;
    bool timeOut;
    bool isReborn;
    void Start() {
        title = transform.Find("Title").GetComponent<Text>();
        revive = transform.Find("RebornYes/Text").GetComponent<Text>();
        InternationalizationFit();
    }

  
    /// <summary>
    /// AddListener adds to what is already wired, so UIRebornExit must run before a later Init, or
    /// a click will invoke the handlers more than once.
    /// </summary>
    public void Init(GameEvent<bool> gameEvent,bool _timeOut) {
        isReborn = true;
        timeCount = GameDefine.REBORN_TIME;
        timeOut = _timeOut;
        goNext = gameEvent;
        rebornYes.onClick.AddListener(GoRebornYes);
        rebornNo.onClick.AddListener(GoRebornNo);
        ShowScore();

    }

    public void UIRebornExit() {
        this.rebornYes.onClick.RemoveAllListeners();
        this.rebornNo.onClick.RemoveAllListeners();
        this.goNext = null;
    }
    private void Update() {
        if (isReborn) {
            if (timeCount > 0)
            {
                timeCount -= Time.deltaTime;
                Reborntime.fillAmount = timeCount / GameDefine.REBORN_TIME;
            }
            else {
                // Once the countdown hits zero, this runs every frame while isReborn is still
                // true. The null check in GoRebornNo makes calls after UIRebornExit do nothing.
                GoRebornNo();
            }
            // The icon's scale pulses between 0.8 and 1.2 and it tilts ±5 degrees, with a period
            // of about 1.18 s.
            Reborn.transform.localScale = Vector3.one * (1 + 0.2f * Mathf.Sin(Time.time * 1.7f * Mathf.PI));
            Reborn.transform.localEulerAngles = Vector3.forward * 5 * Mathf.Sin(Time.time * 1.7f * Mathf.PI);
        }
    }
    private void GoRebornYes() {
        // Clearing isReborn stops the countdown, so a timeout cannot report false while the ad is
        // pending.
        isReborn = false;

        AndroidSDK.Instance.CAll_ShowInterstitialAd(new AndroidSDKGameEvent<bool>(YesReborn));
        AndroidSDK.Instance.ShowToast("点击广告内容进行复活");
    }

    private void YesReborn(bool result) {
        Debug.Log(" UI_GameReborn  YesReborn" + result);
        // goNext(true) is sent whatever result the ad callback reports.
        if (goNext != null)
        {
            Debug.Log(goNext);
            goNext(true);
        }
    }

    private void GoRebornNo() {
        Debug.Log(" UI_GameReborn  GoRebornNo");
        if (goNext != null)
        {
            goNext(false);
        }

    }

    void ShowScore() {
        score.text = GameSave.Instance.CurrentScore.ToString();
    }

    void InternationalizationFit() {
        // Only the Chinese branch picks the title by timeOut.
        if (!AndroidSDK.Instance.IsTranslate()) {
            title.text = "Have been eaten...";
            revive.text = "Revive";
        }
        else {
            if (timeOut) {
                title.text = "时间到了";
            }
            else {
                title.text = "游戏结束";
            }
            revive.text = "复活";
        }
      

    }


}
