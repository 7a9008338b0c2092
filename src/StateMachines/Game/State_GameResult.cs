/*
 * Result state entered when play stops. After a half-second delay, it goes straight to
 * State_GameEnd if a revive was already used or revives are switched off. Otherwise it shows the
 * revive UI, whose answer picks State_GameReBorn or State_GameEnd.
 */
using System;
using UnityEngine;
using Logger = UnityEngine.Debug;
namespace StateMachines.Game
{
    class State_GameResult : AState
    {
        private IState next;
        UI_GameReborn ui;
        float delaytime;
        float useTime;
        bool timeOut;
        public State_GameResult(float _useTime, bool _timeOut)
        {
            timeOut = _timeOut;
            useTime = _useTime;
        }
        internal override void InitState()
        {
            // UpdateState counts this down and calls DelaySwitchState when it reaches zero.
            delaytime = 0.5f;
        }
        void DelaySwitchState()
        {
            // Any one of these goes straight to the end screen: a revive already used this game,
            // AndroidSDK.INTERSTITIAL not equal to "1", or GameDefine.Reborn equal to 0.
            if (stateMachine.reborned || !AndroidSDK.INTERSTITIAL.Equals("1") || GameDefine.Reborn.Equals(0))
            {
                next = new State_GameEnd(useTime);
                stateMachine.ChangeState(this);

            }
            else
            {
                ui = (UI_GameReborn)UIManager.Instance.GetUI("UI_Reborn");
                ui.Init(
                    // 切换至复活状态
                     GoNext,
                     timeOut
                );
            }
        }

        void GoNext(bool revive)
        {
            if (revive)
            {
                // Setting this flag is what stops DelaySwitchState from offering a second revive.
                stateMachine.reborned = true;
                // timeOut is passed on, so the revive either resets the time or recreates the
                // player.
                next = new State_GameReBorn(timeOut);
            }else
            {
                next = new State_GameEnd(useTime);
            }
            stateMachine.ChangeState(this);

        }

        public override void ExitState()
        {
            // ui is set only when the revive UI was shown, so the direct path to State_GameEnd
            // skips this teardown.
            if (ui != null)
            {
                ui.UIRebornExit();

                UIManager.Instance.CloseUI("UI_Reborn");
            }



        }

        public override IState NextState
        {
            get
            {

                return next;
            }
        }

        public override void UpdateState(float deltaTime)
        {

            // DelaySwitchState runs once, when delaytime crosses zero.
            if (delaytime>0)
            {
                delaytime -= deltaTime;
                if (delaytime<=0)
                {
                    DelaySwitchState();
                }
            }
        }
    }
}
