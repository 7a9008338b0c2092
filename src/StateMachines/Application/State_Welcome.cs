/*
 * First application state. It hides the camera's first child, shows the init UI and loads assets
 * while reporting progress to the UI slider, then moves to the lobby when loading completes.
 */
namespace StateMachines.Application
{
    using UnityEngine;

    class State_Welcome : AState
    {
        private Ui_GameInit ui;


        protected override void InitState()
        {
            Camera.main.transform.GetChild(0).gameObject.SetActive(false);
            ui = (Ui_GameInit)UIManager.Instance.GetUI("UI_GameInit");
            Debug.Log(AssetsManager.Instance);
            ui.Init();
            AssetsManager.Instance.LoadAssets(ui.ChangeSlider, GoNext);

        }
        void GoNext()
        {
            stateMachine.ChangeState(this);
        }
        public override void ExitState()
        {
            UIManager.Instance.CloseUI("UI_GameInit");
            // Shows the camera child again that InitState hid.
            Camera.main.transform.GetChild(0).gameObject.SetActive(true);
        }

        public override IState NextState
        {
            get
            {
                return new State_Lobby();
            }
        }

        public override void UpdateState(float deltaTime)
        {

        }
    }
}
