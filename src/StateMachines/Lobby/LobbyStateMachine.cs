/*
 * Lobby machine that starts in State_Main and reports completion to its owner through a callback.
 */
using StateMachines;
namespace StateMachines.Lobby
{
    class LobbyStateMachine : StateMachine
    {

        private GameEvent onStateOver;
        public LobbyStateMachine(GameEvent onStateOverCall) : base()
        {
            onStateOver = onStateOverCall;
            StartStateMachine(new State_Main());
        }

        internal void StateOver()
        {
            // The callback fires once and is then nulled. The machine's current state is not
            // cleared.
            if (onStateOver!=null)
            {
                onStateOver();
                onStateOver = null;
            }
        }
    }
}
