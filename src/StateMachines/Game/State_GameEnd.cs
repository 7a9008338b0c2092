/*
 * Last in-game state. It counts a finished game and shows the end UI with the play time. On
 * continue, it removes enemies and markers, stops item creation and reports the machine over.
 */
using UnityEngine;

namespace StateMachines.Game
{
    class State_GameEnd : AState
    {
        private UI_GameEnd ui;
        private float useTime;
        public State_GameEnd(float _useTime)
        {
            useTime = _useTime;
        }
        internal override void InitState()
        {
            ui = (UI_GameEnd)UIManager.Instance.GetUI("UI_GameEnd");
            GameSave.Instance.GameCount++;
            ui.Init(GoNext, useTime);
        }
        void GoNext()
        {
            // NextState is null, so ChangeState cannot leave this state. ExitState is therefore
            // run by hand before StateOver notifies the owner.
            ExitState();
            stateMachine.StateOver();
        }
        public override void ExitState()
        {
            ui.UIGameEndExit();
            UIManager.Instance.CloseUI("UI_GameEnd");
            EnemyManager.Instance.DestoryAll();
            MarkerManager.Instance.DestoryAll();
            ItemManager.Instance.IsCanCreat = false;

        }

        public override IState NextState
        {
            get
            {
                return null;
            }
        }

        public override void UpdateState(float deltaTime)
        {

        }
    }
}
