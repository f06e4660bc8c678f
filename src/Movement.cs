/*
 * Holds no logic; both Start and Update are empty.
 */
using UnityEngine;
using UnityEngine.AI;

public class Movement : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
