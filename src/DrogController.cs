/*
 * Forwards the begin-drag, drag, end-drag and drop events this UI element receives to the
 * UIPlayerController on the object returned by the global "GetUIPlayer" event. Clicks are received
 * but do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class DrogController : MonoBehaviour,  IPointerClickHandler, IEventSystemHandler, IBeginDragHandler, IEndDragHandler,  IDragHandler, IDropHandler
{
	private UIPlayerController m_UIPlayerController;

	void Awake ()
	{
	}

	void OnDestroy ()
	{

	}

	// Use this for initialization
	void Start ()
	{

        // The controller is resolved once, in Start. A null result leaves the field unset.
        GameObject uiObj = vp_GlobalEventReturn<GameObject>.Send("GetUIPlayer");
		if (uiObj != null) {
			m_UIPlayerController = uiObj.GetComponent<UIPlayerController>();
		}

	}


	#region IBeginDragHandler implementation

	public void OnBeginDrag (PointerEventData eventData)
	{
		m_UIPlayerController.OnBeginDrag(eventData);
	}

	#endregion

	#region IDragHandler implementation

	public void OnDrag (PointerEventData eventData)
	{
		m_UIPlayerController.OnDrag(eventData);
	}

	#endregion

	#region IPointerClickHandler implementation

	/// <summary>
	/// The body is empty, but implementing the interface means the event system delivers clicks to
	/// this element instead of to a click handler on a parent.
	/// </summary>
	public void OnPointerClick (PointerEventData eventData)
	{

	}

	#endregion

	#region IEndDragHandler implementation

	public void OnEndDrag (PointerEventData eventData)
	{
		m_UIPlayerController.OnEndDrag(eventData);
	}

	#endregion

	#region IDropHandler implementation

	public void OnDrop (PointerEventData eventData)
	{
		m_UIPlayerController.OnDrop(eventData);
	}

	#endregion
}
