using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A 3D model of the menu: answers its return event (ModelEvent) with its object, and a drag (between
/// its begin and end) turns it about the vertical axis, a degree per unit dragged.
/// </summary>
public abstract class UIDragModel : MonoBehaviour
{
    bool m_dragging;

    protected abstract string ModelEvent { get; }

    void Awake()
    {
        vp_GlobalEventReturn<GameObject>.Register(ModelEvent, GetSelf);
    }

    void OnDestroy()
    {
        vp_GlobalEventReturn<GameObject>.Unregister(ModelEvent, GetSelf);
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
