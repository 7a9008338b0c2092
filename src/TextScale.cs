using UnityEngine;

public class TextScale : MonoBehaviour {
    [SerializeField]
    GameObject Colliders;
    [SerializeField]
    GameObject Canvas;
    [SerializeField]
    GameObject Text;
    float Offset;
    // Use this for initialization
    void Awake()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
        //取摄像机和对象的相反位置并相减,得到一个角度
        // 让对象朝相反位置并垂直Y方向
      
        Vector3 awayFromCamera = Text.transform.position - (Camera.main.transform.position - Text.transform.position);
        // Mirrors the camera position through the text, so it faces away from the camera, upright
        // along the camera's up.
        Text.GetComponent<RectTransform>().LookAt(awayFromCamera, Camera.main.transform.up);

    }
}
