/*
 * A hole is itself food that bigger holes can swallow. Its size sets a target radius from
 * GameDefine's growth table, and the shown radius eases toward it each frame, which also sets
 * movement speed. Trigger children call SetEatting, RemoveEatting and CheckEatting to register
 * food and swallow it once it sinks deep enough. Each frame the hole checks the bigger holes
 * eating it and is swallowed once it lies inside one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

class Hole : AFood
{
    internal GameEvent<Hole> onEaten;
    internal GameEvent onEatAll;

    int layer;

    HoleEattingTrigger holeEattingTrigger;

    public HoleEattingTrigger HoleEattingTrigger
    {
        get
        {
            if (holeEattingTrigger == null)
            {
                holeEattingTrigger = GetComponentInChildren<HoleEattingTrigger>(true);
            }
            return holeEattingTrigger;
        }
    }

    [SerializeField]
    private HoleMovement movement;


    public HoleMovement Movement
    {
        get
        {
            if (movement == null)
            {
                movement = GetComponent<HoleMovement>();
            }
            return movement;
        }

    }


    [SerializeField]
    float radius = 1;
    float toRadius = 1;
    public override float Radius
    {
        get
        {
            return radius;
        }
    }

    /// <summary>
    /// Walks the growth table in order, starting from PlayerRadius at size 2. For the first entry
    /// whose Size exceeds the current size, it interpolates from the previous radius to that
    /// entry's radius, so the table must ascend by Size.
    /// </summary>
    float NextRadius()
    {
        var min = GameDefine.PlayerRadius;
        float sizeMin = 2f;
        float size = Size;

        List<GameDefine.HoleGrowConfigs> list = new List<GameDefine.HoleGrowConfigs>(GameDefine.HOLE_GROW_CONFIG);
        for (int i = 0; i < list.Count; i++)
        {
            if (size < list[i].Size)
            {
                float lerp = (size - sizeMin) / (list[i].Size - sizeMin);
                // The 20th power keeps the radius near the previous step until the size nearly
                // reaches the threshold; e.g. halfway gives about 0.000001, and 0.9 of the way
                // gives about 0.12.
                lerp = Mathf.Pow(lerp, 20);
                return Mathf.Lerp(min, list[i].Radius, lerp);
            }
            else
            {
                sizeMin = list[i].Size;
                min = list[i].Radius;
            }
        }
        // Past every table entry, the radius is half the scene manager's cell size.
        return GameMain.Instance.sceneManager.CellSize * 0.5f;


    }

    internal int Layer
    {
        get
        {
            return layer;
        }

        set
        {
            layer = value;
            // The hole's layer ignores collisions with layer 0 and with every layer numbered from
            // 9 up to its own. Solid colliders take the layer, while triggers stay on Food.
            Physics.IgnoreLayerCollision(0, layer, true);
            for (int i = 9; i < layer; i++)
            {
                Physics.IgnoreLayerCollision(i, layer, true);
            }
            foreach (var item in GetComponentsInChildren<Collider>(true))
            {
                if (item.isTrigger == false)
                {
                    item.gameObject.layer = layer;
                }
                else
                {
                    item.gameObject.layer = LayerMask.NameToLayer("Food");
                }
            }
        }
    }

    void Start()
    {
        Size = size;
    }

    protected virtual void Update()
    {

        // Growth eases by at most 1 unit of radius per second.
        radius = Mathf.MoveTowards(radius, toRadius, Time.deltaTime);
        transform.GetChild(0).localScale = Vector3.one * radius;
        // For example, radius 1 gives 10 × HoleSpeedRate, and radius 0.5 gives 5 × HoleSpeedRate.
        Movement.speed = (1 + Mathf.Pow(radius * 2 - 1, 0.5f)) * 5f * GameDefine.HoleSpeedRate;


        if (eaters.Count > 0) //吃碰撞到的大的食物
        {
            foreach (var eater in new List<Hole>(eaters))
            {
                if (eater.gameObject.activeInHierarchy)
                {
                    float radiusDifference = eater.Radius - Radius;

                    // Swallowed when the center distance is below the radius difference, i.e. this
                    // hole lies wholly inside the eater's circle; e.g. radii 3 and 1 allow 2
                    // units.
                    if (Vector3.Distance(eater.transform.position, transform.position) < radiusDifference)  //食物在hole表面之内
                    {
                        eater.Size += Size;
                        Text eatenName = GetName(); // found while this hole is still active
                        Eaten();
                        if (UI_GamePlay.instance != null && eater.GetComponent<PlayerHole>() != null)
                        {
                            UI_GamePlay.instance.AddTip(eater.Name.text, eatenName.text);
                        }
                        break; // swallowed once, by one eater

                    }
                    else if (radiusDifference < 0)  //清理大体积Hole
                    {
                        // This hole is the bigger one, so the relation is reversed: it registers
                        // as the other hole's eater and drops that hole from its own list.
                        eater.AddEater(this);
                        RemoveEater(eater);
                    }
                }
            }
        }
    }




    public virtual void SetEatting(AFood food)
    {
        //强制掉落，碰撞时就设为掉落
        if (food.Radius < Radius)
        {
            food.AddEater(this);
        }

    }

    public void RemoveEatting(AFood food)
    {
        food.RemoveEater(this);
    }

    public void CheckEatting(Food food)
    {

        Vector3 worldCenterOfMass = food.transform.TransformPoint(food.centerOfMass);

        Vector3 food2HoleVector = worldCenterOfMass - transform.position;
        // The food counts as eaten when its world center of mass is lower than half the visual's y
        // scale below the hole; e.g. scale 2 needs more than 1 unit below.
        if (food2HoleVector.y < -0.5f * transform.GetChild(0).localScale.y)
        {
            Size += food.Size;
            food.Eaten();
        }
    }

    internal override void Init()
    {
        // Setting Size recomputes toRadius through OnSizeChange, and the shown radius restarts at
        // PlayerRadius.
        Size = 2f;
        radius = GameDefine.PlayerRadius;
        GetComponent<Rigidbody>().mass = size;
        Movement.speed = (1 + Mathf.Pow(NextRadius() * 2 - 1, 0.5f)) * 5f * GameDefine.HoleSpeedRate;
    }

    protected override void OnSizeChange(float change)
    {
        toRadius = NextRadius();
        // When the radius shrinks, the radius and the visual snap down at once.
        if (toRadius < radius)
        {
            radius = toRadius;
            transform.GetChild(0).localScale = Vector3.one * toRadius;
        }
    }

    public override void Eaten()
    {
        if (onEaten != null)
        {
            // The handler is cleared before invoking, so it fires at most once even if Eaten runs
            // again from inside it.
            GameEvent<Hole> temp = onEaten;
            onEaten = null;
            temp.Invoke(this);
        }
        gameObject.SetActive(false);
    }

    Text Name
    {
        get => gameObject.transform.GetComponentInChildren<Text>();
    }

    public Text GetName() => Name;

    public void CrownON()
    {
        transform.Find("Colliders/Crown").gameObject.SetActive(true);
    }
    public void CrownOff() { transform.Find("Colliders/Crown").gameObject.SetActive(false); }

}
