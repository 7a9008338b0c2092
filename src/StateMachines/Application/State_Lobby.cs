/*
 * Lobby application state. It resets the game and camera, runs a LobbyStateMachine, and switches
 * to State_Game when that machine's completion callback fires.
 */
using StateMachines.Lobby;
using UnityEngine;

namespace StateMachines.Application
{
    class State_Lobby : AState
    {
        private LobbyStateMachine lobbyStateMachine;
        protected override void InitState()
        {
            GameMain.Instance.NewGame();
            CameraMove.Instance.Reset();
            // GoNext is the callback that later triggers the switch to State_Game.
            lobbyStateMachine = new LobbyStateMachine(GoNext);
        }

        void GoNext()
        {
            stateMachine.ChangeState(this);
        }
        public override void ExitState()
        {
           
        }

        public override IState NextState
        {
            get
            {
                return new State_Game();
            }
        }

        public override void UpdateState(float deltaTime)
        {
            // Skips updates while no lobby machine exists.
            if (lobbyStateMachine != null)
            {
                lobbyStateMachine.Update(deltaTime);
            }

        }
    }
}
