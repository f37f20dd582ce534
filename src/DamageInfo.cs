/*
 * Describes one hit as it travels from attacker to DamageHandler: who attacked, what kind of
 * damage, which object delivered it, which collider was struck and how much it carries. The
 * constructor leaves Hit null, so Hit must be assigned before DamageHandler reads damage.Hit.hit,
 * and DamageHandler.GetDamage overwrites DamageF.
 */
using System;
using UnityEngine;


public class DamageInfo
{
    public enum DamageType
    {
        Unknown = 0,
        EnemyBullet = 1,
        PlayerBullet = 2,
        EnemyExplosion = 3,
        PlayerExplosion = 4,
        OilExplosion = 5,
        MineExplosion = 6,
        EnemyAxe = 7,
        PartnerBullet = 8,
        EnemyFireGround = 9,
        AllExplosion = 10,
        ZombieExplosion = 11,
        EnemyHand = 12    ,
        ZombieStorm = 13    //僵尸风暴
    }

    #region 变量初始化
    private DamageType m_type;
    private object m_attackSource;

    private Hit m_hit;

    private float m_damageF;

    private Transform m_attackItem;

    #endregion

    #region 判断攻击者
    /// <summary>
    /// Exact type match: a subclass of EnemyModel gives false, and a null source throws
    /// NullReferenceException from GetType. IsPlayer and IsPlayerItem work the same way.
    /// </summary>
    public static bool IsEnemy(object attackSource)
    {
        return attackSource.GetType() == typeof(EnemyModel);
    }

    public static bool IsPlayer(object attackSource)
    {
        return attackSource.GetType() == typeof(PlayerData);
    }

    public static bool IsPlayerItem(object attackSource)
    {
        return attackSource.GetType() == typeof(Cannon);
    }

    #endregion


    #region 构造函数
    public DamageInfo(object attackSource, DamageType type, Transform attackItem,float damageF)
    {
        m_attackSource = attackSource;
        m_type = type;
        m_attackItem = attackItem;
        m_damageF = damageF;
    }

    #endregion

    #region 设置获取属性
    public DamageType Type
    {
        get { return m_type; }
        set { m_type = value; }
    }

    public object AttackSource
    {
        get { return m_attackSource; }
        set { m_attackSource = value; }
    }


    public Hit Hit
    {
        get { return m_hit; }
        set { m_hit = value; }
    }

    public float DamageF
    {
        get { return m_damageF; }
        set { m_damageF = value; }
    }

    public Transform AttackItem
    {
        get { return m_attackItem; }
        set { m_attackItem = value; }
    }
    #endregion
}

//定义命中类
public class Hit
{
    public Collider hit;         //击中的物体
    public Vector3 hit_pos;
    public Vector3 hit_normal;

    public Hit()
    {
        
    }
}
