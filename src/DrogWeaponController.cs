/*
 * Relays begin-drag, drag and end-drag events from this UI element to the UIWeaponController found
 * through the global "GetUIWeapon" event. It also resets that controller's rotation whenever this
 * element is enabled again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class DrogWeaponController : MonoBehaviour, IEventSystemHandler, IBeginDragHandler, IEndDragHandler,  IDragHandler
{
	private UIWeaponController m_UIWeaponController;
	
	void Awake ()
	{

	}
	
	void OnDestroy ()
	{
		
	}
	
	// Use this for initialization
	void Start ()
	{
        GameObject uiObj = vp_GlobalEventReturn<GameObject>.Send("GetUIWeapon");
        if (uiObj != null)
        {
			m_UIWeaponController = uiObj.GetComponent<UIWeaponController>();
		}
	}

	#region IBeginDragHandler implementation
	
	public void OnBeginDrag (PointerEventData eventData)
	{
		m_UIWeaponController.OnBeginDrag(eventData);
	}
	
	#endregion
	
	#region IDragHandler implementation
	
	public void OnDrag (PointerEventData eventData)
	{
		m_UIWeaponController.OnDrag(eventData);
	}
	
	#endregion
	
	#region IEndDragHandler implementation
	
	public void OnEndDrag (PointerEventData eventData)
	{
		m_UIWeaponController.OnEndDrag(eventData);
	}
	
	#endregion

	void OnEnable(){
		if (m_UIWeaponController != null) {
			// Unity runs OnEnable before Start, so on the first enable the controller is still
			// null and nothing is reset. Later enables restore the fixed Euler angles (270, 96,
			// 0).
			m_UIWeaponController.transform.eulerAngles = new Vector3(270, 96, 0);
		}
	}
}
