/*
 * Performs a melee hit when its object receives HAND_ATTACK: it builds a DamageInfo for the given
 * attacker and passes it to BattleUtil.AttackOneScope within 3 units against the Players mask.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class HandAttack : MonoBehaviour
{
    protected Transform m_Transform;

    protected object m_attackSource;

    #region 每一局开始的时候的初始化
    private void Awake()
    {
        vp_TargetEvent<object>.Register(gameObject, EventName.HAND_ATTACK, OnHandAttack);
        this.m_Transform = transform;
    }
    #endregion

    private void OnHandAttack(object attackSource)
    {
        this.m_attackSource = attackSource;
        DoHit();
    }

    private void DoHit()
    {
        DamageInfo.DamageType damageType;
        // IsEnemy throws on a null source; however it answers, the type is EnemyHand and the mask
        // is Players.
        if (DamageInfo.IsEnemy(m_attackSource))
        {
            damageType = DamageInfo.DamageType.EnemyHand;
        }
        else {
            damageType = DamageInfo.DamageType.EnemyHand;
        }

        int mask;
        if (DamageInfo.IsEnemy(m_attackSource))
        {
            mask = Layers.Mask.Players;
        }
        else {
            mask = Layers.Mask.Players;
        }
        // EnemyHand counts for armour in DamageHandler.GetDef but gets no bullet bonus. The 0
        // given as DamageF is replaced by GetDamage wherever DamageHandler.Damage handles the hit.
        DamageInfo damageInfo = new DamageInfo(m_attackSource, damageType, this.transform, 0);

        float damageRange = 3;

        BattleUtil.AttackOneScope(damageInfo, damageRange, mask, 0.01f);
    }

    private void OnDestroy()
    {
        vp_TargetEvent<object>.Unregister(gameObject, EventName.HAND_ATTACK, OnHandAttack);
    }

}
