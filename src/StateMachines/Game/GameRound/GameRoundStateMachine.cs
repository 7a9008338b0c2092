/*
 * Round-level machine that holds a callback to run when the round is over.
 */
using StateMachines;
namespace StateMachines.Game.GameRound
{
    class GameRoundStateMachine : StateMachine
    {

        private GameEvent onGameOver;

        public GameRoundStateMachine(GameEvent onGameOverCall) : base()
        {
            onGameOver = onGameOverCall;
        }

        internal void GameOver()
        {
            // The callback runs at most once. The machine's states are dropped first, so later
            // updates do nothing, and the callback is nulled afterwards.
            if (onGameOver!=null)
            {
                CloseStateMachine();
                onGameOver();
                onGameOver = null;
            }
        }
    }
}
