/*
 * Behaviour-tree action that sets the enemy's rotation to that of a scene object named "blindage_"
 * followed by the last attack_pos entry, then always returns Success.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/Bust")]
    public class FixRotation : Action
    {
        private global::EnemyModel m_enemyModel;

        public override void OnAwake()
        {
            m_enemyModel = GetComponent<global::EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            // Only the last attack_pos entry is used. An empty array throws here, and a missing
            // object makes posParent null.
            string posName = string.Format("{0}{1}", "blindage_", m_enemyModel.attack_pos[m_enemyModel.attack_pos.Length - 1]);
            GameObject posParent = GameObject.Find(posName);
            if (!this.m_enemyModel.transform.rotation.Equals(posParent.transform.rotation))
            {
                this.m_enemyModel.transform.rotation = posParent.transform.rotation;
            }
            return TaskStatus.Success;
        }
    }
}
