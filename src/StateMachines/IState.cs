namespace StateMachines
{
    /// <summary>
    /// A state of a StateMachine. The machine enters it, updates it every frame, reads NextState
    /// when the state asks to move, and exits it before entering the next one.
    /// </summary>
    interface IState
    {
        /// <summary>
        /// Entered as the machine's first state.
        /// </summary>
        void EnterState(StateMachine stateMachine);

        /// <summary>
        /// Entered after lastState has exited.
        /// </summary>
        void EnterState(IState lastState, StateMachine stateMachine);

        void ExitState();

        /// <summary>
        /// The state to move to; null means stay.
        /// </summary>
        IState NextState { get; }

        void UpdateState(float deltaTime);
    }
}
