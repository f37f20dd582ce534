using System.Collections.Generic;

/// <summary>
/// The game's shared types.
/// </summary>
public static class GameDefine
{
    /// <summary>每日记录</summary>
    public enum DailyDataType
    {
        e_killNum = 1,
        e_headShoot = 2,
        e_showVip = 3,
    }

    /// <summary>商城页签, the shop table's "type" (scoll1..scoll4)</summary>
    public enum EN_GoodType
    {
        GoodGold = 1,
        GoodDiamond = 2,
        GoodWeapen = 3,
        GoodPresent = 4,
    }

    /// <summary>道具种类, the items table's "items_type"</summary>
    public enum EN_ItemType
    {
        ItemComponent = 2,  //部件
    }

    /// <summary>奖励物品种类</summary>
    public enum EN_ObjectType
    {
        ObjectGold = 1,
        ObjectDiamond = 2,
        ObjectItem = 3,
        ObjectWeapon = 4,
        ObjectEnergy = 5,
    }

    /// <summary>货币, also the slot of a shop entry's currency sprite</summary>
    public enum EN_UnitType
    {
        UnitNull = 0,
        UnitGold = 1,
        UnitDiamond = 2,
        UnitRMB = 3,
    }

    public enum E_GameState
    {
        E_Normal,
        E_God,      //上帝模式，不受伤害
    }

    /// <summary>玩家姿态, answered to ROLESTATE</summary>
    public enum RoleActionType
    {
        E_Stand,
        E_Crouch,
    }

    /// <summary>
    /// One reward: what, which and how many.
    /// </summary>
    public struct ObjectInfo
    {
        public EN_ObjectType objectType;
        public int objectId;
        public int objectNum;

        /// <summary>
        /// A table row's rewards: the '|' lists in its obj_type, obj_id and obj_num columns.
        /// </summary>
        public static List<ObjectInfo> Read(CSVReader table, string id)
        {
            string[] types = table.getArrayById(id, "obj_type");
            string[] ids = table.getArrayById(id, "obj_id");
            string[] nums = table.getArrayById(id, "obj_num");
            List<ObjectInfo> list = new List<ObjectInfo>();
            for (int i = 0; i < types.Length; i++)
            {
                ObjectInfo info = new ObjectInfo();
                info.objectType = (EN_ObjectType)int.Parse(types[i]);
                info.objectId = int.Parse(ids[i]);
                info.objectNum = int.Parse(nums[i]);
                list.Add(info);
            }
            return list;
        }
    }
}
