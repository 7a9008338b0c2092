/*
 * Singleton camera that follows GameMain's Player. A growth factor from the player's radius blends
 * distance, tilt angle, world bend and eagle-eye field of view toward their max values. Each
 * LateUpdate moves the camera toward the aim point at a capped speed and looks at the player.
 * Reset snaps it to the base offset and starts a white flash that fades over one second.
 */
using UnityEngine;
using VacuumShaders.CurvedWorld;

public class CameraMove : MonoBehaviour
{
    static CameraMove _instance;

    public SpriteRenderer flash;
    private float flashTime;

    public static CameraMove Instance
    {
        get { return _instance; }
    }

    [SerializeField]
    Camera camera;

    CurvedWorld_Controller CurvedWorld_Controller;
    public float distance = 10; // 距离
    public float distanceMax = 200; // 距离
    public float angle = 60; // 倾角
    public float angleMax = 90; // 倾角
    public float curvedWorld = -5;
    public float curvedWorldMax = -15;
    public float fov = 80; // fov
    public float fovMax = 120; // fov
    void Awake()
    {
        _instance = this;
        CurvedWorld_Controller = GetComponent<CurvedWorld_Controller>();
    }
    /// <summary>
    /// Uses the base distance and angle, not the growth-scaled ones, so LateUpdate then eases
    /// toward the scaled position.
    /// </summary>
    public void Reset()
    {
       
        if (GameMain.Instance.Player != null)
        {
            // Rotating Vector3.back by angle around x raises the offset. With angle 60 and
            // distance 10, it is (0, 8.66, -5) from the player.
            Vector3 aim = GameMain.Instance.Player.transform.position + Quaternion.Euler(angle, 0, 0) * Vector3.back * distance;
            transform.position = aim;
        }
        flashTime = 1;


    }
    void LateUpdate()
    {

       
            if (GameMain.Instance.Player != null)
            {
            // Growth factor: growth = (Radius / 72) ^ HoleGrowRate, so 0 at radius 0 and 1 at
            // radius 72. For example, radius 36 with rate 2 gives 0.25. The Lerps clamp, so radii
            // above 72 stay at the max values.
            float growth =  GameMain.Instance.Player.Radius / 72f;


            growth = Mathf.Pow(growth, GameDefine.HoleGrowRate);
            // 得到视距系数（实际大小视距的比值）
            float viewFactor = GameMain.Instance.Player.transform.GetChild(0).localScale.magnitude 
                / Mathf.Tan(Mathf.Deg2Rad * camera.fieldOfView * 0.5f);

            float aimDistance = Mathf.Lerp(distance, distanceMax, growth);
            float aimAngle = Mathf.Lerp(angle, angleMax, growth);
            Vector3 aim = GameMain.Instance.Player.transform.position + Quaternion.Euler(aimAngle, 0, 0) * Vector3.back * aimDistance;


            // Step length is the base distance times viewFactor per second. A larger player child
            // scale speeds the camera up, and a wider camera fov slows it. The camera never
            // overshoots aim.
            float move = this.distance * viewFactor * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, aim, move);

            // Looking at the player after moving keeps the player centered even while the camera
            // is still travelling.
            transform.LookAt(GameMain.Instance.Player.transform);

            
            float curveWorld = Mathf.Lerp(curvedWorld, curvedWorldMax, growth);
            CurvedWorld_Controller._V_CW_Bend_X = curveWorld;
            CurvedWorld_Controller._V_CW_Bend_Z = curveWorld;
            // Every CurvedWorld_EagleEye child is found again each frame and gets the same blended
            // fov.
            foreach (var eagleEye in GetComponentsInChildren<CurvedWorld_EagleEye>())
            {
                eagleEye.fieldOfView = Mathf.Lerp(fov, fovMax, growth);
            }
        }

        // Alpha equals flashTime while it falls from 1, so 0.5 s left gives half opacity. Once the
        // timer passes zero, the color is set fully clear.
        if (flashTime > 0)
        {
            flashTime -= Time.deltaTime;
            flash.color = Color.Lerp(new Color(1, 1, 1, 0), Color.white, flashTime);
            if (flashTime <= 0)
            {
                flash.color = new Color(1, 1, 1, 0);
            }
        }
    }
}
