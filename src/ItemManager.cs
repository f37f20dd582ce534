using UnityEngine;

/// <summary>The player's battle items (skills, special bullets, ...) by id, kept in the save.</summary>
public class ItemManager
{
    public static readonly ItemManager instance = new ItemManager();

    public void AddItem(int itemId, int count)
    {
        PlayerPrefs.SetInt("Item_" + itemId, GetItemCount(itemId) + count);
    }

    public int GetItemCount(int itemId)
    {
        return PlayerPrefs.GetInt("Item_" + itemId, 0);
    }
}
