// The host: does Unity's part for Tourist Bus and no more. It builds the two scenes as their scene files would,
// runs frames and passes on the player's taps, keys and the bus's trigger contacts, one command a line.
using System;
using System.Linq;
using System.Reflection;
using EVP;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Prints the first report, then echoes each input line after "&gt; " with Run's answer; an
	/// exception ends only that command and prints its message with a fresh report, which also
	/// drains lines the scripts wrote before failing.
	/// </summary>
	public static void Main ()
	{
		Start ();
		Console.WriteLine (Report ());
		string line;
		while ((line = Console.ReadLine ()) != null)
		{
			Console.WriteLine ("> " + line);
			try
			{
				Console.WriteLine (Run (line));
			}
			catch (Exception e)
			{
				Console.WriteLine ("error: " + e.Message + "\n" + Report ());
			}
		}
	}

	public static void Start ()
	{
		// The builder must be set before Load, which calls it to make the scene; index 1 is the
		// menu.
		Engine.builder = Build;
		Engine.Load (1);
	}

	public static string Run (string command)
	{
		string[] words = command.Split (' ');
		if (words[0] == "wait")
		{
			// Frames are the seconds over the 0.02 frame time, rounded: "wait 1" runs 50 frames,
			// "wait 0.5" runs 25.
			for (int i = 0; i < Math.Round (float.Parse (words[1]) / Engine.frameTime); i++)
			{
				Engine.Frame ();
			}
			return Report ();
		}
		if (words[0] == "key")
		{
			// The key holds only for the one frame this command runs, then resets to None; a name
			// KeyCode lacks makes Enum.Parse throw.
			Engine.key = Enum.Parse<KeyCode> (words[1]);
		}
		else if (words[0] == "enter" || words[0] == "exit")
		{
			// First throws when no active object has that name.
			GameObject stop = Engine.objects.First (o => o.name == words[1] && o.activeInHierarchy);
			// A disabled stop collider gets no contact; the one passed is the collider on the
			// bus's active BusBase child.
			if (stop.GetComponent<Collider> ().enabled)
			{
				stop.SendMessage (words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", GameObject.FindGameObjectWithTag ("BusBase").GetComponent<Collider> ());
			}
		}
		else
		{
			Tap (words[0], words.Skip (1).ToArray ());
		}
		// Each command but wait advances one frame, so its effects show in the report.
		Engine.Frame ();
		Engine.key = KeyCode.None;
		return Report ();
	}

	// A button's method on the scene's scripts; the store's answers are not taps.
	static void Tap (string methodName, string[] args)
	{
		foreach (MonoBehaviour script in Engine.objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()))
		{
			MethodInfo method = script.GetType ().GetMethod (methodName);
			// Only methods declared by the script's own class count, which keeps inherited members
			// such as Invoke out, and names that IGSSInAppPurchases has as public methods are
			// refused.
			if (method != null && method.DeclaringType == script.GetType () && typeof (IGSSInAppPurchases).GetMethod (methodName) == null)
			{
				// Words convert in order to the parameter types, so "2" passes 2 to an int
				// parameter; too few words throw, extra words are ignored.
				object[] values = method.GetParameters ().Select ((p, i) => Convert.ChangeType (args[i], p.ParameterType)).ToArray ();
				// DoNotWrapExceptions lets a script's exception reach Main with its own message.
				method.Invoke (script, BindingFlags.DoNotWrapExceptions, null, values, null);
				return;
			}
		}
		throw new MissingMethodException ("no button calls " + methodName);
	}

	static string Report ()
	{
		// Lines written since the last report come first and are cleared, so each prints once.
		string lines = string.Concat (Engine.lines.Select (l => l + "\n"));
		Engine.lines.Clear ();
		// Each builder adds its handler first, so objects[0] holds MenuHandler or UIHandler, and
		// GetComponent passes over its Transform to that script.
		MonoBehaviour handler = Engine.objects[0].GetComponent<MonoBehaviour> ();
		// Shows are the handler's own public GameObject fields that are active, by object name.
		var shows = handler.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select (f => f.GetValue (handler) as GameObject).Where (o => o != null && o.activeInHierarchy).Select (o => o.name);
		GameObject[] active = Engine.objects.Where (o => o.activeInHierarchy).ToArray ();
		var texts = active.SelectMany (o => o.components.OfType<Text> ()).Select (t => t.gameObject.name + " \"" + t.text + "\"");
		// Only partly filled images join them, to two decimals, as "parkingImage 0.40"; full ones
		// are left out.
		var fills = active.SelectMany (o => o.components.OfType<Image> ()).Where (i => i.fillAmount < 1).Select (i => i.gameObject.name + " " + i.fillAmount.ToString ("0.00"));
		return lines + "scene " + Engine.scene + " | shows: " + string.Join (", ", shows.Concat (fills)) + " | " + string.Join (", ", texts)
			+ " | XPs " + PlayerPrefs.GetInt (MyPlayerPrefs.XPs) + ", levels unlocked " + PlayerPrefs.GetInt (MyPlayerPrefs.levelsUnlocked, 1);
	}

	static void Build (int scene)
	{
		if (scene == 1)
		{
			Menu ();
		}
		else
		{
			Level ();
		}
	}

	static GameObject Make (string name, bool active = true, Component parent = null)
	{
		// The constructor registers the object with the engine; while Load builds, SetActive only
		// records the flag and Load later wakes the active roots.
		GameObject o = new GameObject (name);
		o.SetActive (active);
		if (parent != null)
		{
			o.transform.parent = parent.transform;
		}
		return o;
	}

	static T Add<T> (string name, bool active = true, Component parent = null) where T : Component
	{
		return Make (name, active, parent).AddComponent<T> ();
	}

	// Gives each script field that the scene has not set its own object, named after the field: a GameObject, shown only when
	// named in shown, or an object holding the component.
	static void Fill (Component script, params string[] shown)
	{
		// Only public fields still null are filled, so each builder calls Fill last and keeps the
		// fields it set; fields of other types, such as arrays or numbers, are left alone.
		foreach (FieldInfo field in script.GetType ().GetFields ().Where (f => f.GetValue (script) == null))
		{
			if (field.FieldType == typeof (GameObject))
			{
				field.SetValue (script, Make (field.Name, shown.Contains (field.Name)));
			}
			else if (field.FieldType.IsSubclassOf (typeof (Component)))
			{
				field.SetValue (script, Make (field.Name).AddComponent (field.FieldType));
			}
		}
	}

	static SoundManager Sounds ()
	{
		SoundManager sounds = Add<SoundManager> ("SoundManager");
		Fill (sounds);
		return sounds;
	}

	static void Menu ()
	{
		MenuHandler menu = Add<MenuHandler> ("MenuHandler");
		menu.soundManager = Sounds ();
		aboutUsScript about = Add<aboutUsScript> ("aboutus", false);
		about.soundManager = menu.soundManager;
		menu.aboutus = about.gameObject;
		menu.loading = Add<LoadingScreen> ("loading", false).gameObject;
		ConsoliAds ads = Add<ConsoliAds> ("ConsoliPrefab", false);
		ads.productName = "Tourist Bus";
		ads.rateUsURL = "https://play.google.com/store/apps/details?id=com.examplestudio.touristbus.highway.driver.sim";
		ads.moreFunURL = "https://play.google.com/store/apps/developer?id=Example+Studio";
		menu.ConsoliPrefab = ads.gameObject;
		menu.Locks = new GameObject[15];
		menu.watchVideosButton = new GameObject[15];
		for (int i = 0; i < 15; i++)
		{
			menu.Locks[i] = Make ("Lock" + (i + 1));
			menu.watchVideosButton[i] = Make ("WatchVideo" + (i + 1));
		}
		// The bus choice starts hidden; its children Bus1 to Bus4 sit at indexes 0 to 3, only Bus1
		// active.
		menu.buses = Make ("buses", false);
		for (int i = 1; i <= 4; i++)
		{
			Make ("Bus" + i, i == 1, menu.buses.transform);
		}
		menu.rightButton = Add<Image> ("rightButton").gameObject;
		Image leftArrow = Add<Image> ("leftButton");
		leftArrow.enabled = false;
		menu.leftButton = leftArrow.gameObject;
		menu.cost = new[] { 0, 2000, 4000, 6000 };
		// Of the GameObjects Fill makes here, only those named mainMenu, removeAdsButton or
		// unlockAllButton start active.
		Fill (menu, "mainMenu", "removeAdsButton", "unlockAllButton");
	}

	static void Level ()
	{
		UIHandler ui = Add<UIHandler> ("UIHandler");
		ui.soundManager = Sounds ();
		ui.loading = Add<LoadingScreen> ("loading", false).gameObject;
		GameObject bus = Make ("Bus");
		// Passengers find the bus by this tag to make its Rigidbody non-kinematic.
		bus.tag = "Bus";
		bus.AddComponent<Rigidbody> ();
		bus.AddComponent<VehicleAudio> ();
		bus.AddComponent<VehicleNitro> ();
		ui.vehicleStandardInputHandler = bus.AddComponent<VehicleStandardInput> ();
		ui.vehicleStandardInputHandler.target = bus.AddComponent<VehicleController> ();
		ui.vehicleManagerHandler = bus.AddComponent<VehicleManager> ();
		ui.vehicleManagerHandler.cameraController = Add<VehicleCameraController> ("VehicleCamera");
		Add<BoxCollider> ("BusBase", true, bus.transform).gameObject.tag = "BusBase";
		Add<TireRotation> ("Tyre", true, bus.transform).wheel = Make ("Wheel", true, bus.transform).transform;
		ui.controls = Make ("controls");
		foreach (string button in new[] { "Accelerator", "Reverse", "SteerLeft", "SteerRight", "HandBrake", "Reset", "Camera", "NOS", "Pause" })
		{
			Add<Button> (button, true, ui.controls.transform);
		}
		// Of the GameObjects Fill makes here, only those named StartCam or StartCam34 start
		// active.
		Fill (ui, "StartCam", "StartCam34");
		Image parkingImage = Add<Image> ("parkingImage", false);
		// One parking image, inactive and empty, is shared by both stops.
		parkingImage.fillAmount = 0;
		// Pickup passengers stand active; the destination's start hidden.
		Stop ("PickUp", false, ui, parkingImage);
		Stop ("Destination", true, ui, parkingImage);
		TriggerSheetScript sheet = Add<TriggerSheetScript> ("TriggerSheet");
		sheet.gameObject.AddComponent<BoxCollider> ();
		Fill (sheet);
		RainAndSnow weather = Add<RainAndSnow> ("RainAndSnow");
		weather.rainAndSnowSkybox = new Material ();
		weather.isRain = true;
		Fill (weather, "DirectionalLightDay");
		Add<Rotate> ("Windmill").speed = 1;
	}

	// A stop as Stand reads it: the stop first under its parent, its guiding arrow its own first child, then the passengers.
	static void Stop (string name, bool isDestination, UIHandler ui, Image parkingImage)
	{
		GameObject parent = Make (name);
		// Made first so it is child 0 of the parent, where Passenger reads it, with the passengers
		// from child 1 on.
		Stand stand = Add<Stand> (name + "Stop", true, parent.transform);
		stand.uiHandler = ui;
		stand.parkingImage = parkingImage;
		stand.isDestinationStand = isDestination;
		stand.gameObject.AddComponent<MeshRenderer> ();
		stand.gameObject.AddComponent<BoxCollider> ();
		Make ("Arrow", true, stand.transform);
		for (int i = 1; i <= 3; i++)
		{
			GameObject person = Make (name + "Passenger" + i, !isDestination, parent.transform);
			person.AddComponent<Passenger> ();
			person.AddComponent<Animator> ();
			RandomAnimatorSelection animators = person.AddComponent<RandomAnimatorSelection> ();
			animators.animatorNo1 = new RuntimeAnimatorController ();
			animators.animatorNo2 = new RuntimeAnimatorController ();
		}
	}
}
