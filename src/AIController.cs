/*
 * Steers an AI hole by choosing a direction and exposing only its normalized x and z through the
 * IController axes. About every half second, if the current target is gone, it rescans all holes
 * for a smaller one to chase and the nearest bigger one to flee. It falls back to food from the
 * scene manager when no smaller hole lies close enough. Movement follows a three-second cycle of
 * two seconds steering and one second standing still.
 */
using UnityEngine;

class AIController : MonoBehaviour, IController
{
    public Food food;
    public AFood target;
    public Hole runAway;
    float timeCount;
    float stayTimeCount;
    public Vector3 dir = Vector3.zero;
    AIHole AIHole
    {
        get
        {
            return GetComponent<AIHole>();
        }
    }
  
    private void OnEnable()
    {
        target = null;
        runAway = null;
    }

    public float GetMoveHorizontal()
    {
        // Normalizing keeps each axis within -1..1 whatever the distance; a zero dir gives zero on
        // both axes, so the hole stops.
        return dir.normalized.x;
    }

    public float GetMoveThrottle()
    {
        return dir.normalized.z;
    }

    public float GetMoveVertical()
    {
        return 0;
    }

    public float GetRotateX()
    {
        return 0;
    }

    public float GetRotateY()
    {
        return 0;
    }

    public float GetRotateZ()
    {
        return 0;
    }

    private void Update()
    {
        // timeCount climbs to 0.5 s and is reset to 0 inside, so this block runs every frame and
        // the rescan fires about twice per second.
        if (timeCount < 0.5f)
        {
            timeCount += Time.deltaTime;
            if (timeCount >= 0.5f)
            {
                //刷新目标
                timeCount = 0;
                // A live target is kept until it is eaten or disabled, and runAway is only
                // recomputed here, so a new threat is noticed only when the target is lost.
                if (target == null || !target.gameObject.activeInHierarchy)
                {
                    runAway = null;
                    target = null;

                    // Target ends as the last hole in the list that is no bigger than this one,
                    // not the nearest. Runaway ends as the nearest bigger hole. Eaten holes stay
                    // in the list, switched off, and are passed over.
                    foreach (var item in GameMain.Instance.allHoles)
                    {
                        if (item != AIHole && item.gameObject.activeInHierarchy)
                        {
                            if (item.Size <= AIHole.Size)
                            {
                                target = item;
                                if (runAway == item)
                                {
                                    runAway = null;
                                }
                            }
                            else
                            {
                                if (runAway == null)
                                {
                                    runAway = item;
                                }
                                else
                                {
                                    if ((transform.position - item.transform.position).magnitude <
                                        (transform.position - runAway.transform.position).magnitude)
                                    {
                                        runAway = item;
                                    }
                                }

                            }
                        }

                    }

                    //寻找半径范围内的食物
                    if (target == null || (transform.position - target.transform.position).magnitude > AIHole.Radius * 1.3f)
                    {
                        // Food is requested when no smaller hole exists or the chosen one lies
                        // beyond 1.3 times this hole's radius; e.g. radius 2 allows a hole up to
                        // 2.6 units away.
                        target = GameMain.Instance.sceneManager.GetFood(AIHole);
                    }
                }


            }
        }

        // stayTimeCount runs from 0 to 3 s and wraps. Below 2 s the direction is steered; from 2
        // to 3 s dir is zero, so the hole pauses.
        if (stayTimeCount < 3f)
        {
            stayTimeCount += Time.deltaTime;
            if (stayTimeCount < 2f)
            {
                if (runAway != null)
                {
                    // Fleeing only starts within 1.3 times the threat's radius; farther away the
                    // hole keeps chasing its target.
                    if ((transform.position - runAway.transform.position).magnitude < runAway.Radius * 1.3f)
                    {
                        dir = transform.position - runAway.transform.position;

                    }
                    else
                    {
                        if (target != null && target.gameObject.activeInHierarchy)
                        {
                            dir = target.transform.position - transform.position;

                        }
                        else
                        {
                            // With no live target, the previous direction wanders by up to 5
                            // degrees per frame. A zero dir stays zero, so after a pause the hole
                            // stands until a target is found.
                            dir = Quaternion.Euler(0, Random.Range(-5f, 5f), 0) * dir;
                        }
                    }
                }
                else
                {
                    if (target != null && target.gameObject.activeInHierarchy)
                    {
                        dir = target.transform.position - transform.position;

                    }
                    else
                    {
                        dir = Quaternion.Euler(0, Random.Range(-5f, 5f), 0) * dir;
                    }
                }

            }
            else
            {
                dir = Vector3.zero;
            }
            if (stayTimeCount >= 3f)
            {
                stayTimeCount = 0;
            }
        }
    }
}
