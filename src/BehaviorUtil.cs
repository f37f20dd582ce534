/// <summary>Hands game events to the enemies' behaviour trees.</summary>
public static class BehaviorUtil
{
    /// <summary>A dead enemy's tree goes to the Dead state and stops acting for it.</summary>
    public static void DeadHand(EnemyModel model)
    {
        if (model.BehaviorTree)
        {
            model.BehaviorTree.SetVariableValue("m_aiState", (int)AIState.Dead);
        }
    }
}
