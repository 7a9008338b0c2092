/*
 * Top-level machine; constructing it enters the welcome state at once.
 */
using StateMachines;


namespace StateMachines.Application
{
    class ApplicationStateMachine : StateMachine
    {
        public ApplicationStateMachine() : base()
        {
            StartStateMachine(new State_Welcome());
        }
    }
}
