using System.Globalization;
using System.Linq;
using Assets.Scripts.Managers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>Shower, teeth, sleep, gym.</summary>
public class CareTests
{
    private static string At(float x, float y)
    {
        // The point is turned into screen coordinates, so a drag lands on the same world spot
        // whatever the camera setup.
        Vector3 p = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
        // The invariant culture always writes a dot as the decimal mark, so a locale that writes
        // "1,5" cannot break how the command's numbers are parsed.
        return p.x.ToString(CultureInfo.InvariantCulture) + " " + p.y.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>Coins the level-ups since the given level paid.</summary>
    public static int LevelCoins(int from) =>
        Managers.Database.GetLevelList().Skip(from).Take(Managers.Level.level - from).Sum(l => l.Coins);

    /// <summary>
    /// Hidden bubbles keep their tag, so only the enabled renderers are counted.
    /// </summary>
    private static int VisibleBubbles() => GameObject.FindGameObjectsWithTag("sope-sphere").Count(b => b.GetComponent<MeshRenderer>().enabled);

    [Fact]
    public void SoapLathersTheShowerRinsesAndPays()
    {
        // Level 4 needs 80 XP, so no level-up splash stops the shower.
        Start(() => PlayerPrefs.SetInt("level", 4));
        Run("click WcButton", "tap Shower");
        Assert.True(Managers.Room.Showersoba.activeSelf);
        Assert.Equal(Managers.Room.showerpos, Managers.Room.Character.transform.position);
        Run("drag Soap " + At(1.2f, 1.8f) + " 1");
        Assert.True(Soap.KOlkoBalonceta > 3);
        Assert.True(VisibleBubbles() > 0);
        float wc = Managers.Player.wc.value;
        int coins = Coins, level = Managers.Level.level;
        Run("drag ShowerHead " + At(1.72f, 2.3f) + " 1.6");
        Assert.True(Managers.Player.wc.value > wc);
        // The rinse pays 3 coins, plus whatever the level-ups from its XP pay.
        Assert.Equal(coins + 3 + LevelCoins(level), Coins);
        // Drops wash off the bubbles they fall on; the player sweeps until none is left.
        for (int i = 0; i < 8 && VisibleBubbles() > 0; i++)
            Run("drag ShowerHead " + At(i % 2 == 0 ? 2.81f : 1.72f, 2.3f) + " 0.6", "wait 0.5");
        // Drops still falling need time to land before the count is checked.
        Run("wait 2");
        Assert.Equal(0, VisibleBubbles());
        Assert.False(Managers.Room.soapCollider.activeSelf);
        Assert.True(Managers.Player.anim.IsTriggerSet("tobathingend"));
        Run("click CloseShower");
        Assert.False(Managers.Room.Showersoba.activeSelf);
        Assert.Equal(Managers.Room.CharacterWCPostion, Managers.Room.Character.transform.position);
    }

    [Fact]
    public void DropsOnThePetRaiseHygieneAndTheCurtainSlidesBack()
    {
        Start();
        Run("click WcButton", "tap Shower", "drag Soap " + At(1.2f, 1.8f) + " 1");
        var part = Managers.Room.soapCollider.transform.GetChild(0).gameObject;
        float wc = Managers.Player.wc.value;
        // A drop is spawned right on the first soap part, as if it fell there.
        var drop = Object.Instantiate(Go("ShowerHead").GetComponent<ShowerController>().Unistivac, part.transform.position, Quaternion.identity);
        Run("wait 0.2");
        // Unity's == counts a destroyed object as null, so this checks that the drop was used up.
        Assert.True(drop == null);
        Assert.True(Managers.Player.wc.value >= wc + 2);
        // Soap grabbed again on its way back stays in hand.
        Assert.Equal(0f, MovedWhileRegrabbed("Soap", At(1.2f, 1.8f)));
        // While a bubble still shows, a hidden last one does not give the pet its touch back.
        GameObject.FindGameObjectsWithTag("sope-sphere").Last().GetComponent<MeshRenderer>().enabled = false;
        Assert.True(VisibleBubbles() > 0);
        Run("tap ShowerHead", "wait 4.2");
        Assert.False(Managers.Room.playCollider.activeSelf);
        Run("send Managers Partikal true");
        Assert.False(Managers.Room.After.enableEmission);
        // A drag far to the left must leave the curtain at ZavesaOtvorena.
        Run("click CloseShower", "drag Curtain " + At(-9f, 1f) + " 0.4");
        Assert.Equal(Managers.Room.ZavesaOtvorena.position, Go("Curtain").transform.position);
        Assert.Contains("Curtain: animation zavesaOtvori", Run("send Curtain OpenCurtain"));
    }

    [Fact]
    public void BrushingFiveSecondsPaysWhenTeethWereDirty()
    {
        Start();
        // At 15 the teeth count as dirty, which the next assert checks.
        Managers.Player.wc.value = 15;
        Run("click WcButton");
        Assert.True(Managers.Room.perizube);
        int coins = Coins;
        Run("tap Sink", "wait 0.2");
        Assert.Equal("Toothbrush", Engine.sceneName);
        Run("drag Brush Mouth 6");
        // Five seconds of brushing pays 20 coins and sets wc to about 45.
        Assert.Equal(coins + 20, Coins);
        Assert.InRange(PlayerPrefs.GetFloat("wcValue"), 44f, 46f);
        // A second full brushing in the same visit pays nothing more.
        Run("drag Brush Mouth 6");
        Assert.Equal(coins + 20, Coins);
        Assert.Equal(0f, MovedWhileRegrabbed("Brush", "Mouth"));
        Run("click Back", "wait 0.5");
        Assert.Equal("house", Engine.sceneName);
        // wc may lose a point on the way back, hence the range.
        Assert.InRange(Managers.Player.wc.value, 43f, 46f);
        Assert.Equal(Managers.Player.wc.value.ToString("F0") + " %", Get<Text>("WcPercent").text);
    }

    [Fact]
    public void ShortBrushingPaysNothing()
    {
        Start();
        Managers.Player.wc.value = 15;
        Run("click WcButton", "tap Sink", "wait 0.2");
        int coins = Coins;
        // Two seconds is short of the five-second mark.
        Run("drag Brush Mouth 2");
        Assert.Equal(coins, Coins);
    }

    [Fact]
    public void TheLightSwitchPutsThePetToSleepAndWakesIt()
    {
        Start(SavedAwake);
        Run("click SleepButton", "tap LampScript");
        Assert.False(Managers.Player.isAwake);
        Assert.False(Go("LampScript").GetComponent<Light>().enabled);
        float sleep = Managers.Player.sleep.value;
        Run("wait 3");
        Assert.True(Managers.Player.sleep.value >= sleep + 2);
        Run("tap LampScript");
        Assert.True(Managers.Player.isAwake);
        Assert.True(Go("LampScript").GetComponent<Light>().enabled);
        sleep = Managers.Player.sleep.value;
        // One point is lost per decSpeed seconds. The extra half second lets the first tick happen
        // without reaching a second one.
        Run("wait " + (Managers.Player.sleep.decSpeed + 0.5f));
        Assert.Equal(sleep - 1, Managers.Player.sleep.value);
        // A drain that ended by itself at 0 starts again when the awake pet next asks for one.
        Managers.Player.sleep.value = 1;
        // This is long enough for the value to reach 0 and the drain to stop.
        Run("wait " + (2 * Managers.Player.sleep.decSpeed + 1));
        Managers.Player.sleep.value = 60;
        Run("focus off", "focus on");
        Assert.True(Managers.Player.sleep.value < 60);
    }

    [Fact]
    public void SpeedUpForCoinsFillsSleepAndWakesThePetOrAsksForCoins()
    {
        Start(SavedAwake);
        Run("click SleepButton", "tap LampScript", "click SpeedUp", "click SpeedUpCoins");
        Assert.Equal(0, Coins);
        Assert.Equal(100f, Managers.Player.sleep.value);
        Run("wait 2.2");
        Assert.True(Managers.Player.isAwake);
        Run("tap Lamp", "click SpeedUp", "click SpeedUpCoins");
        // With no coins left, the buy shows the no-money panel and the pet keeps sleeping.
        Assert.Equal(0, Coins);
        Assert.True(Managers.Arrangement.nomoneyy.activeSelf);
        Assert.False(Managers.Player.isAwake);
        Run("click CloseNoMoney", "click SpeedUp", "click SpeedUpVideo");
        Assert.Contains("ShowRewardVide0(Sleep)", Calls);
    }

    [Fact]
    public void WorkoutNeedsSleepAndEatAboveThirty()
    {
        Start();
        float sleep = Managers.Player.sleep.value, play = Managers.Player.play.value;
        Run("click GoToGymIcon", "click Run", "wait 1");
        // After one workout the Run button is no longer active.
        Assert.Contains("no active button named Run", Run("click Run"));
        // A run costs exactly 30 sleep.
        Assert.Equal(sleep - 30, Managers.Player.sleep.value);
        Assert.True(Managers.Player.play.value >= play + 10);
        Assert.True(Managers.Level.level > 1);
        Run("click CloseLevelUp", "wait 4.5", "click Weights");
        var hint = Managers.Room.Gym.transform.Find("PotionHint").gameObject;
        Assert.True(hint.activeSelf);
        Run("wait 2.1");
        // The potion hint hides itself again after about two seconds.
        Assert.False(hint.activeSelf);
    }
}
