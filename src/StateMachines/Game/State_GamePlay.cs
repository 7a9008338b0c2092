/*
 * Main play state. It shows the play UI, subscribes the score display and enemy creation to score
 * changes, wires player callbacks, and counts down the level timer on each update. Clearing a
 * level opens the win UI, whose buttons lead to the next level, the lobby or a restart. Running
 * out of time or a failed player leads to State_GameResult, and a restart leads to
 * State_GameReStart. ExitState removes the subscriptions that InitState added.
 */
using UnityEngine;

namespace StateMachines.Game
{
    class State_GamePlay : AState
    {
        private IState next;
        UI_GamePlay ui;
        /// <summary>
        /// This initializer runs when the state is constructed, so Main Camera/Tip with a First
        /// child must already exist; calling transform on a null Find result throws.
        /// </summary>
        GameObject playEffect = GameObject.Find("Main Camera/Tip").transform.Find("First").gameObject;
        float timeUse;
        float dt;
        internal override void InitState()
        {
            playEffect.SetActive(false);

            ui = (UI_GamePlay)UIManager.Instance.GetUI("UI_GamePlay");
            GameMain.Instance.GameStart();

            ui.ShowScore(GameSave.Instance.Save_Score);
            ui.Init(GoLobby,GoRestart);
            // ExitState balances these additions. Entering again without exiting would subscribe
            // each handler twice.
            GameSave.Instance.CurrentScoreShow += ui.ShowScore;
            GameSave.Instance.CurrentScoreShow += stateMachine.rule.CreatEnemy;
            GameMain.Instance.gameOver = GoNext;
            GameMain.Instance.Player.onEatAll = Next;
            GameMain.Instance.Player.CrownOff();
            ItemManager.Instance.IsCanCreat = true;
            // The timer starts from Save_Time. GoNext stores the remaining time there, and a
            // timed-out revive resets it to GameDefine.RebornTime.
            ui.timeCount = GameSave.Instance.Save_Time;
            ui.Tips("Level "+ GameMain.Instance.level + "\n" + GameSave.Instance.Save_Time + "s");
            ui.TipsUpdate();

        }

        void PlayEffect()
        {
            ui = (UI_GamePlay)UIManager.Instance.GetUI("UI_GamePlay");
            ui.gameObject.SetActive(false);
            playEffect.GetComponent<EffectTimeTrigger>().OnFinish = Next;
            playEffect.SetActive(true);
        }
        void Next()
        {
            // Fetches and hides the play UI; the buttons on the win UI then decide the next step.
            ui = (UI_GamePlay)UIManager.Instance.GetUI("UI_GamePlay");
            ui.gameObject.SetActive(false);
            var winUI = (UI_Win)UIManager.Instance.GetUI("UI_Win", true);
            winUI.Init(NextLevel, GoLobby, GoRestart);

        }

        void NextLevel()
        {
            // Each new level adds 90 seconds, so 12.5 s left becomes 102.5 s. That time and the
            // current score become the saved checkpoint.
            ui.timeCount += 90;
            GameSave.Instance.Save_Time = ui.timeCount;
            GameMain.Instance.NextLevel();
            GameMain.Instance.Player.onEatAll = Next;
            GameMain.Instance.Player.CrownOff();
            ui.Tips("Level " + GameMain.Instance.level + "\n"+"+90s");
            Debug.Log(GameSave.Instance.CurrentScore+"----"+ GameSave.Instance.Save_Score);
            GameSave.Instance.Save_Score = GameSave.Instance.CurrentScore;
            ui.TipsUpdate();
                
        }

        void GoNext()
        {
            // Only this failure path stores the remaining time; the timeout path leaves Save_Time
            // unchanged.
            GameSave.Instance.Save_Time = ui.timeCount;
            next = new State_GameResult(timeUse, false);
            stateMachine.ChangeState(this);
            
        }
        void GoNextTimeOut()
        {
            next = new State_GameResult(timeUse,true);
            stateMachine.ChangeState(this);
        }
        void GoRestart()
        {
            next = new State_GameReStart();
            stateMachine.ChangeState(this);
        }
        void GoLobby()
        {
            // StateOver does not run ExitState, so it is called first to close the UI and remove
            // the subscriptions.
            ExitState();
            stateMachine.StateOver();
        }
        public override void ExitState()
        {
            GameMain.Instance.GameEnd();
            ui.UIRoundingExit();
            UIManager.Instance.CloseUI("UI_GamePlay");
            GameSave.Instance.CurrentScoreShow -= ui.ShowScore;
            GameSave.Instance.CurrentScoreShow -= stateMachine.rule.CreatEnemy;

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

            // The countdown stops once time is up, the player is null or everything is eaten. The
            // casts throw InvalidCastException if Player is not a PlayerHole.
            if (ui.timeCount > 0 && GameMain.Instance.Player!=null && ((PlayerHole)GameMain.Instance.Player).isEatAll==false)
            {
                ui.timeCount -= deltaTime;
                timeUse += deltaTime;
                // Below 60 seconds, the colour blends by Sin(timeCount). Lerp clamps negative
                // values, so Sin(30) ≈ -0.99 gives pure red.
                if (ui.timeCount < 60)
                {
                    ui.TimeCountText(ui.timeCount, Color.Lerp(Color.red, Color.white, Mathf.Sin(ui.timeCount)));
                }
                else
                {
                    ui.TimeCountText(ui.timeCount, Color.white);
                }
                // If time runs out and the player also fails in the same frame, GoNext still
                // writes Save_Time, but its ChangeState is refused because this is no longer the
                // current state.
                if (ui.timeCount <= 0)
                {
                    GoNextTimeOut();
                }
                if (((PlayerHole)GameMain.Instance.Player).gameFailed)
                {
                    GoNext();
                }
            }
        }
    }
}
