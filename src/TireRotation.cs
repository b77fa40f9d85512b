using UnityEngine;

public class TireRotation : MonoBehaviour
{
	public Transform wheel;

	// Update is called once per frame
	void Update ()
	{
		// Copies the wheel's local rotation every frame, so this mesh turns with it.
		transform.localEulerAngles = wheel.localEulerAngles;
	}
}
