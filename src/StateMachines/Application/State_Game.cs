/*
 * Application state for a game. It builds a GameStateMachine, forwards each update to it, and
 * moves to the lobby when that machine reports it is over.
 */
namespace StateMachines.Application
{
    class State_Game : AState
    {
        StateMachines.Game.GameStateMachine gameStateMachine;
        protected override void InitState()
        {
            gameStateMachine = new StateMachines.Game.GameStateMachine(OnGameFinish);
            // Restores the running score from the saved checkpoint score.
            GameSave.Instance.CurrentScore = GameSave.Instance.Save_Score;
        }
        void VellaZaCallBack()
        {
        }
        void OnGameFinish()
        {
            // Passing itself satisfies StateMachine.ChangeState, which moves only from the current
            // state.
            stateMachine.ChangeState(this);
        }
        public override void ExitState()
        {
            GameMain.Instance.GameEnd();
            UIManager.Instance.CloseUI("UI_GamePlay");

        }

        public override IState NextState
        {
            get
            {
                return new State_Lobby();
            }
        }
        
        public override void UpdateState(float deltaTime)
        {
            gameStateMachine.Update(deltaTime);
        }
    }
}
