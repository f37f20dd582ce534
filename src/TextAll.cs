/*
 * Fixed UI text for equipment: five stat label strings, the max-level mark, and the upgrade title
 * and cost labels.
 */
using UnityEngine;

public static class TextAll 
{
	public static readonly string[] EQUIP_OTHER_NAME = {"暴 击 率：","换弹加速：", "道具冷却：", "移动速度：","道具加成："};
	public static readonly string EQIP_MAX = "MAX";
	public static readonly string EQIP_LEVELUP = "装备升级";
	public static readonly string EQIP_LEVELUPCONSUME = "消耗:";
}
