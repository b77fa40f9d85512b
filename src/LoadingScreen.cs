/*
 * Each enabling requests the scene whose index MyGameConstants.sceneToLoad holds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour
{
	void OnEnable ()
	{
		SceneManager.LoadScene (MyGameConstants.sceneToLoad);
	}
}
