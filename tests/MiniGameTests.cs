/*
 * Tests play the make-up scene and the seven mini-games, each loaded from the house with a "load"
 * command and driven by scripted taps, touches, drags and clicks. Until polls a condition for up
 * to a given number of seconds, so a test can wait for a mole, a car or a swinging holder to reach
 * a position before tapping. Most game tests check that the score is added to the 50 starting
 * coins, that the Home button returns to the house, and in several games that a music preference
 * saved as off is undone by the toggle. Rewarded videos are simulated by sending
 * IzAS_OdgledaoVideo to Ads with the reward's tag.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>Make-up and the seven mini-games.</summary>
public class MiniGameTests
{
    /// <summary>
    /// Press and release at a single screen point, used as a tap in the mini-games.
    /// </summary>
    private static void Tap() => Run("touch 540 900", "release");

    /// <summary>A game started with its music saved off plays it once the toggle turns it on.</summary>
    private static void MusicTurnsBackOn(string scene, string key, System.Func<AudioSource> music)
    {
        // A value of 1 under the game's key is what the toggle saves when music is turned off, so
        // the game starts muted; music is read through a delegate because the load creates a new
        // instance.
        PlayerPrefs.SetInt(key, 1);
        Run("load " + scene, "click MusicToggle");
        Assert.False(music().mute);
        Assert.True(music().isPlaying);
    }

    [Fact]
    public void MakeupBuysShadesForCoinsPaintsAndShowsTheColourAtHome()
    {
        Start();
        // Lipstick opens the lip shades; shade 0 starts unlocked and shade 1 locked with its
        // object off.
        Run("click Makeup", "wait 0.2", "click Lipstick");
        Assert.Equal("Makeup", Engine.sceneName);
        var makeup = SminkanjeManager.instance;
        Assert.False(makeup.KarminLista[0].LockImage.activeSelf);
        Assert.True(makeup.KarminLista[1].LockImage.activeSelf);
        Assert.False(makeup.KarminLista[1].Objekat.enabled);
        // Shade 1 costs 30, so buying it takes 50 to 20 coins and switches its object on.
        Run("tap LockLipTools1");
        Assert.Equal("30", Get<Text>("Price").text);
        Run("click BuyForCoins");
        Assert.Equal(20, Coins);
        Assert.True(makeup.KarminLista[1].Objekat.enabled);
        // With 20 coins the second shade's purchase is refused: coins stay at 20 and its lock
        // stays shown.
        Run("tap LockLipTools2", "click BuyForCoins");
        Assert.Equal(20, Coins);
        Assert.True(makeup.KarminLista[2].LockImage.activeSelf);
        // The video button records a ShowRewardVide0(Sminka) call; sending the watched-video
        // message with that tag stores SnimanjeS3 as 1.
        Run("click Shadow", "tap LockEyeTools3", "click BuyForVideo");
        Assert.Contains("ShowRewardVide0(Sminka)", Calls);
        Run("send Ads IzAS_OdgledaoVideo Sminka");
        Assert.Equal(1, PlayerPrefs.GetInt("SnimanjeS3"));
        // AddCoins 40 takes the 20 coins to 60.
        Run("send SminkanjeManager AddCoins 40");
        Assert.Equal(60, Coins);
        // Holding a brush on a zone blends its colour all the way to the shade.
        Run("click Shadow", "drag yellow EyeLeft 0.5", "wait 0.5");
        Assert.True(Get<EnterSminka>("EyeLeft").Oko.color.g > 0.9f);
        Run("click Blush", "drag belo CheekLeft 0.5", "wait 0.5");
        Assert.True(Get<EnterSminkaobraz>("CheekLeft").Oko.color.b > 0.9f);
        Assert.Equal(0f, MovedWhileRegrabbed("belo", "CheekLeft"));
        // A green stroke, then a white one: the colour shown after the last stroke is the one kept.
        string shown = Run("click Lipstick", "drag zeleno Lips 0.5", "wait 0.5", "drag belo Lips 0.5", "wait 0.5");
        Color painted = Get<EnterSminkausta>("Lips").Oko.color;
        // Run's output reports the lips colour after each stroke, so it must contain the colour
        // left by the last one.
        Assert.Contains("Lips: colour " + painted, shown);
        Assert.True(painted.r > 0.9f);
        Run("click Back", "wait 0.5");
        Assert.Equal("house", Engine.sceneName);
        // The painted lip colour is carried over to the pet's mouth in the house.
        Assert.Equal(painted, Managers.Room.usta.color);
    }

    [Fact]
    public void ColorSwitchScoresMatchesCostsLivesOnMismatchesAndPays()
    {
        Start();
        // A new round starts with 5 lives.
        Run("load ColorSwitch", "click Start");
        Assert.Equal(5, ColorSwitch.noOfLives);
        var cs = ColorSwitch.Instance;
        var sw = cs.switches[0];
        bool on = sw.isOn;
        Tap();
        Assert.NotEqual(on, sw.isOn);
        // Match the first cars to reach the switch, then let the next ones arrive mismatched.
        while (ColorSwitch.numberOfContacts < 3)
        {
            Assert.True(Until(() => cs.lines[0].movingObjects.Any(c => c.gameObject.activeSelf), 3));
            var car = cs.lines[0].movingObjects.Where(c => c.gameObject.activeSelf).OrderBy(c => c.anchoredPosition.y).First();
            bool carOn = car.GetComponent<Image>().sprite == cs.carOnSprite;
            // Tapping flips the switch when it differs from the car's colour, so the car arrives
            // matched.
            if (carOn != sw.isOn) Tap();
            Assert.True(Until(() => !car.gameObject.activeSelf, 3));
        }
        // Three matched cars cost no lives, keep the game at level 1 and bring up the second line.
        Assert.Equal(5, ColorSwitch.noOfLives);
        Assert.Equal(1, ColorSwitch.level);
        Assert.True(cs.lines[1].line.activeSelf);
        int score = ColorSwitch.numberOfContacts;
        // Waits up to 5 s for the next car to be scored or to cost a life.
        Assert.True(Until(() => ColorSwitch.noOfLives < 5 || ColorSwitch.numberOfContacts > score, 5));
        // The loop taps only when the lowest car on the first two lines already matches its line's
        // switch and is below y 100, turning it into a mismatch, until lives run out.
        while (cs.gameOverMenu.activeSelf == false)
        {
            var cars = cs.lines.Take(2).SelectMany(l => l.movingObjects).Where(c => c.gameObject.activeSelf).OrderBy(c => c.anchoredPosition.y).ToList();
            if (cars.Count > 0 && (cars[0].GetComponent<Image>().sprite == cs.carOnSprite) == cs.switches[cs.lines.ToList().FindIndex(l => l.movingObjects.Contains(cars[0]))].isOn && cars[0].anchoredPosition.y < 100) Tap();
            else Run("wait 0.05");
        }
        Assert.Equal(0, ColorSwitch.noOfLives);
        // Each contact is worth one coin on top of the 50.
        Assert.Equal(50 + ColorSwitch.numberOfContacts, Coins);
        // Toggling after game over turns music off: 1 is saved and the source stops.
        Run("click MusicToggle");
        Assert.Equal(1, PlayerPrefs.GetInt("ColorSwitchMiniSound"));
        Assert.False(cs.asrc.isPlaying);
        Run("click GameOverHome");
        Assert.Equal("house", Engine.sceneName);
        MusicTurnsBackOn("ColorSwitch", "ColorSwitchMiniSound", () => ColorSwitch.Instance.asrc);
    }

    [Fact]
    public void WhackAMoleScoresMolesCarrotsCostLivesBombsEnd()
    {
        Start();
        Run("load WhackAMole", "click Start");
        // Moles can take a while to appear, hence the 30 s limit.
        Assert.True(Until(() => Host.FindTappable("Mole") != null, 30));
        Run("tap Mole");
        Assert.Equal(1, WhackAMoleMain.totalPoints);
        Assert.True(Until(() => Host.FindTappable("Carrot") != null, 60));
        int lives = WhackAMoleMain.lifes;
        Run("tap Carrot");
        // A tapped carrot costs one life.
        Assert.Equal(lives - 1, WhackAMoleMain.lifes);
        Assert.True(Until(() => Host.FindTappable("Bomb") != null || WhackAMoleMain.lifes <= 0, 60));
        // A bomb tap ends the game unless the lives already ran out while waiting.
        if (WhackAMoleMain.lifes > 0) Run("tap Bomb");
        Assert.False(WhackAMoleMain.gameOn);
        Assert.True(WhackAMoleMain.Instance.gameOverMenu.activeSelf);
        Assert.Equal(50 + WhackAMoleMain.totalPoints, Coins);
        Run("click MusicToggle");
        Assert.Equal(1, PlayerPrefs.GetInt("MoleMiniSound"));
        Run("click GameOverHome");
        Assert.Equal("house", Engine.sceneName);
        MusicTurnsBackOn("WhackAMole", "MoleMiniSound", () => WhackAMoleMain.Instance.asrc);
    }

    [Fact]
    public void AMoleLeftAloneCostsALife()
    {
        Start();
        Run("load WhackAMole", "click Start");
        // Untapped moles take lives, so the count drops below 3 within a minute.
        Assert.True(Until(() => WhackAMoleMain.lifes < 3, 60));
    }

    [Fact]
    public void NumberShooterBulletsCountBlocksDownAndALiveBlockEndsTheRound()
    {
        Start();
        // The touch is held without release, which keeps bullets firing.
        Run("load NumberShooter", "click Start", "touch 540 900");
        // The row's layout group lays its blocks side by side.
        Assert.Equal(new[] { -400f, -200f, 0f, 200f, 400f }, NumberShooterMain.Instance.obstacles[0].obstacles.Select(o => o.transform.localPosition.x));
        var block = NumberShooterMain.Instance.obstacles[0].obstacles[2];
        int lives = int.Parse(block.transform.GetChild(0).GetComponent<Text>().text);
        // The middle block's number changes as bullets hit it.
        Assert.True(Until(() => block.transform.GetChild(0).GetComponent<Text>().text != lives.ToString(), 8));
        Assert.True(Until(() => NumberShooterMain.score >= 1, 8));
        // By the time a point is scored this block's image is off.
        Assert.False(block.GetComponent<Image>().enabled);
        Assert.True(NumberShooterMain.bulletSpeed > 600);
        // Releasing stops the fire, so a block survives and ends the round within 20 s.
        Run("release");
        Assert.True(Until(() => !NumberShooterMain.gameOn, 20));
        Assert.Equal(50 + NumberShooterMain.score, Coins);
        Run("click GameOverHome", "wait 0.3");
        Assert.Equal("house", Engine.sceneName);
        MusicTurnsBackOn("NumberShooter", "NumberShooterMiniSound", () => NumberShooterMain.Instance.asrc);
    }

    [Fact]
    public void DroppedBoxesStackAndABoxOnTheGroundEndsTheGame()
    {
        Start();
        // The half-second wait before the first tap lets the holder settle after Start.
        Run("load DropTheBox", "click Start", "wait 0.6");
        Tap();
        Run("wait 1.5");
        var first = GameObject.Find("FirstBox");
        // The first box falls onto the ground below y −3.
        Assert.True(first.transform.position.y < -3f);
        // The rope swings: a tap over the stack lands the box on it, one at the end of the swing misses.
        var holder = DropTheBox.Instance.defaultBoxPosition;
        // Waits until the holder is within 0.2 of the first box on x, so the drop lands on the
        // stack.
        Assert.True(Until(() => Mathf.Abs(holder.position.x - first.transform.position.x) < 0.2f, 3));
        Tap();
        Run("wait 1.5");
        // The second box is the root object named Box in the active scene.
        var second = UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects().First(g => g.name == "Box");
        // A landed box sits 0.7 to 0.8 above the one under it.
        Assert.InRange(second.transform.position.y - first.transform.position.y, 0.7f, 0.8f);
        Assert.False(DropTheBox.gameOver);
        // Waiting until the holder is more than 1.1 away makes the next box miss the stack and hit
        // the ground.
        Assert.True(Until(() => Mathf.Abs(holder.position.x - first.transform.position.x) > 1.1f, 3));
        Tap();
        Assert.True(Until(() => DropTheBox.gameOver, 5));
        Assert.True(Until(() => DropTheBox.Instance.gameOverMenu.activeSelf, 5));
        Assert.Equal(50 + DropTheBox.noOfBoxes, Coins);
        Run("click GameOverHome");
        Assert.Equal("house", Engine.sceneName);
        MusicTurnsBackOn("DropTheBox", "DropTheBoxMiniSound", () => DropTheBox.Instance.asrc);
    }

    /// <summary>
    /// Finds the hilt of a stuck knife among the target's children; a child without a Hilt is
    /// skipped.
    /// </summary>
    private static Transform Hilt() => KnifeMainScript.Instance.target.Cast<Transform>().Select(k => k.Find("Hilt")).First(h => h != null);

    [Fact]
    public void KnivesStickInTheTargetAndAKnifeOnAKnifeEndsTheGame()
    {
        Start();
        Run("load KnifeHit", "click Start");
        Tap();
        Assert.True(Until(() => KnifeMainScript.score == 1, 2));
        // The target then has two children, its own and the stuck knife.
        Assert.Equal(2, KnifeMainScript.Instance.target.childCount);
        // Throw when the stuck knife's hilt will be at the bottom as the new knife arrives.
        Assert.True(Until(() => Hilt().position.x > -0.6f && Hilt().position.x < -0.4f && Hilt().position.y < 1.2f, 20));
        Tap();
        Assert.True(Until(() => !KnifeMainScript.gameOn, 2));
        Run("wait 0.6");
        Assert.True(KnifeMainScript.Instance.gameOverMenu.activeSelf);
        // The score of 1 is added to 50.
        Assert.Equal(51, Coins);
        // No video is ready: the button is hidden. A watched video pays the score again.
        Assert.Contains("no active button named WatchVideo", Run("click WatchVideo"));
        Assert.Equal("1", Get<Text>("GameOverCoins").text);
        // The watched-video message pays the score once more, 51 + 1 = 52, and the label shows 2.
        Run("send Ads IzAS_OdgledaoVideo DoubleCoinsKnife");
        Assert.Equal(52, Coins);
        Assert.Equal("2", Get<Text>("GameOverCoins").text);
        Run("click Replay");
        Assert.True(KnifeMainScript.Instance.gameMenu.activeSelf);
        Assert.False(KnifeMainScript.Instance.startMenu.activeSelf);
        // Escape pauses the game by setting timeScale to 0; ExitHome sets it back to 1 before
        // going home.
        Run("key Escape");
        Assert.True(KnifeMainScript.Instance.exitMenu.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Run("click ExitHome", "wait 0.3");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("house", Engine.sceneName);
    }

    private static bool InTheWay(Transform hilt, Transform target)
    {
        // Atan2 gives the hilt's angle about the target's centre in degrees; a hilt straight
        // below, d = (0, −1), is −90, inside the −150 to −70 sector.
        Vector3 d = hilt.position - target.position;
        float angle = Mathf.Rad2Deg * (float)System.Math.Atan2(d.y, d.x);
        return angle > -150 && angle < -70;
    }

    [Fact]
    public void ClearingAKnifeLevelLoadsTheNext()
    {
        Start();
        Run("load KnifeHit", "click Start");
        var target = KnifeMainScript.Instance.target;
        // Level 1 has three knives to throw.
        Assert.Equal("3", Get<Text>("KnivesLeft").text);
        for (int i = 0; i < 3; i++)
        {
            // Throw while no stuck knife's hilt can turn into the arriving knife's way.
            Assert.True(Until(() => target.Cast<Transform>().All(k => !InTheWay(k.Find("Hilt"), target)), 20));
            Tap();
            Assert.True(Until(() => KnifeMainScript.score == i + 1, 2));
        }
        // The third knife clears the level; its panel is gone after 1.1 s and the game is running
        // again.
        Assert.True(KnifeMainScript.Instance.levelUpPanel.activeSelf);
        Run("wait 1.1");
        Assert.False(KnifeMainScript.Instance.levelUpPanel.activeSelf);
        Assert.True(KnifeMainScript.gameOn);
        // The new level's target starts with two children again.
        Assert.Equal(2, target.childCount);
        // Level 2's four knives count down from its own number.
        Assert.Equal("4", Get<Text>("KnivesLeft").text);
        Assert.True(Until(() => target.Cast<Transform>().All(k => !InTheWay(k.Find("Hilt"), target)), 20));
        Tap();
        Assert.True(Until(() => KnifeMainScript.score == 4, 2));
        Assert.Equal("3", Get<Text>("KnivesLeft").text);
    }

    private static void TapWhenDrained(RocketControl rocket, int stage, float below)
    {
        // Waits until this stage's fuel part drops below the given y scale, then taps.
        var part = rocket.rocketParts[stage];
        Assert.True(Until(() => part.localScale.y < below, 10));
        Tap();
    }

    [Fact]
    public void PerfectTapsTakeTheRocketToMars()
    {
        Start();
        Run("load SpaceRocket", "click Start", "wait 1.2");
        // After 1.2 s the countdown shows 4.
        Assert.Equal("4", Get<Text>("Timer").text);
        var rocket = Object.FindObjectOfType<RocketControl>();
        // Tapping every stage below 0.09 reaches Mars.
        for (int i = 0; i < 3; i++) TapWhenDrained(rocket, i, 0.09f);
        Assert.True(RocketControl.gotToMars);
        Assert.True(rocket.top.GetComponent<CapsuleScript>().enabled);
        Assert.True(rocket.transform.position.y > 200);
        Assert.True(Until(() => rocket.gameOverMenu.activeSelf, 40));
        // Mars pays 25 coins and 1 diamond, so coins go from 50 to 75.
        Assert.Equal("25", Get<Text>("GameOverCoins").text);
        Assert.Equal("1", Get<Text>("GameOverDiamonds").text);
        Assert.Equal(75, Coins);
        Assert.True(rocket.watchVideoButton.activeSelf);
        // The video button doubles the shown coins to 50.
        Run("click WatchVideo", "wait 0.6");
        Assert.Equal("50", Get<Text>("GameOverCoins").text);
        Run("click GameOverHome", "wait 0.3");
        Assert.Equal("house", Engine.sceneName);
    }

    [Fact]
    public void PoorTapsFallBackAndTheRocketChoiceIsSaved()
    {
        Start();
        // Unlocking and using rocket 1 saves Rocket1 and UsedRocket and swaps in its first sprite.
        Run("load SpaceRocket", "click Start", "click SwapRocket", "click UnlockRocket1", "wait 0.6", "click UseRocket1");
        var rocket = Object.FindObjectOfType<RocketControl>();
        Assert.Equal(1, PlayerPrefs.GetInt("Rocket1"));
        Assert.Equal(1, PlayerPrefs.GetInt("UsedRocket"));
        Assert.Same(rocket.rocket1Sprites[0], rocket.rocketRends[0].sprite);
        Run("click CloseSwap");
        // Tapping at 0.6 rates Poor, and the rocket falls back without reaching Mars and pays no
        // coins.
        for (int i = 0; i < 3; i++) TapWhenDrained(rocket, i, 0.6f);
        Assert.Equal("Poor", Get<Text>("TapQuality").text);
        Assert.False(RocketControl.gotToMars);
        Assert.True(Until(() => rocket.gameOverMenu.activeSelf, 6));
        Assert.Equal("0", Get<Text>("GameOverCoins").text);
        // Home from a pause in flight runs at full speed.
        Run("click Replay", "wait 7.5", "key Escape");
        Assert.Equal(0f, Time.timeScale);
        Run("click ExitHome", "wait 0.3");
        Assert.Equal("house", Engine.sceneName);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void CameraFollowsOnlyAboveTen()
    {
        Start();
        Run("load SpaceRocket");
        var cam = Camera.main.GetComponent<CamFollow>();
        cam.enabled = true;
        // The camera is detached and enabled so its own follow code decides its position.
        cam.transform.SetParent(null);
        cam.transform.position = new Vector3(4, 5, -10);
        Run("wait 0.1");
        // At y 5 the camera is left where it is.
        Assert.Equal(new Vector3(4, 5, -10), cam.transform.position);
        cam.transform.position = new Vector3(4, 11, -10);
        Run("wait 0.1");
        // At y 11 the camera is moved to (0, 0, −10).
        Assert.Equal(new Vector3(0, 0, -10), cam.transform.position);
    }

    [Fact]
    public void TowerJumpLandingsScoreAndASideHitEnds()
    {
        Start();
        Run("load TowerJump", "click Start");
        var platform = Object.FindObjectOfType<PlatformScript>();
        // Waits until the moving platform is within 2.5 of x 0 so the jump lands on it.
        Assert.True(Until(() => Mathf.Abs(platform.transform.position.x) < 2.5f, 5));
        Tap();
        Assert.True(Until(() => TowerJumpMain.score == 1, 3));
        Assert.Equal("1", Get<Text>("Score").text);
        Assert.True(TowerJumpMain.canJump);
        // A landing scores, allows another jump and leaves two platforms in the scene.
        Assert.Equal(2, Object.FindObjectsOfType(typeof(PlatformScript)).Length);
        // Without further taps a side hit ends the game within 6 s.
        Assert.True(Until(() => !TowerJumpMain.gameOn, 6));
        Assert.True(Until(() => TowerJumpMain.Instance.gameOverMenu.activeSelf, 3));
        Assert.Equal(50 + TowerJumpMain.score, Coins);
        // A second side hit's late game over pays nothing more.
        Run("send Player GameOver");
        Assert.Equal(50 + TowerJumpMain.score, Coins);
        // The video doubles the payout, so coins reach 50 + 2 × score and the label shows twice
        // the score.
        Run("send Ads IzAS_OdgledaoVideo DoubleCoinsTowerJump");
        Assert.Equal(50 + 2 * TowerJumpMain.score, Coins);
        Assert.Equal((2 * TowerJumpMain.score).ToString(), Get<Text>("GameOverScore").text);
        Run("click GameOverHome");
        Assert.Equal("house", Engine.sceneName);
    }
}
