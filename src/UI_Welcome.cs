using UnityEngine;

/// <summary>
/// Welcome screen with no behaviour of its own.
/// </summary>
internal class UI_Welcome : AUIBase {
    // Use this for initialization
    void Start() {

    }


    // Update is called once per frame
    void Update() {

    }

}
