/*
 * End-of-round screen. Init shows the score, the best score and the play time; on a failed game it
 * lists the rivals with computed scores in place of the time. Init subscribes to score-change
 * events and adds restart and video listeners. UIGameEndExit removes these and returns the row
 * objects to a spare pool, so it is needed before the next Init or the listeners pile up. Restart
 * clears the save and invokes the stored event, while the other buttons forward to rating,
 * screenshot sharing and interstitial calls.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using VacuumShaders;

class UI_GameEnd : AUIBase
{
    [SerializeField]
    Button ReStart;
    
    [SerializeField]
    Text currentScore;
    
    [SerializeField]
    Text bestScore;
    
    [SerializeField]
    Button Rate;
    
    [SerializeField]
    Button Share;
    
    [SerializeField]
    Button video;

    /// <summary>
    /// This is separate from the inherited onGoNext: it is set on each Init, invoked by restart
    /// without being cleared, and reset to null on exit.
    /// </summary>
    GameEvent goNext;
    
    [SerializeField]
    GameObject Root;
    
    [SerializeField]
    GameObject Item;

    Text title;
    Text timeTitle;
    Text resultTime;
    
    Text faild;

    /// <summary>
    /// Rows shown by the current Init; unItem holds hidden rows for reuse, so new rows are created
    /// only when that pool is empty.
    /// </summary>
    List<GameObject> useItem = new List<GameObject>();
    List<GameObject> unItem = new List<GameObject>();
    void Awake()
    {
        title = transform.Find("Title").GetComponent<Text>();
        timeTitle = transform.Find("Time/Text").GetComponent<Text>();
        resultTime = transform.Find("Time/Time").GetComponent<Text>();
        faild = transform.Find ("Faild/Text").GetComponent<Text>();
        Share.onClick.AddListener(ShareBtnClick);
        Rate.onClick.AddListener(ResultRate);
    }

    void Start()
    {
        InitByLanguage();
    }

    public void Init(GameEvent gameEvent ,float _useTime)
    {

        // Turns off the PointerMove component on the active object named Main Camera for as long
        // as this screen is up.
        GameObject.Find("Main Camera").GetComponent <PointerMove> ().enabled = false;


        GameDefine.HideBanner();
        goNext = gameEvent;
        RunningTime(_useTime);
        ReStart.onClick.AddListener(ReStartButtonClick);
        video.onClick.AddListener(SeeVideo);
        GameSave.Instance.CurrentScoreShow += ShowCurrentScore;
        GameSave.Instance.BestScoreShow += ShowBestScore;

        if (((PlayerHole)GameMain.Instance.Player).gameFailed)
        {
            Root.SetActive(true);
            transform.Find("Time").gameObject.SetActive(false);
            transform.Find ("Faild").gameObject.SetActive (true);
            //计算怪物积分
            // Rivals in order of size, so each name keeps its own score after the sort below.
            List<AIHole> enemys = new List<AIHole>(GameMain.Instance.enemys);
            enemys.Sort((a, b) => a.Size.CompareTo(b.Size));
            List<int> scores = new List<int>();
            for (int i = 0; i < enemys.Count; i++)
            {
                scores.Add(Mathf.RoundToInt(enemys[i].Size));
            }
            // Sorted ascending and matched to enemies by index.
            scores.Sort();
            // Each row's score is the rival's rounded size doubled plus the player's current
            // score. For a size of 12.6 and a score of 40, that is 13 * 2 + 40 = 66.
            for (int i = 0; i < enemys.Count; i++)
            {
                // A pooled row is reused if one exists, else a new one is instantiated under Root;
                // both paths fill the Name and Score texts the same way.
                if (unItem.Count > 0)
                {
                    GameObject item = unItem[0];
                    unItem.RemoveAt(0);
                    item.transform.Find("Name").GetComponent<Text>().text = enemys[i].GetName().text;
                    item.transform.Find("Score").GetComponent<Text>().text = (scores[i] * 2 + GameSave.Instance.CurrentScore) + "";
                    useItem.Add(item);
                    item.SetActive(true);
                }
                else
                {
                    GameObject item = Instantiate(Item, Root.transform);
                    item.transform.Find("Name").GetComponent<Text>().text = enemys[i].GetName().text;
                    item.transform.Find("Score").GetComponent<Text>().text = (scores[i] * 2 + GameSave.Instance.CurrentScore) + "";
                    useItem.Add(item);
                    item.SetActive(true);
                }
            }
        }else{
			Root.SetActive(false);
			transform.Find("Time").gameObject.SetActive(true);
			transform.Find ("Faild").gameObject.SetActive (false);
		}
        ShowCurrentScore(GameSave.Instance.CurrentScore);
        ShowBestScore();
        GameDefine.ResultRate();
    }

    public void UIGameEndExit()
    {
        Debug.Log(useItem.Count);
        // Every row goes back to the pool, hidden, so the next failed result can reuse it.
        while (useItem.Count > 0)
        {
            useItem[0].SetActive(false);
            unItem.Add(useItem[0]);
            useItem.Remove(useItem[0]);
        }

        GameSave.Instance.CurrentScoreShow -= ShowCurrentScore;
        GameSave.Instance.BestScoreShow -= ShowBestScore;
        // Only these two buttons lose their listeners here; Share and Rate keep the ones added in
        // Awake for the object's life.
        ReStart.onClick.RemoveAllListeners();
        video.onClick.RemoveAllListeners();
        goNext = null;
    }

    private void ReStartButtonClick()
    {
        // The save is cleared even when no event was given; in that case nothing else happens.
        GameDefine.Clearsave();
        
        if (goNext != null)
        {
            goNext();
        }
    }

    private void ShowCurrentScore(int score)
    {
        currentScore.text = score.ToString();
    }

    private void ShowBestScore()
    {
        bestScore.text = GameSave.Instance.BestScore.ToString();
        // Each best-score display also reports the score to GameCenterManager; ReportCallBack
        // ignores the result.
        GameCenterManager.Instance.ReportScore(GameSave.Instance.BestScore , ReportCallBack);
        Debug.Log("展示最高分");
    }

    void ReportCallBack(bool result)
    {

    }
    void ShowRate()
    {
        AndroidSDK.Instance.Rate(RateBack, false);
    }

    void RateBack(bool isSuccess)
    {
        if (isSuccess)
        {
            Umeng.Analytics.Event("RateCount");
        }
    }

    public void ResultRate()
    {
        AndroidSDK.Instance.Rate(RateBack, false);
    }
    
    void OnShootFinsh()
    {
    }

    void ShareOk()
    {
    }

    void ShareFail()
    {
    }

    void RateBtn()
    {
    }
    void ShareBtnClick()
    {
        GALRALOR_Share.Instance.StartShotScreen(ShareOk , ShareFail , GALRALOR_Share.Instance.OnShareImage);
    }

    void SeeVideo()
    {
        // The callback passed is null, so nothing runs after the interstitial.
        AndroidSDK.Instance.CAll_ShowInterstitialAd(null);
    }
    void VideoCallBack(bool result)
    {
        Debug.Log("UI_GameEnd VideoCallBack" + result);
        if (result)
        {
        }
    }

    void VideoCancelBack()
    {
        Debug.Log("UI_GameEnd VideoCancelBack");
    }

    void InitByLanguage()
    {
        // When IsTranslate returns true the Chinese texts are used, otherwise the English ones.
        if (!AndroidSDK.Instance.IsTranslate())
        {
            title.text = "GameOver";

            timeTitle.text = "Time";
            faild.text = "It's a shame there's nothing you can eat";
        }
        else
        {
            title.text = "游戏结束";

            timeTitle.text = "总时长";
            faild.text = "真可惜，你的对手先你一步完成目标了";
        }
    }
    
    void RunningTime(float useTime)
    {
        // For 3725.4 seconds: h = 1, m = (int)125.4 / 60 = 2, s = (int)5.4 = 5, shown as 01:02:05.
        int h = (int)(useTime / 3600);
        int m = (int)(useTime - (h * 3600)) / 60;
        int s = (int)(useTime - (h * 3600) - (m * 60));
        resultTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", h , m ,s);
    }
}
