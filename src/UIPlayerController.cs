using UnityEngine.EventSystems;

/// <summary>
/// The menu's 3D player, turned by a drag on the player's area; answers "GetUIPlayer".
/// </summary>
public class UIPlayerController : UIDragModel
{
    protected override string ModelEvent { get { return "GetUIPlayer"; } }

    public void OnDrop(PointerEventData eventData)
    {
        OnEndDrag(eventData);
    }
}
