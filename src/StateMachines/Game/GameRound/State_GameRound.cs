/*
 * Round state whose RoundEnd reports game over to its machine. While next is null, ChangeState
 * from this state returns false.
 */
namespace StateMachines.Game.GameRound
{
    class State_GameRound : AState
    {
        private IState next;
        protected override void InitState()
        {
        }

        void RoundEnd()
        {
            stateMachine.GameOver();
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
