/*
 * Main lobby screen. It opens the start UI with sound on, and when the UI calls back, it closes
 * itself and ends the lobby machine.
 */
using System;
namespace StateMachines.Lobby
{
    class State_Main : AState
    {

        private IState next;
        private UI_GameStart ui;

        internal override void InitState()
        {
            ui = (UI_GameStart)UIManager.Instance.GetUI("UI_GameStart");
            SoundManager.Instance.IsPlay = true;
            ui.Init(GoNext);
        }

        void GoNext()
        {
            // next stays null, so the lobby ends through StateOver instead of ChangeState, and
            // ExitState is run by hand.
            ExitState();
            stateMachine.StateOver();
        }
        public override void ExitState()
        {
            UIManager.Instance.CloseUI("UI_GameStart");
            ui.Exit();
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

        }

        private void AddCheckReward()
        {
            // The reward index is the check count plus one, so with 2 checks it reads
            // SignConfig[3].
            int index = GameSave.Instance.CheckCount + 1;
            GameSave.Instance.DiamondCount += GameDefine.SignConfig[index];
            GameSave.Instance.LastRewardTime = DateTime.Today;
        }
    }
}
