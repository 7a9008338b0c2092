/*
 * Lets the player edit their name in an InputField. When editing ends, the text is saved to
 * GameSave and shown on the player's name label.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Input_test : MonoBehaviour
{
    private void Start()
    {
        this.transform.GetComponent<InputField>().onValueChanged.AddListener(Changed_Value);
        this.transform.GetComponent<InputField>().onEndEdit.AddListener(End_Value);
    }

    private void OnEnable()
    {
        // Each time the object is enabled, the player's name label is cleared before any editing
        // starts.
        GameMain.Instance.Player.GetName().text = string.Empty;
          

    }

    public void Changed_Value(string inp)
    {
        Debug.Log("正在输入:" + inp);
    }

    public void End_Value(string inp)
    {
        // Empty input keeps the previously saved name, which is shown in place of blank text.
        if(inp!=string.Empty)
        {
            GameSave.Instance.SaveName = inp;
        }
        else
        {
            inp = GameSave.Instance.SaveName;
        }
        Debug.Log("文本内容:" + inp);

        GameMain.Instance.Player.GetName().text = inp;
    }
}
