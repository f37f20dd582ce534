/*
 * Handles a grenade from the hand to the explosion. initGrenades stores the damage type and item
 * data and starts a coroutine that holds the grenade at the hand until ThrowGrenades sets
 * m_IsThrow. The throw detaches it, lights its tail and flies it in an arc; when the arc tween
 * ends, CleanUp picks a fuse time, and DoExplosion raises EXPLOSION_CREATE and returns the grenade
 * and any warning marker to ResoucesLoading.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Grenades : MonoBehaviour
{

    #region 定义标识符
    private Transform m_core;
    private GameObject rightHand;
    private Transform m_transform;
    private Vector3 m_midPoint;
    public bool m_IsThrow;
    public float m_explodeTime;
    private GrenadesTail m_tail;
    private ItemUseData m_itemData;
    private DamageInfo.DamageType m_damageType;
    private Transform m_warningGround;
    private float lobHeight =2;
    private float lobTime =1.2f;

    #endregion



    #region void Awake()
    /// <summary>
    /// 组件初始化
    /// </summary>
    void Awake()
    {
        // Child 0 is the core that rises and falls in the arc; DoExplosion checks it before a
        // player blast.
        this.m_core = this.transform.GetChild(0);
    }
    #endregion

    #region void Start()
    /// <summary>
    /// 初始化各数据
    /// 抛物线初始数据
    /// </summary>
    public void Start()
    {
        // Inactive children are searched too; indexing [0] throws if there is no GrenadesTail.
        this.m_tail = this.transform.GetComponentsInChildren<GrenadesTail>(true)[0];
        m_tail.Fire(false);
    }
    public bool initGrenades(GameObject _rightHand, DamageInfo.DamageType damageType,ItemUseData data)
    {
        this.m_damageType = damageType;
        m_midPoint = new Vector3(0, 3, 0);
        // m_transform is set here rather than in Awake, so KeepOnHand depends on initGrenades
        // having run.
        this.m_transform = this.transform;
        this.m_IsThrow = false;
        this.rightHand = _rightHand;
        this.m_itemData = data;
        OnHand();
        return true;
    }
    #endregion

    #region void ThrowGrenades(Vector3 _value)
    /// <summary>
    /// 投掷手雷
    /// </summary>
    /// <param name="_value"></param>
    public void ThrowGrenades(Vector3 _value)
    {
        this.ThrowGrenades(_value, m_midPoint);

    }

    public void ThrowGrenades(Vector3 _value, Vector3 _midPoint)
    {

        ResoucesLoading.Instance.ResetParent(this.transform);
        if (this.m_tail == null)
        {
            // Fetched here as well in case the throw comes before Start has run.
            this.m_tail = this.transform.GetComponentsInChildren<GrenadesTail>(true)[0];
        }
        this.m_tail.Fire(true);
        AudioMusicManager.PlayEffectByID("fight_grenade_fly", audio, 0, false);
        this.m_midPoint = _midPoint;
        // Reset on each throw: with lobTime 1.2 the core climbs 2 units in 0.6 s and falls back in
        // 0.6 s while the root moves linearly to _value.
        this.lobHeight = 2;
        m_IsThrow = true;
        
        Sequence lobSequence = DOTween.Sequence();
        lobSequence.Append(this.m_core.DOBlendableMoveBy(new Vector3(0, this.lobHeight, 0), this.lobTime / 2).SetEase(Ease.OutSine))
            .Append(this.m_core.DOBlendableMoveBy(new Vector3(0, -this.lobHeight, 0), this.lobTime / 2).SetEase(Ease.InSine)).OnComplete(CleanUp);
        this.transform.DOMove(_value, this.lobTime).SetEase(Ease.Linear);


    }
    #endregion

    #region void CleanUp()
    private void CleanUp()
    {
        // An enemy grenade drops a red warning marker where the core is, waits 2 s and plays a
        // countdown, while a player grenade waits 0.1 s; other types log a warning and reuse the
        // current m_explodeTime.
        switch (m_damageType)
        {
            case DamageInfo.DamageType.PlayerExplosion:
                {
                    m_explodeTime = 0.1f;
                    break;
                }
            case DamageInfo.DamageType.EnemyExplosion:
                {
                    m_warningGround = ResoucesLoading.Instance.Instantiate(ResoucesLoading.GRENADE_WARNING_RED,
                                                              this.m_core.transform.position, Quaternion.identity).transform;
                    m_explodeTime = 2f;
                    AudioMusicManager.Play3DEffectByID("fight_grenade_countdown", audio);
                    break;
                }
            default:
                LogSystem.Logger.LogWarning("not SetOwner");
                break;
        }
        TimerUtil.In(m_explodeTime, DoExplosion);

    }
    #endregion


    #region void DoExplosion()
    /// <summary>
    /// 爆炸创建
    /// </summary>
    private void DoExplosion()
    {
        switch (m_damageType)
        {
            case DamageInfo.DamageType.PlayerExplosion:
                {
                    // Unity's null check catches a destroyed core; then no blast is raised and the
                    // grenade is removed.
                    if (this.m_core)
                    {
                        vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Send(this.gameObject, EventName.EXPLOSION_CREATE, m_damageType, m_itemData);
                        vp_GlobalEvent.Send(EventName.GRENADERBOOM);
                    }
                    else { ResoucesLoading.Instance.Remove(this.transform); }

                    break;
                }
            case DamageInfo.DamageType.EnemyExplosion:
                {
                    vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Send(this.gameObject, EventName.EXPLOSION_CREATE, m_damageType, m_itemData);

                    break;
                }
            default:
                LogSystem.Logger.LogWarning("not SetOwner");
                break;
        }
        // Runs for every type, so the grenade is returned after any blast.
        OnDestroyByCustom();
    }
    #endregion



    #region 近身状态
    private void OnHand()
    {
        this.m_IsThrow =false;
        if (gameObject.activeSelf)
        {
            // The loop runs until m_IsThrow is set.
            StartCoroutine("KeepOnHand");
        }
    }

    IEnumerator KeepOnHand()
    {
        while (!m_IsThrow)
        {
            yield return null;
            // Each frame, after the yield, the grenade sits at the hand position moved 0.11 units
            // down along its own up axis.
            m_transform.position = rightHand.transform.position-m_transform.up*0.11f;
        }
    }
    #endregion

    public void OnDestroyByCustom()
    {
        this.m_tail.Fire(false);
        ResoucesLoading.Instance.Remove(this.transform);
        // The marker exists only for enemy grenades and is cleared so it is not removed twice.
        if (this.m_warningGround)
        {
            ResoucesLoading.Instance.Remove(this.m_warningGround);
            this.m_warningGround = null;
        }
    }
}
