/*
 * Entry state that switches straight to State_GameStart from its own InitState.
 */
using UnityEngine;

namespace StateMachines.Game
{
    class State_GameInit : AState
    {
        private Ui_GameInit ui;
        internal override void InitState()
        {
            GoNext();
        }

        void GoNext()
        {
            // This works because StartStateMachine sets the current state before entering it, so
            // ChangeState accepts the request.
            stateMachine.ChangeState(this);
        }
        public override void ExitState()
        {
        }

        public override IState NextState
        {
            get
            {
                return new State_GameStart();
            }
        }

        public override void UpdateState(float deltaTime)
        {

        }
    }
}
