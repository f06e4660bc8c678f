/*
 * Slides a menu panel to y 0 to open it and to y -300 to close it; when the close finishes,
 * HideMenu hides the background and, if TimeScaleChanger is set, resumes time and locks and hides
 * the cursor.
 */
using UnityEngine;

public class MenuAnimation : MonoBehaviour
{
	public GameObject MenuBackground;

	public GameObject ActualMenu;

	public float AnimationTime;

	public LeanTweenType easeOutType;

	public bool TimeScaleChanger;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void OpenMenu()
	{
		// Ignoring time scale lets the slide run while Time.timeScale is 0.
		LeanTween.moveY(ActualMenu.GetComponent<RectTransform>(), 0f, AnimationTime).setEase(easeOutType).setIgnoreTimeScale(true);
	}

	public void CloseMenu()
	{
		LeanTween.moveY(ActualMenu.GetComponent<RectTransform>(), -300f, AnimationTime).setEase(easeOutType).setOnComplete(HideMenu)
			.setIgnoreTimeScale(true);
	}

	public void HideMenu()
	{
		MenuBackground.SetActive(false);
		if (TimeScaleChanger)
		{
			Time.timeScale = 1f;
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
		}
	}
}
