/*
 * Turns this object to match a pointer's heading relative to the main camera, laid flat at 90
 * degrees on x. The linked camera pointer is shown only while this component is enabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CameraPointer : MonoBehaviour
{
	public Transform pointer;
	public Transform playerCamera;
	public Transform cameraPointer;	//Pointer direct to camera
	Pointer point;

	void OnEnable()
	{
		cameraPointer.gameObject.SetActive(true);
	}

	void OnDisable()
	{
		cameraPointer.gameObject.SetActive(false);
	}

	void Start ()
	{
		point = pointer.GetComponent<Pointer>();
		playerCamera = Camera.main.transform;
	}

	void Update ()
	{
		Vector3 toEulerAngles = pointer.transform.rotation.eulerAngles;
		// Taking away the camera's yaw makes the heading screen-relative: a pointer at 120 with
		// the camera at 90 gives 30.
		toEulerAngles.y -= playerCamera.rotation.eulerAngles.y;
		toEulerAngles.x = 90;
		transform.rotation = Quaternion.Euler(toEulerAngles);
	} 
}
