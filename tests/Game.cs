using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts the game as the host does, from the main menu, with the engine's and the game's static state reset.
public class Game
{
	public Game ()
	{
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		Engine.lines.Clear ();
		// Rerunning the static constructor puts MyGameConstants fields such as levelNo and busNo
		// back to their starting values between tests.
		typeof (MyGameConstants).TypeInitializer.Invoke (null, null);
		Host.Start ();
	}

	protected static T Find<T> ()
	{
		// Takes the first loaded object carrying a T, and throws when none does.
		return Engine.objects.Select (o => o.GetComponent<T> ()).First (c => c != null);
	}

	protected static GameObject Object (string name)
	{
		return Engine.objects.First (o => o.name == name);
	}

	protected static string Run (params string[] commands)
	{
		return string.Concat (commands.Select (Host.Run));
	}
}
