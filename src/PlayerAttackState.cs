/*
 * On leaving its animator state, turns the player's fist collider off again.
 */
using UnityEngine;

public class PlayerAttackState : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        PlayerMonster.Instance.FistAttackEnd();
    }
}
