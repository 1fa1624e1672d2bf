using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Click listener for any GameObject: `EventTriggerListener.Get(go).onClick += Handler`.
/// </summary>
public class EventTriggerListener : EventTrigger
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    /// <summary>
    /// The listener on this object, added on first use.
    /// </summary>
    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    /// <summary>
    /// Passes a click on to the handlers with this GameObject.
    /// </summary>
    public override void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
}
