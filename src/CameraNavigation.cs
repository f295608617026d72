using UnityEngine;
using System;

/// <summary>
/// Touch navigation of the AR camera in the 3D view. Orbit mode turns the camera around the
/// target and zooms towards it; look mode, inside the car, turns the camera where it stands and
/// turns scrolling into dolly requests. The camera moves only in answer to input, and not at all
/// while a paint swipe owns the pointer.
/// </summary>
[Serializable]
public class CameraNavigation : MonoBehaviour
{
	public DorroTorUI dorroTorUI;
	public Transform target;
	public bool paintSwipeMode;
	[Header("Speeds")]
	// Degrees per pixel dragged, and units per scroll step.
	public float xSpeed = 0.3f;
	public float ySpeed = 0.3f;
	public float zoomSpeed = 1f;
	[Header("Limits")]
	public float yMinLimit = -10f;
	public float yMaxLimit = 80f;
	public float minDistance = 1.5f;
	public float maxDistance = 10f;
	private bool lookMode;

//--
	public virtual void EnableOrbitMode ()
	{
		lookMode = false;
	}
//--
	public virtual void EnableLookMode ()
	{
		lookMode = true;
	}
//--
	public virtual void Update ()
	{
		if (paintSwipeMode)
			return;
		Vector2 drag = new Vector2();
		if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Moved)
			drag = Input.GetTouch(0).deltaPosition;
		float scroll = Input.GetAxis("Mouse ScrollWheel");

		// The angles are read back from the camera, so a pose set by DorroTorUI is where the
		// next gesture starts from.
		Quaternion rotation = transform.rotation;
		if (drag != new Vector2())
		{
			Vector3 angles = transform.eulerAngles;
			float pitch = angles.x > 180 ? angles.x - 360 : angles.x;
			pitch = dorroTorUI.ClampAngle(pitch - drag.y * ySpeed, yMinLimit, yMaxLimit);
			rotation = Quaternion.Euler(pitch, angles.y + drag.x * xSpeed, 0);
			transform.rotation = rotation;
		}

		if (lookMode)
		{
			if (scroll < 0)
				dorroTorUI.Dolly(true);
			else if (scroll > 0)
				dorroTorUI.Dolly(false);
		}
		else if (drag != new Vector2() || scroll != 0)
		{
			float distance = Mathf.Clamp(Vector3.Distance(transform.position, target.position) - scroll * zoomSpeed, minDistance, maxDistance);
			transform.position = target.position + rotation * new Vector3(0, 0, -distance);
		}
	}
}
