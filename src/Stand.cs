/*
 * Acts as a bus stop that fills a parking progress image while an object tagged BusBase stays
 * inside its trigger. The trigger handlers set isInParking, and Update adds 0.5 per second, so two
 * seconds of staying inside completes it, while leaving resets the fill to zero. Once parked, the
 * stop hides itself, freezes the bus and either tells its sibling passengers to start walking or,
 * at the destination, activates them one by one and then reports completion to uiHandler.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stand : MonoBehaviour {

	public UIHandler uiHandler;
	public Image parkingImage;
	public bool isDestinationStand;
	MeshRenderer stopMesh;
	Collider stopCollider;
	GameObject guidingArrow;
	bool isInParking;
	bool isParked;
	float fillingSpeed;
	Transform parent;
	// Use this for initialization
	void Start () 
	{
		stopMesh = GetComponent<MeshRenderer> ();
		stopCollider = GetComponent<BoxCollider> ();
		// The stop's first child is its guiding arrow, and the passenger loops skip the parent's
		// first child.
		guidingArrow = transform.GetChild (0).gameObject;
		parent=transform.parent;
		fillingSpeed = 0.5f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isInParking && !isParked) 
		{
			parkingImage.fillAmount = parkingImage.fillAmount + Time.deltaTime * fillingSpeed;
			if (parkingImage.fillAmount >= 1) 
			{
				isParked = true;
			}
			// This runs in the frame the fill reaches 1, after which isParked blocks Update and
			// both trigger handlers from acting again.
			if(isParked)
			{
				HideParkingImage ();
				stopMesh.enabled = false;
				stopCollider.enabled = false;
				guidingArrow.SetActive (false);
				// Making the tagged bus kinematic stops physics from moving it while passengers
				// walk.
				GameObject.FindGameObjectWithTag ("Bus").GetComponent<Rigidbody> ().isKinematic = true;
				if (!isDestinationStand) 
				{
					for (int i = 0; i < parent.childCount-1; i++) 
					{
						parent.GetChild (i+1).gameObject.SendMessage ("StartWalking");
					}
				}
				else
				{
					StartCoroutine (DestinationPeopleActive ());
				}
			}
		}
	}
	void OnTriggerEnter(Collider other)
	{
		if (!isParked && other.tag.Equals ("BusBase")) 
		{
			isInParking = true;
			parkingImage.gameObject.SetActive (true);
		}
	}
	void OnTriggerExit(Collider other)
	{
		if (!isParked && other.tag.Equals ("BusBase")) 
		{
			isInParking = false;
			HideParkingImage ();		
		}
	}

	void HideParkingImage()
	{
		parkingImage.gameObject.SetActive (false);
		parkingImage.fillAmount = 0;
	}
	IEnumerator DestinationPeopleActive()
	{
		for (int i = 0; i < parent.childCount - 1; i++)
		{
			parent.GetChild (i + 1).gameObject.SetActive (true);
			parent.GetChild (i + 1).gameObject.SendMessage ("StartWalking");
			// With three passengers, about three seconds of activation plus a one-second pause
			// pass before GameComplete.
			yield return new WaitForSeconds (1);
		}
		yield return new WaitForSeconds (1);
		LevelCompleted ();
	}

	void LevelCompleted()
	{
		uiHandler.GameComplete ();
	}
}
