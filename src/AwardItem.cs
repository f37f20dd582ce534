using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One reward shown in a list: its icon ("Icon"), frame ("Board") and count ("Num").
/// </summary>
public class AwardItem : MonoBehaviour
{
    public void UpdateUI(GameDefine.ObjectInfo info)
    {
        // Gold, diamonds and energy have fixed icon ids (IconManager); other rewards use their own.
        int iconId = info.objectId;
        switch (info.objectType)
        {
            case GameDefine.EN_ObjectType.ObjectGold: iconId = 9999; break;
            case GameDefine.EN_ObjectType.ObjectDiamond: iconId = 8888; break;
            case GameDefine.EN_ObjectType.ObjectEnergy: iconId = 7777; break;
        }
        transform.Find("Icon").GetComponent<Image>().sprite = IconManager.Instance.GetSpriteOfItemByItemId(iconId);
        transform.Find("Board").GetComponent<Image>().sprite = IconManager.Instance.GetSpriteOfBoardByTypeAndId(info.objectType, info.objectId);
        transform.Find("Num").GetComponent<Text>().text = "x" + info.objectNum;
    }
}
