/*
 * Plays random background music and switches music, effect and master volume on an AudioMixer.
 * Start hooks the music and sound settings of GameSave and applies their current values. Update
 * starts a new random clip whenever IsPlay is set and the music source has stopped.
 */
using UnityEngine.Audio;
using UnityEngine;


public class SoundManager : MonoBehaviour
{
    private static SoundManager _instance;

    public static SoundManager Instance
    {
        get
        {
            return _instance;
        }
    }


    [SerializeField]
    AudioClip[] clips;
    [SerializeField]
    AudioSource BgMusic;
    [SerializeField]
    AudioMixer mixer;

    bool isPlay;

    int clipindex;//生成随机背景音乐

    private void Awake()
    {
        // Each new instance replaces the static one.
        _instance = this;
    }

    public AudioClip NewClip//背景音乐随机
    {
        get
        {
            int newindex = Random.Range(0, clips.Length);
            // Rerolls until the pick differs from the last one; with one clip the loop is skipped.
            // clipindex starts at 0, so with several clips the first pick is never clip 0.
            while (newindex == clipindex && clips.Length > 1)
            {
                newindex = Random.Range(0, clips.Length);
            }
            clipindex = newindex;
            return clips[clipindex];
        }
    }
    /// <summary>
    /// 开始播放背景音乐
    /// </summary>
    public bool IsPlay { get { return isPlay; } set { isPlay = value; } }

    private void Start()
    {
        GameSave.Instance.OnVoiceChange = new GameEvent<bool>(VoiceCallBack);//音效声音更改回调
        GameSave.Instance.OnMusicChange = new GameEvent<bool>(MusicCallBack);//背景音乐声音更改回调

        VoiceCallBack(GameSave.Instance.GameVoice);
        MusicCallBack(GameSave.Instance.GameMusic);
    }
    //背景音乐播放检查
    public void Update()
    {
        if (isPlay)
        {
            if (!BgMusic.isPlaying)
            {
                BgMusic.clip = NewClip;
                BgMusic.Play();
            }
        }
    }
    //背景音乐声音更改回调
    void MusicCallBack(bool isOn)
    {
        if (isOn)
        {
            // 0 dB plays at full mixer level, and -80 dB is used as off. The exposed parameter
            // names must match the mixer asset.
            mixer.SetFloat("MusicVolume", 0);
        }
        else
        {
            mixer.SetFloat("MusicVolume", -80);
        }
    }
    //音效声音更改回调
    void VoiceCallBack(bool isOn)
    {
        if (isOn)
        {
            mixer.SetFloat("SFXVolume", 0);
        }
        else
        {
            mixer.SetFloat("SFXVolume", -80);
        }
    }
    /// <summary>
    /// 设置静音
    /// </summary>
    /// <param name="mute"></param>
    public void Mute(bool mute)
    {
        if (mute)
        {
            mixer.SetFloat("MasterVolume", -80);
        }
        else
        {
            mixer.SetFloat("MasterVolume", 0);
        }
    }
}
