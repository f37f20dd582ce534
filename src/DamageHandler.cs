/*
 * Turns hit events into health loss for the player, enemies and people. Awake ties the DAMAGE,
 * LASTBULLETEND and RESURGENCE events on this object to Damage, EventLastbulletEnd and ResetBlood,
 * and OnDestroy unties the same three. Damage drops hits that must be ignored, has GetDamage
 * rewrite DamageInfo.DamageF from attack, armour and crit, then branches on the layer of the
 * collider that was struck. Player hits update PlayerData and the progress bar, and people hits go
 * straight to Die. Enemy hits are packed into a MessageStu that DelaySend turns into
 * PLAYERHITENEMY and, at zero health, a death; for some killing player bullets the message goes
 * out with BULLETTARGET instead, and DelaySend runs when LASTBULLETEND delivers a message.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class DamageHandler : MonoBehaviour
{

    /// <summary>
    /// Carries an enemy hit from Damage to DelaySend, either directly or boxed as an object through
    /// the events. DelaySend unboxes it, so any other object type arriving there throws an
    /// InvalidCastException.
    /// </summary>
    public struct MessageStu
    {
        public GameObject beAttacked;
        public int iscrit;
        public Vector3 hitPos;
        public DamageInfo damage;
    }

    //当前血量
    private float m_CurrentHealth = 0f;
    //最大血量
    private float MaxHealth = 5f;

    /// <summary>
    /// Set by ResetBlood only for the Enemy and People layers. Damage, GetEnemyDef and DelaySend
    /// dereference it on those paths, so such objects must carry an EnemyModel; Die checks it
    /// before use.
    /// </summary>
    private EnemyModel m_enemyModel;
    /// <summary>
    /// Set only for the Police layer; the player branch of Damage and GetPlayerDef both read it.
    /// </summary>
    private PlayerData m_playerData;

    #region 每一局开始的时候的初始化
    /// <summary>
    /// Each registration here must be matched in OnDestroy with the same event name, generic types
    /// and method.
    /// </summary>
    public void Awake()
    {
        vp_TargetEvent<object>.Register(this.gameObject, EventName.LASTBULLETEND, EventLastbulletEnd);
        vp_TargetEvent<DamageInfo>.Register(this.gameObject, EventName.DAMAGE, Damage);
        vp_TargetEvent.Register(this.gameObject, EventName.RESURGENCE, ResetBlood);
    }
    #endregion

    public void Start()
    {
        // ResetBlood runs once at Start and again on every RESURGENCE, refilling health from its
        // current source.
        ResetBlood();
    }

    /// <summary>
    /// MaxHealth starts at 5 for any other layer. The Police branch also caches m_playerData, which
    /// the player damage path needs; people are hurt through their EnemyModel as enemies are.
    /// </summary>
    private void ResetBlood()
    {
        m_CurrentHealth = MaxHealth;
        if (this.gameObject.layer == Layers.Enemy || this.gameObject.layer == Layers.People)
        {
            m_enemyModel = this.GetComponent<EnemyModel>();
            // enemy_HP becomes both the cap and the current value, so each reset refills the enemy
            // to full.
            MaxHealth = m_enemyModel.enemy_HP;
            m_CurrentHealth = MaxHealth;
        }
        else if (this.gameObject.layer == Layers.Police)
        {
            m_playerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
            // hero_cur_HP is read only at reset; later player damage reads and writes
            // PlayerData.Hero_CurHP instead.
            MaxHealth = m_playerData.HeroData.hero_cur_HP;
            m_CurrentHealth = MaxHealth;
        }
    }

    public virtual void Damage(DamageInfo damage)
    {

        // The branch follows the layer of the collider that was hit, not this object's layer.
        int layer = damage.Hit.hit.gameObject.layer;
        if (layer == Layers.Police)
        {
            //玩家释放技能的时候或者上帝模式的时候玩家不受攻击
            if (PlayerDataManager.GetInstance().m_gameState == GameDefine.E_GameState.E_God
                || PlayerDataManager.GetInstance().m_IsGameOver)
            {
                return;
            }
            else if (damage.Type == DamageInfo.DamageType.ZombieStorm)
            {
                // A ZombieStorm hit is dropped only while ROLESTATE reports a crouch; other damage
                // types still reach a crouching player.
                if (vp_GlobalEventReturn<GameDefine.RoleActionType>.Send(EventName.ROLESTATE) == GameDefine.RoleActionType.E_Crouch)
                {
                    //蹲姿
                    return;
                }
            }
        }
        if (layer == Layers.Enemy)
        {
            // An enemy that is invincible or not yet loaded takes nothing. The People layer has no
            // such check.
            if (m_enemyModel.State == EnemyModel.E_ENEMY_STATE.Invincible || !m_enemyModel.Loaded)
            {
                return;
            }
        }
        // Checked before GetDamage, so a target already at zero is neither damaged again nor
        // killed a second time through this method.
        if (m_CurrentHealth <= 0)
        {
            return;
        }
        BattleUtil.AttackStu attackStu = new BattleUtil.AttackStu();
        // GetDamage replaces damage.DamageF, so whatever the sender put there is discarded from
        // here on.
        GetDamage(damage, attackStu);
        if (layer == Layers.Police)
        {
            if (damage.Type == DamageInfo.DamageType.EnemyBullet)
            {
                //听到声音的0.25秒后才会听到子弹打到头盔和雷剑的声音
                TimerUtil.In(0.25f, HitPlayerVoice);
            }
            // Health comes from PlayerData rather than m_CurrentHealth and is truncated to int:
            // Hero_CurHP 100 and DamageF 9.5 give 90.5, stored as 90.
            m_CurrentHealth = (int)UnityEngine.Mathf.Max(m_playerData.Hero_CurHP - damage.DamageF, 0);
            m_playerData.Hero_CurHP = (int)m_CurrentHealth;
            vp_GlobalEvent<float>.Send(EventName.UPDATEPROGRESS, m_playerData.Hero_CurHP);
            if (m_CurrentHealth <= 0)
            {
                // Once the blow is done: a suicide bomb sends NO_REBORN after its blast.
                TimerUtil.In(0f, m_playerData.Fall);
            }
            // IsEnemy compares exact types, so ENEMYHITPLAYER is sent only for a source whose type
            // is EnemyModel itself.
            if (DamageInfo.IsEnemy(damage.AttackSource))
            {
                EnemyModel enemy = damage.AttackSource as EnemyModel;
                if (enemy)
                {
                    vp_GlobalEvent<GameObject>.Send(EventName.ENEMYHITPLAYER, enemy.gameObject);
                }
            }
        }
        else if (layer == Layers.People)
        {
            // People die at once through Die and send no PLAYERHITENEMY or bullet effect.
            m_enemyModel.Enemy_CurrentHp = UnityEngine.Mathf.Max(m_enemyModel.Enemy_CurrentHp - damage.DamageF, 0);
            m_enemyModel.Enemy_CurrentHp = m_enemyModel.Enemy_CurrentHp;
            m_CurrentHealth = m_enemyModel.Enemy_CurrentHp;
            if (m_CurrentHealth <= 0)
            {
                Die(attackStu.Iscrit, damage);
            }
        }
        else if (layer == Layers.Enemy)
        {
            // The reported position is the hit collider's transform position, not Hit.hit_pos.
            Vector3 hitpos = damage.Hit.hit.transform.position;
            m_enemyModel.Enemy_CurrentHp = UnityEngine.Mathf.Max(m_enemyModel.Enemy_CurrentHp - damage.DamageF, 0);
            m_enemyModel.Enemy_CurrentHp = m_enemyModel.Enemy_CurrentHp;
            m_CurrentHealth = m_enemyModel.Enemy_CurrentHp;
            MessageStu message = new MessageStu();
            message.beAttacked = m_enemyModel.gameObject;
            message.iscrit = attackStu.Iscrit;
            message.hitPos = hitpos;
            message.damage = damage;
            if (m_CurrentHealth <= 0)
            {
                //战车死亡的时候应该关闭掉火烧效果
                if (m_enemyModel.Shooter != null && m_enemyModel.Shooter != null)
                {
                    m_enemyModel.Shooter.ShowEffect(-1);
                }
            }
            // Only a killing player bullet can take the hand-off path; every other hit, killing or
            // not, goes straight to DelaySend.
            if (damage.Type == DamageInfo.DamageType.PlayerBullet && m_CurrentHealth <= 0)
            {
                // The hand-off happens when ISLASTENMEY returns true, or in Boss mode when
                // ENEMY_TYPE_COUNT for 9 returns zero, or in a non-Infinite SurvivalArena for a
                // COWBOY, BOSSSHOOTER or KINGSHIELD enemy.
                if (vp_GlobalEventReturn<bool>.Send(EventName.ISLASTENMEY) ||
                    (GameModeManager.GameMode == GameModeManager.EN_GameMode.Boss && vp_GlobalEventReturn<int, int>.Send(EventName.ENEMY_TYPE_COUNT, 9) == 0) ||
                    (GlobalData.CurModeType != EN_MODETYPE.E_Infinite && GameModeManager.GameMode == GameModeManager.EN_GameMode.SurvivalArena &&
                    (m_enemyModel.enemy_type == (int)EnemyModel.E_ENEMY_TYPE.COWBOY || m_enemyModel.enemy_type == (int)EnemyModel.E_ENEMY_TYPE.BOSSSHOOTER || m_enemyModel.enemy_type == (int)EnemyModel.E_ENEMY_TYPE.KINGSHIELD)))
                {
                    //最后一颗子弹击中目标的时候子弹应该被先隐藏掉
                    damage.AttackItem.renderer.enabled = false;
                    // Here PLAYERHITENEMY and Die are not sent now; they wait until
                    // EventLastbulletEnd receives a message.
                    vp_GlobalEvent<object>.Send(EventName.BULLETTARGET, message);
                    vp_GlobalEvent.Send(EventName.LASTBULLET);
                    vp_GlobalEvent.Send(EventName.FIREUP);
                    vp_GlobalEvent<GameObject>.Send(EventName.ENEMYTARGET, this.gameObject);
                }
                else
                {
                    DelaySend(message);
                }
            }
            else
            {
                DelaySend(message);
            }

        }
        else
        {
            // Other layers only lower the local health; nothing dies or is announced.
            m_CurrentHealth = UnityEngine.Mathf.Max(m_CurrentHealth - damage.DamageF, 0);
        }
    }

    /// <summary>
    /// Reads attack, attackWeight and critDamage from attackStu after it has been handed to
    /// BattleUtil.Instance.GetAttackStu, and writes the result into damage.DamageF, which every
    /// branch of Damage reads afterwards.
    /// </summary>
    private void GetDamage(DamageInfo damage, BattleUtil.AttackStu attackStu)
    {
        //获取对方防御
        float def = GetDef(damage);
        BattleUtil.Instance.GetAttackStu(damage, attackStu);
        //对方防御应于伤害抵消
        float amount = UnityEngine.Mathf.Max(attackStu.attack - def, 1) * attackStu.attackWeight * attackStu.critDamage;
        if (damage.Type == DamageInfo.DamageType.PlayerBullet ||
            damage.Type == DamageInfo.DamageType.EnemyBullet || damage.Type == DamageInfo.DamageType.PartnerBullet)
        {
            // The int overload of Random.Range excludes its maximum, so bullets gain 0, 1 or 2;
            // the example above ends between 9 and 11.
            amount += Random.Range(0, 3);
        }
        damage.DamageF = amount;
    }

    /// <summary>
    /// 获取被打到身体的什么部位上面
    /// 获取相应部位的防御力
    /// </summary>
    /// <param name="damage"></param>
    /// <returns></returns>
    private float GetDef(DamageInfo damage)
    {
        // Armour applies only to PlayerBullet, EnemyBullet and EnemyHand; explosions, partner
        // bullets and all other types start from def 0.
        float def = 0;
        //伤害的类型只有一些类型的防具才起作用
        if (damage.Type == DamageInfo.DamageType.PlayerBullet ||
            damage.Type == DamageInfo.DamageType.EnemyBullet || damage.Type == DamageInfo.DamageType.EnemyHand)
        {
            //伤害目标
            int layer = damage.Hit.hit.gameObject.layer;
            // The collider's layer again picks the source: People and Enemy read m_enemyModel,
            // Police reads m_playerData.
            if (layer == Layers.Enemy || layer == Layers.People)
            {
                def = GetEnemyDef(damage);
            }
            else if (layer == Layers.Police)
            {
                def = GetPlayerDef(damage);
            }
        }
        return def;
    }

    /// <summary>
    /// 根据打到的部位计算
    /// </summary>
    /// <param name="damage"></param>
    /// <returns></returns>
    private float GetPlayerDef(DamageInfo damage)
    {
        float def;
        // HitPoint counts as head and BodyPoint as body; a collider with neither is treated as a
        // limb. The part value is scaled by hero_total_def, e.g. 0.5 * 20 = 10.
        if(damage.Hit.hit.GetComponent<HitPoint>())
        {
            def =m_playerData.HeroData.hero_cur_def_head*m_playerData.HeroData.hero_total_def;
        }
        else if(damage.Hit.hit.GetComponent<BodyPoint>())
        {
            def =m_playerData.HeroData.hero_cur_def_body* m_playerData.HeroData.hero_total_def;
        }
        else
        {
            def =m_playerData.HeroData.hero_cur_def_limbs* m_playerData.HeroData.hero_total_def;
        }
        return def;
    }

    private float GetEnemyDef(DamageInfo damage)
    {
        float def;
        // Enemy armour uses the same head, body, limb order but is taken as stored, with no total
        // multiplier.
        if (damage.Hit.hit.GetComponent<HitPoint>())
        {
            def = m_enemyModel.Enemy_def_head;
        }
        else if (damage.Hit.hit.GetComponent<BodyPoint>())
        {
            def = m_enemyModel.Enemy_def_body;
        }
        else
        {
            def = m_enemyModel.Enemy_def_limbs;
        }
        return def;
    }

    //被攻击后播放被攻击的声音
    private void HitPlayerVoice()
    {
        // With ints this gives 1 or 2. A 2 plays hit_player1 and schedules another call 0.25 s
        // later; a 1 plays hit_player2 and ends the chain, so each repeat happens at even odds.
        int flag = Random.Range(1, 3);
        if (flag % 2 == 0)
        {
            TimerUtil.In(0.25f, HitPlayerVoice);
            AudioMusicManager.Play3DEffectByID("hit_player1", audio);
        }
        else
        {
            AudioMusicManager.Play3DEffectByID("hit_player2", audio);
        }
    }

    //=================================================================

    private void EventLastbulletEnd(object message)
    {
        // Only a non-null message is finished, and it must be a boxed MessageStu.
        if (message != null)
        {
            DelaySend(message);
        }
    }

    private void DelaySend(object messageObject)
    {
        MessageStu message = (MessageStu)messageObject;
        DamageInfo damageInfo = message.damage;
        // Only player and partner bullets get SHOW_BULLETEFFECT on their AttackItem.
        if (damageInfo.Type == DamageInfo.DamageType.PlayerBullet || damageInfo.Type == DamageInfo.DamageType.PartnerBullet)
        {
            vp_TargetEvent<DamageInfo>.Send(damageInfo.AttackItem, EventName.SHOW_BULLETEFFECT, damageInfo);
        }
        int iscrit = message.iscrit;
        float damage = message.damage.DamageF;
        Vector3 hitpos = message.hitPos;
        // The crit flag, final DamageF and hit position go to the enemy model's object; the death
        // check then uses m_CurrentHealth as Damage left it.
        vp_TargetEvent<int, float, Vector3>.Send(this.m_enemyModel.gameObject, EventName.PLAYERHITENEMY, iscrit, damage, hitpos);
        if (m_CurrentHealth <= 0)
        {
            Die(iscrit, damageInfo);
        }
    }

    private void Die(int iscrit, DamageInfo damageInfo)
    {
        // Without an EnemyModel nothing happens, so a Police or other-layer object never reaches
        // Dead here.
        if (m_enemyModel)
        {
            m_enemyModel.Dead(iscrit, damageInfo);
        }
    }
    //====================================================================

    protected virtual void OnDestroy()
    {
        vp_TargetEvent<DamageInfo>.Unregister(this.gameObject, EventName.DAMAGE, Damage);
        vp_TargetEvent<object>.Unregister(this.gameObject, EventName.LASTBULLETEND, EventLastbulletEnd);
        vp_TargetEvent.Unregister(this.gameObject, EventName.RESURGENCE, ResetBlood);
    }
}
