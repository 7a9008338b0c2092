/*
 * Drives the in-game HUD. Awake caches child widgets and wires the pause and add-time buttons, and
 * Init hides the popups and stores the lobby and restart callbacks that the pause screen later
 * receives. Each frame, Update fades the tip banner, floats the score popups, fades the kill
 * message, bobs a marker and sets a size progress slider. Score popups are pooled in flowScores,
 * which maps each Text to its remaining display time; AddScore reuses an inactive entry or clones
 * the addScore template. A successful interstitial ad from the add-time button adds 60 seconds to
 * timeCount.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

internal class UI_GamePlay : AUIBase {

    public static UI_GamePlay instance;
    GameEvent GoLobby;
    GameEvent GoRestart;

    Text gameTime;
    [SerializeField]
    Text scores;
    [SerializeField] Text addScore;
    [SerializeField] Text TipText;
    [SerializeField] Text KillText;
    [SerializeField] GameObject tips;
    [SerializeField] Slider slider;
    float timeTips;
    float killTime = 3f;
    float scoreFlowTime = 1.5f;
    float runningTime;
    Button pauseBtn;
    [SerializeField] GameObject Xing;
    /// <summary>
    /// Pool of popup Texts and the seconds each has left on screen. Awake seeds it with the
    /// addScore template itself, so the template is used as the first popup.
    /// </summary>
    Dictionary<Text, float> flowScores = new Dictionary<Text, float>();
    float callInterval;
    Button addtime;
    bool PlayX;

    private void Awake() {
        instance = this;
        addtime = transform.Find("Addtime").GetComponent<Button>();
        gameTime = transform.Find("GameInfo/GameTime").GetComponent<Text>();
        pauseBtn = transform.Find("Pause").GetComponent<Button>();
        pauseBtn.onClick.AddListener(delegate { OnUIPause(); });
        addtime.onClick.AddListener(ClickAddTime);
        flowScores.Add(addScore, 0);
    }

    private void OnEnable() {
        addtime.gameObject.SetActive(false);
        // The add-time button is hidden unless the INTERSTITIAL flag is "1" and JudgeTimeRange
        // allows it. This check runs again each time the panel is enabled.
        if (AndroidSDK.INTERSTITIAL.Equals("1") && AndroidSDK.Instance.JudgeTimeRange()) {
            addtime.gameObject.SetActive(true);
        }
    }

    private void ClickAddTime() {
        AndroidSDK.Instance.CAll_ShowInterstitialAd(new AndroidSDKGameEvent<bool>(AdClick));
    }

    private void AdClick(bool success) {
        if (success) {
            timeCount += 60;
        } else {
            AndroidSDK.Instance.ShowToast("操作失败");
        }
    }

    public void Init(GameEvent goLobby, GameEvent goRestart) {
        // Hides every pooled popup, including clones made in an earlier round.
        foreach (Text text in new List<Text>(flowScores.Keys)) {
            text.gameObject.SetActive(false);
        }
        GoLobby = goLobby;
        GoRestart = goRestart;
        runningTime = 0;
        gameTime.color = Color.white;
        KillText.gameObject.SetActive(false);
    }

    public void UIRoundingExit() {
        GetComponent<Joystick>().Exit();
    }

    private void Update() {
        if (AndroidSDK.Instance.ClickBack() && !UIManager.Instance.IsOpend("UI_Setting")) {
            OnUIPause();
        }
        if (timeTips > 0) {
            timeTips -= Time.deltaTime;
            foreach (Graphic gra in tips.GetComponentsInChildren<Graphic>(true)) {
                // Only alpha changes, and it follows sqrt(timeTips/3): at timeTips 0.75 that is
                // 0.5, so the banner fades slowly at first and fast at the end. The last pass
                // forces alpha to 0.
                gra.color = Color.Lerp(new Color(gra.color.r, gra.color.g, gra.color.b, 0), new Color(gra.color.r, gra.color.g, gra.color.b, 1), Mathf.Pow(timeTips / 3, 0.5f));
                if (timeTips <= 0) {
                    gra.color = new Color(gra.color.r, gra.color.g, gra.color.b, 0);
                }
            }
        }

        // Iterates a copy of the keys, since the loop assigns to flowScores entries.
        foreach (Text text in new List<Text>(flowScores.Keys)) {
            if (text.gameObject.activeInHierarchy) {
                flowScores[text] -= Time.deltaTime;
                // The popup moves (2,1) times a quarter of the screen width per second, so it
                // drifts right twice as fast as it rises. It fades from opaque to clear over
                // scoreFlowTime, which is 1.5 s.
                text.transform.position += (Vector3.up + Vector3.right * 2) * Screen.width * 0.25f * Time.deltaTime;
                text.color = Color.Lerp(new Color(1, 1, 1, 0), Color.white, flowScores[text] / scoreFlowTime);

                if (flowScores[text] <= 0) {
                    text.gameObject.SetActive(false);
                }
            }
        }

        if (KillText.gameObject.activeInHierarchy) {
            killTime -= Time.deltaTime;
            // Fades from orange to transparent over scoreFlowTime; killTime starts at 3, so the
            // colour stays clamped at full orange for the first 1.5 seconds.
            KillText.color = Color.Lerp(new Color(1, 1, 1, 0), new Color(255f / 255, 127f / 255, 28f / 255, 1), killTime / scoreFlowTime);

            if (killTime <= 0) {
                KillText.gameObject.SetActive(false);
            }
        }

        // Xing bobs between 0 and 0.4 of the screen height, with a period of about 2.1 s.
        Xing.transform.localPosition = Vector3.up * Screen.height * 0.2f * (Mathf.Sin(Time.time * 3) + 1);
        // Full bar means player size equals 60% of AllScore; a zero AllScore divides by zero.
        slider.value = GameMain.Instance.Player.Size / (GameMain.Instance.AllScore * 0.6f);
        
    }

    public void ShowScore(int score) {
        scores.text = score.ToString();
    }

    /// <summary>
    /// Takes the first inactive popup, or else clones the template under this transform and
    /// registers it. It then restarts the popup's timer, draws it above its siblings and places it
    /// at worldPoint's screen position.
    /// </summary>
    public void AddScore(int score, Vector3 worldPoint) {
        Text popup = null;
        foreach (Text text in new List<Text>(flowScores.Keys)) {
            if (!text.gameObject.activeInHierarchy) {
                popup = text;
                break;
            }
        }
        if (popup == null) {
            popup = GameObject.Instantiate(addScore.gameObject, transform).GetComponent<Text>();

            flowScores.Add(popup, 0);
        }
        popup.gameObject.SetActive(true);
        flowScores[popup] = scoreFlowTime;
        popup.transform.SetAsLastSibling();
        popup.transform.position = Camera.main.WorldToScreenPoint(worldPoint);
        popup.text = "+" + score;
    }

    public void AddTip(string killName, string deathName) {
        // Resetting killTime to 3 makes each new message restart its hold and fade in Update.
        killTime = 3;
        KillText.text = killName + "成功吞噬了" + deathName;
        KillText.gameObject.SetActive(true);
    }

    void OnUIPause() {
        // Fetches UI_Pause through UIManager and hands it the lobby and restart callbacks stored
        // by Init.
        UI_Pause pauseUI = (UI_Pause)UIManager.Instance.GetUI("UI_Pause", true);
        pauseUI.Init(GoLobby, GoRestart);
    }

    void RunningTime() {
        runningTime += Time.deltaTime;
        // Splits elapsed seconds into hours, minutes and seconds: 3725.4 s gives 01:02:05.
        int hor = (int)runningTime / 3600;
        int min = (int)(runningTime - hor * 3600) / 60;
        int sec = (int)(runningTime - hor * 3600 - min * 60);
        gameTime.text = String.Format("{0:D2}:{1:D2}:{2:D2}", hor, min, sec);  // 时间
    }

    public float timeCount;
    public void TimeCountText(float time, Color color) {
        int min = (int)(time / 60);
        int sec = (int)(time - min * 60);
        // The third field is hundredths, not hours: 75.37 gives min 1, sec 15 and about 37
        // hundredths, shown as 01:15:37.
        int hundredths = (int)((time - min * 60 - sec) / 0.01f);
        gameTime.text = String.Format("{0:D2}:{1:D2}:{2:D2}", min, sec, hundredths);  // 时间
        gameTime.color = color;
    }

    public void Tips(string tip) {
        tips.GetComponentInChildren<Text>().text = tip;
        tips.GetComponentInChildren<Text>().color = Color.white;
        // Starts the 3-second fade that Update runs, from the opaque white set above.
        timeTips = 3;
    }

    public void TipsUpdate() {
        // The percentage is (Score_Best + level × Score_Rate) × 100, capped at 100.
        if ((GameDefine.Score_Best + GameMain.Instance.level * GameDefine.Score_Rate) * 100 > 100)
            TipText.text = "吞噬" + 100 + "%的场景";
        else
            TipText.text = "吞噬" + (GameDefine.Score_Best + GameMain.Instance.level * GameDefine.Score_Rate) * 100 + "%的场景";
    }
}
