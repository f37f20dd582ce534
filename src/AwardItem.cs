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
        // A weapon's picture is in the weapon table (wpn_config), not in items.
        transform.Find("Icon").GetComponent<Image>().sprite = info.objectType == GameDefine.EN_ObjectType.ObjectWeapon
            ? IconManager.Instance.GetSpriteByImgName(wpnConfig.Instance().getById(iconId.ToString(), "wpn_config"))
            : IconManager.Instance.GetSpriteOfItemByItemId(iconId);
        transform.Find("Board").GetComponent<Image>().sprite = IconManager.Instance.GetSpriteOfBoardByTypeAndId(info.objectType, info.objectId);
        transform.Find("Num").GetComponent<Text>().text = "x" + info.objectNum;
    }
}
