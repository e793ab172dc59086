/*
 * Drives the game host through text commands and checks the ads, coin shop, language,
 * notification, loading and graphics scripts by what they leave behind: recorded native calls,
 * prefs values, active objects, label texts and scene loads. Each test calls Start first, which
 * resets the scripts' statics and gives the host a fresh prefs file, so no test sees another's
 * saved state. Calls is shared across tests, and parallel runs are disabled in the support code.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>Ads, coin shop, languages, notifications, loading screens, graphics helpers.</summary>
public class ServicesTests
{
    [Fact]
    public void BannersFollowTheScreenAndVideoIsAskedForEveryFifteenSeconds()
    {
        Start();
        // Clearing after Start drops the calls made while the scene loads, so the banner order
        // checked below comes only from the two commands.
        Calls.Clear();
        Run("click EatButton", "tap Fridge");
        Assert.Equal(new[] { "ShowBanner()", "HideBanner()" }, Calls.Where(c => c.Contains("Banner")));
        // Waiting 15.1 rather than 15 leaves room for frame steps, so one 15-second tick passes
        // and exactly one video request is recorded.
        Run("wait 15.1");
        Assert.Single(Calls, "ImaLiVideoReward()");
    }

    [Fact]
    public void InterstitialShowsAtMostEvery180SecondsAndNeverWithoutAds()
    {
        // The last ad was shown an hour ago.
        Start(() => PlayerPrefs.SetFloat("TimeADS", Seconds(System.DateTime.Now.AddHours(-1))));
        Calls.Clear();
        Run("click EatButton", "click PlayButton");
        Assert.Single(Calls, "Eclipse_Reklame()");
        // A TimeADS of -1000 puts the last ad far in the past, so the no_ads flag alone must be
        // what blocks the interstitial here.
        Start(() => { PlayerPrefs.SetFloat("TimeADS", -1000); PlayerPrefs.SetInt("no_ads", 1); });
        Calls.Clear();
        Run("click EatButton");
        Assert.DoesNotContain("Eclipse_Reklame()", Calls);
    }

    [Fact]
    public void RewardCallbacksGiveTheGiftAndFillSleep()
    {
        Start();
        Assert.False(Managers.Room.Gift.activeSelf);
        // The ready callback arrives as a message to the Ads object, the way a native plugin would
        // report it.
        Run("send Ads IzAS_statusRewardVideo ready");
        Assert.True(adsUnity.IMA_rewardVideo);
        Assert.True(Managers.Room.Gift.activeSelf);
        Run("click Settings");
        Assert.True(Go("SettingsVideo").activeSelf);
        Run("click SettingsBack", "tap Gift");
        Assert.True(Managers.Room.Giftpanel.activeSelf);
        Run("click GiftVideo");
        Assert.Contains("ShowRewardVide0(Gift)", Calls);
        // Starting the video clears the ready flag, so another gift video needs a fresh ready
        // callback.
        Assert.False(adsUnity.IMA_rewardVideo);
        Run("send Ads IzAS_OdgledaoVideo Gift");
        // Start sets no prefs, so the count starts at the default 50 and the gift adds 50, giving
        // 100.
        Assert.Equal(100, Coins);
        Run("send Ads IzAS_OdgledaoVideo Sleep", "wait 2.6");
        Assert.Equal(100f, Managers.Player.sleep.value);
        Assert.True(Managers.Arrangement.ThanksForWatching.activeSelf);
    }

    [Fact]
    public void CoinShopShowsStorePricesAndOnlyAConfirmedPurchasePays()
    {
        Start();
        Run("click CoinsIcon");
        Assert.Equal("$0.99", Get<Text>("Price1").text);
        Assert.Equal("$2.99", Get<Text>("Price5").text);
        // Only art_1 and art_5 have prices in Game.Prices, so a product without one gets an empty
        // label.
        Assert.Equal("", Get<Text>("Price2").text);
        Run("click Buy1000", "click NoAds");
        // The store refuses both requests, so no coins are added; refused records the requested
        // IDs in order.
        Assert.Equal(50, Coins);
        Assert.Same(Get<UISoundPlayer>("UISound").CoinSound, Get<AudioSource>("UISound").clip);
        Assert.Equal(new[] { "art_1", "art_5" }, UnityPurchasing.refused);
        Assert.Equal(0, adsUnity.No_ads);
        var buyer = Get<Purchaser>("Ads");
        Product Product(string id) => new Product(new ProductDefinition(id, id, ProductType.Consumable));
        // art_1 adds 1000: 50 + 1000 = 1050.
        Assert.Equal(PurchaseProcessingResult.Complete, buyer.ProcessPurchase(new PurchaseEventArgs(Product("art_1"))));
        Assert.Equal(1050, Coins);
        // art_4 adds 99000: 1050 + 99000 = 100050.
        buyer.ProcessPurchase(new PurchaseEventArgs(Product("art_4")));
        Assert.Equal(100050, Coins);
        buyer.ProcessPurchase(new PurchaseEventArgs(Product("unknown")));
        Assert.Equal(100050, Coins);
        buyer.ProcessPurchase(new PurchaseEventArgs(Product("art_5")));
        Assert.Equal(1, adsUnity.No_ads);
        Assert.Equal(1, PlayerPrefs.GetInt("no_ads"));
    }

    [Fact]
    public void TextsComeFromTheLanguageFileAndAnUnknownLanguageFallsBackToEnglish()
    {
        Start();
        Assert.Equal("Play", Get<Text>("PlayLabel").text);
        Run("click EatButton", "tap Fridge");
        Assert.Equal("Desserts", Get<TextMesh>("FoodType").text);
        // The file's last entry, with no line after it.
        Assert.Equal("Free gift", TextManager.GetText("GIFT"));
        Assert.False(TextManager.LoadLanguage("local_xx"));
        // After a null load no entries are left, so GetText returns the key itself.
        TextManager.LoadLanguage(null);
        Assert.Equal("DRINKS", TextManager.GetText("DRINKS"));
        // Setting an unknown language falls back to English, so the entry is read from the file
        // again.
        TextManager.GetInstance().SetLanguage("local_xx");
        Assert.Equal("Drinks", TextManager.GetText("DRINKS"));
        Assert.Equal("NO SUCH KEY", TextManager.GetText("NO SUCH KEY"));
    }

    [Fact]
    public void TheShortestQueuedDelayAboveTheThresholdIsSentThenTheQueueClears()
    {
        Start();
        Calls.Clear();
        // A delay of 10 is below the threshold, so nothing is sent.
        Run("send Managers QueueNotification 10 hungry", "send Managers SendQueuedNotification");
        Assert.Empty(Calls);
        Run("send Managers QueueNotification 60 sleepy", "send Managers QueueNotification 30 bored", "send Managers SendQueuedNotification");
        // The shorter of 60 and 30 is sent, with a fixed message rather than the queued reason.
        Assert.Equal(new[] { "SandNotification(30-Come back and play!)" }, Calls);
        Run("send Managers SendQueuedNotification");
        // Sending clears the queue, so this second send adds no call.
        Assert.Single(Calls);
    }

    [Fact]
    public void LoadingScreensForwardToTheirScenes()
    {
        Start();
        // Start itself loads a scene, so loads are counted from here.
        int loads = Engine.loads;
        Run("click MiniGames", "click LoadTest", "wait 0.3");
        // One load for the loading screen and one for the scene it forwards to.
        Assert.Equal(loads + 2, Engine.loads);
        Assert.Equal("house", Engine.sceneName);
        Assert.True(Loading.isFocus1);
        Run("click MiniGames", "click OpenTest");
        Assert.Equal("DropTheBox", Engine.sceneName);
        Run("load KnifeHit");
        Assert.Equal(ScreenOrientation.Landscape, Screen.orientation);
        Run("load Loading1", "wait 0.3");
        Assert.Equal("house", Engine.sceneName);
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
    }

    [Fact]
    public void GraphicsHelpersWorkAtTheirStart()
    {
        Start();
        var mesh = Go("Sky").GetComponent<MeshFilter>().mesh;
        Assert.All(mesh.normals, n => Assert.Equal(Vector3.back, n));
        Assert.Equal(new[] { 1, 0, 2 }, mesh.GetTriangles(0));
        Assert.Same(mesh, Go("Sky").GetComponent<MeshCollider>().sharedMesh);
        // This object has no MeshCollider; its normals must still flip and no error be logged.
        var plain = new GameObject("NoCollider").AddComponent<ReverseNormals>();
        plain.GetComponent<MeshFilter>().mesh.normals = new[] { Vector3.forward };
        Run("wait 0.1");
        Assert.Equal(Vector3.back, plain.GetComponent<MeshFilter>().mesh.normals[0]);
        Assert.Empty(Engine.errors);
        Assert.True(Camera.main.GetComponent<UnityStandardAssets.ImageEffects.ImageEffectBase>().enabled);
        // With no shader assigned, the image effect disables itself at start.
        var bare = new GameObject("NoShader").AddComponent<UnityStandardAssets.ImageEffects.ImageEffectBase>();
        Run("wait 0.1");
        Assert.False(bare.enabled);
    }
}
