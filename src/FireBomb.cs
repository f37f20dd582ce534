/*
 * Drives a fire bomb from the thrower's hand to a burning patch on the ground. initFireBomb must
 * run first: it stores the damage type, item data and flight time and parents the bomb to the
 * hand. ThrowFireBomb detaches it and flies it to the target in an arc; when the arc tween ends,
 * CleanUp waits a short type-dependent delay and DoExplosion spawns the fire ground. From then
 * FixedUpdate pulses EXPLOSION_CREATE on the fire ground every Shot_gap seconds for Shot_time
 * seconds, then returns both objects to ResoucesLoading.
 */
using UnityEngine;
using DG.Tweening;

public class FireBomb : MonoBehaviour
{
    private GameObject rightHand;
    private GameObject m_FireGround;
    private Transform m_transform;
    public bool m_IsThrow;
    private ItemUseData m_itemData;
    private DamageInfo.DamageType m_damageType;
    public float m_explodeTime;
    private Transform m_fireBombbullet;
    private bool m_IsBurning = false;
    private float m_totaltime;
    private float m_checktime = 0;
    private Vector3 m_targetPosition = Vector3.zero;
    private float lobHeight = 2f;
    private float lobTime = 0.9f;

    #region void Awake()
    /// <summary>
    /// 组件初始化
    /// </summary>
    void Awake()
    {
        // Child 0 is the visible body that rises and falls during the flight and is hidden once
        // the fire ground appears.
        this.m_fireBombbullet = this.transform.GetChild(0);
        this.m_transform = this.transform;
    }
    #endregion

    #region void FixedUpdate()
    void FixedUpdate()
    {
        DoContinuedHurtUpdate();
    }


    #endregion

    #region bool initFireBomb()
    /// <summary>
    /// 初始化各数据
    /// 抛物线初始数据
    /// </summary>
    public bool initFireBomb(GameObject _rightHand, DamageInfo.DamageType damageType, ItemUseData data,float flytime)
    {
        // CreateFireGround deactivates the body, so a reused bomb is made visible again here.
        if (!this.m_fireBombbullet.gameObject.activeSelf)
        {
            this.m_fireBombbullet.gameObject.SetActive(true);
        }
        this.lobTime = flytime;
        this.m_damageType = damageType;
        this.rightHand = _rightHand;
        this.m_itemData = data;
        OnHand();
        return true;
    }
    #endregion


    #region 近身状态
    private void OnHand()
    {
        this.m_IsThrow = false;
        // Parenting is skipped while the object is inactive, leaving it where it is.
        if (gameObject.activeSelf)
        {
            this.m_transform.SetParent(rightHand.transform);
        }
    }
    #endregion

    #region void ThrowFireBomb(Vector3 _value)
    /// <summary>
    /// 投掷燃烧弹
    /// </summary>
    /// <param name="_value"></param>
    public void ThrowFireBomb(Vector3 _value)
    {
        ResoucesLoading.Instance.ResetParent(this.m_transform);
        AudioMusicManager.PlayEffectByID("fight_grenade_fly", audio, 0, false);
        this.m_IsThrow = true;
        Sequence lobSequence = DOTween.Sequence();
        // The arc comes from two layered motions: the root moves linearly to the target over
        // lobTime while the child climbs lobHeight with OutSine and then drops it with InSine.
        // With lobTime 0.9 the body peaks 2 units up after 0.45 s and lands as the root arrives;
        // the sequence's OnComplete starts CleanUp.
        lobSequence.Append(this.m_fireBombbullet.DOBlendableMoveBy(new Vector3(0, this.lobHeight, 0), this.lobTime / 2).SetEase(Ease.OutSine))
            .Append(this.m_fireBombbullet.DOBlendableMoveBy(new Vector3(0, -this.lobHeight, 0), this.lobTime / 2).SetEase(Ease.InSine)).OnComplete(CleanUp);
        this.transform.DOMove(_value, this.lobTime).SetEase(Ease.Linear);
        this.m_targetPosition = _value;

    }
    #endregion

    #region void CleanUp()

    private void CleanUp()
    {
        // Only PlayerExplosion (0.1 s), EnemyExplosion and EnemyFireGround (0.01 s) set a delay;
        // any other type logs a warning and reuses whatever m_explodeTime already holds.
        switch (m_damageType)
        {
            case DamageInfo.DamageType.PlayerExplosion:
                {
                    m_explodeTime = 0.1f;
                    break;
                }
            case DamageInfo.DamageType.EnemyExplosion:
                {
                    m_explodeTime = 0.01f;
                    break;
                }
            case DamageInfo.DamageType.EnemyFireGround:
                {
                    m_explodeTime = 0.01f;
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
                    vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Send(this.gameObject, EventName.EXPLOSION_CREATE, m_damageType, m_itemData);
                    vp_GlobalEvent.Send(EventName.GRENADERBOOM);
                    break;
                }
            case DamageInfo.DamageType.EnemyFireGround:
                {
                    
                    break;
                }

            default:
                LogSystem.Logger.LogWarning("not SetOwner");
                break;
        }
        // Runs for every type; only PlayerExplosion also raises EXPLOSION_CREATE on the bomb and
        // the global GRENADERBOOM.
        CreateFireGround(m_targetPosition);


    }

    public void OnDestroyByCustom()
    {
        ResoucesLoading.Instance.Remove(this.transform);
    }
    #endregion

    /// <summary>
    /// 生成火焰区域
    /// </summary>
    /// 
    public void CreateFireGround(Vector3 _position)
    {
        // An earlier fire ground of this bomb is removed first, so each bomb owns at most one.
        if (this.m_FireGround != null)
        {
            ResoucesLoading.Instance.Remove(this.m_FireGround.transform);
        }
        this.m_FireGround = ResoucesLoading.Instance.Instantiate(ResoucesLoading.ENEMYFIREGROUND,
                                                              _position, Quaternion.identity);
        this.m_totaltime = m_itemData.Shot_time;
        this.m_IsBurning = true;
        this.m_fireBombbullet.gameObject.SetActive(false);
    }

    private void DoContinuedHurtUpdate()
    {
        if (m_IsBurning)
        {
            if (m_totaltime > 0)
            {
                // Inside FixedUpdate, Time.deltaTime returns the fixed step. m_checktime starts at
                // 0, so the first pulse fires on the first tick; with Shot_time 3 and Shot_gap 1,
                // pulses come at about 0, 1 and 2 seconds.
                m_totaltime -= Time.deltaTime;
                if (m_checktime <= 0)
                {
                    m_checktime = m_itemData.Shot_gap;
                    vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Send(this.m_FireGround, EventName.EXPLOSION_CREATE, m_damageType, m_itemData);
                }
                else
                {
                    m_checktime -= Time.deltaTime;
                }
            }
            else
            {
                // Burning stops, and both the bomb and its fire ground go back to ResoucesLoading;
                // m_FireGround is cleared so the next CreateFireGround has nothing to remove.
                m_totaltime = m_itemData.Shot_time;
                m_IsBurning = false;
                OnDestroyByCustom();
                ResoucesLoading.Instance.Remove(this.m_FireGround.transform);
                this.m_FireGround = null;
            }
        }
    }
}
