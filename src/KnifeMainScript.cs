/*
 * Runs a knife-throwing game. A knife waits at defaultKnifePos, and a tap fires it. A hit on the
 * spinning target sticks the knife there, spawns the next one and counts toward the level's knife
 * quota. Once the quota is met, the level-up panel shows for a second, old knives are cleared, and
 * the next KnifeLevel row sets the target sprite, start knives and spin curve. Hitting another
 * knife's hilt ends the round half a second later and pays the score as coins. The static replay
 * flag survives a scene reload, so Replay can skip the start menu.
 */
using System.Collections;
using System.Collections.Generic;
using SceneManager = UnityEngine.SceneManagement.SceneManager;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class KnifeLevel
{
    /// <summary>
    /// The number of knives the player must land to clear the level; LoadNewLevelDelayed raises it
    /// in place on each pass through the list.
    /// </summary>
    public int knivesNo;
    /// <summary>
    /// Knives already stuck in the target at level start, spaced evenly around it; stored as a
    /// float but used as a count.
    /// </summary>
    public float knivesAtStart;
    /// <summary>
    /// Sampled by KnifeTargetScript over a ten-second cycle to shape the spin speed.
    /// </summary>
    public AnimationCurve anim;
    public Sprite targetSprite;
}

public class KnifeMainScript : MonoBehaviour
{
    //vars
    public static KnifeMainScript Instance;
    public static bool gameOn;
	public static float rotSpeed;

    public GameObject knifePrefab, startKnifePrefab;
    public Transform defaultKnifePos, target;

    public Text knivesLeftDisplay;
    public static int thrownKnives;
    public KnifeLevel[] levels;

    public AudioSource effectsAsrc, musicAsrc;
    public AudioClip clickSound, menuInSound, gameOverSound, goodHit, badHit, knifeThrow;

    public Text scoreDisplay;
    public GameObject levelUpPanel;
    public Text levelUpText;

    public GameObject startMenu;
    public GameObject gameMenu;
    public GameObject exitMenu;

    public static int score; //score between replays
    /// <summary>
    /// Static, so it keeps its value when Replay reloads this scene, and Start reads it to begin a
    /// game at once.
    /// </summary>
    static bool replay;

    [Header("GameOver")]
    public GameObject gameOverMenu;
    public Text gameOverCoindDispay, gameOverDiamondDispay;
    int diamonds;
    public GameObject watchVideoButton, watchVideoText;

    /// <summary>
    /// currentLevel indexes the level to load next; totalLevelCounter counts full passes through
    /// the levels and raises speed and quotas.
    /// </summary>
    private int currentLevel, totalLevelCounter;

    //Unity methods
    void Start ()
	{
        Instance = this;

        rotSpeed = 5f;

        currentLevel = 0;
        totalLevelCounter = 0;

        //MUSIC SET
        if (PlayerPrefs.GetInt("musicOn") == 0)
        {
            musicAsrc.Play();
        }
        else
        {
            musicAsrc.Stop();
        }
        //SOUND EFECTS SET
        if (PlayerPrefs.GetInt("effectsOn") == 0)
        {
            // The menu sound plays 0.2 seconds later through WindDelaySound; in the else branch,
            // muting the source silences every effect.
            StartCoroutine(WindDelaySound());
            effectsAsrc.mute = false;
        }
        else
        {
            effectsAsrc.mute = true;
        }

        

        ///UI state at start of the game
        startMenu.SetActive(true);
        gameMenu.SetActive(false);
        exitMenu.SetActive(false);
        exitMenu.SetActive(false);
        levelUpPanel.SetActive(false);

        // Starts at -1 because GenerateNewKnife adds one before showing it. The first knife
        // therefore shows 0, and the score ends up counting the knives that stuck.
        score = -1;
        scoreDisplay.text = "0";
        if (replay) { StartGame(); }
    }


