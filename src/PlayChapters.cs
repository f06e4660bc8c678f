/*
 * Loads a scene through GameManager and resets Time.timeScale to 1 so a paused game resumes.
 */
using UnityEngine;

public class PlayChapters : MonoBehaviour
{
	public string CurrentScene;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void GoToScene(string Scene)
	{
		GameManager.instance.LoadGame(Scene, CurrentScene);
		Time.timeScale = 1f;
	}
}
