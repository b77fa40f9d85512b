/*
 * Drives the level scene (scene 2) through the host's text commands and checks the clock,
 * controls, pause, passenger stops, level end, navigation and scenery against fixed numbers. Load
 * puts level and bus into the static game constants and loads scene 2. Play adds the 3.1-second
 * wait and the OK press that LevelStarts shows are needed before driving. Each test begins from
 * the fresh menu start of the Game constructor, so PlayerPrefs and statics never carry over
 * between tests.
 */
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Game
{
	/// <summary>
	/// Looked up on each use rather than cached, because a restart gives a new UIHandler, which
	/// AfterALevelNextRestartAndHome checks.
	/// </summary>
	UIHandler ui
	{
		get { return Find<UIHandler> (); }
	}

	static void Load (int level, int bus = 1)
	{
		// Set before Engine.Load (2) so the values are in place when the level scene loads; bus 1
		// is the default because it is the bus owned at first start.
		MyGameConstants.levelNo = level;
		MyGameConstants.busNo = bus;
		Engine.Load (2);
	}

	static void Play (int level)
	{
		Load (level);
		// The objective dialog opens between 2.9 and 3.1 seconds (see LevelStarts); OK then closes
		// it and restores full time.
		Run ("wait 3.1", "OkButtonClicked");
	}

	[Fact]
	public void LevelStarts ()
	{
		Load (5, 3);
		Assert.True (ui.soundManager.GP1.isPlaying || ui.soundManager.GP2.isPlaying);
		Assert.False (ui.controls.activeSelf);
		// Level 5 starts at 6:40. While the dialog holds the time scale at 0.0001 the clock barely
		// moves, and one second after OK it reads 6:39.
		Assert.Equal ("6 : 40", ui.timeText.text);
		Run ("wait 2.9");
		Assert.False (ui.objDialog.activeSelf || ui.MainCamera.activeSelf);
		Run ("wait 0.2");
		Assert.False (ui.StartCam34.activeSelf);
		Assert.True (ui.StartCam.activeSelf && ui.MainCamera.activeSelf && ui.objDialog.activeSelf);
		Assert.Equal ("Let's start your transportation day!", ui.objText.text);
		Assert.Equal (0.0001f, Time.timeScale);
		Run ("OkButtonClicked", "wait 1");
		Assert.True (ui.controls.activeSelf && ui.timeBar.activeSelf && ui.standCamera.activeSelf);
		Assert.Equal (1, Time.timeScale);
		Assert.Equal ("6 : 39", ui.timeText.text);
	}

	[Fact]
	public void ClockRunsOutAndTheLevelFails ()
	{
		Play (12);
		Run ("wait 1");
		// Level 12 shows 4:29 one second after OK. Another 260 seconds leave 9 (269 − 260), by
		// which point the text is red. The last 10 seconds fail the level, show interstitial 2 and
		// freeze the bus.
		Assert.Equal ("4 : 29", ui.timeText.text);
		Assert.Equal (Color.black, ui.timeText.color);
		Run ("wait 260");
		Assert.Equal ("0 : 09", ui.timeText.text);
		Assert.Equal (Color.red, ui.timeText.color);
		string fail = Run ("wait 10");
		Assert.Contains ("sound LevelFa", fail);
		Assert.Contains ("ad: interstitial 2", fail);
		Assert.True (ui.levelFailDialog.activeSelf);
		Assert.False (ui.controls.activeSelf);
		Assert.True (ui.vehicleStandardInputHandler.target.GetComponent<Rigidbody> ().isKinematic);
		Assert.False (ui.vehicleStandardInputHandler.target.GetComponent<VehicleAudio> ().enabled);
	}

	[Fact]
	public void ControlsDriveTheBus ()
	{
		Play (1);
		VehicleStandardInput input = ui.vehicleStandardInputHandler;
		VehicleNitro nitro = input.target.GetComponent<VehicleNitro> ();
		Run ("AcceleratorDown", "ReverseDown", "SteerLeftDown", "HandBrakeDown", "NOSButtonDown");
		// Accelerator and reverse can both be held at 1 together. Left steer is −1 and right is
		// +1, and one SteerLeftRightUp clears either.
		Assert.Equal (new[] { 1f, 1, -1, 1 }, new[] { input.forwardInput, input.reverseInput, input.steerInput, input.handbrakeInput });
		Assert.True (nitro.isBoosting);
		Run ("SteerRightDown");
		Assert.Equal (1, input.steerInput);
		Run ("AcceleratorUp", "ReverseUp", "SteerLeftRightUp", "HandBrakeUp", "NOSButtonUp");
		Assert.Equal (new[] { 0f, 0, 0, 0 }, new[] { input.forwardInput, input.reverseInput, input.steerInput, input.handbrakeInput });
		Assert.False (nitro.isBoosting);
		input.target.transform.localEulerAngles = new Vector3 (30, 90, 10);
		Run ("ResetVehicle", "ChangeCamera");
		// ResetVehicle keeps only the yaw, so (30, 90, 10) becomes (0, 90, 0); ChangeCamera steps
		// the view from 0 to 1 of 3.
		Assert.Equal (new Vector3 (0, 90, 0), input.target.transform.localEulerAngles);
		Assert.Equal (1, ui.vehicleManagerHandler.cameraController.view);
		Button[] buttons = Enumerable.Range (0, ui.controls.transform.childCount).Select (i => ui.controls.transform.GetChild (i).GetComponent<Button> ()).ToArray ();
		Run ("makeButtonsIntractable");
		Assert.All (buttons, b => Assert.False (b.interactable));
		Run ("makeButtonsInteractable");
		Assert.All (buttons, b => Assert.True (b.interactable));
	}

	[Fact]
	public void PauseAndResume ()
	{
		Play (1);
		AudioSource music = ui.soundManager.GP1.isPlaying ? ui.soundManager.GP1 : ui.soundManager.GP2;
		VehicleAudio vehicleAudio = ui.vehicleStandardInputHandler.target.GetComponent<VehicleAudio> ();
		// Escape shows interstitial 3, stops music and vehicle audio, and sets the time scale to
		// 0.00001, which differs from the 0.0001 of the start dialog.
		Assert.Contains ("ad: interstitial 3", Run ("key Escape"));
		Assert.True (ui.pauseDialog.activeSelf);
		Assert.False (music.isPlaying || vehicleAudio.enabled);
		Assert.Equal (0.00001f, Time.timeScale);
		Run ("ResumeButtonClicked");
		Assert.False (ui.pauseDialog.activeSelf);
		Assert.True (music.isPlaying && vehicleAudio.enabled);
		Assert.Equal (1, Time.timeScale);
		Run ("PauseButtonClicked");
		Assert.True (ui.pauseDialog.activeSelf);
	}

	[Fact]
	public void PassengersBoardAtThePickUpStop ()
	{
		Play (1);
		GameObject stop = Object ("PickUpStop");
		Image meter = stop.GetComponent<Stand> ().parkingImage;
		Rigidbody bus = GameObject.FindGameObjectWithTag ("Bus").GetComponent<Rigidbody> ();
		// One second in the stop fills the meter about halfway, and leaving resets it to 0. Two
		// unbroken seconds finish the stop, hide it, and hold the bus kinematic while passengers
		// board.
		Run ("enter PickUpStop", "wait 1");
		Assert.True (meter.gameObject.activeSelf);
		Assert.InRange (meter.fillAmount, 0.4f, 0.6f);
		Run ("exit PickUpStop");
		Assert.False (meter.gameObject.activeSelf);
		Assert.Equal (0, meter.fillAmount);
		Run ("enter PickUpStop", "wait 2");
		Assert.False (meter.gameObject.activeSelf || stop.GetComponent<MeshRenderer> ().enabled || stop.GetComponent<Collider> ().enabled);
		Assert.False (stop.transform.GetChild (0).gameObject.activeSelf);
		Assert.True (bus.isKinematic && Object ("PickUpPassenger3").activeSelf);
		// After 3.1 more seconds the passengers are gone, the bus moves again, and the next
		// objective dialog stops time fully, at 0.
		Run ("wait 3.1");
		Assert.False (Object ("PickUpPassenger1").activeSelf || Object ("PickUpPassenger3").activeSelf || bus.isKinematic);
		Assert.True (ui.objDialog.activeSelf);
		Assert.Equal ("Drop Passengers at their Destination", ui.objText.text);
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void PassengersStepOffAndTheLevelCompletes ()
	{
		// Level 3 must already be unlocked. Completing it raises the count to 4 and pays 300 XPs;
		// a second GameComplete pays 300 again but leaves the count at 4.
		PlayerPrefs.SetInt (MyPlayerPrefs.levelsUnlocked, 3);
		Play (3);
		// After 2.1 seconds the stop is done and the first passenger is off. Four more seconds
		// bring the third passenger out and open the complete dialog.
		Run ("enter DestinationStop", "wait 2.1");
		Assert.True (Object ("DestinationPassenger1").activeSelf);
		Assert.False (Object ("DestinationPassenger2").activeSelf || ui.levelCompleteDialog.activeSelf);
		string complete = Run ("wait 4");
		Assert.Contains ("sound LevelComplete plays", complete);
		Assert.Contains ("ad: interstitial 2", complete);
		Assert.True (ui.levelCompleteDialog.activeSelf && Object ("DestinationPassenger3").activeSelf);
		Assert.Equal (4, PlayerPrefs.GetInt (MyPlayerPrefs.levelsUnlocked));
		Assert.Equal (300, PlayerPrefs.GetInt (MyPlayerPrefs.XPs));
		ui.GameComplete ();
		Assert.Equal (4, PlayerPrefs.GetInt (MyPlayerPrefs.levelsUnlocked));
		Assert.Equal (600, PlayerPrefs.GetInt (MyPlayerPrefs.XPs));
	}

	[Fact]
	public void AfterALevelNextRestartAndHome ()
	{
		Play (15);
		// Next after level 15 wraps to level 1 and stays in scene 2.
		Run ("NextButtonClicked");
		Assert.Equal (1, MyGameConstants.levelNo);
		Assert.Equal (2, Engine.scene);
		UIHandler before = ui;
		// Restart loads a new scene instance and returns the time scale from the pause value to 1.
		Run ("PauseButtonClicked", "RestartButtonClicked");
		Assert.NotSame (before, ui);
		Assert.Equal (1, Time.timeScale);
		Run ("NextButtonClicked");
		Assert.Equal (2, MyGameConstants.levelNo);
		Assert.Contains ("ad: interstitial 1", Run ("HomeButtonClicked"));
		Assert.Equal (1, Engine.scene);
		// After a level opened by video, Next returns to the menu in scene 1 rather than moving on
		// to the next level.
		Run ("WatchVideoToUnlockLevel 5", "SelectButtonClicked", "NextButtonClicked");
		Assert.Equal (1, Engine.scene);
	}

	[Fact]
	public void TerminalPropsSwapAtTheTriggerSheet ()
	{
		Load (1);
		TriggerSheetScript sheet = Find<TriggerSheetScript> ();
		Assert.True (sheet.BackTerminalProps.activeSelf);
		// Each entry swaps the back and front terminal props, so two entries restore the starting
		// state.
		Run ("enter TriggerSheet");
		Assert.False (sheet.BackTerminalProps.activeSelf);
		Assert.True (sheet.FrontTerminalProps.activeSelf);
		Run ("enter TriggerSheet");
		Assert.True (sheet.BackTerminalProps.activeSelf);
		Assert.False (sheet.FrontTerminalProps.activeSelf);
	}

	[Fact]
	public void RainStarts ()
	{
		Load (1);
		RainAndSnow weather = Find<RainAndSnow> ();
		Assert.False (weather.DirectionalLightDay.activeSelf || weather.snowCamera.activeSelf);
		Assert.True (weather.DirectionalLightRainandSnow.activeSelf && weather.rainCamera.activeSelf);
		Assert.Equal (new Color (176f / 255, 170f / 255, 155f / 255), RenderSettings.ambientLight);
		Assert.Same (weather.rainAndSnowSkybox, RenderSettings.skybox);
	}

	[Fact]
	public void PropsMove ()
	{
		Load (1);
		TireRotation tyre = Find<TireRotation> ();
		tyre.wheel.localEulerAngles = new Vector3 (45, 0, 0);
		// After one second the windmill stands at about 90 degrees, and the tyre has copied its
		// wheel's angles.
		Run ("wait 1");
		Assert.InRange (Object ("Windmill").transform.localEulerAngles.y, 89.9f, 90.1f);
		Assert.Equal (tyre.wheel.localEulerAngles, tyre.transform.localEulerAngles);
		RandomAnimatorSelection person = Find<RandomAnimatorSelection> ();
		Assert.Contains (person.GetComponent<Animator> ().runtimeAnimatorController, new[] { person.animatorNo1, person.animatorNo2 });
	}
}
