/*
 * Only data: health, room number and a movement flag, read and written by other scripts.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
	public float Health;

	public int RoomNumber;

	public bool CanMove = true;
}
