/*
 * Singleton that runs a level. Init resets the player, which is created only once, builds a new
 * scene and respawns AI holes, with movement disabled. GameStart then hands out controllers and
 * enables the AI. OnHoleEaten removes eaten AIs from the enemy list. When the player is eaten, it
 * saves the player's size and fires the gameOver event once. NextLevel raises and saves the level,
 * then runs Init, CameraMove.Reset and GameStart in that order.
 */
using System.Collections.Generic;
using UnityEngine;
using VacuumShaders.CurvedWorld;
class GameMain : MonoBehaviour
{
    #region 单例
    static GameMain instance;
    public static GameMain Instance
    {
        get { return instance; }
    }

    
   

    #endregion
    
    internal GameEvent gameOver;//游戏失败时调用的事件
    internal int level = 0;
    public CurvedWorld_Controller curvedWorld_Controller;
    public SceneManager sceneManager;

    #region 玩家玩家操控者
    Hole player;
    internal Hole Player
    {
        get { return player; }
        // Detaches the old player's controller and moves the curved-world pivot to the new player,
        // or clears it when the new player is null.
        set
        {
            if (player != null)
                player.Movement.controller = null;
            player = value;
            if (player == null)
            {
                curvedWorld_Controller.pivotPoint = null;
            }
            else
            {
                curvedWorld_Controller.pivotPoint = player.transform;
            }
        }
    }
    #endregion

   public List<AIHole> enemys = new List<AIHole>();
    public List<Hole> allHoles = new List<Hole>();


    #region 变量

    /// <summary>
    /// Sum of the AI sizes spawned this level. AllScore adds it to the scene score.
    /// </summary>
    private float aiScore = 0;
    public float AllScore
    {
        get
        {
            return sceneManager.AllScore + aiScore;
        }
    }
    public float HolesScore
    {
        get
        {
            float totalSize = 0;
            foreach (var item in allHoles)
            {
                totalSize += item.Size;
            }

            return totalSize;
        }
    }

    #endregion

    void Awake ()
    {
        // Only the first instance registers itself. Later copies leave the singleton unchanged.
        if (instance == null)
        {
            instance = this;
        }
    }
    public void Init()
    {
        allHoles.Clear();
        aiScore = 0;
        if (player == null)
        {
            // The player is created only once. Later levels reuse it and just drop its controller.
            Player = PlayerManager.Instance.Creat(0, Vector3.zero,Vector3.zero);
        }
        else
        {
            Player.Movement.controller = null;
        }
        Player.Init();
        // The player uses layer 9. AIs use 10 + i, so the cap of 15 keeps them within layers 10 to
        // 24.
        Player.Layer = 9;
        Player.gameObject.SetActive(true);
        allHoles.Add(player);

        player.transform.position =
            Vector3.back * 7;
        player.onEaten = OnHoleEaten;
        player.CrownOff();
        sceneManager.NewScene();
        NewAI();


    }

    #region 生成AI
    private void NewAI()
    {
        // Every previous AI is destroyed before the new ones are spawned.
        while (enemys.Count > 0)
        {
            enemys[0].DestroyEntity();
            enemys.RemoveAt(0);
        }
        // The integer Random.Range excludes its max. Level 0 gives Range(4, 4), which returns 4,
        // and level 3 gives 4 to 6. The count is capped at 15.
        int aiCount = Random.Range(4, 4 + level);
        aiCount = Mathf.Min(15, aiCount);

        for (int i = 0; i < aiCount; i++)
        {
            // AIs form a ring of radius CellSize around the origin at evenly spaced angles. Four
            // AIs sit at 0, 90, 180 and 270 degrees.
            Vector3 spawnOffset = Vector3.forward * sceneManager.CellSize;
            AIHole aiHole = (AIHole)EnemyManager.Instance.Creat(0,
                Quaternion.Euler(0, 360f * i / aiCount, 0) * spawnOffset,
                Vector3.zero
                );
            aiHole.GetComponentInChildren<VisibleOrInvisible>().enabled = true;
            enemys.Add(aiHole);
            allHoles.Add(aiHole);
            // Movement stays off until GameStart enables it and assigns the AIController.
            aiHole.Movement.enabled = false;
            aiHole.Layer = 10 + i;
            aiHole.onEaten = OnHoleEaten;
            aiHole.CrownOff();
            // Both bounds of the size range grow linearly with level, so later levels spawn bigger
            // AIs.
            aiHole.Size = UnityEngine.Random.Range
                (
                GameDefine.AIholeMinSize + GameDefine.AIholeMinSizeMultiple * level,
                GameDefine.AIholeMaxSize + GameDefine.AIholeMaxSizeMultiple * level);
            aiScore += aiHole.Size;


        }
    }
    public void GameStart()
    {
        //一切准备就绪后开始游戏  
        foreach (var item in enemys)
        {
            item.Movement.enabled = true;
            item.Movement.controller = item.GetComponent<AIController>();

        }
        Player.Movement.controller = Joystick.Instance;
        MarkerManager.Instance.Creat(enemys);
        GameObject.Find("Main Camera").GetComponent<PointerMove>().enabled = true;
    }
    #endregion 
    void Update()
    {
        if (Player != null)
        {
            sceneManager.UpdateScene(Player.transform.position);
        }
    }

    public void OnHoleEaten(Hole hole)
    {
        // An eaten AI is removed from enemys but stays in allHoles, so HolesScore still counts its
        // size.
        if (hole is AIHole)
        {
            enemys.Remove((AIHole)hole);
        }
        else if (hole == Player)
        {
            //赋值当前玩家位置
            if (gameOver != null)
            {
              
                PlayerPos = hole.transform.position;
                GameSave.Instance.Save_Size = hole.Size;
                
                // gameOver is cleared before it is invoked, so it fires at most once per
                // assignment, even if the handler eats again or sets a new event.
                GameEvent temp = gameOver;

                gameOver = null;
                temp();
            }
        }
    }

    private Vector3 playerPos;
    public Vector3 PlayerPos
    {
        get { return playerPos; }
        set { playerPos = value; }
    }
    public void NewGame()
    {
        Debug.Log("游戏等级" + GameSave.Instance.Save_LV);
        level = GameSave.Instance.Save_LV;
        Init();
    }
    public void GameEnd()
    {
        // AIs are frozen and every controller is dropped, but the holes stay in the scene until
        // the next Init.
        foreach (var item in enemys)
        {
            item.Movement.enabled = false;
            item.Movement.controller = null;
        }
        Player.Movement.controller = null;
    }
    public void NextLevel()
    {
        level++;
        GameSave.Instance.Save_LV = level;
        Init();
        CameraMove.Instance.Reset();
        GameStart();
    }
}
