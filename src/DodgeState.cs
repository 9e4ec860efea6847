/*
 * Animator state hook that ends the player's dodge when its state exits.
 */
using UnityEngine;

public class DodgeState : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        PlayerMonster.Instance.DodgeEnd();
    }
}
