/*
 * Base class for application-level states. Entering stores the owning machine as an
 * ApplicationStateMachine and the previous state, then runs the subclass's InitState.
 */
namespace StateMachines.Application
{
    abstract class AState : IState
    {

        protected ApplicationStateMachine stateMachine;
        protected AState lastState;

        public void EnterState(StateMachine stateMachine)
        {
            // The cast throws InvalidCastException if the state is entered by a machine of another
            // type.
            this.stateMachine = (ApplicationStateMachine)stateMachine;

            InitState();

        }

        public void EnterState(IState lastState, StateMachine stateMachine)
        {
            this.lastState = (AState)lastState;
            // lastState is assigned before InitState runs, so InitState can read it.
            EnterState(stateMachine);
        }
        protected abstract void InitState();

        public abstract void ExitState();
        public abstract IState NextState { get; }
        public abstract void UpdateState(float deltaTime);
    }
}
