/*
 * Bridges the game to an Android ad, analytics and store layer, and throttles interstitials. A
 * persistent singleton polls the activity every 15 seconds for a reward video. It clears
 * IMA_rewardVideo before each poll, and IzAS_statusRewardVideo sets it back to true.
 * IzAS_OdgledaoVideo pays out according to which video was watched. InterstitialTime measures the
 * time since the TimeADS value saved in PlayerPrefs and shows an ad only after more than 180
 * seconds; the Reklama methods log analytics events using the gap it last computed. Purchases go
 * through SendMessage to the object named Ads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class adsUnity : MonoBehaviour {
	
	public static adsUnity Instance = null;
	/// <summary>
	/// Set to false before each poll or show, and set to true only by IzAS_statusRewardVideo.
	/// </summary>
	public static bool IMA_rewardVideo = false;
    
    /// <summary>
    /// Timestamp of the last interstitial or reset, in the units of DateTimeNowInMin, mirrored to
    /// PlayerPrefs under TimeADS.
    /// </summary>
    public float Time;
    public float PressedTimeFloat;
    /// <summary>
    /// Seconds since that timestamp as computed by the last InterstitialTime call; every Reklama
    /// method reuses this value.
    /// </summary>
    public float GeneralTime;
    
    /// <summary>
    /// 1 once the no-ads product is owned; reloaded from the PlayerPrefs key no_ads, which falls
    /// back to the current value.
    /// </summary>
    public static int No_ads;

    void OnEnable()
    {
        // Reloads the English strings every time this component is enabled.
        TextManager.LoadLanguage("local_en");
    }

    void Awake () {
        // This read comes before the singleton check, so even a duplicate that is about to be
        // destroyed refreshes the shared static flag.
        No_ads = PlayerPrefs.GetInt("no_ads", No_ads);
		Debug.Log (IMA_rewardVideo + "+++++rewardVideo+++++");
		if (Instance == null) 
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        
        else if(Instance != this) 
        {
            Destroy(gameObject);
            return;
        }
        // Started by name and only on the surviving instance, so a single polling loop runs.
        StartCoroutine("ProveravajVideoKaoStoTrebalostAAAAlnooooo");
    }

    IEnumerator ProveravajVideoKaoStoTrebalostAAAAlnooooo()
    {
        while (true)
        {
            // The wait comes first, so the first poll happens 15 seconds after Awake.
            yield return new WaitForSeconds(15);
            ImaLiVideoReward();
        }
    }

    void TimeNow()
    {
        Time = DateTimeNowInMin();
        PlayerPrefs.SetFloat("TimeADS", Time);
        Debug.Log(Time);
    }

    void PressedTimeFunc()
    {
        PressedTimeFloat = PressedTime();
    }

    // Both count seconds since 1 January 2020, to the minute, so a gap over the hour or the day
    // still reads in full.
    int DateTimeNowInMin()
    {
        // The cast applies to TotalMinutes before the multiply, so results are whole minutes times
        // 60: 1000.7 minutes gives 60000.
        return (int)(System.DateTime.Now - new System.DateTime(2020, 1, 1)).TotalMinutes * 60;
    }

    int PressedTime()
    {
        return (int)(System.DateTime.Now - new System.DateTime(2020, 1, 1)).TotalMinutes * 60;
    }



    public void No_Ads()
    {
        // Starts the no-ads purchase, which completes later; the flag read right after only
        // reflects a purchase already saved.
        GameObject.Find("Ads").SendMessage("BuyNonConsumable_5");
        No_ads = PlayerPrefs.GetInt("no_ads", No_ads);
    }

    public void InterstitialTime()
    {
        
        // Reread on each call so that a no-ads purchase saved since the last call takes effect.
        No_ads = PlayerPrefs.GetInt("no_ads", No_ads);
        Debug.Log(No_ads);
        if (No_ads == 0)
        {
            // With no saved TimeADS, this falls back to the field's current value.
            Time = PlayerPrefs.GetFloat("TimeADS", Time);
            PressedTime();
            PressedTimeFunc();
            
            // Both values are multiples of 60, so only gaps of 240 or more pass the > 180 test:
            // stored 60000 and now 60240 gives 240 and shows an ad, while now 60180 gives 180 and
            // does not.
            GeneralTime = PressedTimeFloat - Time;
            // A negative gap, such as after the clock moves back, resets the stored time; no ad
            // shows on this call.
            if(GeneralTime < 0)
            {
                TimeNow();
            }
            Debug.Log(PressedTimeFloat + "kad se pritisne");
            Debug.Log(GeneralTime + "General");
            if (GeneralTime > 180)
            {
                ShowInterstitial();
                FlurryFunkcija("ReklamePoLivelu***" + Application.loadedLevel.ToString());
                // The window restarts only after an ad, and PlayerPrefs is saved at once so the
                // timestamp survives a restart.
                TimeNow();
                PlayerPrefs.Save();
            }
        }
        
    }

    public static void ShowInterstitial()
    {
        
        MonoBehaviour.print("Interstitial");
        // The editor has no Android activity, so the native call is skipped there; each bridge
        // method below uses the same guard.
        if (!Application.isEditor)
        {
            // Fetches the current Unity activity and calls the named Java method on it through
            // JNI; the using blocks release both references.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("Eclipse_Reklame", "");
                }
            }
        }
        
    }
    public static void ShowBanner()
    {
        
        MonoBehaviour.print("ajde");
        if (!Application.isEditor)
        {

            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("ShowBanner", "");
                }
            }
        }
        
    }
    public static void HideBanner()
    {
        
        MonoBehaviour.print("ajde!");
        if (!Application.isEditor)
        {

            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("HideBanner", "");
                }
            }
        }
        
    }

    


    public void ImaLiVideoReward()
    {
        
        Debug.Log("Video11");
        // Clears the flag before asking; it turns true again only when IzAS_statusRewardVideo
        // runs.
        IMA_rewardVideo = false; 
		if (!Application.isEditor)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("ImaLiVideoReward", "");
                }
            }
        }
        
    }
    /// <summary>
    /// Clears the flag, then asks the activity to show a reward video, passing videoPozicija
    /// unchanged.
    /// </summary>
    public static void ShowRewardVide0(string videoPozicija)
    {
        IMA_rewardVideo = false; 
        Debug.Log("VideoShow");
		if (!Application.isEditor)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("ShowRewardVide0", videoPozicija);
                }
            }
        }
        
    }
    
    /// <summary>
    /// Sends str as an event through the activity's callFlurry method.
    /// </summary>
    public void FlurryFunkcija(string str)
    {
        if (!Application.isEditor)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("callFlurry", str);
                }
            }
        }
    }

    public void ReklamaHapiness()
    {
        // Checks the gap from the last InterstitialTime call, which an ad's timer reset does not
        // lower, so calling this right after an ad still logs the event.
        if (GeneralTime > 180)
        {
            FlurryFunkcija("HappynesButton***" + Application.loadedLevel.ToString());
            print("HappynesButton***" + Application.loadedLevel.ToString());
        }
    }

    public void ReklamaEat()
    {
        if (GeneralTime > 180)
        {
            FlurryFunkcija("EatButton***" + Application.loadedLevel.ToString());
            print("EatButton" + Application.loadedLevel.ToString());
        }
    }

    public void ReklamaWc()
    {
        if (GeneralTime > 180)
        {
            FlurryFunkcija("WCButton***" + Application.loadedLevel.ToString());
            print("WCButton" + Application.loadedLevel.ToString());
        }
    }

    public void ReklamaSleep()
    {
        if (GeneralTime > 180)
        {
            FlurryFunkcija("SleepButton***" + Application.loadedLevel.ToString());
            print("SleepButton" + Application.loadedLevel.ToString());

        }
    }

    /// <summary>
    /// Follows the same rule as ReklamaHapiness; each event name carries the current scene index.
    /// </summary>
    public void ReklamaMiniGame1()
    {
        if (GeneralTime > 180)
        {
            FlurryFunkcija("MiniGame1n***" + Application.loadedLevel.ToString());
            print("MiniGame1" + Application.loadedLevel.ToString());
        }
    }
    public void ReklamaMiniGame2()
    {
        if (GeneralTime > 180)
        {
            FlurryFunkcija("MiniGame2***" + Application.loadedLevel.ToString());
            print("MiniGame2" + Application.loadedLevel.ToString());
        }
    }
    public void ReklamaMiniGame3()
    {
        if (GeneralTime > 180)
        {
            FlurryFunkcija("MiniGame3***" + Application.loadedLevel.ToString());
            print("Mini3" + Application.loadedLevel.ToString());
        }
    }
    public void ReklamaMiniGame4()
    {
        if (GeneralTime > 180)
        {
            FlurryFunkcija("MiniGame4***" + Application.loadedLevel.ToString());
            print("Mini4" + Application.loadedLevel.ToString());
        }
    }

    public void ReklamaMiniGame5()
    {
        if (GeneralTime > 180)
        {
            FlurryFunkcija("MiniGame5***" + Application.loadedLevel.ToString());
            print("Mini5" + Application.loadedLevel.ToString());
        }
    }

    /// <summary>
    /// SendMessage calls BuyNonConsumable_1 on every component of the GameObject named Ads; Buy1000
    /// through Buy5000 map in order to products 1 to 4.
    /// </summary>
    public void Buy1000()
    {
        GameObject.Find("Ads").SendMessage("BuyNonConsumable_1");
    }
    public void Buy2000()
    {
        GameObject.Find("Ads").SendMessage("BuyNonConsumable_2");
    }
    public void Buy4000()
    {
        GameObject.Find("Ads").SendMessage("BuyNonConsumable_3");
    }
    public void Buy5000()
    {
        GameObject.Find("Ads").SendMessage("BuyNonConsumable_4");
    }

    public void IzAS_statusRewardVideo(string test)
    {
        // In scene index 0, this also shows the room's Gift object.
        if (Application.loadedLevel == 0)
        {
            Managers.Room.Gift.SetActive(true);
        }
        IMA_rewardVideo = true;
    }

    public void IzAS_OdgledaoVideo(string kojivideo)
    {
        // Dispatches on the exact, case-sensitive video name; an unknown name does nothing.
        if (kojivideo.Equals("DoubleCoinsSwitch"))
        {
            ColorSwitch.Instance.RewardPlayer();
        }
        else if (kojivideo.Equals("Sleep"))
        {
            Managers.Arrangement.Collect();
        }
        else if (kojivideo.Equals("DoubleCoinsDrop"))
        {
            DropTheBox.Instance.RewardPlayer();
        }
        else if (kojivideo.Equals("DoubleCoinsKnife"))
        {
            KnifeMainScript.Instance.RewardPlayer();
        }
        else if (kojivideo.Equals("DoubleCoinsNumber"))
        {
            NumberShooterMain.Instance.RewardPlayer();
        }
        else if (kojivideo.Equals("DoubleCoinsTowerJump"))
        {
            TowerJumpMain.Instance.RewardPlayer();
        }
        else if (kojivideo.Equals("DoubleCoinsWhackMole"))
        {
            WhackAMoleMain.Instance.RewardPlayer();
        }
        else if (kojivideo.Equals("Sminka"))
        {
            SminkanjeManager.instance.BuyForAds();
        }
        else if (kojivideo.Equals("Gift"))
        {
            // Gift pays 50 coins and saves them at once under the coins key.
            Managers.Coin.value += 50;
            PlayerPrefs.SetInt("coins", Managers.Coin.value);
            PlayerPrefs.Save();
        }
    }
}
