/*
 * On leaving its animator state, ends egg laying and spawns the egg.
 */
using UnityEngine;

public class MakeEggState : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        PlayerMonster.Instance.EggDone();
    }
}
