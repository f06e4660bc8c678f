/*
 * Opens a fixed feedback web form in the system browser when OpenWebsite is called.
 */
using UnityEngine;

public class OpenFeedbackForm : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public void OpenWebsite()
	{
		Application.OpenURL("https://feedback.example/forms/game-feedback");
	}
}
