// The seven mini-game scenes. Each has HappinesMiniGames, its menus and its home button.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class Games
{
    /// <summary>
    /// All seven games share this helper. It adds the HappinesMiniGames object and wires Start and
    /// Home on the start menu and Home on the game-over menu. The lambdas turn each game's
    /// System.Action delegates into the UnityAction that onClick takes. Find expects a child named
    /// "WatchVideo" under the game-over menu. Each game creates that child before calling here;
    /// without it Find returns null and the call throws.
    /// </summary>
    private static void Menus(GameObject start, GameObject game, GameObject over, System.Action startGame, System.Action home, System.Action video)
    {
        Go("Happiness").Add<HappinesMiniGames>();
        Btn("Start", start, () => startGame());
        Btn("Home", start, () => home());
        Btn("GameOverHome", over, () => home());
        // The WatchVideo button is the game's watchVideoButton itself, shown and hidden by the game.
        over.transform.Find("WatchVideo").gameObject.Add<Button>().onClick.AddListener(() => video());
    }

    public static void ColorSwitch()
    {
        MainCamera();
        // Inside a method named ColorSwitch the bare name means the method, so global:: is needed
        // to reach the component class.
        var cs = Go("ColorSwitch").Add<global::ColorSwitch>();
        cs.mainMenu = Go("MainMenu"); cs.gameMenu = Go("GameMenu"); cs.gameOverMenu = Go("GameOverMenu");
        cs.livesDisplay = Txt("Lives", cs.gameMenu);
        cs.scoreDisplay = Txt("Score", cs.gameMenu);
        cs.gameOverScoreDisplay = Txt("GameOverScore", cs.gameOverMenu);
        cs.watchVideoButton = Go("WatchVideo", cs.gameOverMenu);
        // The three levels need 3, 8 and 15 contacts. Each later level raises moveSpeed by 200 and
        // lowers spawnRate. isOn has three entries, one per lane.
        cs.levels = new[]
        {
            new LevelCS { numberOfActiveLines = 1, numberOfContactsForNextLevel = 3, isOn = new[] { true, false, true }, moveSpeed = 1000, spawnRate = 1.5f },
            new LevelCS { numberOfActiveLines = 2, numberOfContactsForNextLevel = 8, isOn = new[] { true, false, true }, moveSpeed = 1200, spawnRate = 1.2f },
            new LevelCS { numberOfActiveLines = 3, numberOfContactsForNextLevel = 15, isOn = new[] { true, false, true }, moveSpeed = 1400, spawnRate = 1f },
        };
        // Both arrays hold one entry per lane and are filled by index in the loop below.
        cs.lines = new Line[3];
        cs.switches = new SwitchScript[3];
        var road = Go("Road");
        for (int i = 0; i < 3; i++)
        {
            // The lanes sit at x -300, 0 and 300 under Road, each with its switch at the lane's
            // origin as a 100 by 100 trigger.
            var line = Go("Line" + (i + 1), road, -300 + 300 * i, 0, 0);
            var sw = Go("Switch" + (i + 1), line);
            sw.Add<Image>();
            sw.Box2D(100, 100, true);
            cs.switches[i] = sw.Add<SwitchScript>();
            var cars = new RectTransform[4];
            for (int j = 0; j < 4; j++)
            {
                // Each lane gets four cars that start inactive. The name joins digits as text, so
                // lane 2's third car is "Car23".
                var car = Go("Car" + (i + 1) + (j + 1), line, active: false);
                car.Add<Image>();
                car.Box2D(100, 100);
                car.Add<MovingObjectScript>();
                // The cast works because adding the Image brings a RectTransform in place of the
                // plain Transform.
                cars[j] = (RectTransform)car.transform;
            }
            // The spawner sits 1550 above its lane's origin, and the four cars travel with the
            // lane as movingObjects.
            cs.lines[i] = new Line { line = line, spawner = Go("Spawner" + (i + 1), line, 0, 1550), colorSwitch = sw, movingObjects = cars };
        }
        Menus(cs.mainMenu, cs.gameMenu, cs.gameOverMenu, cs.StartGame, cs.GoHome, cs.WatchVideo);
        Btn("MusicToggle", null, cs.MusicOnOff);
    }

    public static void WhackAMole()
    {
        MainCamera();
        var main = Go("WhackAMole").Add<WhackAMoleMain>();
        main.mainMenu = Go("MainMenu"); main.gameMenu = Go("GameMenu"); main.gameOverMenu = Go("GameOverMenu");
        main.lifesDisplay = Txt("Lives", main.gameMenu);
        main.pointsDisplay = Txt("Points", main.gameMenu);
        main.gameOverScoreDisplay = Txt("GameOverScore", main.gameOverMenu);
        main.watchVideoButton = Go("WatchVideo", main.gameOverMenu);
        // The sprites come in the order bomb, carrot, mole.
        main.moleSprites = Sprites("bomb", "carrot", "mole");
        main.moleUpY = 0f;
        main.moles = new MoleScript[6];
        var holes = Go("Holes");
        for (int i = 0; i < 6; i++)
        {
            // There are six holes in two rows of three. i % 3 gives x of -1.5, 0 or 1.5, and i / 3
            // gives y of -1 or -3.5. For example, i = 4 lands at (0, -3.5).
            var mole = Go("Hole" + (i + 1), holes, -1.5f + 1.5f * (i % 3), -1f - 2.5f * (i / 3));
            mole.Add<SpriteRenderer>();
            mole.Box();
            main.moles[i] = mole.Add<MoleScript>();
        }
        Menus(main.mainMenu, main.gameMenu, main.gameOverMenu, main.StartGame, main.GoHome, main.WatchVideo);
        Btn("MusicToggle", null, main.MusicOnOff);
    }

    public static void NumberShooter()
    {
        // The scale is read from Screen.height once, when the scene is built. A 1860-pixel screen
        // gives 0.01, so 100 canvas units make one world unit.
        float scale = 18.6f / Screen.height;
        var canvas = Go("Canvas");
        canvas.transform.localScale = new Vector3(scale, scale, 1);
        var game = Go("Game", canvas);
        var playerGo = Go("Player", game, 0, -600);
        playerGo.Box2D(100, 100);
        var player = playerGo.Add<PlayerControl>();
        player.canvas = (RectTransform)canvas.transform;
        // Eight bullets are made up front and held by the player, all under Game as 20 by 40
        // triggers.
        player.bullets = new BulletScript[8];
        for (int i = 0; i < player.bullets.Length; i++)
        {
            var bullet = Go("Bullet", game);
            bullet.Box2D(20, 40, true);
            player.bullets[i] = bullet.Add<BulletScript>();
        }
        var destroyer = Go("BulletDestroyer", playerGo);
        // The destroyer is a child of the player, so it moves with it. Its width is the screen
        // width in pixels.
        destroyer.Box2D(Screen.width, 50, true);
        destroyer.Add<BulletDestroyer>();
        // There are two rows, each inactive at start, each holding five 200 by 200 trigger blocks.
        var rows = new ObstaclesManager[2];
        for (int r = 0; r < rows.Length; r++)
        {
            var row = Go("Row" + (r + 1), game, active: false);
            row.Add<HorizontalLayoutGroup>();
            var rowManager = row.Add<ObstaclesManager>();
            rowManager.obstacles = new ObstacleScript[5];
            for (int i = 0; i < 5; i++)
            {
                // Unplaced: the row's layout group arranges the blocks.
                var block = Go("Block" + (r + 1) + (i + 1), row);
                ((RectTransform)block.transform).sizeDelta = new Vector2(200, 200);
                block.Add<Image>();
                block.Box2D(200, 200, true);
                // Each block gets a child named "Lives" that holds a Text.
                Go("Lives", block).Add<Text>();
                rowManager.obstacles[i] = block.Add<ObstacleScript>();
            }
            rows[r] = rowManager;
        }
        // The camera is made after the game objects, and NumberShooterMain sits on the camera's
        // own object.
        var cam = MainCamera();
        var main = cam.gameObject.Add<NumberShooterMain>();
        main.player = player;
        main.obstacles = rows;
        main.bulletDestroyer = (RectTransform)destroyer.transform;
        main.mainMenu = Go("MainMenu"); main.gameMenu = Go("GameMenu"); main.gameUI = Go("GameUI"); main.gameOverMenu = Go("GameOverMenu");
        main.scoreDisplay = Txt("Score", main.gameUI);
        main.gameOverScoreDisplay = Txt("GameOverScore", main.gameOverMenu);
        main.watchVideoButton = Go("WatchVideo", main.gameOverMenu);
        Menus(main.mainMenu, main.gameMenu, main.gameOverMenu, main.StartGame, main.GoHome, main.WatchVideo);
        Btn("MusicToggle", null, main.MusicOnOff);
    }

    public static void DropTheBox()
    {
        var cam = MainCamera();
        // global:: is needed for the same reason as in ColorSwitch: the method's name hides the
        // class.
        var main = cam.gameObject.Add<global::DropTheBox>();
        var ground = Go("Ground", (Component)null, 0, -4);
        ground.Box2D(10, 1);
        // The rope hangs at y 3 and swings through Swing.
        main.rope = Go("Rope", (Component)null, 0, 3).transform;
        main.rope.gameObject.Add<Swing>();
        // The box holder is a child of the rope, 2.5 below it, so it swings with the rope.
        main.defaultBoxPosition = Go("BoxHolder", main.rope, 0, -2.5f).transform;
        main.boxSprites = Sprites("box1", "box2");
        // The factory builds a box with physics, a unit collider and sound. BoxScript's zvuk is
        // set to the AudioSource on the same object.
        main.boxPrefab = Engine.MakeAsset(() =>
        {
            var box = Go("Box");
            box.Add<SpriteRenderer>();
            box.Add<Rigidbody2D>();
            box.Box2D();
            box.Add<AudioSource>();
            box.Add<BoxScript>().zvuk = box.GetComponent<AudioSource>();
            return box;
        });
        main.startMenu = Go("StartMenu"); main.gameMenu = Go("GameMenu"); main.gameOverMenu = Go("GameOverMenu");
        main.scoreDisplay = Txt("Score", main.gameMenu);
        main.gameOverScoreDisplay = Txt("GameOverScore", main.gameOverMenu);
        main.watchVideoButton = Go("WatchVideo", main.gameOverMenu);
        Menus(main.startMenu, main.gameMenu, main.gameOverMenu, main.StartGame, main.GoHome, main.WatchVideo);
        Btn("MusicToggle", null, main.MusicOnOff);
    }

    public static void KnifeHit()
    {
        MainCamera();
        Go("Landscape").Add<Landscape>();
        var main = Go("KnifeHit").Add<KnifeMainScript>();
        var target = Go("Target", (Component)null, 0, 2);
        target.Add<SpriteRenderer>();
        target.Box2D(2, 2);
        target.Add<KnifeTargetScript>();
        main.target = target.transform;
        main.defaultKnifePos = Go("KnifePosition", (Component)null, 0, -3).transform;
        // Both knives share one shape from this local function: a 0.2 by 1 blade with a 0.3 hilt
        // child 1.3 below.
        GameObject Knife(string name, bool throwable) => Engine.MakeAsset(() =>
        {
            var knife = Go(name);
            knife.Box2D(0.2f, 1f);
            Go("Hilt", knife, 0, -1.3f).Box2D(0.3f, 0.3f);
            // Only the throwable knife gets a Rigidbody2D with zero gravity and
            // KnifeThrowableScript. The start knife has colliders only.
            if (throwable)
            {
                knife.Add<Rigidbody2D>().gravityScale = 0;
                knife.Add<KnifeThrowableScript>();
            }
            return knife;
        });
        main.knifePrefab = Knife("Knife", true);
        main.startKnifePrefab = Knife("StartKnife", false);
        // The curve starts and ends at 0.1 and peaks at 0.15 halfway. Both levels share this one
        // curve.
        var spin = new AnimationCurve(new Keyframe(0, 0.1f), new Keyframe(0.5f, 0.15f), new Keyframe(1, 0.1f));
        // Level one has 3 knives with 1 at the start; level two has 4 with 2.
        main.levels = new[]
        {
            new KnifeLevel { knivesNo = 3, knivesAtStart = 1, anim = spin },
            new KnifeLevel { knivesNo = 4, knivesAtStart = 2, anim = spin },
        };
        main.startMenu = Go("StartMenu"); main.gameMenu = Go("GameMenu"); main.exitMenu = Go("ExitMenu");
        // Here the game-over menu starts hidden, unlike the three menus above it.
        main.gameOverMenu = Off("GameOverMenu");
        main.levelUpPanel = Go("LevelUpPanel");
        main.levelUpText = Txt("LevelUpText", main.levelUpPanel);
        main.scoreDisplay = Txt("Score", main.gameMenu);
        main.knivesLeftDisplay = Txt("KnivesLeft", main.gameMenu);
        main.gameOverCoindDispay = Txt("GameOverCoins", main.gameOverMenu);
        main.gameOverDiamondDispay = Txt("GameOverDiamonds", main.gameOverMenu);
        main.watchVideoButton = Go("WatchVideo", main.gameOverMenu);
        // The text starts as "x2", and only its GameObject is kept.
        main.watchVideoText = Txt("WatchVideoText", main.gameOverMenu, "x2").gameObject;
        Menus(main.startMenu, main.gameMenu, main.gameOverMenu, main.StartGame, main.GoHome, main.WatchVideo);
        Btn("Replay", main.gameOverMenu, main.Replay);
        Btn("Resume", main.exitMenu, main.ResumeGame);
        Btn("ExitHome", main.exitMenu, main.GoHome);
    }

    public static void SpaceRocket()
    {
        var rocketGo = Go("Rocket");
        var rb = rocketGo.Add<Rigidbody2D>();
        rb.gravityScale = 0;
        // The rocket has no gravity and a mass of 0.001.
        rb.mass = 0.001f;
        var rocket = rocketGo.Add<RocketControl>();
        var cam = MainCamera();
        // MainCamera set the camera's local position to (0, 0, -10) while it was top-level.
        // SetParent with false keeps that as a local offset, so the camera now rides 10 units
        // behind the rocket.
        cam.transform.SetParent(rocketGo.transform, false);
        var follow = cam.gameObject.Add<CamFollow>();
        follow.transformToFolow = rocketGo.transform;
        // CamFollow is attached and aimed at the rocket but starts disabled.
        follow.enabled = false;
        rocket.rocketParts = new Transform[3];
        rocket.objectsToDeactivate = new GameObject[3];
        rocket.rocketRends = new SpriteRenderer[3];
        for (int i = 0; i < 3; i++)
        {
            // The three stages sit at local y -1.5, -0.5 and 0.5. Each has its own renderer and a
            // fire object at the same index in objectsToDeactivate.
            var part = Go("Stage" + (i + 1), rocketGo, 0, -1.5f + i);
            rocket.rocketParts[i] = part.transform;
            rocket.rocketRends[i] = part.Add<SpriteRenderer>();
            rocket.objectsToDeactivate[i] = Go("Fire" + (i + 1), rocketGo);
        }
        // There are three sprite sets, each with three names, as many as there are stages.
        rocket.rocket0Sprites = Sprites("r0a", "r0b", "r0c");
        rocket.rocket1Sprites = Sprites("r1a", "r1b", "r1c");
        rocket.rocket2Sprites = Sprites("r2a", "r2b", "r2c");
        rocket.exhaust = Go("Exhaust", rocketGo, 0, -2).transform;
        // Mars is top-level at y 300, so its markers land at world (0, 360), (40, 330) and (0,
        // 310).
        var mars = Go("Mars", (Component)null, 0, 300);
        var top = Go("Capsule", rocketGo, 0, 1.5f);
        var capsule = top.Add<CapsuleScript>();
        // The capsule script starts disabled. It holds Mars and its three markers.
        capsule.enabled = false;
        capsule.mars = mars.transform;
        capsule.startMarsPos = Go("MarsStart", mars, 0, 60).transform;
        capsule.midMarsPos = Go("MarsMid", mars, 40, 30).transform;
        capsule.endMarsPos = Go("MarsEnd", mars, 0, 10).transform;
        // The astronaut starts hidden under the capsule, with zero gravity and a Parachute child.
        capsule.astronaut = Off("Astronaut", top);
        capsule.astronaut.Add<Rigidbody2D>().gravityScale = 0;
        Go("Parachute", capsule.astronaut);
        rocket.top = top.transform;
        rocket.startMenu = Go("StartMenu"); rocket.gameMenu = Go("GameMenu"); rocket.exitMenu = Go("ExitMenu");
        rocket.gameOverMenu = Off("GameOverMenu");
        rocket.timer = Txt("Timer", rocket.gameMenu);
        rocket.tapQualityDisplay = Txt("TapQuality", rocket.gameMenu);
        rocket.gameOverCoindDispay = Txt("GameOverCoins", rocket.gameOverMenu);
        rocket.gameOverDiamondDispay = Txt("GameOverDiamonds", rocket.gameOverMenu);
        rocket.watchVideoButton = Go("WatchVideo", rocket.gameOverMenu);
        rocket.watchVideoText = Txt("WatchVideoText", rocket.gameOverMenu, "x2").gameObject;
        // The swap menu starts hidden. The SwapRocket button in the game menu calls ShowSwapMenu.
        rocket.swapRocketMenu = Off("SwapRocketMenu");
        rocket.swapRocketButton = Btn("SwapRocket", rocket.gameMenu, rocket.ShowSwapMenu).gameObject;
        var displays = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // The lambdas capture id, a fresh copy on each pass. Capturing i would give every
            // button the value 3 once the loop ends.
            int id = i;
            var d = displays[i] = Go("RocketDisplay" + i, rocket.swapRocketMenu);
            // Each display has a use button, a Locked child holding the unlock-by-video button,
            // and a Chosen child.
            Btn("UseRocket" + i, d, () => rocket.SwapRocketSprites(id));
            var locked = Go("Locked" + i, d);
            Btn("UnlockRocket" + i, locked, () => rocket.WatchVideoToUnlockRocket(id));
            Go("Chosen" + i, d);
        }
        rocket.rocket0Display = displays[0]; rocket.rocket1Display = displays[1]; rocket.rocket2Display = displays[2];
        // Closing the swap menu calls ResumeGame, the same as the exit menu's Resume.
        Btn("CloseSwap", rocket.swapRocketMenu, rocket.ResumeGame);
        Menus(rocket.startMenu, rocket.gameMenu, rocket.gameOverMenu, rocket.StartGame, rocket.GoHome, rocket.WatchVideo);
        Btn("Replay", rocket.gameOverMenu, rocket.Replay);
        Btn("Resume", rocket.exitMenu, rocket.ResumeGame);
        Btn("ExitHome", rocket.exitMenu, rocket.GoHome);
    }

    public static void TowerJump()
    {
        MainCamera();
        var main = Go("TowerJump").Add<TowerJumpMain>();
        // The base spans y -3.5 to -2.5. The player at -2.1 has a half-height of 0.4, so its
        // bottom is at -2.5 and it rests on the base.
        var ground = Go("Base", (Component)null, 0, -3);
        ground.Box2D(10, 1);
        var playerGo = Go("Player", (Component)null, 0, -2.1f);
        playerGo.Box2D(0.8f, 0.8f);
        playerGo.Add<Animator>();
        main.player = playerGo.Add<Rigidbody2D>();
        playerGo.Add<TowerJumpPlayerScript>();
        // PlayerStart marks the same spot as the player's starting position.
        main.playerStartPos = Go("PlayerStart", (Component)null, 0, -2.1f).transform;
        main.platformPrefab = Engine.MakeAsset(() =>
        {
            var platform = Go("Platform");
            platform.Add<PlatformScript>();
            // The walkable collider is on a child 3 wide, running from x -1.5 to 1.5.
            Go("Platform", platform).Box2D(3f, 0.5f);
            // The edge pieces are 0.2 wide at plus and minus 1.6. Each spans 1.5 to 1.7 from the
            // centre, just outside the main piece.
            Go("Left", platform, -1.6f, 0).Box2D(0.2f, 0.5f);
            Go("Right", platform, 1.6f, 0).Box2D(0.2f, 0.5f);
            return platform;
        });
        main.startMenu = Go("StartMenu"); main.gameMenu = Go("GameMenu"); main.gameOverMenu = Go("GameOverMenu");
        main.scoreDisplay = Txt("Score", main.gameMenu);
        main.gameOverScoreDisplay = Txt("GameOverScore", main.gameOverMenu);
        main.watchVideoButton = Go("WatchVideo", main.gameOverMenu);
        Menus(main.startMenu, main.gameMenu, main.gameOverMenu, main.StartGame, main.GoHome, main.WatchVideo);
    }
}

/// <summary>The rope's swinging animation in Drop the Box's scene: turns its object from side to side.</summary>
public class Swing : MonoBehaviour
{
    /// <summary>
    /// angle is the swing's amplitude in degrees, and period is the seconds for one full
    /// back-and-forth.
    /// </summary>
    public float angle = 30f, period = 2f;
    private float time;

    private void LateUpdate()
    {
        time += Time.deltaTime;
        // The rotation is set outright each frame, not added. With the defaults, time 0.5 gives 30
        // × sin(π/2) = 30 degrees, time 1 gives 0, and time 1.5 gives -30. A period of zero makes
        // the division infinite and the angle NaN.
        transform.localRotation = Quaternion.Euler(0, 0, angle * (float)System.Math.Sin(2 * System.Math.PI * time / period));
    }
}
