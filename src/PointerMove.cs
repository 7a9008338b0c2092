using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
/// <summary>
/// 方向指示控制
/// </summary>
public class PointerMove : MonoBehaviour
{

	public GameObject self;
	public GameObject obj;
	public RectTransform Pointer;

	float angle;
	float angleFromHorizontal;

	//宽和高
	public float a = 300f;
	public float b = 200f;

	public ImgShowType show_type = ImgShowType.矩形;
	public enum ImgShowType 
	{
		椭圆,
		矩形,
	}

	void Awake()
	{
		self = GameObject.Find("Main Camera").gameObject;
	}

	void UpdatePointers()
	{
		
		List<AIHole> enemys = GameMain.Instance.enemys;
		var markers = MarkerManager.Instance.Marker;
		for (int i = 0; i < enemys.Count; i++)
		{
			// Each AI's marker is found by the AI's name, its index in the marker list, since a
			// swallowed AI leaves the enemy list while its marker stays.
			MakerPointer(enemys[i].gameObject, markers[int.Parse(enemys[i].name)].GetComponent<RectTransform>());
		}
	}
	/// <summary>
	/// 创建指示器
	/// </summary>
	/// <param name="target"></param>
	void MakerPointer(GameObject target, RectTransform pointer)
	{
		Vector3 dir = target.transform.position - this.transform.position;
		dir.y = 0;
		dir = dir.normalized;

		// The dot product is clamped to the range -1 to 1 before Acos, since rounding can push it
		// just outside and Acos would then return NaN.
		angle = Vector3.Dot(dir , self.transform.forward);
		Vector3 VectorRight = Vector3.Cross(dir, self.transform.forward);

		if (angle > 1)
		{
			angle = 1;
		}
		if (angle < -1)
		{
			angle = -1;
		}
		angle = Mathf.Acos(angle) * Mathf.Rad2Deg;
		// The cross product's Y value picks the side, giving the pointer its left or right sign.
		pointer.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle * (VectorRight.y > 0 ? 1 : -1)));

		Vector3 LocalPosition = Vector3.zero;

		if (angle == 0)
		{
			LocalPosition = new Vector3(0, b, 0);
		}
		else if (angle == 180)
		{
			LocalPosition = new Vector3(0, -b, 0);
		}
		else
		{
			angleFromHorizontal = 90 - angle;

			// Tangent of the angle measured from the horizontal screen axis, converted from degrees
			// to radians.
			float slope = Mathf.Tan(Mathf.Deg2Rad * angleFromHorizontal);

			switch (show_type)
			{
				case ImgShowType.椭圆:
					// Point on the ellipse with half-axes a and b where the line of that slope
					// crosses it.
					LocalPosition.x = a * b * Mathf.Sqrt(1 / (b * b + a * a * slope * slope));
					LocalPosition.y = slope * LocalPosition.x;
					LocalPosition.z = 0;
					if (VectorRight.y > 0)
					{
						LocalPosition.x = LocalPosition.x * -1f;
					}
					break;
				case ImgShowType.矩形:
					// First tries the top or bottom edge; when that lands beyond the width, it
					// uses the side edge at height a times slope.
					LocalPosition.x = b / slope;
					if (LocalPosition.x > -1 * a && LocalPosition.x < a)
					{
						LocalPosition.y = b;

						if (angle > 90)
						{
							LocalPosition.y = b * -1f;
							LocalPosition.x = LocalPosition.x * -1f;
						}
					}

					else
					{
						LocalPosition.y = a * slope;

						if (LocalPosition.y > -1 * b && LocalPosition.y < b)
						{
							LocalPosition.x = a;
						}

					}

					if (VectorRight.y > 0)
					{
						LocalPosition.x = LocalPosition.x * -1f;
					}
					break;
			}
		}
		pointer.transform.localPosition = LocalPosition;
    }
    void Start()
    {
        // Half the screen size minus a 50 pixel margin, so the pointers stay on screen.
        a = Screen.width / 2 - 50;
        b = Screen.height / 2 - 50;
    }
    void Update()
    {
        UpdatePointers();
    }

}
