/*
 * Revive state. It saves the score as the checkpoint, then either spawns a new player after a
 * failure or resets the saved time after a timeout. It waits half a second and returns to a new
 * State_GamePlay.
 */
using UnityEngine;

namespace StateMachines.Game
{
    class State_GameReBorn : AState
    {
        UI_GameReborn ui;
        private IState next;
        private bool timeOut;
        private float countDown;
        public State_GameReBorn(bool _timeOut) : base()
        {
            timeOut = _timeOut;
        }
        internal override void InitState()
        {
            // Saving here means a later restart restores the score reached before the revive.
            GameSave.Instance.Save_Score = GameSave.Instance.CurrentScore;
            ReBorninit(timeOut);
            
        }
        void GoNext()
        {
            stateMachine.ChangeState(this);
        }

        public override void ExitState()
        {

        }

        public override IState NextState
        {
            get
            {
                // A fresh State_GamePlay runs InitState again, re-subscribing the UI and resuming
                // the timer from Save_Time.
                return new State_GamePlay();
            }
        }

        public override void UpdateState(float deltaTime)
        {
            if (countDown > 0)
            {
                countDown -= deltaTime;
                if (countDown <= 0)
                {
                    GoNext();
                }
            }
        }
        private void ReBorninit(bool timeOut)
        {
            
            // 如果不是超时，重新创建玩家
            if (!timeOut)
            {
                // The new player appears at the origin with the saved name and the shared eaten
                // handler, and joins allHoles like the other holes.
                GameMain.Instance.Player = PlayerManager.Instance.Creat(0, Vector3.zero, Vector3.zero);
                GameMain.Instance.Player.GetName().text = GameSave.Instance.SaveName;
                GameMain.Instance.Player.onEaten = GameMain.Instance.OnHoleEaten;

                GameMain.Instance.allHoles.Add(GameMain.Instance.Player);
            }
            else
            {
                // 重置时间
                GameSave.Instance.Save_Time = GameDefine.RebornTime;
            }

            // UpdateState counts this down and switches once. After that, countDown stays at or
            // below zero.
            countDown = 0.5f;

        }
    }
}
