/*
 * Singleton that writes a PNG to the temporary cache. The image comes either from a render-texture
 * capture or from a configured fallback texture. After writing, it invokes a one-shot success
 * callback. The two-argument StartShotScreen uses OnShareImage as that callback. ShareCallBack
 * receives a result string and routes it to the stored ok or fail callback, each of which is
 * cleared after one call. The screenshot buffer created in Start is reused for every capture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
public class GALRALOR_Share : MonoBehaviour
    {
    private static GALRALOR_Share _instance;
    GameEvent OkShareCallBack;
    GameEvent FailShareCallBack;
    GameEvent ShotSuccessCallBack;
    int capWidth;
    int capHeight;
    [SerializeField]
    Texture2D noShootShare;
    [SerializeField]
    RenderTexture targettexture;
    [SerializeField]
    string shareTitle;
    string imageUrl;
    [SerializeField]
    string shareUrl;
    Texture2D screenshot;
    public static GALRALOR_Share Instance
    {
        get { return _instance; }
    }
    void Awake()
        {
        _instance = this;
        }
    public int CapWidth
        {
        get { return Screen.width; }
        set { capWidth = value; }
        }
    private void Start()
        {

        // The buffer matches the render texture's size, so ReadPixels can copy the full rect. It
        // exists before any Update or share request can start a capture.
        screenshot = new Texture2D(targettexture.width, targettexture.height, TextureFormat.ARGB32, false);
        }
    public int CapHeight
        {
        get { return Screen.height; }
        set { capHeight = value; }
        }
    internal void StartShotScreen(GameEvent ok, GameEvent fail, GameEvent shot)
        {
        OkShareCallBack = ok;
        FailShareCallBack = fail;
        ShotSuccessCallBack = shot;
        StartCoroutine(ScreenShot(true));
        }
    internal void StartShotScreen(GameEvent ok, GameEvent fail)
        {
        OkShareCallBack = ok;
        FailShareCallBack = fail;
        ShotSuccessCallBack = OnShareImage;
        StartCoroutine(ScreenShot(false));
        }
    IEnumerator ScreenShot(bool ishoot)
        {
        // Waits until rendering is finished, so the render texture holds the current frame before
        // it is read.
        yield return new WaitForEndOfFrame();
        Texture2D shot = screenshot;
        string ssname = "lastss.png";
        string sspath = Path.Combine(Application.temporaryCachePath, ssname);
        // Any earlier file is removed so the write below starts from a fresh path.
        if (File.Exists(sspath))
            {
            File.Delete(sspath);

            Debug.Log(ssname + " deleted first!");
            }
        if (ishoot)
            {
            // ReadPixels reads from RenderTexture.active, so the target is made active for the
            // copy and the previous target is restored afterward.
            RenderTexture currentRT = RenderTexture.active;
            RenderTexture.active = targettexture;
            screenshot.ReadPixels(new Rect(0, 0, targettexture.width, targettexture.height), 0, 0);
            RenderTexture.active = currentRT;
            }
        else
            {
            // Without a shot, the configured fallback texture is written out instead; the capture
            // buffer is kept for later shots.
            shot = noShootShare;
            }

        shot.Apply();
        //保存截图为图片
        yield return 0;
        var bytes = shot.EncodeToPNG();
        File.WriteAllBytes(sspath, bytes);
        // imageUrl now points at the written file, so OnShareImage and OnShareUrl skip their own
        // capture.
        imageUrl = sspath;
        yield return 0;
        // The callback is cleared after one call, so a later capture without new callbacks invokes
        // nothing.
        if (ShotSuccessCallBack != null)
            {
            ShotSuccessCallBack.Invoke();
            ShotSuccessCallBack = null;
            }

        }
    /// <summary>
    /// Only the exact string "Success" counts as success. Any other result goes to the fail
    /// callback. "Success" with no ok callback also reaches the fail branch.
    /// </summary>
    public void ShareCallBack(string result)
        {
        if (result == "Success" && OkShareCallBack != null)
            {
            Debug.Log("分享成功");
            OkShareCallBack.Invoke();
            OkShareCallBack = null;
            }
        else if (FailShareCallBack != null)
            {
            Debug.Log("分享失败");
            FailShareCallBack.Invoke();
            FailShareCallBack = null;
            }

        }
    // 图片分享
    public void OnShareImage()
        {
        Debug.Log("打开分享");
        // Captures only when no image path is stored yet, then stores that path.
        if (string.IsNullOrEmpty(imageUrl))
            {
            ScreenCapture.CaptureScreenshot(Application.persistentDataPath + "/Screenshot.png", 0);
            imageUrl = Application.persistentDataPath + "/Screenshot.png";
            Debug.Log("*****截屏");
            }
        }

    // 连接分享
    public void OnShareUrl()
        {
        Debug.Log("打开分享");
        if (string.IsNullOrEmpty(imageUrl))
            {
            ScreenCapture.CaptureScreenshot(Application.persistentDataPath + "/Screenshot.png", 0);
            imageUrl = Application.persistentDataPath + "/Screenshot.png";
            Debug.Log("*****截屏");
            }
        }

    public void OpenComments(string appId)
        {
        if (appId != null)
            {
            }
        }
    public void Update()
        {
        // The R key starts a capture without setting new callbacks, so it only invokes a success
        // callback still left from an earlier request.
        if (Input.GetKeyDown(KeyCode.R))
            {
            StartCoroutine(ScreenShot(true));
            }
        }
    }
