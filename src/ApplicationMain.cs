/*
 * Creates the application state machine in Start only when IsStart is true, then advances it every
 * frame by Time.deltaTime; it also registers a Game Center sign-in callback.
 */
using StateMachines.Application;
using UnityEngine;

/// <summary>
/// 游戏主入口
/// </summary>
public class ApplicationMain : MonoBehaviour
{
    ApplicationStateMachine stateMachine;
    public bool IsStart = false;
    void Start()
    {
        if (IsStart)
        {
            stateMachine = new ApplicationStateMachine();
        }
        GameCenterManager.Instance.SetGameCenterInitCallBack(GameCenterSignBack);

    }

    void Update()
    {
        if (stateMachine != null) stateMachine.Update(Time.deltaTime);
        // Delete wipes every PlayerPrefs key, and Space adds 500 to the saved diamond count.
        if (Input.GetKeyDown(KeyCode.Delete))
        {
            PlayerPrefs.DeleteAll();
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            GameSave.Instance.DiamondCount += 500;
        }
    }

    private void GameCenterSignBack(bool success)
    {
       
    }

    void OnApplicationFocus(bool focus)
    {

    }
}
