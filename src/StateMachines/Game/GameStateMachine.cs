/*
 * In-game machine. It owns the GameRule, remembers whether a revive was used and where, and starts
 * at State_GameInit.
 */
using UnityEngine;

namespace StateMachines.Game
{
    class GameStateMachine : StateMachine
    {
        public GameEvent onStateOver;
        internal GameRule rule;
        /// <summary>
        /// State_GameResult sets this on revive, which stops a second revive from being offered.
        /// </summary>
        internal bool reborned = false;
        internal Vector3 rebornPos = Vector3.zero;
        internal Vector3 rebornAngle = Vector3.zero;

        public GameStateMachine(GameEvent StateOverCall) : base()
        {
            onStateOver = StateOverCall;
            // The rule must exist before StartStateMachine, because the start chain reaches
            // State_GamePlay inside this constructor and that state subscribes rule.CreatEnemy.
            rule = new GameRule();
            StartStateMachine(new State_GameInit());
        }

        internal void StateOver()
        {
            // Notifies the owner once; the callback is nulled after it runs.
            if (onStateOver != null)
            {
                onStateOver();
                onStateOver = null;
            }
        }
    }
}
