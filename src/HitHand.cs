using UnityEngine;

/// <summary>
/// An enemy's reaction to the player's hits (PLAYERHITENEMY on its object): while it lives, its
/// behaviour tree goes to the Hurt state.
/// </summary>
public class HitHand : MonoBehaviour
{
    EnemyModel m_model;

    void Awake()
    {
        m_model = GetComponent<EnemyModel>();
        vp_TargetEvent<int, float, Vector3>.Register(gameObject, EventName.PLAYERHITENEMY, OnHit);
    }

    void OnDestroy()
    {
        vp_TargetEvent<int, float, Vector3>.Unregister(gameObject, EventName.PLAYERHITENEMY, OnHit);
    }

    void OnHit(int iscrit, float damage, Vector3 hitPos)
    {
        if (m_model.Enemy_CurrentHp > 0 && m_model.BehaviorTree)
        {
            m_model.BehaviorTree.SetVariableValue("m_aiState", (int)AIState.Hurt);
        }
    }
}
