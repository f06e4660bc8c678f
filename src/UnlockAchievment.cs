/*
 * Marks an achievement as unlocked by storing 1 under its name in PlayerPrefs, then shows its
 * display text.
 */
using TMPro;
using UnityEngine;

public class UnlockAchievment : MonoBehaviour
{
	public string AchievmentName;

	public string AchievmentNameString;

	public TMP_Text AchievmentText;

	public void UnlockAchievmentFunction()
	{
		PlayerPrefs.SetInt(AchievmentName, 1);
		AchievmentText.text = AchievmentNameString;
	}
}
