/*
 * Swaps the back and front terminal props each time a collider tagged BusBase enters the trigger,
 * and isOut tracks which set is shown.
 */
using UnityEngine;

public class TriggerSheetScript : MonoBehaviour
{
	public GameObject BackTerminalProps;
	public GameObject FrontTerminalProps;
	public bool isOut;
	// Use this for initialization
	void Start ()
	{
		BackTerminalProps.SetActive (true);
	}
	void OnTriggerEnter(Collider other)
	{
		if (other.tag.Equals ("BusBase")) 
		{
			// Flips on every entry, so passing out and back restores the back props.
			isOut = !isOut;
			if (isOut) 
			{
				BackTerminalProps.SetActive (false);
				FrontTerminalProps.SetActive (true);
			} 
			else 
			{
				BackTerminalProps.SetActive (true);
				FrontTerminalProps.SetActive (false);
			}
		}
	}
	// Update is called once per frame
	void Update ()
	{
		
	}
}
