/*
 * On start, plays an animation on the object named PlaceTextBack, if one exists.
 */
using UnityEngine;

public class PlayAreaTextAnim : MonoBehaviour
{
	private void Start()
	{
		if (GameObject.Find("PlaceTextBack") != null)
		{
			GameObject.Find("PlaceTextBack").GetComponent<Animator>().Play("TheBasementLineText1");
		}
	}

	private void Update()
	{
	}
}
