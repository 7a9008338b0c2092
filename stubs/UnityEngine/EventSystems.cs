// Stand-in for Unity's event system (UnityEngine.EventSystems): EventSystem.current answers
// whether the pointer is over UI, which is true only while a typed command (click, type) acts on
// UI; drag data and handler interfaces for components that take drags. Written from what src/ calls.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        /// <summary>True while a typed command acts on UI.</summary>
        internal static bool pointerOverUI;

        static EventSystem active;
        static EventSystem fallback;

        /// <summary>The enabled EventSystem in the scene, or a default one when there is none.</summary>
        public static EventSystem current
        {
            get
            {
                if (active != null) return active;
                if (fallback == null) fallback = new EventSystem();
                return fallback;
            }
        }

        void OnEnable() { active = this; }
        void OnDisable() { if (active == this) active = null; }

        public bool IsPointerOverGameObject() { return pointerOverUI; }
        public bool IsPointerOverGameObject(int pointerId) { return pointerOverUI; }
    }

    /// <summary>What a drag handler is given; nothing here makes drags, so it carries nothing.</summary>
    public class PointerEventData
    {
        PointerEventData() { }
    }

    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
