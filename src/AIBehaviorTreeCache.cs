using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using UnityEngine;

namespace NS_AI
{
    /// <summary>
    /// One behaviour tree asset per enemy type, made on first use with the variables the game reads and
    /// sets (m_aiState, m_skillCdTime, m_curSkillId, m_guidspecial). Also keeps the global m_allNextTarget.
    /// </summary>
    public class AIBehaviorTreeCache
    {
        private static readonly AIBehaviorTreeCache m_instance = new AIBehaviorTreeCache();
        public static AIBehaviorTreeCache Instance
        {
            get { return m_instance; }
        }

        private readonly Dictionary<int, ExternalBehavior> m_trees = new Dictionary<int, ExternalBehavior>();

        public ExternalBehavior Get(int enemyType)
        {
            if (GlobalVariables.Instance.GetVariable("m_allNextTarget") == null)
            {
                GlobalVariables.Instance.SetVariable("m_allNextTarget", (SharedVec3List)new List<Vector3>());
            }
            ExternalBehavior tree;
            if (!m_trees.TryGetValue(enemyType, out tree) || tree == null)
            {
                tree = new ExternalBehaviorTree();
                tree.name = "EnemyAI_" + enemyType;
                tree.SetVariableValue("m_aiState", (int)AIState.Idle);
                tree.SetVariable("m_skillCdTime", (SharedFloatDic)new Dictionary<string, float>());
                tree.SetVariableValue("m_curSkillId", "-1");
                tree.SetVariableValue("m_guidspecial", 0);
                m_trees[enemyType] = tree;
            }
            return tree;
        }
    }
}
