/*
 * Round state that waits for a direction. SetDecision wraps that direction in a new consequence
 * state and switches to it.
 */
using UnityEngine;

namespace StateMachines.Game.GameRound
{
    class State_GameRound_Decision : AState
    {
        private IState next;
        protected override void InitState()
        {

        }
        void SetDecision(Vector3 direction)
        {
            // next must be assigned before ChangeState, which reads NextState to find the target.
            next = new State_GameRound_Consequence(direction);
            stateMachine.ChangeState(this);
        }
        public override IState NextState
        {
            get
            {
                return next;
            }
        }

        public override void ExitState()
        {
        }

        public override void UpdateState(float deltaTime)
        {
        }
    }
}
