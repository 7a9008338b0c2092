/*
 * Runs the title screen. Start caches the hint text and the animated hand, then wires the play,
 * settings and leaderboard buttons. Init shows the saved name, disables the main camera's
 * PointerMove and stores the next-state callback in onGoNext. Update sways the hand and quits the
 * app when back is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

internal class UI_GameStart : AUIBase {
    [SerializeField]
    private Button nextButton;
    [SerializeField]
    private Button settingButton;
    [SerializeField] Button openReport;
    Transform hand;
    Text startText;
    [SerializeField] Text deftext;
    bool isUpdatingTask;
    float taskChangeTime;

    void Start() {
        
        startText = transform.Find("Start/StartText").GetComponent<Text>();
        hand = transform.Find("Start/StartHand/Hand");
        nextButton.onClick.AddListener(this.OnGoNextButtonClick);
        openReport.onClick.AddListener(OpenReportBtnClick);
        settingButton.onClick.AddListener(this.OnSettingButtonClick);
        InternationalizationFit(); 
    }

    public void Init(GameEvent gonextstate) {
       ShowSavedName();
        UnityEngine.GameObject.Find("Main Camera").GetComponent<PointerMove>().enabled = false;
        this.onGoNext = gonextstate;
        this.isUpdatingTask = false;
        this.taskChangeTime = 0;
    }

    
    private void OnGoNextButtonClick() {
        // The saved name is copied onto the player only when the player's name is empty and the
        // saved name differs from the default prompt string.
        if (GameMain.Instance.Player.GetName().text == string.Empty && !GameSave.Instance.SaveName.Equals("请输入你的名字")) {
            GameMain.Instance.Player.GetName().text = GameSave.Instance.SaveName;
        }
        Umeng.Analytics.Event("GameCount");
        Umeng.Analytics.Event("AI");
        GameDefine.Showbanner();

        // The analytics events and the banner call happen on every click, but GoNext runs only
        // while isUpdatingTask is false, as Init leaves it.
        if (!isUpdatingTask) {
            this.GoNext();
        }
    }
    internal void Exit() {
    }
    private void OnSettingButtonClick() {
        UIManager.Instance.GetUI("UI_Setting", true);
    }

    void InternationalizationFit() {
        if (!AndroidSDK.Instance.IsTranslate()) {
            startText.text = "Slide the screen to start the game";
        }
        else {
            startText.text = "滑动屏幕开始游戏";
        }
    }

    private void OpenReportBtnClick() {
        GameCenterManager.Instance.ShowLeaderboardUI();//打开排行榜
    }

    void HandMove() {
        // The hand sweeps ±20% of screen width with a period of about 4.2 s. It bobs ±3% of screen
        // height twice as fast.
        float x = Screen.width * 0.2f * Mathf.Sin(Time.time * 1.5f);
        float y = Screen.height * 0.03f * Mathf.Sin(Time.time * 3);
        hand.localPosition = new Vector3(x, y, 0);
    }

    private void Update() {
        HandMove();
        if (AndroidSDK.Instance.ClickBack()) {
            AndroidSDK.Instance.CAll_AppQuit();
        }
    }

    void ShowSavedName() {
        deftext.text = GameSave.Instance.SaveName;
    }
}
