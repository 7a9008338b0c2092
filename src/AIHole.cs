/*
 * A hole that, when eaten, hides the marker indexed by its name parsed as a number and then
 * destroys itself.
 */
using UnityEngine;

class AIHole : Hole
{
    public override void Eaten()
    {
        base.Eaten();
        MarkerManager.Instance.Marker[int.Parse(name)].SetActive(false);
        DestroyEntity();
    }

    protected override void Update()
    {
        base.Update();
        GameMain.Instance.sceneManager.FormatGameObjPosition(transform);
    }
}
