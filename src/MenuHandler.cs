/*
 * Drives the main menu, level selection and bus selection screens by switching panels on and off,
 * playing sounds and saving progress in PlayerPrefs. Awake and Start set up state: bus 1 is marked
 * owned, level locks are cleared up to the stored unlocked count, and the stored XP balance is
 * shown. selectedBusNum is 1-based and is shared by navigation, CheckForUnlock and
 * BuyButtonClicked, which use it to index both the cost array and the children of buses. Rewarded
 * videos and in-app purchases start here; this instance is passed to
 * PELDERIXInAppPurchases.PurchaseItem as the IGSSInAppPurchases receiver, and OnEnable registers
 * it with ConsoliAds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuHandler : MonoBehaviour, IGSSInAppPurchases
{
	//Start Screen
	public SoundManager soundManager;
	public GameObject mainMenu;
	public GameObject levelSelection;
	public GameObject busSelectionBGCanvas, busSelectionUI, buses;
	public GameObject loading;
	public GameObject ConsoliPrefab;
	public GameObject removeAdsButton;
	public GameObject levelLockedDialog;
	/// <summary>
	/// Entry i of Locks and watchVideosButton belongs to level i+1, and Start hides both entries
	/// for every unlocked level.
	/// </summary>
	public GameObject[] Locks;
	public GameObject[] watchVideosButton;
	public GameObject selectButton, rightButton, leftButton, unlockAllButton;
	public GameObject busLockedDialog;
	public GameObject RateusDialoge;
	public GameObject Setting;
	public GameObject aboutus;

	public Text XPText, costText;

	/// <summary>
	/// cost[n-1] is the XP price of bus n, so bus 3 reads cost[2].
	/// </summary>
	public int[] cost;

	public GameObject notEnoughCashDialog;
	/// <summary>
	/// Read once in Start, then compared against the 1-based level number in LevelButtonClicked.
	/// </summary>
	int totalLevelsUnlocked;
	public int selectedBusNum;
	/// <summary>
	/// Local copy of the XP balance stored under MyPlayerPrefs.XPs, rewritten whenever the balance
	/// changes.
	/// </summary>
	int cash=0;
	/// <summary>
	/// Input.GetKey stays true on every frame the key is held, so this flag keeps the exit ad from
	/// being requested each frame until allowAgain clears it one second later.
	/// </summary>
	bool once;
	public void Awake()
	{
		ConsoliPrefab.SetActive (true);
		soundManager.PlayMainMenuMusic ();
		MyGameConstants.isWatchVideoLevel = false;
		// Bus 1 is marked owned on every launch, so the default selection never shows the locked
		// dialog.
		PlayerPrefs.SetInt (MyPlayerPrefs.Bus1,1);
		selectedBusNum = 1;
		Invoke ("ShowBanner", 5f);
	}
	void OnEnable()
	{
		// Runs each time the object is enabled, so ConsoliAds always refers to the current menu
		// instance.
		ConsoliAds.Instance.MenuHandlerScript = this;
	}
	void ShowBanner()
	{
		ConsoliPELDERIXUtills.showBanner ();
	}
	void Start () 
	{
		totalLevelsUnlocked = PlayerPrefs.GetInt (MyPlayerPrefs.levelsUnlocked, 1);
		// The Locks.Length bound stops a stored count above the number of level buttons from
		// indexing past the array; with 3 unlocked levels, entries 0 to 2 are cleared.
		for (int i = 0; i < totalLevelsUnlocked && i < Locks.Length; i++) 
		{
			Locks [i].SetActive (false);
			watchVideosButton [i].SetActive (false);
		}
		cash = PlayerPrefs.GetInt (MyPlayerPrefs.XPs, 0);
		// "n0" adds group separators and drops decimals, so 12500 shows as "12,500" under an
		// English culture.
		XPText.text = cash.ToString ("n0");
		// Because Awake marked bus 1 owned, this shows the Select button and sets
		// MyGameConstants.busNo to 1.
		CheckForUnlock ();
    }
    /// <summary>
    /// InAppsButtonClicked joins prefix and a postfix into a product id, while removeAds and
    /// unlockAllBuses are full ids matched in PurchaseSuccessful.
    /// </summary>
    private string prefix = "com.examplestudio.touristbus.highway.driver.sim.";
    private string removeAds = "com.examplestudio.touristbus.highway.driver.sim.removeads";
    private string unlockAllBuses = "com.examplestudio.touristbus.highway.driver.sim.unlockall";
    void Update()
	{
		if (Input.GetKey (KeyCode.Escape) && mainMenu.activeInHierarchy && !once) 
		{
			once = true;
			soundManager.PlayButtonClickSound ();
			ConsoliPELDERIXUtills.showExitAd ();
			StartCoroutine ("allowAgain");
		}
	}
	IEnumerator allowAgain()
	{
		yield return new WaitForSeconds (1);
		once = false;
	}
	public void PlayButtonClicked()
	{
		soundManager.PlayButtonClickSound ();
		mainMenu.SetActive (false);
		levelSelection.SetActive (true);
		soundManager.StopMainMenuMusic ();
		soundManager.PlaySelectionScreenMusic ();
	}

	public void RateUsButtonClicked()
	{
		soundManager.PlayButtonClickSound ();
		Application.OpenURL (ConsoliAds.Instance.RateUsURL());
	}

    //Level Selection Screen
    public void LevelButtonClicked(int levelNo)
    {
        soundManager.PlayButtonClickSound();
        // Levels up to and including totalLevelsUnlocked are playable; with 2 unlocked, level 3
        // opens the locked dialog and leaves the screen as it is.
        if (levelNo <= totalLevelsUnlocked) 
		{
			MyGameConstants.levelNo = levelNo;
			levelSelection.SetActive (false);
			busSelectionBGCanvas.SetActive (true);
			busSelectionUI.SetActive (true);
			buses.SetActive (true);
		} 
		else 
		{
			levelLockedDialog.SetActive (true);
		}

	}
	public void WatchVideoToUnlockLevel(int value)
	{
		soundManager.PlayButtonClickSound ();
		MyGameConstants.levelNo = value;
		// xpProvided is false here and true in WatchVideoButtonClicked, the two paths that show a
		// rewarded video.
		MyGameConstants.xpProvided = false;
		ConsoliPELDERIXUtills.showRewardedVideo ();
	}
	public void WatchVideoLevelButtonClicked()
	{
		// Awake clears this flag, so it only stays set after this button has been used in the
		// current menu session.
		MyGameConstants.isWatchVideoLevel = true;
		soundManager.PlayButtonClickSound ();
		levelSelection.SetActive (false);
		busSelectionBGCanvas.SetActive (true);
		busSelectionUI.SetActive (true);
		buses.SetActive (true);
	}
	public void BackButtonLevelSelectionClicked()
	{
		soundManager.PlayButtonClickSound ();
		mainMenu.SetActive (true);
		levelSelection.SetActive (false);
		soundManager.StopSelectionScreenMusic ();
		soundManager.PlayMainMenuMusic ();
		ConsoliPELDERIXUtills.showAd (1);
	}

	public void OkButtonLevelLockedDialogClicked()
	{
		soundManager.PlayButtonClickSound ();
		levelLockedDialog.SetActive (false);
	}

	//Bus Selection Screen
	public void SelectButtonClicked()
	{
		soundManager.PlayButtonClickSound ();
		// Only stores build index 2 and shows the loading panel; this class does not load a scene
		// itself.
		MyGameConstants.sceneToLoad = 2;
		loading.SetActive (true);
	}

	public void BackButtonBusSelectionClicked()
	{
		soundManager.PlayButtonClickSound ();
		levelSelection.SetActive (true);
		busSelectionBGCanvas.SetActive (false);
		busSelectionUI.SetActive (false);
		buses.SetActive (false);
	}

	void CheckForUnlock()
	{
		// Ownership is saved under the key "Bus" plus the number, where 1 means owned and a
		// missing key reads as 0 (locked). A locked bus hides Select and shows its price, for
		// example cost[1] for bus 2, while an owned bus becomes MyGameConstants.busNo.
		if (PlayerPrefs.GetInt ("Bus" + selectedBusNum, 0) == 0) 
		{
			busLockedDialog.SetActive (true);
			selectButton.SetActive (false);
			costText.text ="Use "+ cost [selectedBusNum-1].ToString ("n0")+" XPs to unlock this Bus";
		} 
		else 
		{
			busLockedDialog.SetActive (false);
			selectButton.SetActive (true);
			MyGameConstants.busNo = selectedBusNum;
		}
	}

	public void BuyButtonClicked()
	{
		soundManager.PlayButtonClickSound ();
		// With 1500 XP and a cost of 1000, 500 is saved and the bus is marked owned and selected;
		// with a cost of 2000, only the not-enough-cash dialog appears.
		if (cash >= cost [selectedBusNum - 1]) 
		{
			cash = cash - cost [selectedBusNum - 1];
			PlayerPrefs.SetInt (MyPlayerPrefs.XPs, cash);
			XPText.text = cash.ToString ();
			busLockedDialog.SetActive (false);
			selectButton.SetActive (true);
			PlayerPrefs.SetInt ("Bus" + selectedBusNum, 1);
			MyGameConstants.busNo = selectedBusNum;
		} 
		else 
		{
			notEnoughCashDialog.SetActive (true);
		}
	}

	public void OkNotEnoughCashDialogue()
	{
		soundManager.PlayButtonClickSound ();
		notEnoughCashDialog.SetActive (false);
	}

	public void LeftNavButtonClicked()
	{
		soundManager.PlayBusTransactionSound ();
		// Only the child for the current bus is active: child selectedBusNum-1 is hidden before
		// the number changes, and the new one is shown after.
		buses.transform.GetChild (selectedBusNum - 1).gameObject.SetActive (false);
		selectedBusNum--;
		buses.transform.GetChild (selectedBusNum - 1).gameObject.SetActive (true);

		// The left arrow image is hidden at bus 1 and the right one restored on arriving at bus 3,
		// after leaving bus 4.
		if (selectedBusNum == 1) 
		{
			leftButton.GetComponent<Image> ().enabled = false;
		}
		if (selectedBusNum == 3) 
		{
			rightButton.GetComponent<Image> ().enabled = true;
		}
		CheckForUnlock ();
	}

	public void RightNavButtonClicked()
	{
		soundManager.PlayBusTransactionSound ();
		buses.transform.GetChild (selectedBusNum - 1).gameObject.SetActive (false);
		selectedBusNum++;
		buses.transform.GetChild (selectedBusNum - 1).gameObject.SetActive (true);

		// The valid range is 1 to 4, so the right arrow is hidden at 4 and the left one restored
		// on reaching 2.
		if (selectedBusNum == 4) 
		{
			rightButton.GetComponent<Image> ().enabled = false;
		}
		if (selectedBusNum == 2) 
		{
			leftButton.GetComponent<Image> ().enabled = true;
		}
		CheckForUnlock ();
	}

	public void WatchVideoButtonClicked()
	{
		MyGameConstants.xpProvided = true;
		soundManager.PlayButtonClickSound ();
		ConsoliPELDERIXUtills.showRewardedVideo ();
	}
	public void RewardUserWithXPs()
	{
		// Adds 200 to the stored value first and then reloads cash from it, so the balance is
		// saved before the label changes.
		PlayerPrefs.SetInt (MyPlayerPrefs.XPs, PlayerPrefs.GetInt (MyPlayerPrefs.XPs, 0) + 200);
		cash = PlayerPrefs.GetInt (MyPlayerPrefs.XPs, 0);
		XPText.text = cash.ToString("n0");
	}
    public void InAppsButtonClicked(string postfix)
    {
        soundManager.PlayButtonClickSound();
        // A postfix of "removeads" gives the removeAds id.
        string id = prefix + postfix;
        Debug.Log("Going to Purchase " + id);
        PELDERIXInAppPurchases.PurchaseItem(id, this);
    }
    public void PurchaseSuccessful(string id)
    {
        // The id must match one of the two full strings, and any other id changes nothing.
        if (id.Equals(removeAds))
        {
            ConsoliPELDERIXUtills.removeAds();
            removeAdsButton.SetActive(false);
            ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => Remove Ads Purchased");
            Debug.Log("Remove Ads Purchased");
        }
        else if (id.Equals(unlockAllBuses))
        {
            busLockedDialog.SetActive(false);
            selectButton.SetActive(true);
            // Marks buses 1 to 4 as owned, matching the range the navigation buttons allow, and
            // the lines above unlock the bus currently shown straight away.
            for (int i = 1; i < 5; i++)
			{
				PlayerPrefs.SetInt ("Bus" + i, 1);
			}
            unlockAllButton.SetActive(false);
            ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => Unlock All Buses Purchased");
            Debug.Log("Unlock All Buses Purchased");
        }
    }
    public void PurchaseCanceled(string id)
    {

    }
    public void rateUSButton()
    {
		RateusDialoge.SetActive(true);
    }

	public void SettingClicked()
    {
        soundManager.PlayButtonClickSound();
        Setting.SetActive(true);
    }
    
	public void SettingClickedOff()
    {
		soundManager.PlayButtonClickSound();
        Setting.SetActive(false);
    }

	public void AboutUsOff()
	{
		soundManager.PlayButtonClickSound();
		aboutus.SetActive(false);
	}

	public void AboutUsClicked()
	{
		soundManager.PlayButtonClickSound();
		aboutus.SetActive(true);
	}
    
	public void RateUsOff()
    {
        soundManager.PlayButtonClickSound();
        RateusDialoge.SetActive(false);
    }
}
