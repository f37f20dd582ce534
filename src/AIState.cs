/// <summary>The states of an enemy's behaviour tree, kept in its int variable m_aiState.</summary>
public enum AIState
{
    Idle,
    Hurt,
    Dead,
}
