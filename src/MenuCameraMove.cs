/*
 * Turns the camera from mouse input each frame, clamping each angle to its own limit.
 */
using UnityEngine;

public class MenuCameraMove : MonoBehaviour
{
	public GameObject playerCamera;

	public float rotationX;

	public float lookSpeed;

	public float lookXLimit;

	public float lookYLimit;

	public float rotationY;

	public float rotationZ;

	private void Update()
	{
		rotationX += Input.GetAxis("Mouse X") * lookSpeed;
		// Horizontal mouse motion feeds the X (pitch) angle and vertical motion the Y (yaw) angle;
		// with lookXLimit 30, pitch stays within -30..30 however far the mouse moves.
		rotationX = Mathf.Clamp(rotationX, -lookXLimit, lookXLimit);
		rotationY += Input.GetAxis("Mouse Y") * lookSpeed;
		rotationY = Mathf.Clamp(rotationY, -lookYLimit, lookYLimit);
		playerCamera.transform.localRotation = Quaternion.Euler(rotationX, 0f, rotationZ);
		playerCamera.transform.localRotation = Quaternion.Euler(rotationX, rotationY, rotationZ);
	}
}
