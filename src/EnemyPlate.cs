using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The name plate over an enemy: ENEMY_NAME_CREATE (sent to it by its enemy on creation and respawn)
/// shows the enemy's name and level, and its HP bar follows the enemy's CHANGEENEMYHP.
/// </summary>
public class EnemyPlate : MonoBehaviour
{
    public Text m_name;
    public Image m_hp;
    EnemyModel m_model;

    void Awake()
    {
        vp_TargetEvent<EnemyModel>.Register(transform, EventName.ENEMY_NAME_CREATE, Show);
    }

    void OnDestroy()
    {
        vp_TargetEvent<EnemyModel>.Unregister(transform, EventName.ENEMY_NAME_CREATE, Show);
        if (m_model)
        {
            vp_TargetEvent<float>.Unregister(m_model.gameObject, EventName.CHANGEENEMYHP, SetHp);
        }
    }

    void Show(EnemyModel model)
    {
        if (m_model != model)
        {
            if (m_model)
            {
                vp_TargetEvent<float>.Unregister(m_model.gameObject, EventName.CHANGEENEMYHP, SetHp);
            }
            m_model = model;
            vp_TargetEvent<float>.Register(model.gameObject, EventName.CHANGEENEMYHP, SetHp);
        }
        m_name.text = model.enemy_name + " Lv." + model.enemy_LV;
        SetHp(model.Enemy_CurrentHp);
    }

    void SetHp(float hp)
    {
        m_hp.fillAmount = m_model.enemy_HP > 0 ? hp / m_model.enemy_HP : 0;
    }
}
