using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Settings screen opened from the start menu: sound effect, music and vibration switches saved in
/// GameSave (SoundManager applies the sound ones to the mixer), a shop button and a close button.
/// </summary>
internal class UI_Setting : AUIBase {

    [SerializeField] Button voiceBtn;
    [SerializeField] Text voiceText;
    [SerializeField] Button musicBtn;
    [SerializeField] Text musicText;
    [SerializeField] Button shockBtn;
    [SerializeField] Text shockText;
    [SerializeField] Button shopBtn;
    [SerializeField] Button closeBtn;

    private void Awake() {
        voiceBtn.onClick.AddListener(VoiceClick);
        musicBtn.onClick.AddListener(MusicClick);
        shockBtn.onClick.AddListener(ShockClick);
        shopBtn.onClick.AddListener(ShopClick);
        closeBtn.onClick.AddListener(Close);
    }

    private void OnEnable() {
        // The switches are read from GameSave on every opening.
        ShowSwitches();
    }

    private void VoiceClick() {
        GameSave.Instance.GameVoice = !GameSave.Instance.GameVoice;
        ShowSwitches();
    }

    private void MusicClick() {
        GameSave.Instance.GameMusic = !GameSave.Instance.GameMusic;
        ShowSwitches();
    }

    private void ShockClick() {
        GameSave.Instance.GameShock = !GameSave.Instance.GameShock;
        ShowSwitches();
    }

    private void ShopClick() {
        UIManager.Instance.GetUI("UI_Shop", true);
    }

    void ShowSwitches() {
        voiceText.text = SwitchText(GameSave.Instance.GameVoice);
        musicText.text = SwitchText(GameSave.Instance.GameMusic);
        shockText.text = SwitchText(GameSave.Instance.GameShock);
    }

    string SwitchText(bool isOn) {
        return isOn ? "ON" : "OFF";
    }
}
