/*
 * Spawns and removes the player's hole. On first use of Managers, it clones each car model listed
 * in the car table under this object, adds a PlayerHole, hides the clone and wraps it in an
 * EntityManager keyed by car ID. Creat then takes a hole from the manager for the chosen ID,
 * applies any saved size and raises OnCreatPlayer. The car table must be loaded before Managers is
 * first read.
 */
using VacuumShaders.CurvedWorld;
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 玩家管理类
/// </summary>
public class PlayerManager : MonoBehaviour {

    private static PlayerManager _instance;

    internal static PlayerManager Instance { get { return _instance; } }

    private Dictionary<int, EntityManager> managers;

    internal Dictionary<int, EntityManager> Managers
    {
        get
        {
            if (null == managers)
            {
                managers = new Dictionary<int, EntityManager>();
                foreach (var item in TableManager.Instance.GetTableIDs(Tables.Car))
                {
                    GameObject holeModle = ((HoleTable)TableManager.Instance.GetTableItem(Tables.Car, item)).Model;

                    GameObject copyHoleModle = Instantiate(holeModle, transform);

                    PlayerHole holeComponet = copyHoleModle.AddComponent<PlayerHole>();

                    copyHoleModle.SetActive(false);

                    managers.Add(item, new EntityManager(holeComponet));
                }
            }
            return managers;
        }
    }

    internal GameEvent OnCreatPlayer, OnDestroyplayer;

    void Awake()
    {
        if (_instance == null) _instance = this;
    }

    public void Init()
    {


    }

    void Update()
    {

    }

    #region Creat & Destory
    internal Hole Creat(int id, Vector3 position, Vector3 angles)
    {
        // An id that is not a car table ID makes the dictionary indexer throw. The hole's
        // visibility check is turned off for the player.
        Hole entity = (Hole)Managers[id].Creat(transform, position, angles);
        entity.GetComponentInChildren<VisibleOrInvisible>().enabled = false;
        // A nonzero saved size is restored, and the hole is dropped at a random spot up to 120
        // units from the stored player position on X and Z.
        if (GameSave.Instance.Save_Size != 0f)
        {
            Debug.Log("被吃掉的大小" + GameSave.Instance.Save_Size);
            entity.Size = GameSave.Instance.Save_Size;
            entity.transform.position =new Vector3(GameMain.Instance.PlayerPos.x + UnityEngine.Random.Range(-120, 120), 0, GameMain.Instance.PlayerPos.z + UnityEngine.Random.Range(-120, 120)); 
        }

        int bodyColorid = GameSave.Instance.GetBodyColor(id);
        int roofColorid = GameSave.Instance.GetRoofColor(id);
        Debug.Log("roofColorID:" + roofColorid);
        Color colorR = new Color(8 / 255f, 22 / 255f, 34 / 255f, 255 / 255);
        if (roofColorid == 0)
        {
            colorR = new Color(0 / 255f, 0 / 255f, 0 / 255f, 0 / 255);
        }

        entity.GetName().text = string.Empty;

        if (OnCreatPlayer != null)
        {
            OnCreatPlayer();
        }
        return entity;
    }
    internal Hole Creat(int id, Vector3 position, Vector3 angles, Vector3 velocity)
    {
        // Velocity is ignored; this forwards to the three-argument Creat.
        return Creat(id, position, angles);
    }
    internal void Destory(Hole entity)
    {
        // OnDestroyplayer fires before the hole is destroyed.
        if (OnDestroyplayer != null)
        {
            OnDestroyplayer();
        }

        entity.DestroyEntity();
    }
    internal Hole CreatCarFormID(int id)
    {
        // Takes a hole at the origin without the size, name or event handling of Creat.
        return (Hole)Managers[id].Creat(transform, Vector3.zero, Vector3.zero);
    }

    internal Hole CreatCarFormID(int id, Transform trans)
    {
        return (Hole)Managers[id].Creat(trans, Vector3.zero, Vector3.zero);
    }
    #endregion
}
