using System;
using UnityEngine;

/// <summary>
/// Hole的子类,声明一个玩家Hole
/// </summary>
class PlayerHole : Hole
{
    internal bool isEatAll;
    float timeWin;
    internal bool gameFailed;

    /// <summary>
    /// Called again when the hole is reused, so the win and fail flags from the previous level must
    /// be cleared here.
    /// </summary>
    internal override void Init()
    {
        base.Init();
        isEatAll = false;
        gameFailed = false;
    }

    public override void Eaten()
    {
        base.Eaten();
        // With no controller, HoleMovement.MoveOrder returns zero, so a swallowed player stops
        // taking input before it is returned to its pool.
        Movement.controller = null;
        DestroyEntity();
    }

    public override void SetEatting(AFood food)
    {
        if (!isEatAll)
        {
            base.SetEatting(food);
        }
        else
        {
            // After the win threshold, food skips the normal base path. It is added to Size and
            // marked eaten at once.
            Size += food.Size;
            food.Eaten();
        }
    }

    protected override void Update()
    {
        // This check runs every frame while AllScore is not above HolesScore. If at most half of
        // the enemies are under half the player's size, the level fails; otherwise the crown shows.
        // With 5 enemies, 5/2 is 2 by integer division, so 3 small enemies are needed to avoid
        // failing.
        if (GameMain.Instance.AllScore <= GameMain.Instance.HolesScore)
        {
            int smallEnemyCount = 0;
            Debug.Log("结束判断" + smallEnemyCount + "AI" + GameMain.Instance.allHoles.Count);
            for (int i = 0; i < GameMain.Instance.enemys.Count; i++)
            {
                if (GameMain.Instance.enemys[i].Size < GameMain.Instance.Player.Size/2)
                {
                    smallEnemyCount++;
                }

            }
            
            if (smallEnemyCount <= GameMain.Instance.enemys.Count/2)
            {
                Debug.Log("结束判断" + smallEnemyCount);

                gameFailed = true;
            }
            else
            {
                CrownON();
            }
        }

        if (isEatAll)
        {
            // The win fires once, 2 seconds after isEatAll is set. onEatAll is cleared before it
            // is invoked, so a handler that re-enters cannot run it twice.
            if (timeWin < 2)
            {
                timeWin += Time.deltaTime;

                if (timeWin >= 2)
                {
                    if (onEatAll != null)
                    {
                        var call = onEatAll;

                        onEatAll = null;

                        call();
                    }
                }
            }
        }
        else
        {
            // base.Update stops running once isEatAll is set.
            base.Update();
        }
    }

    protected override void OnSizeChange(float change)
    {
        base.OnSizeChange(change);

        // Only growth scores, and only once Size is above 2. The rounded gain is saved and shown
        // at a random point on a circle of 0.75 × Radius around the hole.
        if (change > 0 && Size > 2)
        {
            GameSave.Instance.CurrentScore += Mathf.RoundToInt(change);
            
            if (UI_GamePlay.instance != null)
            {
                UI_GamePlay.instance.AddScore(Mathf.RoundToInt(change), transform.position + Quaternion.Euler(0, UnityEngine.Random.Range(0, 360f), 0) * Vector3.forward * Radius * 0.75f);
            }
        }

        // The threshold factor grows with level and is capped at 100. Winning needs Size ≥
        // AllScore × scoreRate.
        float scoreRate = GameDefine.Score_Best + GameDefine.Score_Rate * GameMain.Instance.level;
        if (GameDefine.Score_Best + GameDefine.Score_Rate * GameMain.Instance.level >= 100)
        { 
            scoreRate= 100;
        }
        
        

        if (!isEatAll && Size >= GameMain.Instance.AllScore * scoreRate)
        {
            isEatAll = true;

            // Restarts the 2-second delay counted in Update.
            timeWin = 0;

        }
        else
        {
            Debug.Log("总分"+ GameMain.Instance.AllScore+ "分数"+ GameMain.Instance.HolesScore);
        }

    }
}
