/*
 * Pass-through state that switches to a new State_GamePlay from its InitState.
 */
using UnityEngine;

namespace StateMachines.Game
{
    class State_GameStart : AState
    {
        private IState next;
        internal override void InitState()
        {
            GoNext();
        }

        void GoNext()
        {
            // Both State_GameInit and State_GameReStart lead here.
            stateMachine.ChangeState(this);
        }
        public override void ExitState()
        {

        }

        public override IState NextState
        {
            get
            {
                return new State_GamePlay();
            }
        }

        public override void UpdateState(float deltaTime)
        {

        }

    }
}
