/*
 * Keeps three UI texts (diamonds, best score, current score) in sync by subscribing to GameSave's
 * change events, and shows the current values immediately. It also sets Shadow and Outline offsets
 * according to the device model.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShootUI : MonoBehaviour
{
	void Start()
    {
        GameSave.Instance.DiamondShow += ShowGold;
        GameSave.Instance.BestScoreShow += ShowMaxScore;
        GameSave.Instance.CurrentScoreShow += ShowCurrentScore;
        ShowGold();
        ShowMaxScore();
        // The current-score handler takes the score as a parameter, so the initial value is read
        // from GameSave here.
        ShowCurrentScore(GameSave.Instance.CurrentScore);
        #region 文字阴影适配
        // Passing true includes inactive children, so hidden panels get the same offsets.
        Shadow[] shadows = GetComponentsInChildren<Shadow>(true);
        Outline[] outlines = GetComponentsInChildren<Outline>(true);
        // Text effect offsets are chosen by device model: 5 on iPhone, 2 on iPad. Other devices
        // keep the prefab values.
        if (SystemInfo.deviceModel.Contains("iPhone"))
        {
            foreach (var item in shadows)
            {
                item.effectDistance = new Vector2(0, -5);

            }
            foreach (var item in outlines)
            {
                item.effectDistance = new Vector2(5, 0);

            }
        }
        else if (SystemInfo.deviceModel.Contains("iPad"))
        {
            foreach (var item in shadows)
            {
                item.effectDistance = new Vector2(0, -2);
            }
            foreach (var item in outlines)
            {
                item.effectDistance = new Vector2(2, 0);

            }
        }
        #endregion

    }
    void ShowGold ()
    {
        // The path is relative to this transform. If the child or its Text component is missing,
        // this throws.
        transform.Find("Gold/Text").GetComponent<Text>().text = GameSave.Instance.DiamondCount.ToString();
    }
    void ShowMaxScore()
    {
        transform.Find("Result/Text").GetComponent<Text>().text= GameSave.Instance.BestScore.ToString();
    }
    void ShowCurrentScore(int score)
    {
        transform.Find("Score/Text").GetComponent<Text>().text = score.ToString();
    }
}
