/*
 * Lobby state that hides the camera's second child while active, shows it again on exit, and
 * returns to State_Main.
 */
using UnityEngine;
namespace StateMachines.Lobby
{
    class State_Choice : AState
    {
        internal override void InitState()
        {
            Camera.main.transform.GetChild(1).gameObject.SetActive(false);
        }
        void GoNext()
        {
            stateMachine.ChangeState(this);
        }
        public override void ExitState()
        {
            Camera.main.transform.GetChild(1).gameObject.SetActive(true);
        }

        public override IState NextState
        {
            get
            {

                return new State_Main();
            }
        }

        public override void UpdateState(float deltaTime)
        {
        }
    }
}
