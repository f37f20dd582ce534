/*
 * Sets off a zombie blast when its object receives ZOMBIEEXPLOSION_CREATE: it moves to the given
 * position, raises EXPLOSION_CREATE on itself once, plays one of two death sounds and returns
 * itself to ResoucesLoading after 3.5 seconds. It also keeps burn state (m_IsBurning, m_totaltime,
 * m_checktime), which DoContinuedHurtUpdate uses to repeat the blast every Shot_gap seconds until
 * Shot_time runs out.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class ZombieBomb : MonoBehaviour
{
    /// <summary>
    /// 定义空回调委托
    /// </summary>
    public delegate void Callback();

    /// <summary>
    /// 组件Transform
    /// </summary>
    private Transform m_transform;
    private ItemUseData m_itemData;
    private DamageInfo.DamageType m_damageType;
    private bool m_IsBurning = false;
    private float m_totaltime;
    private float m_checktime = 0;
    private Callback m_CallBack;

    #region 组件初始化
    #region void Awake()
    /// <summary>
    /// 组件初始化
    /// </summary>
    void Awake()
    {
        m_transform = transform;
        vp_TargetEvent<Vector3, DamageInfo.DamageType, ItemUseData>.Register(this.gameObject, EventName.ZOMBIEEXPLOSION_CREATE, CreateZombieBomb);
    }
    #endregion

    #region void OnDestroy()
    /// <summary>
    /// 组件卸载时调用
    /// </summary>
    void OnDestroy()
    {
        vp_TargetEvent<Vector3, DamageInfo.DamageType, ItemUseData>.Unregister(this.gameObject, EventName.ZOMBIEEXPLOSION_CREATE, CreateZombieBomb);
    }
    #endregion
    #endregion

    #region 相关初始化
    #region void Start()
    void Start()
    {
    }

    void CreateZombieBomb(Vector3 _position, DamageInfo.DamageType damageType, ItemUseData data)
    {
        // The bomb is moved before DoExplosion, so EXPLOSION_CREATE is raised from the requested
        // position.
        this.m_transform.position = _position;
        m_itemData = data;
        m_damageType = damageType;
        DoExplosion();
    }


    private void DoExplosion()
    {
        // The burn timer starts from Shot_time on every blast, ready for DoContinuedHurtUpdate.
        m_totaltime = m_itemData.Shot_time;
        m_IsBurning = true;
        vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Send(this.m_transform.gameObject, EventName.EXPLOSION_CREATE, m_damageType, m_itemData);
        // The int overload gives 1 or 2, which picks one of two sound IDs by suffix.
        int audioRan = UnityEngine.Random.Range(1,3);
        AudioMusicManager.PlayEffectByID("Zombie_Bomb_Dead"+audioRan,audio, 0, false);
        // Removal after 3.5 s is timed independently of m_IsBurning and Shot_time.
        TimerUtil.In(3.5f, OnDestroyByCustom);
    }
    #endregion
    #endregion

    #region void FixedUpdate()
    void FixedUpdate()
    {
    }

    /// <summary>
    /// Uses the same pulse loop as FireBomb but targets this object itself. It raises
    /// EXPLOSION_CREATE at once while m_checktime is 0, then every Shot_gap seconds until Shot_time
    /// runs out, then removes the bomb.
    /// </summary>
    void DoContinuedHurtUpdate()
    {
        if (m_IsBurning)
        {
            if (m_totaltime > 0)
            {
                m_totaltime -= Time.deltaTime;
                if (m_checktime <= 0)
                {
                    m_checktime = m_itemData.Shot_gap;
                    vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Send(this.m_transform.gameObject, EventName.EXPLOSION_CREATE, m_damageType, m_itemData);
                }
                else
                {
                    m_checktime -= Time.deltaTime;
                }
            }
            else
            {
                m_totaltime = m_itemData.Shot_time;
                m_IsBurning = false;
                OnDestroyByCustom();
            }
        }
    }
    #endregion

    public void OnDestroyByCustom()
    {
        ResoucesLoading.Instance.Remove(this.transform);
    }
}
