/*
 * Once StartWalking is called, moves the passenger along its forward at speed for walkingTime
 * seconds, 4.5 units over 3 seconds by default. At a pickup stop it then hides, and the last of
 * its stop's passengers to hide makes the tagged bus's Rigidbody non-kinematic and asks the UI
 * handler for the destination dialog.
 */
using UnityEngine;

public class Passenger : MonoBehaviour
{
	public float speed = 1.5f;
	public float walkingTime = 3;
	bool isWalking;
	float walkedTime;

	void StartWalking ()
	{
		isWalking = true;
	}

	// Update is called once per frame
	void Update ()
	{
		if (!isWalking)
		{
			return;
		}
		transform.position += transform.forward * speed * Time.deltaTime;
		walkedTime += Time.deltaTime;
		if (walkedTime >= walkingTime)
		{
			isWalking = false;
			Stand stand = transform.parent.GetChild (0).GetComponent<Stand> ();
			if (!stand.isDestinationStand)
			{
				BoardBus (stand);
			}
		}
	}

	void BoardBus (Stand stand)
	{
		gameObject.SetActive (false);
		for (int i = 1; i < transform.parent.childCount; i++)
		{
			if (transform.parent.GetChild (i).gameObject.activeSelf)
			{
				return;
			}
		}
		GameObject.FindGameObjectWithTag ("Bus").GetComponent<Rigidbody> ().isKinematic = false;
		stand.uiHandler.ShowDestinationObjDialog ();
	}
}
