/*
 * Builds analytics records for game events: currency gain and spend, item and material flow,
 * purchases and paywall views, level results, stars, missions, guide steps and button clicks. Each
 * record goes into one shared dictionary of string fields keyed data1 to data3, with labels looked
 * up in string arrays indexed by the enum values declared here. Every reporting method clears that
 * dictionary before filling it, so it holds only the most recent record. Purchase reports go from
 * DataEyeForView, DataEyeForClose and DataEyeForBuy through DataEyeForPay, which prices the goods
 * via BuyManager, converts the kind with GetIdType and branches to buyItem or ViewItem. Currency
 * spending goes through Lost and currency gain through Gain, which take their reason labels from
 * different tables.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System;
using System.Collections.Generic;
using DG.Tweening;


/// <summary>
/// Eagerly created singleton reached through instance. All reporting methods share the m_dic field,
/// so two calls must not fill it at the same time.
/// </summary>
public class DataReportManager
{
    //道具产出与消耗
    public enum EN_ITEMBUY
    {


        /// <summary>
        /// Values run without gaps from 1 to 59, so each one doubles as an index into m_itemBuy.
        /// GetIdType produces these values from shop kinds, and Lost, buyItem, ViewItem and the
        /// item methods use them to look up labels.
        /// </summary>
        ITEM_WEAPONGOLDAK = 1,//武器商店-黄金AK
        ITEM_WEAPONFRF2 = 2,
        ITEM_WEAPONGOLDM82A1 = 3,
        ITEM_WEAPONAWP = 4,
        ITEM_WEAPONMG3 = 5,
        ITEM_WEAPONXingHong = 6,
        ITEM_BUFF = 7,
        ITEM_GRENADEX5 = 8,
        ITEM_HEALTHBAGX5 = 9,//上阵保险
        ITEM_RPGX5 = 10,
        ITEM_FINALGUN = 11,//终极枪神礼包
        ITEM_ITEMBAG = 12,//道具补给礼包
        ITEM_JUJIGUN = 13,
        ITEM_TUJIGUN = 14,
        ITEM_GRENADEBUJI = 15,
        ITEM_RPGBUJI = 16,
        ITEM_GRENADEPROFESSER = 17,
        ITEM_RPGPROFESSER = 18,
        ITEM_NEWBIRDBAG = 19,
        ITEM_REVIVE = 20,
        ITEM_VIP = 21,
        ITEM_SMALLGOLD = 22,//一小箱黄金
        ITEM_BIGGOLD = 23,
        ITEM_BIGBigGOLD = 24,
        ITEM_VERYBIGGOLD = 25,
        ITEM_SMALLDIAMOND = 26,
        ITEM_BIGDIAMOND = 27,
        ITEM_BIGBigDIAMOND = 28,
        ITEM_VERYBIGDIAMOND = 29,
        ITEM_GRENADE = 30,//手雷
        ITEM_HEALTH = 31,
        ITEM_RPG = 32,
        ITEM_DIAMOND = 33,
        ITEM_GOLD = 34,
        ITEM_PAGM4A1 = 35,
        ITEM_PAGMG4 = 36,
        ITEM_SPECIALBULLET = 37,
        ITEM_MAXLEVEL = 38,
        ITEM_CHEAPREBORN = 39,
        ITEM_CHEAPGIFT = 40,
        ITEM_CUREBAG4 = 41,
        ITEM_XUNZHANG = 42,
        ITEM_ZHIZUNXUNZHANG = 43,
        ITEM_WEAPONUP = 44,
        ITEM_EQUIPUP = 45,
        ITEM_SKILL1 = 46,
        ITEM_PAGSCAR = 47,
        ITEM_PAGDRAGON = 48,
        ITEM_PAGJTL = 49,
        ITEM_WEAPONFAL = 50,
        ITEM_WEAPONKAC = 51,
        ITEM_WEAPONSVD = 52,
        ITEM_WEAPONQBU = 53,
        ITEM_WEAPONRPK = 54,
        ITEM_SMALLXUNZHANG = 55,
        ITEM_ELITE = 56,
        ITEM_UNKNOW = 57,
		ITEM_3X_BIGDIAMOND = 58,
		ITEM_4X_BIGDIAMOND = 59,

    }
    //    装备位武器产出与消耗获取途径
    //道具来源
    public enum EN_ITEMSOURCE
    {
        /// <summary>
        /// Values run from 1 to 25 and index m_itemSource. Gain, the int-reason item overloads,
        /// ConsumeItemForUp, buyItem and ViewItem use that table for their reason label, and
        /// POP_PLACE holds one of these values as the default popup reason.
        /// </summary>
        ITEM_SHOP = 1,//商店购买
        ITEM_BAG = 2,//礼包开出
        ITEM_BUFF = 3,//上阵购买
        ITEM_COSUME = 4,//游戏消耗
        ITEM_DIALOGOPEN = 5,//付费弹窗
        ITEM_SELL = 6,//出售
        ITEM_LEVELUP = 7,//升级消耗
        ITEM_GIVE = 8,//系统赠送
        ITEM_ENEMYFALL = 9,//关卡掉落
        ITEM_SIGN = 10,//签到获得
        ITEM_ACTIVITY = 11,//运营活动
        ITEM_ENDLESSSORCE = 12,//无尽积分
        ITEM_ENDLESSRANK = 13,//无尽排名
        ITEM_MISSION = 14,//任务奖励
        ITEM_EXCHANGE = 15,//兑换获得
        ITEM_FIGHT = 16,//关卡内购买
        ITEM_STARS = 17,//通关星级奖励
        ITEM_WEAPON = 18,//武器界面内购买
        ITEM_successPush = 19,//胜利结算前弹出
        ITEM_failPush = 20,//失败复活框消失后弹出
        ITEM_shopPush = 21,//进入商城页面弹出
        ITEM_returnPush = 22,//返回主界面弹出
        ITEM_enterPush = 23,//非新用户第一次进入主界面弹出
        ITEM_endnessPush = 24,//进入无尽排行榜界面弹出
		ITEM_GUID = 25,//引导
    }
    //装备位类型
    public enum EN_PART_TYPE
    {
        /// <summary>
        /// Values 1 to 5 index m_partLevelUp in EquipLevelUp, so the order here must match that
        /// array.
        /// </summary>
        EYE = 1,
        BDU = 2,//作战服
        SHOES = 3,//靴子
        GLOVE = 4,//手套
        ARMOR = 5,//防弹衣
    }
    //结束方式_ 玩家 monsterType主动退出重玩超时
    public enum EN_LEVELFAIL
    {
        /// <summary>
        /// Values 1 to 6 index m_failReason in levelRecord. ENTER is the one value for which
        /// levelRecord leaves out the elapsed-time field.
        /// </summary>
        FAIL_DEAD = 1,
        FAIL_EXIT = 2,
        FAIL_RESET = 3,
        FAIL_TIMEOVER = 4,
        SUCESS = 5,
        ENTER = 6
    }
    //金额类型
    public enum EN_MONEYTYPE
    {
        /// <summary>
        /// Values 1 to 3 index m_moneyType. DataEyeForPay only ever produces RMB or DIAMOND, so the
        /// GOLD value reaches the reports only through useGold and getGoldNew.
        /// </summary>
        MONEY_DIAMOND = 1,
        MONEY_RMB = 2,
        MONEY_GOLD = 3

    }
    //道具类型
    public enum EN_ITEMTYPE
    {
        /// <summary>
        /// GetIdType returns one of these values as the second element of its result. The labels in
        /// m_itemType follow the same 1 to 11 order.
        /// </summary>
        ITEM_WEAPON = 1,//武器
        ITEM_BAG = 2,//礼包
        ITEM_MONEY = 3,//虚拟币
        ITEM_ITEM = 4,//关卡道具
        ITEM_WEAPONPART = 5,//枪械部件
        ITEM_EQUIP = 6,//装备部件
        ITEM_MEDAL = 7,//勋章
        ITEM_SPECIALCLIP = 8,//特种弹夹
        ITEM_OTHER = 9,//其他提升
        ITEM_SKILL = 10,//技能
        ITEM_UNKNOW = 11//未知
    }

    /// <summary>
    /// Labels indexed by EN_PART_TYPE. Index 0 is blank because the enum starts at 1, and a type
    /// outside 0 to 5 throws IndexOutOfRangeException in EquipLevelUp.
    /// </summary>
    private string[] m_partLevelUp = {
        string.Empty,
        "防具-眼镜",
        "防具-作战服",
        "防具-靴子",
        "防具-手套",
        "防具-防弹衣"
    };
    /// <summary>
    /// Labels indexed by EN_LEVELFAIL values 1 to 6; slot 0 is a blank placeholder. For example,
    /// failReason 4 yields the timeout label.
    /// </summary>
    private string[] m_failReason =  {
        string.Empty,
        "玩家死亡",
        "主动退出",
        "主动重玩",
        "超时失败",
        "成功",
        "关卡进入",
    };

    /// <summary>
    /// Indexed directly by EN_ITEMBUY values, so entry N must describe item N. Index 0 is a blank
    /// placeholder because the enum starts at 1. Entry 57 is the unknown-item label (ITEM_UNKNOW),
    /// and entries 58 and 59 are what ITEM_3X_BIGDIAMOND and ITEM_4X_BIGDIAMOND resolve to. Adding
    /// an enum member means inserting its label at the matching position.
    /// </summary>
    private string[] m_itemBuy =  {
                                     string.Empty,
                                     "武器商店-黄金AK",
                                     "武器商店-老兵FRF2",
                                     "武器商店-黄金巴雷特M82A1",
                                     "武器商店-AWP",
                                     "武器商店-MG3",
                                     "武器商店-猩红",//6
                                     "上阵祝福",
                                     "上阵手雷X5",
                                     "上阵医疗包X5",
                                     "上阵火箭筒X5",
                                     "终极枪神礼包￥25",//11
                                     "道具补给礼包￥4",
                                     "狙击枪神礼包￥8",
                                     "突击枪神礼包￥8",
                                     "手雷补给礼包￥2",//15
                                     "火箭筒补给礼包￥2",
                                     "手雷专家礼包￥6",
                                     "火箭筒专家礼包￥6",
                                     "新手礼包￥1",
                                     "复活礼包￥2",//20
                                     "VIP礼包￥6",
                                     "一小箱黄金￥2",
                                     "一大箱黄金￥10",
                                     "大箱黄金￥20",
                                     "超大箱黄金￥30",//25
                                     "一小箱钻石￥2",
                                     "一大箱钻石￥6",
                                     "大箱钻石￥15",
                                     "超大箱钻石￥25",
                                     "手雷",//30
                                     "医疗包",//31
                                     "火箭筒",//32
                                     "钻石",//33
                                     "金币",//34
                                     "领取武器-M4A1",
                                     "领取武器-MG4",
                                     "特殊弹夹",
                                     "一键升级",
                                     "0.1元复活礼包",
                                     "超值礼包￥0.1",//40
                                     "医疗包补给￥4",
                                     "勋章礼包",
                                     "至尊勋章礼包",
                                     "武器升级",
                                     "装备升级",
                                     "技能1天神",
                                     "领取武器-SCAR",
                                     "领取武器-DRAGON",
                                     "领取武器-JTL",
                                     "武器商店-FAL",
                                     "武器商店-KAC",
                                     "武器商店-SVD",
                                     "武器商店-QUB",
                                     "武器商店-RPK",
                                     "勋章补给￥0.1",
                                     "精英枪神礼包￥8",
                                     "未知物品",
                                     "大箱黄金￥188",
                                     "大箱黄金￥488",
                                 };

    /// <summary>
    /// Labels indexed by EN_ITEMTYPE. Slot 0 is blank and slots 1 to 11 follow the enum order, so a
    /// new enum member needs its label at the matching index.
    /// </summary>
    private string[] m_itemType = {
                                     string.Empty,
                                     "武器",//1
                                     "礼包",
                                     "虚拟币",
                                     "关卡道具",
                                     "枪械部件",//5
                                     "装备部件",
                                     "勋章",
                                     "特种弹夹",
                                     "其他提升",
                                     "技能",
                                     "未知"
                                 };

    /// <summary>
    /// Labels indexed by EN_ITEMSOURCE, 26 slots from 0 to 25. For example, reason 17 gives the
    /// star-reward label that Gain extends with a chapter number.
    /// </summary>
    private string[] m_itemSource =  {
                                        string.Empty,
                                        "商店购买",//1
                                        "礼包开出",
                                        "上阵购买",
                                        "游戏消耗",
                                        "付费弹窗",//5
                                        "出售",
                                        "升级消耗",
                                        "系统赠送",
                                        "关卡掉落",
                                        "签到获得",
                                        "运营活动",
                                        "无尽积分",
                                        "无尽排名",//13
                                        "任务奖励",
                                        "兑换获得",
                                        "关卡内购买",
                                        "通关星级奖励",//17
                                        "武器界面内购买",
                                        "胜利结算前弹出",
                                        "失败复活框消失后弹出",
                                        "进入商城页面弹出",
                                        "返回主界面弹出",
                                        "非新用户第一次进入主界面弹出",
                                        "进入无尽排行榜界面弹出",
										"引导",
                                    };

    /// <summary>
    /// Labels indexed by EN_MONEYTYPE, with slot 0 blank. Slot 2 is the literal RMB.
    /// </summary>
    private string[] m_moneyType = {
                                      string.Empty,
                                      "钻石",//1
                                      "RMB",
                                      "金币"
                                  };

    /// <summary>
    /// Holds the latest record as data1 to data3 string pairs. Dictionary.Add throws
    /// ArgumentException on a repeated key, which is why every method calls Clear before it adds
    /// anything.
    /// </summary>
    private Dictionary<string, string> m_dic = new Dictionary<string, string>();
    /// <summary>
    /// Default reason used by the DataEyeFor methods when they get -1. DataEyeForClose and
    /// DataEyeForBuy reset it to ITEM_SHOP after use; DataEyeForView leaves it as it is.
    /// </summary>
    public EN_ITEMSOURCE POP_PLACE = EN_ITEMSOURCE.ITEM_SHOP;
    /// <summary>
    /// Chapter input for Gain. When the reason is ITEM_STARS, Gain passes this value to
    /// GlobalData.getLevelPage, so set it before reporting a star reward.
    /// </summary>
    public int STARS_TEMP = 1;
    /// <summary>
    /// Starting point for the durations in levelRecord. It is first set when the singleton is
    /// built, and being public it can be reset; levelRecord reports Time.time minus whatever value
    /// it holds.
    /// </summary>
    public float GameBeginTime = Time.time;

    /// <summary>
    /// Created once when the type is initialised. The private constructor below rules out any other
    /// instance.
    /// </summary>
    public static readonly DataReportManager instance = new DataReportManager();
    /// <summary>
    /// Set by ViewItem for a view report (pay 2) and kept until the next view replaces it.
    /// </summary>
    private string orderId = string.Empty;

    /// <summary>
    /// Private so that instance stays the only object of this class.
    /// </summary>
    private DataReportManager()
    {
    }

    public void DataReportInit()
    {
        if (!FunctionSwitch.DATAREPORTCLOSE)
        {

        }
    }
    /// <summary>
    /// 装备部件强化
    /// </summary>
    /// <param name="type">2 EN_PART_TYPE</param>
    /// <param name="level">1</param>
    /// <param name="pay">2</param>
    /// <param name="moneyCount">7</param>
    public void EquipLevelUp(int type, int level, EN_MONEYTYPE pay, int moneyCount)
    {
        // Clearing first keeps the Add calls below from colliding with keys left by an earlier
        // record.
        m_dic.Clear();
        string eventCounter1 = "强化";
        // type must be an EN_PART_TYPE value; for example, 4 selects the glove label. A value
        // above 5 throws.
        m_dic.Add("data1", m_partLevelUp[type]);
        m_dic.Add("data2", m_moneyType[(int)pay]);
        // Adding an empty string turns the number into text with its ToString form; for example,
        // 150 becomes "150".
        m_dic.Add("data3", moneyCount + string.Empty);

    }

    /// <summary>
    /// 枪械部件强化
    /// </summary>
    /// <param name="level">1</param>
    /// <param name="pay">5</param>
    /// <param name="moneyCount">2</param>
    public void GunLevelUp(string name, int level, EN_MONEYTYPE pay, int moneyCount)
    {
        // Same layout as EquipLevelUp, except that data1 is the caller's name as passed rather
        // than a looked-up label.
        m_dic.Clear();
        string eventCounter1 = "强化";
        m_dic.Add("data1", name);
        m_dic.Add("data2", m_moneyType[(int)pay]);
        m_dic.Add("data3", moneyCount + string.Empty);
    }
    /// <summary>
    /// 记录金币使用
    /// </summary>
    /// <param name="reason">5</param>
    /// <param name="use">3  </param>
    /// <param name="left">原剩余</param>
    public void useGold(int reason, double use, long left)
    {
        // reason reaches Lost, which looks it up in m_itemBuy, so it must be an EN_ITEMBUY value
        // from 1 to 59, not an EN_ITEMSOURCE value.
        Lost((int)EN_MONEYTYPE.MONEY_GOLD, reason, use, left);
    }
    private void Lost(int mtype, int reason, double num, long left)
    {
        // Only diamond spending goes through this extra step; gold spending skips it. num is
        // passed as the money amount with a count of 1.
        if (mtype == (int)EN_MONEYTYPE.MONEY_DIAMOND)
        {
            GetItemByUseVirtu(m_itemBuy[reason], 1, num);
        }
        string levelSuffix = string.Empty;
        // The "_levelName" suffix is added only while the next scene name
        // contains the battle scene prefix, so spending in menus has no level tag.
        if (GlobalData.m_nextScene != null && GlobalData.m_nextScene.IndexOf(GlobalData.PRE_BATTLESCENE_NAME) > -1)
        {
            levelSuffix = "_" + GlobalData.GetCurrentSelectLevelName();

        }
        // Clearing happens after the diamond branch and before the fields are built, so each spend
        // record starts from an empty dictionary.
        m_dic.Clear();
        string eventCounter1 = "虚拟币消耗";
        m_dic.Add("data1", m_moneyType[mtype]);
        // num is a double, so whole amounts print without a fraction (200 gives "200") and
        // fractional ones with it (1.5 gives "1.5").
        m_dic.Add("data2", num + string.Empty);
        // Example: with reason 30 while a battle scene is pending and the selected level name is
        // L5, data3 is the reason-30 label followed by "_L5"; outside battle it is just the label.
        m_dic.Add("data3", m_itemBuy[reason] + levelSuffix);
    }
    /// <summary>
    /// Unlike Lost, reason here indexes m_itemSource, so callers pass an EN_ITEMSOURCE value from 1
    /// to 25.
    /// </summary>
    private void Gain(int mtype, int reason, long num, long left)
    {
        if (mtype == (int)EN_MONEYTYPE.MONEY_DIAMOND)
        {
        }
        m_dic.Clear();
        string eventCounter1 = "虚拟币获取";
        m_dic.Add("data1", m_moneyType[mtype]);
        m_dic.Add("data2", num + string.Empty);
        // Only star rewards get a chapter suffix; every other source uses its plain label.
        if (reason == (int)EN_ITEMSOURCE.ITEM_STARS)
        {

            // The chapter comes from GlobalData.getLevelPage applied to STARS_TEMP, so this label
            // depends on STARS_TEMP having been set for the level that earned the reward.
            m_dic.Add("data3", m_itemSource[reason] + "(第" + GlobalData.getLevelPage(STARS_TEMP) + "章)");
        }
        else
        {
            m_dic.Add("data3", m_itemSource[reason]);
        }
    }
    /// <summary>
    /// 关卡星级
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <param name="c"></param>
    public void GetStars(int a, int b, int c)
    {
        // Counts how many of the three star slots are positive; zero and negative values both
        // count as not earned. Example: a=1, b=0, c=3 gives 2, so data2 is "2星" and data3 is
        // "1_0_3".
        int data2 = 0;
        if (a > 0) data2++;
        if (b > 0) data2++;
        if (c > 0) data2++;

        m_dic.Clear();
        string eventCounter1 = "关卡星级";
        m_dic.Add("data1", GlobalData.GetCurrentSelectLevelName());
        m_dic.Add("data2", data2 + "星");
        m_dic.Add("data3", a + "_" + b + "_" + c);
    }
    public void RecordFightButton(string name)
    {
        // Only data1 and data2 are set. data2 is the currently selected level name, whether or not
        // a battle is running.
        m_dic.Clear();
        string eventCounter1 = "按钮点击";
        m_dic.Add("data1", name);
        m_dic.Add("data2", GlobalData.GetCurrentSelectLevelName());
    }

    /// <summary>
    /// 记录虚拟金币获得
    /// </summary>
    /// <param name="num">获得金币数</param>
    /// <param name="left">剩余金币数</param>
    public void getGoldNew(int reason, long num, long left)
    {
        // reason is an EN_ITEMSOURCE value that indexes m_itemSource through Gain; passing 17 adds
        // the chapter suffix.
        Gain((int)EN_MONEYTYPE.MONEY_GOLD, reason, num, left);
    }
    /// <summary>
    /// 使用钻石
    /// </summary>
    /// <param name="kindid">购买商品类型</param>
    /// <param name="use">钻石使用数</param>
    /// <param name="left">剩余钻石数</param>
    public void useDiamond(BuyManager.EN_KindType kindid, long use, long left)
    {
        // idType[0] is the EN_ITEMBUY index used as the spend reason; idType[1], the item type, is ignored
        // here.
        int[] idType = GetIdType(kindid);
        // The diamond slot sends this through the diamond branch in Lost.
        Lost((int)EN_MONEYTYPE.MONEY_DIAMOND, idType[0], use, left);
    }
    /// <summary>
    /// 获得钻石
    /// </summary>
    /// <param name="reason">获得原因</param>
    /// <param name="num">获得钻石数</param> 
    /// <param name="left">剩余</param>
    public void getDiamondNew(int reason, long num, long left)
    {
        // Goes through the same path as getGoldNew but selects the diamond money label.
        Gain((int)EN_MONEYTYPE.MONEY_DIAMOND, reason, num, left);
    }
    /// <summary>
    /// 使用体力
    /// </summary>
    /// <param name="reason">购买原因</param>
    /// <param name="use">体力使用数</param>
    public void useEnergy(string reason, int use)
    {
    }
    /// <summary>
    /// 获得体力
    /// </summary>
    /// <param name="reason">3：虚拟币购买；4：付费购买；5：签到获得</param>
    /// <param name="num">获得体力数</param>
    public void getEnergy(int reason, int num)
    {
    }
    /// <summary>
    /// 引导
    /// </summary>
    /// <param name="guideId">引导步骤 </param>
    public void guideRecord(int guideId)
    {

        // The guide step is written as plain decimal text; for example, guideId 12 becomes "12".
        string eventCounter1 = "新手引导";
        m_dic.Clear();
        m_dic.Add("data1",guideId.ToString());
    }
    /// <summary>
    /// 任务完成记录
    /// </summary>
    /// <param name="missionType">任务种类 主线任务，每日任务，签到任务，累计签到</param>
    /// <param name="mission">mission数量或名字</param>
    public void MissionComplete(MissionDataManager.EN_MissionType missionType, string mission)
    {

        string eventCounter1 = "任务";
        m_dic.Clear();
        // Only the four listed mission types produce fields. Any other type leaves the dictionary
        // empty after the Clear above.
        switch (missionType)
        {
            case MissionDataManager.EN_MissionType.e_mainLine:
                m_dic.Add("data1", "主线");
                m_dic.Add("data2", mission);
                break;
            case MissionDataManager.EN_MissionType.e_daily:
                m_dic.Add("data1", "日常");
                m_dic.Add("data2", mission);
                break;
            case MissionDataManager.EN_MissionType.e_attMonthDay:
                m_dic.Add("data1", "签到");
                m_dic.Add("data2", mission);
                break;
            case MissionDataManager.EN_MissionType.e_attMonthAll:
                m_dic.Add("data1", "累计签到");
                m_dic.Add("data2", mission);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 记录关卡结果
    /// 
    /// </summary>
    /// <param name="levelId">关卡ID</param>
    /// <param name="failReason">结束方式  主要是退出，重玩和超时，非正常结束</param>
    
    public void levelRecord(string levelId, int failReason)
    {
        m_dic.Clear();
        string eventCounter1 = "关卡使用";
        // In endless mode the caller's levelId is replaced by a fixed endless-mode label, so those
        // records do not carry a level id.
        if (GlobalData.CurModeType == EN_MODETYPE.E_Infinite)
        {
            m_dic.Add("data1", "无尽模式");
            m_dic.Add("data2", m_failReason[failReason]);
            // An ENTER record (6) marks the start of a level, so no duration is added; every other
            // result adds data3.
            if (failReason != (int)EN_LEVELFAIL.ENTER)
            {
                // The duration is in seconds as a float string. For example, with GameBeginTime at
                // 100 and Time.time at 163.5, data3 is "63.5".
                m_dic.Add("data3", (Time.time - GameBeginTime).ToString()); 
            }
        }
        else
        {
            m_dic.Add("data1", levelId);
            m_dic.Add("data2", m_failReason[failReason]);
            if (failReason != (int)EN_LEVELFAIL.ENTER)
            {
                m_dic.Add("data3", (Time.time - GameBeginTime).ToString());
            }
        }
    }

    /// <summary>
    /// Unlike the other public methods, this leaves m_dic untouched. Its five strings go directly
    /// to an external analytics pay call.
    /// </summary>
    public void PaySdk(string id, string price, string result, string returnCode, string payMethod)
    {
        ZennebexDataAnalyse.pay(id, price, result, returnCode, payMethod);
    }
    public void GetItemForGame(int itemId, int itemType, int num, string reason)
    {
        m_dic.Clear();
        string eventCounter1 = "道具获得";
        // itemId must be an EN_ITEMBUY value; the reason text is stored as given.
        m_dic.Add("data1", m_itemBuy[itemId]);
        m_dic.Add("data2", num + string.Empty);
        m_dic.Add("data3", reason);
    }

    public void GetItemForGame(int itemId, int itemType, int num, int reason)
    {
        // Converts an EN_ITEMSOURCE reason into its label and then builds the record through the
        // string overload, so both overloads give the same layout.
        GetItemForGame(itemId, itemType, num, m_itemSource[reason]);
    }

    public void ConsumeItemForGame(int itemId, int itemType, int num, string reason)
    {
        m_dic.Clear();
        string eventCounter1 = "道具使用";
        // Same fields as GetItemForGame but under the item-use event name.
        m_dic.Add("data1", m_itemBuy[itemId]);
        m_dic.Add("data2", num + string.Empty);
        m_dic.Add("data3", reason);
    }

    public void ConsumeItemForGame(int itemId, int itemType, int num, int reason)
    {
        // reason must be from 0 to 25, or the m_itemSource lookup throws before any record is
        // built.
        ConsumeItemForGame(itemId, itemType, num, m_itemSource[reason]);
    }

    public void GetItemForUp(string itemname, int num, int reason)
    {
        // Resolves the source label first; data1 is the caller's material name rather than an
        // m_itemBuy label.
        GetItemForUp(itemname, num, m_itemSource[reason]);
    }

    public void GetItemForUp(string itemname, int num, string reason)
    {
        m_dic.Clear();
        string eventCounter1 = "材料产出";
        m_dic.Add("data1", itemname);
        m_dic.Add("data2", num + string.Empty);
        m_dic.Add("data3", reason);
    }

    public void ConsumeItemForUp(string itemname, int num, int reason)
    {
        m_dic.Clear();
        string eventCounter1 = "材料消耗";
        m_dic.Add("data1", itemname);
        m_dic.Add("data2", num + string.Empty);
        // Unlike GetItemForUp, there is no string-reason overload here; the index goes straight
        // into m_itemSource.
        m_dic.Add("data3", m_itemSource[reason]);
    }

    private void buyItem(int itemId,
                        int itemType,
                        int num,
                        double money,
                        int moneyType,
                        int reason
                        )
    {
        // Only RMB and diamond purchases produce anything; a gold moneyType (3) falls through both
        // branches.
        if (moneyType == (int)EN_MONEYTYPE.MONEY_RMB)
        {
            m_dic.Clear();
            string eventCounter1 = "计费点购买";
            m_dic.Add("data1", m_itemBuy[itemId]);
            // data2 of the purchase record is the name of the furthest level, not the current one.
            m_dic.Add("data2", GlobalData.GetMaxLevelName());

            // When SaveManager reports a pay count of 1, the event name becomes the first-purchase
            // name; the fields stay as they are.
            if (SaveManager.Instance.GetPayTime() == 1)
            {
                eventCounter1 = "首次购买";

            }
            // The dictionary is cleared again so the conversion record that follows replaces the
            // purchase record instead of clashing with its keys.
            m_dic.Clear();
            eventCounter1 = "计费点转换";
            m_dic.Add("data1", m_itemBuy[itemId]);
            // data3 is fixed to the success label here, which sets buy reports apart from the
            // cancel and show labels that ViewItem writes.
            m_dic.Add("data2", m_itemSource[reason]);
            m_dic.Add("data3", "成功");
        }
        else if (moneyType == (int)EN_MONEYTYPE.MONEY_DIAMOND)
        {
            // For a diamond purchase, the item label and price go to GetItemByUseVirtu with the
            // caller's count; DataEyeForPay always passes 1.
            GetItemByUseVirtu(m_itemBuy[itemId], num, money);
        }
    }
    private void GetItemByUseVirtu(string item, int num, double money)
    {

    }

    private void ViewItem(
                        int itemId,
                        int itemType,
                        int num,
                        double money,
                        int moneyType,
                        int reason,
                        int pay)
    {
        // View and close reports are recorded only for RMB goods; diamond-priced goods produce
        // nothing here.
        if (moneyType == (int)EN_MONEYTYPE.MONEY_RMB)
        {
            m_dic.Clear();
            string eventCounter1 = "计费点转换";
            m_dic.Add("data1", m_itemBuy[itemId]);
            m_dic.Add("data2", m_itemSource[reason]);
            // pay 1 (from DataEyeForClose) gives the cancel label; any other value, in practice 2
            // from DataEyeForView, gives the show label.
            m_dic.Add("data3", pay == 1 ? "取消" : "展示"); 
            if (pay == 2)
            {
                // The string is the device's unique identifier, then the current Time.time, then a
                // random float between 1 and 10, joined as text with no separator.
                orderId = SystemInfo.deviceUniqueIdentifier + Time.time + UnityEngine.Random.Range(1f, 10f);
            }
        }
    }

    public void DataEyeForView(BuyManager.EN_KindType kindId, int reason)
    {
        // -1 is the sentinel for using POP_PLACE. Any other value is taken as an EN_ITEMSOURCE
        // index as given.
        if (reason == -1)
        {
            reason = (int)POP_PLACE;
        }
        DataEyeForPay(kindId, 2, reason);
    }

    /// <summary>
    /// Example: with POP_PLACE at ITEM_failPush (20) and reason -1, the close is recorded with
    /// source 20 and POP_PLACE then returns to ITEM_SHOP (1).
    /// </summary>
    public void DataEyeForClose(BuyManager.EN_KindType kindId, int reason)
    {
        if (reason == -1)
        {
            reason = (int)POP_PLACE;
        }
        DataEyeForPay(kindId, 1, reason);
        POP_PLACE = EN_ITEMSOURCE.ITEM_SHOP;
    }

    /// <summary>
    /// pay 0 sends the report to buyItem. POP_PLACE is reset afterwards, so a later -1 reason falls
    /// back to the shop source.
    /// </summary>
    public void DataEyeForBuy(BuyManager.EN_KindType kindId, int reason)
    {
        if (reason == -1)
        {
            reason = (int)POP_PLACE;
        }
        DataEyeForPay(kindId, 0, reason);
        POP_PLACE = EN_ITEMSOURCE.ITEM_SHOP;
    }

    private void DataEyeForPay(BuyManager.EN_KindType kindId, int pay, int reason)
    {
        // The goods record supplies both the currency unit and the list price used below.
        BuyManager.KindsInfo info = BuyManager.GetInstance().GetKindsById(kindId);
        // RMB goods map to the RMB slot; every other unit maps to the diamond slot, including
        // anything not priced in RMB or diamonds.
        int unit = info.goodUnit == GameDefine.EN_UnitType.UnitRMB ? (int)EN_MONEYTYPE.MONEY_RMB : (int)EN_MONEYTYPE.MONEY_DIAMOND;
        double price = info.goodPrice;
        // The discount applies only to diamond-priced goods once VIP has been bought, and the
        // result is cut down to a whole number. Example: price 99 with a factor of 0.85 gives
        // 84.15, recorded as 84.
        if (VipManage.GetInstance().GetIsBuyVip() && info.goodUnit == GameDefine.EN_UnitType.UnitDiamond)
        {
            price = (int)(price * VipManage.GetInstance().GetDiamondDiscount());
        }
        // Element 0 is the EN_ITEMBUY index and element 1 the EN_ITEMTYPE value; both go to
        // buyItem or ViewItem.
        int[] idType = GetIdType(kindId);
        // pay follows the calling method: 0 is a buy, 1 a close and 2 a view, and only 0 takes the
        // buyItem path.
        if (pay == 0)
        {
            buyItem(idType[0], idType[1], 1, price, unit, reason);
        }
        else
        {
            ViewItem(idType[0], idType[1], 1, price, unit, reason, pay);
        }
    }

    private int[] GetIdType(BuyManager.EN_KindType kindId)
    {
        // Returns a new two-element array: the EN_ITEMBUY value first, then the EN_ITEMTYPE value.
        int[] idType = new int[2];
        //道具
        EN_ITEMBUY item = EN_ITEMBUY.ITEM_UNKNOW;
        EN_ITEMTYPE type = EN_ITEMTYPE.ITEM_UNKNOW;

        // Each listed kind sets both values together. Example: e_ReBornPre gives [20, 9] and
        // e_szCure gives [9, 4].
        switch (kindId)
        {
            case BuyManager.EN_KindType.e_SmallGold:
                item = EN_ITEMBUY.ITEM_SMALLGOLD;
                type = EN_ITEMTYPE.ITEM_MONEY;
                break;
            case BuyManager.EN_KindType.e_BigGOld:
                item = EN_ITEMBUY.ITEM_BIGGOLD;
                type = EN_ITEMTYPE.ITEM_MONEY;
                break;
            case BuyManager.EN_KindType.e_VeryBigGold:
                item = EN_ITEMBUY.ITEM_VERYBIGGOLD;
                type = EN_ITEMTYPE.ITEM_MONEY;
                break;
            case BuyManager.EN_KindType.e_SmallDiamond:
                item = EN_ITEMBUY.ITEM_SMALLDIAMOND;
                type = EN_ITEMTYPE.ITEM_MONEY;
                break;
            case BuyManager.EN_KindType.e_BigDiamond:
                item = EN_ITEMBUY.ITEM_BIGDIAMOND;
                type = EN_ITEMTYPE.ITEM_MONEY;
                break;
            case BuyManager.EN_KindType.e_VeryBigDiamond:
                item = EN_ITEMBUY.ITEM_VERYBIGDIAMOND;
                type = EN_ITEMTYPE.ITEM_MONEY;
                break;
            case BuyManager.EN_KindType.e_AWP:
                item = EN_ITEMBUY.ITEM_WEAPONAWP;
                type = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_M4A1:
                item = EN_ITEMBUY.ITEM_PAGM4A1;
                type = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_YellowAK46:
                item = EN_ITEMBUY.ITEM_WEAPONGOLDAK;
                type = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_FRF2:
                item = EN_ITEMBUY.ITEM_WEAPONFRF2;
                type = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_YellowM82A1:
                item = EN_ITEMBUY.ITEM_WEAPONGOLDM82A1;
                type = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_NewBiePre:
                item = EN_ITEMBUY.ITEM_NEWBIRDBAG;
                type = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_BestPre:
                item = EN_ITEMBUY.ITEM_FINALGUN;
                type = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_VIPPre:
                item = EN_ITEMBUY.ITEM_VIP;
                type = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_ItemPre:
                item = EN_ITEMBUY.ITEM_ITEMBAG;
                type = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_JJPre:
                item = EN_ITEMBUY.ITEM_JUJIGUN;
                type = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_TJPre:
                item = EN_ITEMBUY.ITEM_TUJIGUN;
                type = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_ReBornPre:
                item = EN_ITEMBUY.ITEM_REVIVE;
                type = EN_ITEMTYPE.ITEM_OTHER;
                break;
            case BuyManager.EN_KindType.e_AntitankPre:
                item = EN_ITEMBUY.ITEM_GRENADEBUJI;
                type = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_rocketPre:
                item = EN_ITEMBUY.ITEM_RPGBUJI;
                type = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_MG4:
                item = EN_ITEMBUY.ITEM_PAGMG4;
                type = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_MG3:
                item = EN_ITEMBUY.ITEM_WEAPONMG3;
                type = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_XingHang95:
                item = EN_ITEMBUY.ITEM_WEAPONXingHong;
                type = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_BigBigGold:
                item = EN_ITEMBUY.ITEM_BIGBigGOLD;
                type = EN_ITEMTYPE.ITEM_MONEY;
                break;
            case BuyManager.EN_KindType.e_BigBigDiamond:
                item = EN_ITEMBUY.ITEM_BIGBigDIAMOND;
                type = EN_ITEMTYPE.ITEM_MONEY;
                break;
            case BuyManager.EN_KindType.e_3X_BigDiamond:
                item = EN_ITEMBUY.ITEM_3X_BIGDIAMOND;
                type = EN_ITEMTYPE.ITEM_MONEY;
                break;
            case BuyManager.EN_KindType.e_4X_BigDiamond:
                item = EN_ITEMBUY.ITEM_4X_BIGDIAMOND;
                type = EN_ITEMTYPE.ITEM_MONEY;
                break;
            case BuyManager.EN_KindType.e_AntitankeProfesser:
                item = EN_ITEMBUY.ITEM_GRENADEPROFESSER;
                type = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_RocketProfesser:
                item = EN_ITEMBUY.ITEM_RPGPROFESSER;
                type = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_XunZhang:
                item = EN_ITEMBUY.ITEM_XUNZHANG;
                type = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_ZhiZunXunZhang:
                item = EN_ITEMBUY.ITEM_ZHIZUNXUNZHANG;
                type = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_OnceMaxLevel:
                item = EN_ITEMBUY.ITEM_MAXLEVEL;
                type = EN_ITEMTYPE.ITEM_OTHER;
                break;
            case BuyManager.EN_KindType.e_KAC:
                item = EN_ITEMBUY.ITEM_WEAPONKAC;
                type = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_CheapGift:
                item = EN_ITEMBUY.ITEM_CHEAPGIFT;
                type = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_CheapReborn:
                item = EN_ITEMBUY.ITEM_CHEAPREBORN;
                type = EN_ITEMTYPE.ITEM_OTHER;
                break;
            case BuyManager.EN_KindType.e_CureBag:
                item = EN_ITEMBUY.ITEM_CUREBAG4;
                type = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_SCAR:
                item = EN_ITEMBUY.ITEM_PAGSCAR;
                type = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_DRAGON:
                item = EN_ITEMBUY.ITEM_PAGDRAGON;
                type = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_SVD:
                item = EN_ITEMBUY.ITEM_WEAPONSVD;
                type = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_QBU:
                item = EN_ITEMBUY.ITEM_WEAPONQBU;
                type = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_JTL:
                item = EN_ITEMBUY.ITEM_PAGJTL;
                type = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_RPK:
                item = EN_ITEMBUY.ITEM_WEAPONRPK;
                type = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_SmallXunZhang:
                item = EN_ITEMBUY.ITEM_SMALLXUNZHANG;
                type = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_FAL:
                item = EN_ITEMBUY.ITEM_WEAPONFAL;
                type = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_ELITE:
                item = EN_ITEMBUY.ITEM_ELITE;
                type = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_szBUFF:
                item = EN_ITEMBUY.ITEM_BUFF;
                type = EN_ITEMTYPE.ITEM_ITEM;
                break;
            case BuyManager.EN_KindType.e_szCure:
                item = EN_ITEMBUY.ITEM_HEALTHBAGX5;
                type = EN_ITEMTYPE.ITEM_ITEM;
                break;
            case BuyManager.EN_KindType.e_szRPG:
                item = EN_ITEMBUY.ITEM_RPGX5;
                type = EN_ITEMTYPE.ITEM_ITEM;
                break;
            case BuyManager.EN_KindType.e_szGrenda:
                item = EN_ITEMBUY.ITEM_GRENADEX5;
                type = EN_ITEMTYPE.ITEM_ITEM;
                break;
            case BuyManager.EN_KindType.e_EQUIPPART:
                item = EN_ITEMBUY.ITEM_EQUIPUP;
                type = EN_ITEMTYPE.ITEM_EQUIP;
                break;
            case BuyManager.EN_KindType.e_WEAPONPARTUP:
                item = EN_ITEMBUY.ITEM_WEAPONUP;
                type = EN_ITEMTYPE.ITEM_WEAPONPART;
                break;
            case BuyManager.EN_KindType.e_Skill1:
                item = EN_ITEMBUY.ITEM_SKILL1;
                type = EN_ITEMTYPE.ITEM_ITEM;
                break;
            // Any kind not listed maps to [57, 11], the unknown item and unknown type, so the
            // m_itemBuy lookups that follow still find a label.
            default:
                item = EN_ITEMBUY.ITEM_UNKNOW;
                type = EN_ITEMTYPE.ITEM_UNKNOW;
                break;
        }
        // The enum values are stored as ints because callers use them directly as array indices.
        idType[0] = (int)item;
        idType[1] = (int)type;
        return idType;
    }

    /// <summary>
    /// Members have no explicit values, so numbering starts at 0 with SHOP_PAY_NULL and goes up by
    /// one in declaration order. Inserting a member shifts every value after it, unlike the enums
    /// above, which start at 1 with fixed values.
    /// </summary>
    public enum EN_PAY_WAY
    {
        SHOP_PAY_NULL,
        SHOP_DIAMOND_200,

        SHOP_DIAMOND_1000,

        SHOP_DIAMOND_2000,

        SHOP_DIAMOND_3000,

        SHOP_GOLD_20000,

        SHOP_GOLD_100000,

        SHOP_GOLD_200000,

        SHOP_GOLD_300000,

        SHOP_TUJI,
        SHOP_JUJI,
        SHOP_ZHONGJI,
        SHOP_ITEM,

        SHOP_BOMB,
        SHOP_BAZOOKA,
        SHOP_VIP,

        POPUP_RESURGENCE,
        POPUP_TUJI,
        POPUP_JUJI,
        POPUP_ZHONGJI,
        POPUP_ITEM,


        POPUP_BOMB,

        POPUP_BAZOOKA,

        POPUP_GOLD_GIB,

        POPUP_DIAMOND_BIG,

        POPUP_VIP,

        POP_UP_NEWBIE,

        POP_UP_BOMB_PROFESSER,

        POP_UP_BAZOOKE_PROFESSER,
        POP_UP_EQUIP_MAXLEVEL,

        POP_UP_WEAPON_MAXLEVEL,

        POP_UP_CHEAPGIFT,

        POP_UP_CHEAPREBORN,

        POP_UP_CUREBAG,

    }
}
