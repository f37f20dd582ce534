using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The menu's 3D weapon: answers "GetUIWeapon" with its object, and a drag (between its begin and
/// end) turns it about the vertical axis, a degree per unit dragged.
/// </summary>
public class UIWeaponController : MonoBehaviour
{
    bool m_dragging;

    void Awake()
    {
        vp_GlobalEventReturn<GameObject>.Register("GetUIWeapon", GetSelf);
    }

    void OnDestroy()
    {
        vp_GlobalEventReturn<GameObject>.Unregister("GetUIWeapon", GetSelf);
    }

    GameObject GetSelf()
    {
        return gameObject;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        m_dragging = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (m_dragging)
        {
            transform.eulerAngles -= new Vector3(0, eventData.delta.x, 0);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        m_dragging = false;
    }
}
