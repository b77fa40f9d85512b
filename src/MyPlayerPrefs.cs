/*
 * Static key names: UIHandler stores the unlocked level and XP in PlayerPrefs under levelsUnlocked
 * and XPs.
 */
using UnityEngine;

public class MyPlayerPrefs : MonoBehaviour {

	public static string levelsUnlocked = "LevelsUnlocked";
	public static string XPs = "Xps";
	public static string Bus1 = "Bus1";
	public static string Bus2 = "Bus2";
	public static string Bus3 = "Bus3";
	public static string Bus4 = "Bus4";
}
