// Stand-in for the TweenScale tween component: once played, scales its transform from `from` to
// `to` over `duration` seconds of unscaled time (so it runs while the game is paused). Written
// from what src/ calls.
using UnityEngine;

public class TweenScale : MonoBehaviour
{
    Vector3 from = Vector3.one;
    Vector3 to = Vector3.one;
    float duration = 1f;

    float factor;
    bool playing;

    /// <summary>Puts the tween back at its start: the transform takes the `from` scale.</summary>
    public void ResetToBeginning()
    {
        factor = 0f;
        playing = false;
        transform.localScale = from;
    }

    public void PlayForward() { playing = true; }

    void Update()
    {
        if (!playing) return;
        factor = duration > 0f ? factor + Time.unscaledDeltaTime / duration : 1f;
        if (factor >= 1f) { factor = 1f; playing = false; }
        transform.localScale = Vector3.Lerp(from, to, factor);
    }
}
