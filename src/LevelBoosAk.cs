/*
 * Watches a boss's HP every frame to start tutorial guides. While HP is positive and under blood1
 * percent of the maximum, it sends GUIDE_START with blood1_guide on each frame, using the values
 * from setBlood. Separately, on level 1 for the KINGSHIELD boss, it forces an invincible skill
 * 1304 sequence once, when HP drops below about a tenth. This is skipped if the save already marks
 * it or a guide is running.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

public class LevelBoosAk : MonoBehaviour
{
    EnemyModel m_model;
    int blood1;
    int blood1_guide;

    bool m_special;
    bool m_inspecial;

    void Awake()
    {

        m_model = this.GetComponent<EnemyModel>();
        m_special = SaveManager.Instance.IsGuidSpecial("guid_boss_1_1_1");
    }
    void OnDestroy()
    {

    }
    public void setBlood(int blood1, int blood1_guide)
    {
        this.blood1 = blood1;
        this.blood1_guide = blood1_guide;
    }

    void LateUpdate()
    {

        // blood1 is a percentage: with blood1 30 and enemy_HP 2000 the threshold is 600.
        if (m_model.Loaded && m_model.Enemy_CurrentHp > 0 && m_model.Enemy_CurrentHp < blood1 * (0.01 * m_model.enemy_HP))
        {

            int guide_id = GuideManager.Instance().GetCurrentID();
            vp_GlobalEvent<int>.Send(EventName.GUIDE_START, blood1_guide);

        }


        if (m_special == false && m_model.Loaded && GuideManager.Instance().isGuide() == false && m_model.Enemy_CurrentHp > 0 && m_model.Enemy_CurrentHp < m_model.enemy_HP * 0.099999994f
            && m_inspecial == false && GlobalData.levelNum == 1 && m_model.enemy_type == (int)EnemyModel.E_ENEMY_TYPE.KINGSHIELD)
        {

            // Set first so this branch runs at most once per component.
            m_inspecial = true;
            m_model.State = EnemyModel.E_ENEMY_STATE.Invincible;
            SharedFloatDic skillCdTime = m_model.BehaviorTree.GetVariable("m_skillCdTime") as SharedFloatDic;
            skillCdTime.Value["1304"] = Time.time;
            m_model.BehaviorTree.SetVariableValue("m_curSkillId", "1304");
            m_model.BehaviorTree.SetVariableValue("m_guidspecial", 1);
            vp_GlobalEvent.Send(EventName.PLAYER_DOWN_ACTION);
        }

    }

}
