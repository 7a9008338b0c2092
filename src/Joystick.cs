/*
 * An on-screen joystick used as a controller. A press outside the UI places the ring at the
 * pointer, dragging moves the ball and sets an x/z move direction, and releasing hides both. The
 * first instance becomes the static Instance, and the drag range is fitted to the canvas at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Joystick : MonoBehaviour,IController
{
    static Joystick instance;
    Vector2 start_pos;
    [SerializeField]
    Image dragRing;
    [SerializeField]
    Image dragBall;
    Transform target;
    Vector3 moveDir = Vector3.zero;
    float range = 100;
    public static Joystick Instance
    {
        get { return Joystick.instance; }
    }
    public float Range {
        get {
            return range;
        }
        set {
            range = value;
            dragRing.GetComponent<RectTransform>().sizeDelta = Vector2.one * range;
        }
    }

    private  void Awake()
    {
        if (Joystick.instance == null)
        {
            Joystick.instance = this;
        }

    }

    void Start()
    {
        ImageFit();

        dragBall.gameObject.SetActive(false);

        dragRing.gameObject.SetActive(false);
    }

    public float GetMoveHorizontal()
    {
        return moveDir.x;
    }

    public float GetMoveThrottle()
    {
        return moveDir.z;
    }

    public float GetMoveVertical()
    {
        return 0;
    }

    public float GetRotateX()
    {
        return 0;
    }

    public float GetRotateY()
    {
        return 0;
    }

    public float GetRotateZ()
    {
        return 0;
    }



    // Update is called once per frame
    void Update()
    {
        JoystickControll();


    }

    private void JoystickControll()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0) && UIManager.Instance.IsTouchOutUI())
        {
            dragRing.transform.position = Input.mousePosition;
        }

        if (Input.GetKey(KeyCode.Mouse0) && UIManager.Instance.IsTouchOutUI())
        {
            // start_pos is re-read from the ring each frame, so it is the press point set on
            // GetKeyDown.
            start_pos = dragRing.GetComponent<RectTransform>().position;
            dragRing.gameObject.SetActive(true);

            dragBall.gameObject.SetActive(true);
            Vector2 cur_pos = Input.mousePosition;
            Vector2 dir = cur_pos - start_pos;
            // The drag is clamped to Range, so each axis ends in -1..1; e.g. Range 100 and a drag
            // of (200, 0) give moveDir (1, 0, 0).
            dir = dir.normalized * Mathf.Min(dir.magnitude, Range);
            moveDir = new Vector3(dir.x / Range, 0, dir.y / Range);
            // The ball sits at half the drag, which keeps it within the ring, since the ring's
            // size equals Range.
            dragBall.GetComponent<RectTransform>().position = start_pos + dir / 2f;

            UpdateRotateY();



        }
        else
        {
            moveDir = Vector3.zero;
        }

        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            start_pos = Vector2.zero;
            dragBall.gameObject.SetActive(false);
            dragRing.gameObject.SetActive(false);
        }
    }

    private void UpdateRotateY()
    {

    }


    private void OnDisable()
    {
        moveDir = Vector3.zero;
    }

    public void Exit()
    {
        dragBall.gameObject.SetActive(false);
        dragRing.gameObject.SetActive(false);
    }

    void ImageFit()
    {
        Debug.Log(Screen.width);
        Canvas canvas = GetComponentInParent<Canvas>();
        // Range is the smaller of a quarter of the canvas width and a seventh of its height; e.g.
        // 1080x1920 gives min(270, 274.3) = 270.
        Range = Mathf.Min(canvas.GetComponent<RectTransform>().rect.width / 4, canvas.GetComponent<RectTransform>().rect.height / 7);

    }

    float GetAngle(Vector3 start, Vector3 end)
    {
        Vector3 offset = end - start;
        if (end.x < start.x)
        {
            return 360 - Vector3.Angle(start, offset);
        }
        else
        {
            return Vector3.Angle(start, offset);
        }
    }
}
