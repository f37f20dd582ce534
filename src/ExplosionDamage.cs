using UnityEngine;

/// <summary>
/// On a grenade, bomb or burning ground: answers EXPLOSION_CREATE on its object with the item's damage
/// (Item_damage_lower to Item_damage_upper) to every body within Item_range. The player's blasts hit
/// enemies, the enemies' hit the player; the others hit both.
/// </summary>
public class ExplosionDamage : MonoBehaviour
{
    void Awake()
    {
        vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Register(gameObject, EventName.EXPLOSION_CREATE, Explode);
    }

    void OnDestroy()
    {
        vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Unregister(gameObject, EventName.EXPLOSION_CREATE, Explode);
    }

    void Explode(DamageInfo.DamageType type, ItemUseData data)
    {
        int mask = 0;
        if (type != DamageInfo.DamageType.EnemyExplosion && type != DamageInfo.DamageType.EnemyFireGround &&
            type != DamageInfo.DamageType.ZombieExplosion)
        {
            mask |= 1 << Layers.Enemy;
        }
        if (type != DamageInfo.DamageType.PlayerExplosion && type != DamageInfo.DamageType.OilExplosion)
        {
            mask |= Layers.Mask.Players;
        }
        float damage = Random.Range(data.Item_damage_lower, data.Item_damage_upper);
        BattleUtil.AttackOneScope(new DamageInfo(this, type, transform, damage), data.Item_range, mask, 0);
    }
}
