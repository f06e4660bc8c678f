/*
 * Randomly activates at most one of three objects at start, provided all three start inactive.
 */
using UnityEngine;

public class PillRandomizer : MonoBehaviour
{
	public GameObject Key;

	public GameObject Key2;

	public GameObject Key3;

	private void Start()
	{
		// Range excludes 8, so Key has a 1/8 chance; later checks skip once an earlier one fires,
		// giving Key2 7/64 and Key3 49/768.
		if (Random.Range(0, 8) == 1 && !Key2.active && !Key3.active)
		{
			Key.SetActive(true);
		}
		if (Random.Range(0, 8) == 1 && !Key.active && !Key3.active)
		{
			Key2.SetActive(true);
		}
		if (Random.Range(0, 12) == 1 && !Key.active && !Key2.active)
		{
			Key3.SetActive(true);
		}
	}

	private void Update()
	{
	}
}
