// Stand-in engine (not Unity): UnityEngine.EventSystems. No event system runs; the host's Tap(name)
// calls EventTrigger.OnPointerClick directly.
using UnityEngine;

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public class PointerEventData : BaseEventData { }

    public class EventTrigger : MonoBehaviour
    {
        public virtual void OnPointerClick(PointerEventData eventData) { }
    }
}
