// Stand-in for the Umeng analytics SDK (Umeng.Analytics): each call is printed on the player log.
// Written from what src/ calls.
namespace Umeng
{
    public static class Analytics
    {
        public static void Start() { UnityEngine.Debug.Log("umeng: start"); }
        public static void Event(string eventId) { UnityEngine.Debug.Log("umeng: event " + eventId); }
    }
}
