/*
 * Scoring rules for a game; AddScoreForTime raises GameSave's CurrentScore by one on each call.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameRule
{
    private int scoreCount = 10;
    private int diamondCount = 10;


    public GameRule()
    {
    }
    public void CreatEnemy(int score)
    {

    }
    private void AddScoreForEnemy()
    {
    }
    public void AddScoreForTime()
    {
        GameSave.Instance.CurrentScore++;
    }
}
