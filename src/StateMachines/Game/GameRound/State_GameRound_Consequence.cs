/*
 * Round state created with a direction. Its OnDone callback either moves on to a new decision
 * state or reports game over to the machine.
 */
using UnityEngine;

namespace StateMachines.Game.GameRound
{
    class State_GameRound_Consequence : AState
    {
        private Vector3 direction;
        private float timeCount;
        protected override void InitState()
        {
        }

        void OnDone(bool goOn)
        {
            // With goOn true, the machine loops back into a fresh State_GameRound_Decision. With
            // false, the round ends through GameOver, which also clears the machine's states.
            if (goOn)
            {
                stateMachine.ChangeState(this);
            }
            else
            {
                stateMachine.GameOver();
            }
        }
        public State_GameRound_Consequence(Vector3 direction)
        {
            this.direction = direction; 
        }
        public override IState NextState
        {
            get
            {
                return new State_GameRound_Decision();
            }
        }

        public override void ExitState()
        {
        }

        public override void UpdateState(float deltaTime)
        {
        }

        private void ShowSpeedUp()
        {
        }
        private void OnSpeedUp()
        {
        }
        private void AllBallRecycled()
        {
        }

    }
}
