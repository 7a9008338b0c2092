/*
 * Base class for round states. Entering stores the machine as a GameRoundStateMachine and the
 * previous state, then calls the subclass's InitState.
 */
namespace StateMachines.Game.GameRound
{
    abstract class AState : IState
    {

        protected GameRoundStateMachine stateMachine;
        protected AState lastState;

        public void EnterState(StateMachine stateMachine)
        {
            // The cast throws InvalidCastException if another machine type enters this state.
            this.stateMachine = (GameRoundStateMachine)stateMachine;

            InitState();

        }

        public void EnterState(IState lastState, StateMachine stateMachine)
        {
            this.lastState = (AState)lastState;
            EnterState(stateMachine);
        }
        protected abstract void InitState();

        public abstract void ExitState();
        public abstract IState NextState { get; }
        public abstract void UpdateState(float deltaTime);
    }
}
