using UnityEngine;

/// <summary>
/// An enemy's gun. Fire flashes the muzzle and hits one of the player's parts (Police layer) with an
/// EnemyBullet from its enemy. ShowEffect(n) shows the first n of its effects (-1 or 0: none).
/// </summary>
public class Shooter : MonoBehaviour
{
    public GameObject[] m_effects = new GameObject[0];
    EnemyModel m_model;

    public void SetWeaponData(EnemyModel model)
    {
        m_model = model;
    }

    public void ShowEffect(int count)
    {
        for (int i = 0; i < m_effects.Length; i++)
        {
            m_effects[i].SetActive(i < count);
        }
    }

    public void Fire()
    {
        if (m_model.MuzzleFlashOwer)
        {
            m_model.MuzzleFlashOwer.Flash();
        }
        PlayerData player = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        if (player == null)
        {
            return;
        }
        System.Collections.Generic.List<Collider> parts = new System.Collections.Generic.List<Collider>();
        foreach (Collider c in player.GetComponentsInChildren<Collider>())
        {
            if (c.gameObject.layer == Layers.Police)
            {
                parts.Add(c);
            }
        }
        if (parts.Count == 0)
        {
            return;
        }
        DamageInfo damage = new DamageInfo(m_model, DamageInfo.DamageType.EnemyBullet, transform, 0);
        damage.Hit = new Hit();
        damage.Hit.hit = parts[Random.Range(0, parts.Count)];
        damage.Hit.hit_pos = damage.Hit.hit.transform.position;
        vp_TargetEvent<DamageInfo>.Send(player.gameObject, EventName.DAMAGE, damage, vp_TargetEventOptions.DontRequireReceiver);
    }
}
