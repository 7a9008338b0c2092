/*
 * A rigid food piece that remembers its starting local pose and returns there on Init or when it
 * falls below y = -5. While holes are eating it, it stays awake and drops eaters that are disabled
 * or smaller than itself. It is then pulled toward the largest remaining eater and takes that
 * eater's layer. With no eaters it goes back to the Food layer.
 */
using System.Collections.Generic;
using UnityEngine;


[RequireComponent(typeof(Rigidbody))]
class Food : AFood
{
    Vector3 startLocalPosition;
    Quaternion startLocalRotation;



    protected override void OnSizeChange(float change)
    {

    }





    internal override void Init()
    {
        base.Init();
        ChangeLayer("Food");
        transform.localPosition = startLocalPosition;
        transform.localRotation = startLocalRotation;
        Rigidbody.velocity = Vector3.zero;
        Rigidbody.angularVelocity = Vector3.zero;
        Rigidbody.Sleep();
    }

    private void Awake()
    {
        startLocalPosition = transform.localPosition;
        startLocalRotation = transform.localRotation;
        // Going through the property makes the serialized size non-negative; the mass then equals
        // that size.
        Size = size;
        GetComponent<Rigidbody>().centerOfMass = centerOfMass;
        GetComponent<Rigidbody>().mass = size;


    }

    public override void AddEater(Hole hole)
    {
        base.AddEater(hole);
    }

    public override void RemoveEater(Hole hole)
    {
        base.RemoveEater(hole);
    }

    private void Update()
    {
        //有洞吃或下落时
        if (eaters.Count > 0)
        {
            if (Rigidbody.IsSleeping())
            {
                Rigidbody.WakeUp();
            }

            // Iterates over a copy so that eaters can be removed inside the loop.
            foreach (var hole in new List<Hole>(eaters))
            {
                //删除半径小于食物的洞
                if (!hole.gameObject.activeInHierarchy || hole.Radius < Radius)
                {
                    eaters.Remove(hole);
                }
            }
            //取体积最大的hole,下落
            if (eaters.Count > 0)
            {

                // AddEater sorts by size ascending, so the last entry is taken as the biggest
                // eater; the fixed -10 on y pulls the food down into it.
                Vector3 toHole = eaters[eaters.Count - 1].transform.position - transform.position;
                Rigidbody.AddForce(new Vector3(toHole.x, -10, toHole.z), ForceMode.Acceleration);
                ChangeLayer(eaters[eaters.Count - 1].Layer);
            }
        }
        else //食物
        {
            if (gameObject.layer != LayerMask.NameToLayer("Food"))
            {
                ChangeLayer("Food");
            }
            if (transform.position.y < -5)
            {
                ResetPosition();
            }
        }
    }

    internal void ResetPosition()
    {
        transform.localPosition = startLocalPosition;
        transform.localRotation = startLocalRotation;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

    }

    public override void Eaten()
    {
        gameObject.SetActive(false);
    }
}
