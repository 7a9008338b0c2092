/*
 * Restart state. It rolls the score back to the saved checkpoint, rebuilds the game and camera,
 * and jumps to State_GameStart from InitState.
 */
namespace StateMachines.Game
{
    class State_GameReStart : AState
    {
        private IState next;
        internal override void InitState()
        {
            GameSave.Instance.CurrentScore = GameSave.Instance.Save_Score;
            GameMain.Instance.NewGame();
            CameraMove.Instance.Reset();
            GoNext();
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
                return new State_GameStart();
            }
        }

        public override void UpdateState(float deltaTime)
        {

        }
    }
}
