using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// What an item does when used: a grenade, fire bomb or bullet effect. Read from the `item_use` table:
/// its damage range, the radius it reaches and, for burning ground, how long it burns and how often it hurts.
/// </summary>
public class ItemUseData
{
    public int item_ID = -1;
    public int Item_type;
    public float Item_range;
    public ObscuredFloat Item_damage_lower;
    public ObscuredFloat Item_damage_upper;
    public float Shot_time;
    public float Shot_gap;

    public void LoadDataById(string id)
    {
        item_use table = item_use.Instance();
        int.TryParse(id, out item_ID);
        Item_type = table.getIntById(id, "item_type");
        Item_range = table.getFloatById(id, "item_range");
        Item_damage_lower = table.getFloatById(id, "item_damage_lower");
        Item_damage_upper = table.getFloatById(id, "item_damage_upper");
        Shot_time = table.getFloatById(id, "shot_time");
        Shot_gap = table.getFloatById(id, "shot_gap");
    }
}
