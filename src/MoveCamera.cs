/*
 * Each frame, moves this object to the player's position, leaving rotation untouched.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour
{
	public Transform player;

	private void Update()
	{
		transform.position = player.transform.position;
	}
}