    public void StartGame()
    {
        replay = false;
        thrownKnives = 0;
        startMenu.SetActive(false);
        gameMenu.SetActive(true);
        exitMenu.SetActive(false);
        exitMenu.SetActive(false);
        levelUpPanel.SetActive(false);
        LoadNewLevel();
        GenerateNewKnife();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (startMenu.activeSelf)
            {
                GoHome();
            }
            else if (gameMenu.activeSelf && !exitMenu.activeSelf)
            {
                // A time scale of 0 freezes physics and Invoke delays until ResumeGame restores 1.
                Time.timeScale = 0;
                exitMenu.SetActive(true);
            }
            else if (exitMenu.activeSelf)
            {
                ResumeGame();
            }
            else if (gameOverMenu.activeSelf)
            {
                exitMenu.SetActive(true);
            }
            effectsAsrc.PlayOneShot(clickSound);
        }
    }


    public void ResumeGame()
    {
        exitMenu.SetActive(false);
        Time.timeScale = 1;
    }

    public void GoHome()
    {
        replay = false;
        // A pause's time scale 0 does not follow to the home scene.
        Time.timeScale = 1;
        SceneManager.LoadScene(1);
    }

    IEnumerator WindDelaySound()
    {
        yield return new WaitForSeconds(.2f);
        effectsAsrc.PlayOneShot(menuInSound);
    }
    public void PlayClickSound()
    {
        effectsAsrc.PlayOneShot(clickSound);
    }
    public void PlayGoodHit()
    {
        effectsAsrc.PlayOneShot(goodHit);
    }
    public void PlayBadHit()
    {
        effectsAsrc.PlayOneShot(badHit);
    }
    public void PlayKnifeThrowSound()
    {
        effectsAsrc.PlayOneShot(knifeThrow);
    }

    public void Replay()
    {
        replay = true;
        // Reloads the scene by name with replay set, so Start runs StartGame again.
        SceneManager.LoadScene("KnifeHit");
    }

    public void GameOverDelay()
    {
        // GameOver runs half a second after the hilt hit; gameOn is already false by then.
        Invoke("GameOver", .5f);
    }

    void GameOver()
    {
        gameOn = false;
        startMenu.SetActive(false);
        gameMenu.SetActive(false);
        gameOverMenu.SetActive(true);
        exitMenu.SetActive(false);
        levelUpPanel.SetActive(false);
        levelUpPanel.SetActive(false);

        // Coins equal the score, which is the number of knives that stuck.
        gameOverCoindDispay.text = score.ToString();

        //Give player coins
        Managers.Coin.AddCoins(score);
        effectsAsrc.PlayOneShot(gameOverSound);
        StartCoroutine(WindDelaySound());

        ///ADS 
        /////
        if (score <= 0 || adsUnity.IMA_rewardVideo != true)
        {
            // The watch-video controls are hidden when there is nothing to double or no rewarded
            // ad is ready; otherwise they stay as they were.
            watchVideoButton.SetActive(false);
            watchVideoText.SetActive(false);
        }
 
        PlayerPrefs.Save();
    }

    //Ads
    public void WatchVideo()
    {
        adsUnity.ShowRewardVide0("DoubleCoinsKnife");
        CancelInvoke("DelayAddForWatchVideo");
        // The watch-video controls are hidden half a second after the ad is requested, so they
        // can't be pressed again.
        Invoke("DelayAddForWatchVideo", .5f);

    }

    void DelayAddForWatchVideo()
    {
        watchVideoButton.SetActive(false);
        watchVideoText.SetActive(false);
    }

    /// <summary>
    /// Pays score again on top of GameOver's payout, so 8 stuck knives pay 16 in all, matching the
    /// display.
    /// </summary>
    public void RewardPlayer()
    {
        //give coins
        Managers.Coin.AddCoins(score);

        //update display
        gameOverCoindDispay.text = (score * 2).ToString();

        //Save Coins
        PlayerPrefs.Save();
    }

    public void LoadNewLevel()
    {
        //only if user has scored before
        if (thrownKnives > 0)
        {
            // Setting gameOn to false stops spinning and throwing while the panel shows; the new
            // level loads one second later.
            gameOn = false;

            levelUpPanel.SetActive(true);

            // Random.Range excludes 5, so one of the five messages is picked.
            int ctrl = Random.Range(0, 5);
            if (ctrl == 0) { levelUpText.text = "Good!"; }
            else if (ctrl == 1) { levelUpText.text = "Perfect!"; }
            else if (ctrl == 2) { levelUpText.text = "Nice!"; }
            else if (ctrl == 3) { levelUpText.text = "Keep Going!"; }
            else if (ctrl == 4) { levelUpText.text = "Awesome!"; }

            Invoke("LoadNewLevelDelayed", 1);
        }
        else
        {
            LoadNewLevelDelayed();
        }
    }

    public void LoadNewLevelDelayed()
    {
        // Only the delayed path shows the panel; the first level of a game loads without it.
        if (levelUpPanel.activeSelf)
        {
            gameOn = true;
            levelUpPanel.SetActive(false);
        }

        //kill old kniwes!
        for (int i = 0; i < target.childCount; i++)
        {
            // Destroy waits until the end of the frame, so childCount stays fixed while the loop
            // removes every stuck knife.
            Destroy(target.GetChild(i).gameObject);
        }

        //adjust stuff
        rotSpeed = 5 + totalLevelCounter;
        // rotSpeed rises by one per full pass, and the stored quota grows by the pass count each
        // time, cumulatively: 6 on pass 0, 7 on pass 1, 9 on pass 2.
        levels[currentLevel].knivesNo += totalLevelCounter;

        target.GetComponent<SpriteRenderer>().sprite = levels[currentLevel].targetSprite;
        knivesLeftDisplay.text = levels[currentLevel].knivesNo.ToString();
        // Resets the count that TrowKnife compares with knivesNo.
        thrownKnives = 0;
        KnifeTargetScript.anim = levels[currentLevel].anim;

        //create the start knives
        if (levels[currentLevel].knivesAtStart > 0)
        {
            // Each start knife keeps its world rotation when parented, so turning the target by
            // rot first spaces the knives rot degrees apart. For example, 3 start knives sit at 0,
            // 120 and 240.
            float rot = 360 / levels[currentLevel].knivesAtStart;
            for (int i = 0; i < levels[currentLevel].knivesAtStart; i++)
            {
                target.transform.eulerAngles = new Vector3(0, 0, i * rot);
                GameObject tmp = Instantiate(startKnifePrefab);
                tmp.transform.SetParent(target);
                tmp.transform.localPosition = Vector3.zero;
            }
        }

        // The level index advances now to the level loaded next; TrowKnife counts against the one
        // just loaded. After the last level it wraps to 0 and the difficulty counter rises.
        currentLevel++;
        if (currentLevel >= levels.Length)
        {
            currentLevel = 0;
            totalLevelCounter++;
        }

        gameOn = true;
    }

    public void GenerateNewKnife()
    {
        GameObject tmp = Instantiate(knifePrefab);
        // Each new knife adds one point, since one is made only at game start or after a knife
        // sticks.
        score++;
        scoreDisplay.text = score.ToString();
        tmp.name = "Knife" + score.ToString();
        tmp.transform.position = defaultKnifePos.position;
        tmp.transform.rotation = defaultKnifePos.rotation;
        tmp.transform.localScale = defaultKnifePos.localScale;
    }

    public void TrowKnife()
    {
        // Recovers the level just loaded, one behind currentLevel. With 4 levels and currentLevel
        // wrapped to 0, this reads index 3.
        KnifeLevel loaded = levels[(currentLevel + levels.Length - 1) % levels.Length];
        thrownKnives++;
        knivesLeftDisplay.text = (loaded.knivesNo - thrownKnives).ToString();
        // Reaching the quota loads the next level, which resets thrownKnives.
        if (thrownKnives == loaded.knivesNo)
        {
            LoadNewLevel();
        }
    }
}
