/*
 * Static fields share the selected level, bus, next scene and flags across scenes.
 */
using UnityEngine;

public class MyGameConstants : MonoBehaviour {

	public static int levelNo = 2;
	public static int busNo = 1;
	public static int sceneToLoad = 1;
	public static bool isWatchVideoLevel = false;
	public static bool xpProvided = false;
}
