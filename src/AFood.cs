/*
 * Base for anything a hole can swallow, other holes included. It keeps a non-negative size,
 * derives a radius from that size, and tracks the holes currently eating it. Holes register and
 * unregister through AddEater and RemoveEater. Subclasses react to size changes in OnSizeChange
 * and decide what being eaten means.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

abstract class AFood : AEntity, IComparer<Hole>
{
    [SerializeField]
    internal Vector3 centerOfMass = Vector3.zero;

    [SerializeField]
    protected float size = 1f; //体积

    public float Size
    {
        get
        {
            if (size < 0)
            {
                size = Mathf.Abs(size);
            }
            return size;
        }
        set
        {
            // The change is measured against the old size before it is overwritten, so
            // OnSizeChange gets the signed difference; e.g. setting size 2 to 3.5 passes 1.5.
            float change = Mathf.Abs(value) - size;
            size = Mathf.Abs(value);
            OnSizeChange(change);
        }
    }

    public Rigidbody Rigidbody
    {
        get { return GetComponent<Rigidbody>(); }
    }
    /// <summary>
    /// 怕是不够准
    /// </summary>
    public virtual float Radius
    {
        get
        {
            // Treats size as the area of a circle: size 3.14 gives radius 1, and size 12.57 gives
            // radius 2.
            return Mathf.Pow(Size / Mathf.PI, 0.5f);
        }
    }



    public abstract void Eaten();

    /// <summary>
    /// 吃掉或下落时用
    /// </summary>
    [SerializeField]
    protected List<Hole> eaters = new List<Hole>();


    protected abstract void OnSizeChange(float change);

    public virtual void AddEater(Hole hole)
    {
        if (!eaters.Contains(hole))
        {
            eaters.Add(hole);
        }
        // The list is re-sorted on every call, duplicates included, using Compare below, which
        // orders by Size ascending, so right after this call the biggest eater is the last entry.
        eaters.Sort(this);
    }


    public virtual void RemoveEater(Hole hole)
    {
        if (eaters.Contains(hole))
        {
            eaters.Remove(hole);
        }
    }

    internal void ChangeLayer(string layer)
    {
        Transform[] allChildTransform = GetComponentsInChildren<Transform>(true);
        foreach (Transform childTransform in allChildTransform)
        {
            childTransform.gameObject.layer = LayerMask.NameToLayer(layer);
        }
    }

    internal void ChangeLayer(int layer)
    {
        Transform[] allChildTransform = GetComponentsInChildren<Transform>(true);
        foreach (Transform childTransform in allChildTransform)
        {
            childTransform.gameObject.layer = layer;
        }
    }

    internal override void Init()
    {
        eaters.Clear();
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.TransformPoint(GetComponent<Rigidbody>().centerOfMass), Radius);
        Gizmos.color = Color.red;
        GetComponent<Rigidbody>().centerOfMass = centerOfMass;
        Gizmos.DrawIcon(transform.TransformPoint(GetComponent<Rigidbody>().centerOfMass), "timg.psd");
    }

    public int Compare(Hole x, Hole y)
    {
        return x.Size.CompareTo(y.Size);
    }
}
