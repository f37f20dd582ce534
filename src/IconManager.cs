/*
 * Loads UI sprites by resource name, mapping item ids through the items table and item quality to
 * coloured board backgrounds. One eagerly created instance is shared through Instance, and each
 * request loads from Resources again.
 */
using UnityEngine;

public class IconManager
{
    private static IconManager m_instance = new IconManager();

    public static IconManager Instance
    {
        get { return m_instance; }
    }

    Sprite GetSpriteOfDiamond()
    {
        return GetSpriteByImgName("z_zuanshi");
    }

    Sprite GetSpriteOfGold()
    {
        return GetSpriteByImgName("z_jingbi");
    }

    /// <summary>
    /// Four ids map straight to fixed sprites before the items table is consulted; any other id
    /// uses its items_pic column as the resource name.
    /// </summary>
    public Sprite GetSpriteOfItemByItemId(int id)
    {
        if (id == 8888)
            return GetSpriteOfDiamond();
        if (id == 9999)
            return GetSpriteOfGold();
        if (id == 7777)
            return GetSpriteByImgName("icon_tl");
        if (id == 1234)
            return GetSpriteByImgName("luckBag");

        return GetSpriteByImgName(items.Instance().getById(id.ToString(), "items_pic"));
    }

    public Sprite GetSpriteOfBoardByTypeAndId(GameDefine.EN_ObjectType type, int objId)
    {
        // Only items of the component type get a board coloured by their items_value quality;
        // every other object gets the normal board.
        if (type == GameDefine.EN_ObjectType.ObjectItem)
        {
            GameDefine.EN_ItemType itemType = (GameDefine.EN_ItemType)items.Instance().getIntById(objId.ToString(), "items_type");
            if (itemType == GameDefine.EN_ItemType.ItemComponent)
            {
                int qualityId = items.Instance().getIntById(objId.ToString(), "items_value");
                return GetSpriteOfColorById(qualityId);
            }
        }

        return GetSpriteOfColorById(-1);
    }

    Sprite GetSpriteOfColorById(int qualityId)
	{
		// Qualities 0 to 3 each select a board; any other value, including -1, falls back to the
		// normal one.
		switch (qualityId) 
		{
		    case 0:
			    return GetSpriteByImgName("contianer_bag_normal");
		    case 1:
			    return GetSpriteByImgName("contianer_bag_green");
		    case 2:
			    return GetSpriteByImgName("contianer_bag_blue");
		    case 3:
			    return GetSpriteByImgName("contianer_bag_perpul");
		    default:
			    return GetSpriteByImgName("contianer_bag_normal");
		}
	}

    public Sprite GetSpriteByImgName(string name)
    {
        // A missing sprite is logged and null is returned, so callers receive null rather than an
        // exception.
        Sprite coverSprite = Resources.Load(name,typeof(Sprite)) as Sprite;
        if (coverSprite == null)
        {
            LogSystem.Logger.LogError("can not load "+name);
        }
        return coverSprite;
    }
}
