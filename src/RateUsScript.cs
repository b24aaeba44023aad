/*
 * Shows a rating prompt only when the saved "RateUs" count is 1, 2 or 5. Each star button lights
 * that many stars, saves 50 so the prompt stays hidden later, and shows thanks before the panel
 * closes. Five stars opens the store page instead.
 */
using DigitalRuby.SoundManagerNamespace;
using UnityEngine.UI ;
using UnityEngine;

public class RateUsScript : MonoBehaviour
{
    public GameObject Star1;
    public GameObject Star2;
    public GameObject Star3;
    public GameObject Star4;
    public GameObject Star5;
    public GameObject ThanksText;
    public GameObject RateUsPanel;

    // Use this for initialization
    void Start()
    {
        // On first run the marker key is absent, so the count is seeded to 0. Later runs keep
        // whatever count was saved.
        if (!PlayerPrefs.HasKey("SerPlayerPref"))
        {
            PlayerPrefs.SetInt("SerPlayerPref", 1);
            PlayerPrefs.SetInt("RateUs", 0);
        }
        int count = PlayerPrefs.GetInt("RateUs");

		// After any rating the saved 50 matches none of these cases; for example, count 50 falls
		// to the else branch and the panel stays hidden.
		if (count == 1) 
		{
			  RateUsPanel.SetActive(true);
		} 
		else if (count == 2) {
			  RateUsPanel.SetActive(true);
		}
		else if (count == 5) {
			  RateUsPanel.SetActive(true);
		} 
		//Else the rate screen panel is not activated
		else {
			  RateUsPanel.SetActive(false);
		}
        Debug.Log("Rate Us Count " + count);
        // All stars start hidden, so a rating shows only the stars its own button turns on.
        Star1.SetActive(false); Star2.SetActive(false); Star3.SetActive(false); Star4.SetActive(false);Star5.SetActive(false);
    }

	//This Method Is Call When User Rated With 1 Star
    public void RateOneStar()
    {
        Star1.SetActive(true);
		//Set PlayerPrefs.SetInt In RateUs For Not Show UI
        PlayerPrefs.SetInt("RateUs", 50);
        ThanksText.SetActive(true);
        // Invoke finds the method by name after 2 seconds, so renaming CloseRateUsPanel silently
        // breaks this delayed close.
        Invoke("CloseRateUsPanel", 2);
    }

	//This Method Is Call When User Rated With 2 Stars
    public void RateTwoStars()
    {
        Star1.SetActive(true); Star2.SetActive(true);
        PlayerPrefs.SetInt("RateUs", 50);
        ThanksText.SetActive(true);
        Invoke("CloseRateUsPanel", 2);
    }

	//This Method Is Call When User Rated With 3 Stars
    public void RateThreeStars()
    {
        Star1.SetActive(true); Star2.SetActive(true); Star3.SetActive(true);
        PlayerPrefs.SetInt("RateUs", 50);
        ThanksText.SetActive(true);
        Invoke("CloseRateUsPanel", 2);
    }

	//This Method Is Call When User Rated With 4 Stars
    public void RateFourStars()
    {
        Star1.SetActive(true); Star2.SetActive(true); Star3.SetActive(true); Star4.SetActive(true);
        PlayerPrefs.SetInt("RateUs", 50);
        ThanksText.SetActive(true);
        Invoke("CloseRateUsPanel", 2);
    }

	//This Method Is Call When User Rated With 5 Stars
    public void RateFiveStars()
    {
        Star1.SetActive(true); Star2.SetActive(true); Star3.SetActive(true); Star4.SetActive(true); Star5.SetActive(true);
        PlayerPrefs.SetInt("RateUs", 50);
        ThanksText.SetActive(true);
        // Waits 1.5 seconds, then RateGame closes the panel and also opens the store page.
        Invoke("RateGame", 1.5f);
    }

	//This Method Is Call When User Is Not Intrested To Rate
    public void BackButton()
    {
        // Leaves the saved count unchanged, so the prompt shows again whenever Start later reads
        // 1, 2 or 5.
        RateUsPanel.SetActive(false);

    }


    //Close Rate Us Panel
    private void CloseRateUsPanel()
    {
        RateUsPanel.SetActive(false);
    }

	//Close Rate Us Panel And Open The Store Page
    void RateGame()
    {
        RateUsPanel.SetActive(false);
        Application.OpenURL("https://play.google.com/store/apps/details?id=APP_PACKAGE_ID");
    }
}
