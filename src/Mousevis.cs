/*
 * Unlocks and shows the mouse cursor once when the object starts.
 */
using UnityEngine;

public class Mousevis : MonoBehaviour
{
	private void Start()
	{
		Cursor.lockState = CursorLockMode.None;
		Cursor.visible = true;
	}

	private void Update()
	{
	}
}
