/*
 * Drives a level's in-game UI: objective dialogs, the countdown, pause, fail and completion, and
 * touch buttons that feed the vehicle input. Start picks the objective text and time limit by
 * MyGameConstants.levelNo. It then launches coroutines for the intro camera, the timer and the
 * first objective dialog. The countdown only runs while isGameStarted is true, which
 * OkButtonClicked sets once the dialog is dismissed. Navigation buttons restore timeScale, set
 * MyGameConstants.sceneToLoad and activate the loading object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIHandler : MonoBehaviour 
{
	public GameObject controls;
	public GameObject timeBar;
	public GameObject objDialog;
	public GameObject pauseDialog;
	public GameObject levelFailDialog;
	public GameObject levelCompleteDialog;
	public Text objText;
	public Text timeText;
	public GameObject loading;
	public GameObject map,mapCamera;
	public GameObject standCamera,StartCam,StartCam34,MainCamera;
	public EVP.VehicleManager vehicleManagerHandler;
	public EVP.VehicleStandardInput vehicleStandardInputHandler;
	public SoundManager soundManager;
	float timeOfLevel;
	/// <summary>
	/// True only from OK on the objective dialog until a fail, completion or destination dialog; it
	/// gates both the countdown and the Escape pause.
	/// </summary>
	bool isGameStarted = false;
	Coroutine timeCo;
	/// <summary>
	/// Debounces Escape; allowAgain clears it one scaled second after a pause.
	/// </summary>
	bool once;
	/// <summary>
	/// Keeps a timeout from running GameFail twice.
	/// </summary>
	bool isGameFailOnce = false;
    /// <summary>
    /// Indexed by levelNo - 1; its 15 entries match the wrap at 15 in NextButtonClicked.
    /// </summary>
    string[] objectives = {"Let's start your transportation day!",
        "Tourist are waiting, let's transport them.",
        "Get on the driving seat and ride the tourist.",
        "Tourist are waiting, let's transport them.",
        "Let's start your transportation day!",
        "Get on the driving seat and ride the tourist.",
        "Let's start your transportation day!",
        "Tourist are waiting, let's transport them.",
        "Get on the driving seat and ride the tourist.",
        "Tourist are waiting, let's transport them.",
        "Let's start your transportation day!",
        "Get on the driving seat and ride the tourist.",
        "Tourist are waiting, let's transport them.",
        "Let's start your transportation day!",
        "Get on the driving seat and ride the tourist."};
    /// <summary>
    /// Seconds per level, with the same indexing; level 5 gets 400, shown as 6 : 40.
    /// </summary>
    int[] time = { 300,300,300,300,400,300,300,300,350,400,350,270,300,400,400 };

    void Start () 
	{
		once = false;
		soundManager.PlayGamePlayMusic ();
		SetControls (false);
		// levelNo is 1-based; a value outside 1 to 15 throws IndexOutOfRangeException here.
		timeOfLevel = time [MyGameConstants.levelNo-1];
		timeText.text = ToMinuteSeconds ();
		StartCoroutine (AnimatedCamera());
		timeCo = StartCoroutine (DisplayTime ());
		StartCoroutine (ShowObjDialog ());
		ConsoliPELDERIXUtills.showBanner ();
    }

    // Update is called once per frame
    void Update () 
	{
		if (Input.GetKey (KeyCode.Escape) && isGameStarted && !pauseDialog.activeInHierarchy && !once) 
		{
			once = true;
			PauseButtonClicked ();
			// WaitForSeconds uses scaled time, so while the game is paused near zero the reset
			// waits for resume.
			StartCoroutine ("allowAgain");
		}
	}
	IEnumerator allowAgain()
	{
		yield return new WaitForSeconds (1);
		once = false;
	}
	public void SetControls(bool val)
	{
		controls.SetActive (val);
		timeBar.SetActive (val);
		standCamera.SetActive (val);
    }
    /// <summary>
    /// Every child of controls needs a Button component, or this throws.
    /// </summary>
    public void makeButtonsInteractable()
    {
		for (int i = 0; i < controls.transform.childCount; i++)
		{
			controls.transform.GetChild(i).GetComponent<Button>().interactable = true;
        }
    }
    public void makeButtonsIntractable()
    {
        for (int i = 0; i < controls.transform.childCount; i++)
        {
			controls.transform.GetChild(i).GetComponent<Button>().interactable=false;
        }
    }
	/// <summary>
	/// Three seconds in, shows the objective and slows time to 0.0001 until OkButtonClicked
	/// restores it to 1.
	/// </summary>
	IEnumerator ShowObjDialog()
	{
		objText.text = objectives [MyGameConstants.levelNo - 1];
		yield return new WaitForSeconds (3);
		objDialog.SetActive (true);
		Time.timeScale = 0.0001f;
	}
	/// <summary>
	/// Clearing isGameStarted halts the countdown until OK, and timeScale 0 stops scaled time
	/// entirely.
	/// </summary>
	public void ShowDestinationObjDialog()
	{
		objText.text = "Drop Passengers at their Destination";
		SetControls (false);
		isGameStarted = false;
		objDialog.SetActive (true);
		Time.timeScale = 0;
    }
	/// <summary>
	/// Three seconds in, switches from the bus's start camera to the main camera.
	/// </summary>
	IEnumerator AnimatedCamera()
	{
		yield return new WaitForSeconds (3);
		if (MyGameConstants.busNo == 1 || MyGameConstants.busNo==2) //Bus No 3 and 4 have different camera's name so it varies
		{
			StartCam.SetActive (false);
		}
		else
		{
			StartCam34.SetActive (false);
		}
		MainCamera.SetActive (true);
	}

	/// <summary>
	/// Ticks once per scaled second; at zero it runs GameFail once and stops itself. While playing,
	/// it decrements the time and turns the text red under ten, e.g. 10 ticks to 0 : 09 in red.
	/// </summary>
	IEnumerator DisplayTime()
    {
		while (true) 
		{
			yield return new WaitForSeconds (1);
			if (timeOfLevel <= 0) 
			{
				if (!isGameFailOnce) 
				{
					isGameFailOnce = true;
					GameFail ();
				}
				StopCoroutine (timeCo);
			}
			if (isGameStarted && timeOfLevel >= 0) 
			{
				timeOfLevel--;
				timeText.text = ToMinuteSeconds ();
				if (timeOfLevel >= 10) 
				{
					timeText.color = Color.black;
				} 
				else if (timeOfLevel < 10 && timeOfLevel >= 0) 
				{
					timeText.color = Color.red;
				}
			}
		}
    }

	/// <summary>
	/// Zero-pads the seconds: 305 becomes 5 : 05.
	/// </summary>
	string ToMinuteSeconds()
	{
		int minutes = (int)(timeOfLevel / 60);
		int seconds = (int)(timeOfLevel % 60);
		if (seconds >= 10) 
		{
			return minutes+" : "+seconds;
		}
		return minutes+" : 0"+seconds;
	}
	/// <summary>
	/// Making the Rigidbody kinematic stops physics from moving the vehicle while the fail dialog
	/// shows.
	/// </summary>
	public void GameFail()
	{
		soundManager.StopGamePlayMusic ();
		vehicleStandardInputHandler.target.GetComponent<EVP.VehicleAudio> ().enabled=false;
		soundManager.PlayLevelFailSound ();
		SetControls (false);
		isGameStarted = false;
		StopCoroutine (timeCo);
		vehicleStandardInputHandler.target.GetComponent<Rigidbody> ().isKinematic = true;
		levelFailDialog.SetActive (true);
		ConsoliPELDERIXUtills.showAd (2);
	}

	public void GameComplete()
	{
		soundManager.StopGamePlayMusic ();
		vehicleStandardInputHandler.target.GetComponent<EVP.VehicleAudio> ().enabled=false;
		soundManager.PlayLevelCompleteSound ();
		SetControls (false);
		isGameStarted = false;
		StopCoroutine (timeCo);
        // Unlocks the next level only when this is the highest unlocked one, so replays never
        // change progress; the default of 1 leaves level 1 open.
        if (MyGameConstants.levelNo == PlayerPrefs.GetInt (MyPlayerPrefs.levelsUnlocked, 1))
        {
			PlayerPrefs.SetInt (MyPlayerPrefs.levelsUnlocked, MyGameConstants.levelNo + 1);
        }
		BonusOnCompletion ();
		levelCompleteDialog.SetActive (true);
		ConsoliPELDERIXUtills.showAd (2);
	}

	void BonusOnCompletion()
	{
		// Adds levelNo times 100 XP to the saved total; level 3 adds 300.
		PlayerPrefs.SetInt (MyPlayerPrefs.XPs, PlayerPrefs.GetInt (MyPlayerPrefs.XPs, 0) + MyGameConstants.levelNo * 100);
	}

	public void OkButtonClicked()
	{
		soundManager.PlayButtonClickSound ();
		objDialog.SetActive (false);
		SetControls (true);
		Time.timeScale = 1;
		isGameStarted = true;
	}

	public void PauseButtonClicked()
	{
		soundManager.PlayButtonClickSound ();
		soundManager.PauseGamePlayMusic ();
		vehicleStandardInputHandler.target.GetComponent<EVP.VehicleAudio> ().enabled = false;
		pauseDialog.SetActive (true);
		ConsoliPELDERIXUtills.showAd (3);
		// A near-zero timeScale slows physics and timed coroutines almost to a stop;
		// ResumeButtonClicked restores it to 1.
		Time.timeScale = 0.00001f; 
	}
	public void ResumeButtonClicked()
	{
		soundManager.PlayButtonClickSound ();
		soundManager.ResumeGamePlayMusic ();
		vehicleStandardInputHandler.target.GetComponent<EVP.VehicleAudio> ().enabled = true;
		pauseDialog.SetActive (false);
		Time.timeScale = 1; 
	}

	public void RestartButtonClicked()
	{
		soundManager.PlayButtonClickSound ();
		// timeScale is global and survives scene loads, so it is reset before leaving.
		Time.timeScale = 1; 
		MyGameConstants.sceneToLoad = 2;
		loading.SetActive (true);
	}
	public void HomeButtonClicked()
	{
		soundManager.PlayButtonClickSound ();
        Time.timeScale = 1; 
		ConsoliPELDERIXUtills.showAd (1);
		MyGameConstants.sceneToLoad = 1;
		loading.SetActive (true);
	}
	/// <summary>
	/// A watch-video level returns to scene 1; otherwise levelNo advances, wrapping from 15 to 1,
	/// and scene 2 loads.
	/// </summary>
	public void NextButtonClicked()
	{
		soundManager.PlayButtonClickSound ();
		if (MyGameConstants.isWatchVideoLevel) 
		{
			Time.timeScale = 1; 
			MyGameConstants.sceneToLoad = 1;
			loading.SetActive (true); 
		} 
		else 
		{
			if (MyGameConstants.levelNo != 15) 
			{
				MyGameConstants.levelNo++;
			} 
			else 
			{
				MyGameConstants.levelNo = 1;
			}
			Time.timeScale = 1; 
			MyGameConstants.sceneToLoad = 2;
			loading.SetActive (true);
		}

	}

	/// <summary>
	/// Touch handlers write input axes directly: 1 while held and 0 on release, with steering using
	/// -1 and 1.
	/// </summary>
	public void AcceleratorDown()
    {
		vehicleStandardInputHandler.forwardInput = 1;
    }
    public void AcceleratorUp()
    {
		vehicleStandardInputHandler.forwardInput = 0;
    }
    public void ReverseDown()
    {
		vehicleStandardInputHandler.reverseInput = 1;
    }
    public void ReverseUp()
    {
		vehicleStandardInputHandler.reverseInput = 0;
    }
    public void SteerLeftDown()
    {
		vehicleStandardInputHandler.steerInput= -1;
	}
    public void SteerRightDown()
    {
		vehicleStandardInputHandler.steerInput = 1;
	}
    public void SteerLeftRightUp()
    {
		vehicleStandardInputHandler.steerInput = 0;
	}
    public void HandBrakeDown()
    {
        vehicleStandardInputHandler.handbrakeInput = 1;
    }
    public void HandBrakeUp()
    {
		vehicleStandardInputHandler.handbrakeInput = 0;
    }
    public void ResetVehicle()
    {
		soundManager.PlayButtonClickSound();
		vehicleStandardInputHandler.target.ResetVehicle ();
    }

	public void RepairVehicle()
    {
    }

    public void NOSButtonDown()
    {
        // Requires a VehicleNitro component on the target vehicle.
        vehicleStandardInputHandler.target.gameObject.GetComponent<VehicleNitro>().NOSButtonDown();
    }
    public void NOSButtonUp()
    {
        vehicleStandardInputHandler.target.gameObject.GetComponent<VehicleNitro>().NOSButtonUp();
    }

    public void ChangeCamera()
    {
		soundManager.PlayButtonClickSound();
		vehicleManagerHandler.cameraController.ChangeCamera();
    }
}
