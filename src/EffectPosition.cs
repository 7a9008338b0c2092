/*
 * Each frame, turns the object to face the point opposite the main camera, mirrored through its
 * own position.
 */
using UnityEngine;

public class EffectPosition : MonoBehaviour
{
	void Start()
    {
		
	}
	void OnEnable()
    {
    }
	void Update()
    {
        var awayFromCamera = transform.position - (Camera.main.transform.position - transform.position);
        transform.LookAt(awayFromCamera, Camera.main.transform.up);
    }
}
