using System.Collections.Generic;
using UnityEngine;

/// <summary>The attack side of a hit, and area attacks.</summary>
public class BattleUtil
{
    /// <summary>
    /// The attacker's part of one hit: damage = max(attack - defence, 1) * attackWeight * critDamage.
    /// Iscrit tells how it landed: 0 limbs, 1 body, 2 head, 3 blast.
    /// </summary>
    public class AttackStu
    {
        public float attack;
        public float attackWeight = 1;
        public float critDamage = 1;
        public int Iscrit;
    }

    private static readonly BattleUtil m_instance = new BattleUtil();
    public static BattleUtil Instance
    {
        get { return m_instance; }
    }

    /// <summary>
    /// Bullets and hand blows hit with the attacker's attack (an enemy's enemy_atk, the player's weapon's
    /// wpn_atk) and land on the part hit; anything else (blasts, burning ground, storms) hits with the
    /// damage it carries.
    /// </summary>
    public void GetAttackStu(DamageInfo damage, AttackStu stu)
    {
        stu.attack = damage.DamageF;
        stu.attackWeight = 1;
        stu.critDamage = 1;
        stu.Iscrit = 3;
        switch (damage.Type)
        {
            case DamageInfo.DamageType.PlayerBullet:
            case DamageInfo.DamageType.PartnerBullet:
            case DamageInfo.DamageType.EnemyBullet:
            case DamageInfo.DamageType.EnemyHand:
                EnemyModel enemy = damage.AttackSource as EnemyModel;
                PlayerData player = damage.AttackSource as PlayerData;
                if (enemy)
                {
                    stu.attack = enemy.enemy_atk;
                }
                else if (player)
                {
                    stu.attack = player.WeaponData.wpn_atk;
                }
                Collider hit = damage.Hit.hit;
                stu.Iscrit = hit.GetComponent<HitPoint>() ? 2 : hit.GetComponent<BodyPoint>() ? 1 : 0;
                break;
        }
    }

    /// <summary>
    /// After delay seconds, hits every body with a collider of the mask within range of the attack item:
    /// each body once, on its nearest part, with its own copy of the damage.
    /// </summary>
    public static void AttackOneScope(DamageInfo damageInfo, float range, int mask, float delay)
    {
        if (delay > 0)
        {
            TimerUtil.In(delay, () => AttackOneScope(damageInfo, range, mask, 0));
            return;
        }
        Vector3 center = damageInfo.AttackItem.position;
        Dictionary<GameObject, Collider> parts = new Dictionary<GameObject, Collider>();
        foreach (Collider c in Physics.OverlapSphere(center, range, mask))
        {
            GameObject body = ColliderCache.Instance.Get(c.gameObject);
            if (body == null)
            {
                DamageHandler handler = c.GetComponentInParent<DamageHandler>();
                body = handler ? handler.gameObject : c.gameObject;
            }
            Collider old;
            if (!parts.TryGetValue(body, out old) ||
                Vector3.Distance(c.transform.position, center) < Vector3.Distance(old.transform.position, center))
            {
                parts[body] = c;
            }
        }
        foreach (KeyValuePair<GameObject, Collider> p in parts)
        {
            DamageInfo damage = new DamageInfo(damageInfo.AttackSource, damageInfo.Type, damageInfo.AttackItem, damageInfo.DamageF);
            damage.Hit = new Hit();
            damage.Hit.hit = p.Value;
            damage.Hit.hit_pos = p.Value.transform.position;
            damage.Hit.hit_normal = (damage.Hit.hit_pos - center).normalized;
            vp_TargetEvent<DamageInfo>.Send(p.Key, EventName.DAMAGE, damage, vp_TargetEventOptions.DontRequireReceiver);
        }
    }
}
