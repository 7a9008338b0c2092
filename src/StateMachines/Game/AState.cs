/*
 * Base class for in-game states. Entering records the GameStateMachine and the previous state,
 * then calls InitState, which subclasses may use to switch state at once.
 */
namespace StateMachines.Game
{
    abstract class AState : IState
    {
        private AState lastState;
        protected GameStateMachine stateMachine;
        public void EnterState(StateMachine stateMachine)
        {
            this.stateMachine = (GameStateMachine)stateMachine;

            InitState();

        }

        public void EnterState(IState lastState, StateMachine stateMachine)
        {
            // lastState is private here, so subclasses cannot read it.
            this.lastState = (AState)lastState;
            EnterState(stateMachine);
        }
        internal abstract void InitState();

        public abstract void ExitState();
        public abstract IState NextState { get; }
        public abstract void UpdateState(float deltaTime);
    }
}
