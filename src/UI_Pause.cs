using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pause screen opened from the HUD; the game stays paused while it is open. Continue resumes,
/// Restart restarts the level and Home returns to the lobby.
/// </summary>
internal class UI_Pause : AUIBase {

    [SerializeField] Button continueBtn;
    [SerializeField] Button restartBtn;
    [SerializeField] Button homeBtn;
    GameEvent goLobby;
    GameEvent goRestart;

    private void Awake() {
        continueBtn.onClick.AddListener(ContinueClick);
        restartBtn.onClick.AddListener(RestartClick);
        homeBtn.onClick.AddListener(HomeClick);
    }

    public void Init(GameEvent goLobby, GameEvent goRestart) {
        this.goLobby = goLobby;
        this.goRestart = goRestart;
        // Unpausing rides on onClose, so every way of closing the screen resumes the game.
        onClose = new GameEvent(ResetPause);
        TimeScale.Pause = true;
    }

    private void ContinueClick() {
        Close();
    }

    private void RestartClick() {
        Debug.Log("重新开始");
        // Close unpauses and hides the screen before the restart runs.
        Close();
        if (goRestart != null) {
            goRestart();
        }
    }

    private void HomeClick() {
        Debug.Log("返回主界面");
        Close();
        if (goLobby != null) {
            goLobby();
        }
    }

    void ResetPause() {
        TimeScale.Pause = false;
    }
}
