/*
 * Listens for the GameController's status changes and swaps the in-game HUD for a result screen. A
 * loss hides the HUD and shows the lose screen at once. A win runs a coroutine that hides the HUD
 * after 0.4 s and shows the complete screen 0.6 s later. Both outcomes hide the top banner and
 * request an interstitial ad.
 */
using System.Collections;
using UnityEngine;

public class UI_GamingUIManager : MonoBehaviour
{
    private void Start()
    {
        // Without a controller there is nothing to subscribe to, so the whole object is switched
        // off.
        if (Cyvotor_ComponentSingletonObject<GameController>.instance == null)
        {
            gameObject.SetActive(false);
            Debug.LogError("GameController does not exist!");
            return;
        }

        Cyvotor_ComponentSingletonObject<GameController>.instance.onGameStatusChange += OnGameStatusChange;
    }

    private void OnGameStatusChange(GameController.GameStatus changeStatus)
    {
        switch (changeStatus)
        {
            case GameController.GameStatus.LevelComplete:
                StartCoroutine(LevelComplete());
                break;
            case GameController.GameStatus.LevelLose:
                Cyvotor_ComponentSingletonObject<UI_GameUI>.instance.Hide();
                Cyvotor_ComponentSingletonObject<UI_LevelLoseUI>.instance.Show();
                Debug.Log("Level Failed ");
                BannerTopAd.Instance.HideBanner();
                UnityAdsManager.Instance.ShowInterstitialAds();
                break;
        }
    }
    IEnumerator LevelComplete()
    {
        // WaitForSeconds uses scaled time, so these delays stall while Time.timeScale is 0.
        yield return new WaitForSeconds(0.4f);
        Cyvotor_ComponentSingletonObject<UI_GameUI>.instance.Hide();
        yield return new WaitForSeconds(0.6f);
        Cyvotor_ComponentSingletonObject<UI_LevelCompleteUI>.instance.Show();
        Debug.Log("Level Completed");
        // Counts completed levels in PlayerPrefs, capped at 50. GetInt returns 0 for a missing
        // key, so the first win stores 1.
        int rateus = PlayerPrefs.GetInt("RateUs");
        if (rateus < 50)
        {
            rateus += 1;
            PlayerPrefs.SetInt("RateUs", rateus);
        }

        BannerTopAd.Instance.HideBanner();
        UnityAdsManager.Instance.ShowInterstitialAds();
    }
}
