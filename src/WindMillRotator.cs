/*
 * Spins the assigned transform about its Y axis at 150 degrees per second.
 */
using UnityEngine;

public class WindMillRotator : MonoBehaviour
{
	public Transform rotatorTrans;

	private void Update ()
	{
		this.rotatorTrans.Rotate (0.0f, 150f * Time.deltaTime, 0.0f);
	}

}
