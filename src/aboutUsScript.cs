/*
 * Button handlers for an about screen, each opening an external page through Application.OpenURL.
 * The privacy, social and more handlers play the click sound first through the shared
 * SoundManager, which must be assigned or those handlers throw. The four game handlers open store
 * listings without a sound.
 */
using UnityEngine;

public class aboutUsScript : MonoBehaviour
{
    public SoundManager soundManager;
    public void policyButtonClicked()
    {
		soundManager.PlayButtonClickSound();
        Application.OpenURL("http://examplestudio.example/privacy/");
    }
    public void facebookButtonClicked()
    {
		soundManager.PlayButtonClickSound();
        Application.OpenURL("https://www.facebook.com/examplestudio");
    }
    public void twitterButtonClicked()
    {
		soundManager.PlayButtonClickSound();
        Application.OpenURL("https://twitter.com/examplestudio");
    }
    public void gPlusButtonClicked()
    {
		soundManager.PlayButtonClickSound();
        Application.OpenURL("https://plus.google.com/+ExampleStudioChannel/posts");
    }
    public void youtubeButtonClicked()
    {
		soundManager.PlayButtonClickSound();
        Application.OpenURL("https://www.youtube.com/user/examplestudio");
    }

    public void moreButtonClicked()
    {
		soundManager.PlayButtonClickSound();
		// The address is fetched from ConsoliAds.Instance at click time rather than being a fixed
		// string, so it depends on that instance existing.
		Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
    }
    public void crossButtonClicked()
    {
    }
	/// <summary>
	/// This and the three handlers below open Google Play listings and skip the click sound.
	/// </summary>
	public void game1Clicked()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.supermarketcarparking&hl=en");
	}

	public void game2Clicked()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.army.cargo.truck.transport&hl=en");
	}

	public void game3Clicked()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.transportertruckcargodriver&hl=en");
	}

	public void game4Clicked()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.cargo.truck.extreme.hill.driving&hl=en");
	}
}
