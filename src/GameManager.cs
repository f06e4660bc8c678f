/*
 * Keeps the last awakened instance in a static field and switches scenes by unloading the current
 * one and adding the next.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
	public static GameManager instance;

	private void Awake()
	{
		instance = this;
	}

	public void LoadGame(string Scene, string CurrentScene)
	{
		SceneManager.UnloadSceneAsync(CurrentScene);
		SceneManager.LoadSceneAsync(Scene, LoadSceneMode.Additive);
	}
}
