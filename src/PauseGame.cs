/*
 * Toggles a pause menu on Escape. Opening freezes time, pauses audio, frees the cursor and slides
 * a sidebar in. Closing, by Escape or ResumeButton, slides the sidebar out, and Unpause restores
 * play when the slide ends.
 */
using UnityEngine;

public class PauseGame : MonoBehaviour
{
	public bool IsOpen;

	public GameObject PauseMenu;

	public GameObject GamePanel;

	public LeanTweenType easeType;

	public RectTransform sideBar;

	public PlayerMovement player;

    /// <summary>
    /// Records that the player already could not move when the pause opened, so Unpause leaves
    /// movement off instead of enabling it.
    /// </summary>
    public bool CantMoveBool;

    public bool CanPause;

	/// <summary>
	/// True from the start of a slide-out until Unpause, blocking duplicate close requests.
	/// </summary>
	private bool closing;

	private void Start()
	{
		player = GameObject.Find("Player").GetComponent<PlayerMovement>();
	}

	private void Update()
	{
		if (Input.GetButtonDown("Escape") && !IsOpen && CanPause)
		{
			if (!player.CanMove)
			{
				CantMoveBool = true;
			}
			IsOpen = true;
			player.CanMove = false;
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
			Time.timeScale = 0f;
			PauseMenu.SetActive(true);
			GamePanel.SetActive(false);
			// The tween ignores time scale because Time.timeScale is 0 here; otherwise the sidebar
			// would not move.
			LeanTween.moveX(sideBar, 123.2f, 2f).setEase(easeType).setIgnoreTimeScale(true);
            AudioListener.pause = true;
		}
		else if (Input.GetButtonDown("Escape") && IsOpen && !closing)
		{
			// Unpause runs when the slide-out completes, so the game stays frozen for the full 2
			// seconds; a second close during the slide-out queues no second Unpause.
			closing = true;
			LeanTween.moveX(sideBar, -123.2f, 2f).setEase(easeType).setIgnoreTimeScale(true).setOnComplete(Unpause);
        }
	}

	public void Unpause()
	{
        if (CantMoveBool == true)
        {
            CantMoveBool = false;
            player.CanMove = false;
        }
        else
        {
            player.CanMove = true;
        }
		IsOpen = false;
		closing = false;
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
		Time.timeScale = 1f;
		PauseMenu.SetActive(false);
		GamePanel.SetActive(true);
        AudioListener.pause = false;
    }

	public void ResumeButton()
	{
		if (closing)
		{
			return;
		}
		closing = true;
		LeanTween.moveX(sideBar, -123.2f, 2f).setEase(easeType).setIgnoreTimeScale(true).setOnComplete(Unpause);
    }
}
