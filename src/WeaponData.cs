using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>A weapon from the `wpn_all` table: its model, type (1 pistol, 2 all-round, 3 sniper, 4 fire), attack and special bullet.</summary>
public class WeaponData
{
    public string wpn_model;
    public ObscuredInt wpn_type;
    public float wpn_atk;
    public ItemUseData BulletItem = new ItemUseData();

    public void LoadDataById(string id)
    {
        wpn_all table = wpn_all.Instance();
        wpn_model = table.getById(id, "wpn_model");
        wpn_type = table.getIntById(id, "wpn_type");
        wpn_atk = table.getFloatById(id, "wpn_atk");
        BulletItem.LoadDataById(table.getById(id, "item_ID"));
    }

    /// <summary>Type 2 weapons (and the snipers and RPG men forced to it) carry a laser sight.</summary>
    public void CreateLaser(GameObject owner, Transform laser)
    {
        laser.GetComponent<LaserOwer>().m_hasLaser = wpn_type == 2;
    }
}
