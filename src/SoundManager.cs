/*
 * Wraps the scene's audio sources in play, pause and stop calls for gameplay, menus and one-shot
 * events. Gameplay music picks one of two tracks at random and records the choice in isGP1. Later
 * pause, resume and stop calls follow that flag, so they must come after PlayGamePlayMusic to
 * reach the playing track.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{
	public AudioSource GP1;
	public AudioSource GP2;
	public AudioSource MM;
	public AudioSource SS;
	public AudioSource PressureBrake;
	public AudioSource LevelComplete;
	public AudioSource LevelFail1;
	public AudioSource LevelFai2;
	public AudioSource ButtonClick;
	public AudioSource BusTransaction;
	/// <summary>
	/// False until PlayGamePlayMusic runs, so earlier pause or stop calls act on GP2.
	/// </summary>
	bool isGP1;
	public void PlayGamePlayMusic()
	{
		if (Random.Range (0, 2) == 0) 
		{
			isGP1 = true;
            GP1.Play ();
		} 
		else 
		{
            isGP1 = false;
            GP2.Play ();
		}
	}
	public void PauseGamePlayMusic()
	{
		if (isGP1) 
		{
			GP1.Pause ();
		} 
		else 
		{
			GP2.Pause ();
		}

	}
	public void ResumeGamePlayMusic()
	{
		if (isGP1) 
		{
			GP1.UnPause ();
		} 
		else 
		{
			GP2.UnPause ();
		}
	}
	public void StopGamePlayMusic()
	{
		if (isGP1) 
		{
			GP1.Stop ();
		} 
		else 
		{
			GP2.Stop ();
		}
	}
	public void PlayMainMenuMusic()
	{
		MM.Play ();
	}
	public void StopMainMenuMusic()
	{
		MM.Stop ();
	}
	public void PlaySelectionScreenMusic()
	{
		SS.Play ();
	}
	public void StopSelectionScreenMusic()
	{
		SS.Stop ();
	}

	public void PlayPressureBrakeSound()
	{
		PressureBrake.Play ();
	}
	public void PlayLevelCompleteSound()
	{
		LevelComplete.Play ();
	}
	public void PlayLevelFailSound()
	{
		// Range(0,2) returns 0 or 1, so each fail clip has equal odds.
		if (Random.Range (0, 2) == 0) 
		{
			LevelFail1.Play ();
		} 
		else 
		{
			LevelFai2.Play ();
		}
	}
	public void PlayButtonClickSound()
	{
		ButtonClick.Play ();
	}
	public void PlayBusTransactionSound()
	{
		BusTransaction.Play ();
	}
}
