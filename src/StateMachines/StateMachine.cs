/*
 * General state machine holding the current and previous state. It starts from a given state,
 * forwards updates, and switches only when the current state itself asks, using that state's
 * NextState. The old state exits before the new one enters, and the new one receives the old
 * state.
 */
using System;
using UnityEngine;

namespace StateMachines
{
    class StateMachine
    {
        private IState mlastState;
        private IState mCurrentState;
        public StateMachine()
        {
        }



        protected void StartStateMachine(
        IState StartState
        )
        {
            // A null start leaves the machine idle, and Update then does nothing.
            if (StartState != null)
            {
                mCurrentState = StartState;
                mCurrentState.EnterState(this);
            }
        }
        internal virtual bool ChangeState(IState fromState)
        {
            // Requests from any other state return false, so callbacks from a state that has
            // already left have no effect.
            if (fromState != null && mCurrentState != null && fromState.Equals(mCurrentState))
            {
                var nextState = mCurrentState.NextState;
                if (nextState != null)
                {
                    Debug.Log(fromState.GetType() + " 状态切换至 " + nextState.GetType());
                    if (mCurrentState != null)
                        mCurrentState.ExitState();
                    // mCurrentState is set before EnterState, so a new state may call ChangeState
                    // from InitState and chain onward.
                    mlastState = mCurrentState;
                    mCurrentState = nextState;
                    mCurrentState.EnterState(mlastState, this);
                    return true;
                }
                else
                {
                    return false;
                }

            }
            else
            {
                return false;
            }

        }
        internal virtual void Update(float deltaTime)
        {
            if (mCurrentState != null)
            {
                mCurrentState.UpdateState(deltaTime);
            }
        }

        protected void CloseStateMachine()
        {
            // After this, Update and ChangeState do nothing until StartStateMachine runs again.
            mlastState = null;
            mCurrentState = null;
        }
    }
}
