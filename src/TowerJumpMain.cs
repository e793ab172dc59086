/*
 * Runs one tower-jump round at a time. Awake works out the screen band that accepts taps and shows
 * only the start menu. StartGame clears earlier platforms, puts the player back, resets the shared
 * static state and spawns the first platform. Update turns a tap inside the band into an upward
 * impulse, and GameOver ends the run once, pays coins and shows the rewarded-video button only
 * when adsUnity.IMA_rewardVideo is true. Static fields keep their values across scene loads, so
 * StartGame sets the round's flags, score and speeds afresh.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tower jump game. Platforms slide in above the last one; a tap makes the player jump onto them.
/// Static state lets TowerJumpPlayerScript and PlatformScript read it without a reference.
/// </summary>
public class TowerJumpMain : MonoBehaviour
{
    public static TowerJumpMain Instance;
    public static bool gameOn;
    public static bool canJump;
    public static bool isUp;
    public static bool generateMore;
    public static int score;
    public static float minPlatformSpeed;
    public static float maxPlatformspeed;
    public static Animator playerAnimator;
    public AudioSource Klik;
    public AudioClip gameover;
    public AudioClip kliks;
    public GameObject platformPrefab;
    public Rigidbody2D player;
    public Transform playerStartPos;
    public float jumpForce = 7f;
    public float platformDistance = 1f;
    public float platformSpawnX = 6f;
    public GameObject startMenu;
    public GameObject gameMenu;
    public Text scoreDisplay;
    [Header("GameOver")]
    public GameObject gameOverMenu;
    public Text gameOverScoreDisplay;
    public GameObject watchVideoButton;
    private float botScrLimit, topScrLimit;
    private float lastPlatformY;

    private void Awake()
    {
        adsUnity.HideBanner();
        Instance = this;
        // Taps in the lowest or highest 15% of the screen do not jump; on a 1920-pixel-tall screen
        // only a y between 288 and 1632 counts.
        botScrLimit = Screen.height * .15f;
        topScrLimit = Screen.height * .85f;
        playerAnimator = player.GetComponent<Animator>();
        startMenu.SetActive(true);
        gameMenu.SetActive(false);
        gameOverMenu.SetActive(false);
        gameOn = false;
    }

    public void StartGame()
    {
        Klik.clip = kliks;
        Klik.volume = 1;
        Klik.Play();
        //Destroy previous platforms
        foreach (PlatformScript platform in FindObjectsOfType(typeof(PlatformScript)))
        {
            Destroy(platform.gameObject);
        }
        player.transform.position = playerStartPos.position;
        player.velocity = Vector2.zero;
        // This sits one step below the start because GeneratePlatform raises lastPlatformY before
        // placing. With start y 0 and platformDistance 1 this gives -1, and the first platform
        // lands at 0.
        lastPlatformY = playerStartPos.position.y - platformDistance;
        score = 0;
        scoreDisplay.text = "0";
        minPlatformSpeed = 2f;
        maxPlatformspeed = 3f;
        isUp = false;
        canJump = true;
        generateMore = true;
        gameOn = true;
        startMenu.SetActive(false);
        gameMenu.SetActive(true);
        gameOverMenu.SetActive(false);
        GeneratePlatform();
    }

    /// <summary>
    /// Places the next platform one step above the last, at a random side, from where it slides to
    /// the centre.
    /// </summary>
    public void GeneratePlatform()
    {
        if (!generateMore)
        {
            return;
        }
        lastPlatformY += platformDistance;
        GameObject platform = Instantiate(platformPrefab);
        // The int overload excludes 2, so the result is 0 or 1, and the platform starts at x -6 or
        // +6 with the default platformSpawnX.
        float side = Random.Range(0, 2) == 0 ? -platformSpawnX : platformSpawnX;
        platform.transform.position = new Vector3(side, lastPlatformY, 0);
    }

    private void Update()
    {
        if (gameOn && canJump && Input.GetMouseButtonDown(0))
        {
            if (Input.mousePosition.y > botScrLimit && Input.mousePosition.y < topScrLimit)
            {
                // In this class canJump is set true again only in StartGame, so one tap gives one
                // jump.
                canJump = false;
                isUp = true;
                // Zeroing the velocity first makes every jump the same height, whatever the player
                // was doing.
                player.velocity = Vector2.zero;
                player.AddForce(Vector2.up * jumpForce, ForceMode2D.Impulse);
                playerAnimator.Play("Jump");
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (gameOverMenu.activeSelf)
            {
                GoHome();
            }
            else if (startMenu.activeSelf)
            {
                GoHome();
            }
            else if (gameMenu.activeSelf)
            {
                // Escape during play ends the run with its payout instead of leaving the scene.
                GameOver();
            }
        }
    }

    public void GameOver()
    {
        // A run ends and pays once: a later call, from a second side hit, finds it over.
        if (gameOverMenu.activeSelf)
        {
            return;
        }
        gameOn = false;
        generateMore = false;
        canJump = false;
        Klik.clip = gameover;
        Klik.volume = 1;
        Klik.Play();
        gameMenu.SetActive(false);
        gameOverMenu.SetActive(true);
        gameOverScoreDisplay.text = score.ToString();
        // One coin per platform reached.
        Managers.Coin.AddCoins(score);
        if (adsUnity.IMA_rewardVideo == true)
        {
            watchVideoButton.SetActive(true);
        }
        else
        {
            watchVideoButton.SetActive(false);
        }
    }

    public void GoHome()
    {
        // Index 0 is Scenes.House.
        Application.LoadLevel(0);
    }

    //Ads
    public void WatchVideo()
    {
        adsUnity.ShowRewardVide0("DoubleCoinsTowerJump");
    }

    /// <summary>
    /// Adds score a second time, so together with GameOver's payment the total is twice score: a
    /// score of 7 pays 7 and then 7, and the display reads 14.
    /// </summary>
    public void RewardPlayer()
    {
        //give coins
        Managers.Coin.AddCoins(score);
        //update display
        gameOverScoreDisplay.text = (score * 2).ToString();
        //Save Coins
        PlayerPrefs.Save();
    }
}
