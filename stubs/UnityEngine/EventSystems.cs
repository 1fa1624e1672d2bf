// Stand-in engine (not Unity): UnityEngine.EventSystems. No event system runs; the host's Tap(name)
// calls EventTrigger.OnPointerClick directly.
using UnityEngine;

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public class EventTrigger : MonoBehaviour
    {
        public virtual void OnPointerClick(PointerEventData eventData) { }
    }
}
