/*
 * Turns the pointer down, up, enter and exit events its object receives into calls of four
 * delegates, each handed that object; a delegate left null makes its event do nothing. Get gives
 * the object's listener, adding one first, so several callers of Get share the same delegates.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class EventTriggerListener: MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onDown;
	public VoidDelegate onUp;
	public VoidDelegate onEnter;
	public VoidDelegate onExit;

	/// <summary>
	/// The object's listener, added when it has none.
	/// </summary>
	public static EventTriggerListener Get(GameObject go){
		EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
		if (listener == null) listener = go.AddComponent<EventTriggerListener>();
		return listener;
	}

	public void OnPointerDown(PointerEventData eventData){
		if (onDown != null) onDown(gameObject);
	}
	public void OnPointerUp(PointerEventData eventData){
		if (onUp != null) onUp(gameObject);
	}
	public void OnPointerEnter(PointerEventData eventData){
		if (onEnter != null) onEnter(gameObject);
	}
	public void OnPointerExit(PointerEventData eventData){
		if (onExit != null) onExit(gameObject);
	}
}
