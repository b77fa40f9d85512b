/*
 * On start, replaces the day light with the weather light and sets the ambient colour and skybox.
 * It then enables the rain camera if isRain is set, otherwise the snow camera.
 */
using UnityEngine;

public class RainAndSnow : MonoBehaviour
{
	public GameObject DirectionalLightDay;
	public GameObject DirectionalLightRainandSnow;
	public GameObject rainCamera, snowCamera;

	public Material rainAndSnowSkybox;

	public bool isRain;

	void Start () 
	{
		CommonSettings ();
	}
	
	void CommonSettings ()
	{
		//skybox set to rain and snow skybox
		//ambient light change to 176,170,155
		DirectionalLightDay.SetActive (false);
		DirectionalLightRainandSnow.SetActive (true);
		// Each channel is divided by 255 because Color takes components from 0 to 1.
		RenderSettings.ambientLight = new Color (176.0f/255.0f, 170.0f/255.0f, 155.0f/255.0f);
		RenderSettings.skybox = rainAndSnowSkybox;
		if (isRain) 
		{
			Rain ();
		} 
		else 
		{
			Snow ();
		}
	}

	void Rain()
	{
		rainCamera.SetActive (true);
	}

	void Snow()
	{
		snowCamera.SetActive (true);
	}
}
