/*
 * Runs a lane game: each tap toggles the switches on the active lines, pooled objects are spawned
 * on random lines at a rate set per level, and SwitchScript scores each object that reaches a
 * switch by comparing its sprite with the switch state. LevelCS rows set how many lines are used,
 * their starting switch states, speed and spawn rate, and LoadLevel applies a row and restarts the
 * spawn timer. Lives, contacts and level live in static fields that the other scripts read.
 * Running out of lives, or pressing Escape mid-game, ends the round and pays the contact count as
 * coins.
 */
using SceneManager = UnityEngine.SceneManagement.SceneManager;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class LevelCS
{
    /// <summary>
    /// numberOfContactsForNextLevel is compared with the running contact total, which LoadLevel
    /// never resets.
    /// </summary>
    public int numberOfActiveLines, numberOfContactsForNextLevel;
    /// <summary>
    /// Indexed by line, so it needs at least numberOfActiveLines entries.
    /// </summary>
    public bool[] isOn;
    public float moveSpeed, spawnRate;
}

[System.Serializable]
public class Line
{
    public GameObject line, spawner, colorSwitch;
    public RectTransform[] movingObjects;
    /// <summary>
    /// ctrl cycles through movingObjects as a pool. With 3 objects it goes 0, 1, 2, 0, so each
    /// spawn reuses the object used longest ago.
    /// </summary>
    int ctrl = 0;

    public void SpawnNext()
    {
        movingObjects[ctrl].gameObject.SetActive(true);
        // Random.Range with int bounds excludes the upper one, so each object gets the on or off
        // sprite with equal chance.
        if (Random.Range(0, 2) == 0)
        {
            movingObjects[ctrl].GetComponent<Image>().sprite = ColorSwitch.Instance.carOnSprite;
        }
        else
        {
            movingObjects[ctrl].GetComponent<Image>().sprite = ColorSwitch.Instance.carOffSprite;
        }

        ctrl++;
        if (ctrl == movingObjects.Length) { ctrl = 0; }
    }
}

public class ColorSwitch : MonoBehaviour
{
    //static
    public static ColorSwitch Instance;

    //Unity UI
    public Sprite onSprite, offSprite;
    public GameObject paligasi;
    public Sprite carOnSprite, carOffSprite;

    public LevelCS[] levels;
    public Line[] lines;
    public SwitchScript[] switches;
    /// <summary>
    /// Set by LoadLevel and read every frame by MovingObjectScript.
    /// </summary>
    public static float s_moveSpeed;
    public static bool gameOn;
    public static int level;
    public Text livesDisplay;
    public static int noOfLives;
    public Text scoreDisplay;
    public static int numberOfContacts;
    public static int contactsRequired;

    private int activeLines;
    private float topScrLimit;


    public GameObject mainMenu;
    public GameObject gameMenu;

    public Sprite musicOnSprite;
    public Sprite musicOffSprite;
    public Image musicImage;
    public AudioSource asrc;

    [Header("GameOver")]
    public GameObject gameOverMenu;
    public Text gameOverScoreDisplay;
    public GameObject watchVideoButton;

    public AudioSource Klik;
    public AudioClip swich;
    public AudioClip gameover;
    public AudioClip kliks;
    public AudioClip Wrong;

    //UNITY METHODS


    private void Awake()
    {
        adsUnity.HideBanner();
        Instance = this;
        gameOn = false;
        level = 0;
        noOfLives = 5;

        mainMenu.SetActive(true);
        gameMenu.SetActive(false);
        gameOverMenu.SetActive(false);

        // Update ignores taps in the top tenth of the screen, so those taps don't toggle switches.
        topScrLimit = Screen.height * 0.9f;

        //GET MUSIC SETTING
        if (PlayerPrefs.GetInt("ColorSwitchMiniSound") == 0)
        {
            asrc.Play();
            musicImage.sprite = musicOnSprite;
            Klik.clip = kliks;
            paligasi.SetActive(true);
            Klik.volume = 1;
            Klik.Play();
        }
        else
        {
            asrc.Stop();
            asrc.mute = true;
            musicImage.sprite = musicOffSprite;
            paligasi.SetActive(false);
            Klik.clip = kliks;
            Klik.volume = 1;
            Klik.Play();
        }
    }

    public void StartGame()
    {
        Klik.clip = kliks;
        Klik.volume = 1;
        Klik.Play();
        gameOn = true;
        noOfLives = 5;
        livesDisplay.text = noOfLives.ToString();
        numberOfContacts = 0;
        scoreDisplay.text = numberOfContacts.ToString();
        LoadLevel(0);

        mainMenu.SetActive(false);
        gameMenu.SetActive(true);
        gameOverMenu.SetActive(false);

    }

    private void Update()
    {
        if (gameOn)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // Every accepted tap flips all active switches together, not just one.
                if (Input.mousePosition.y < topScrLimit)
                {
                    for (int i = 0; i < activeLines; i++)
                    {
                        switches[i].SwitchColor();
                    }
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (gameOverMenu.activeSelf)
            {
                GoHome();
            }
            else if (mainMenu.activeSelf)
            {
                GoHome();
            }
            else if (gameMenu.activeSelf)
            {
                GameOver();
            }
        }
    }


    public void RemoveOneLife()
    {
        // Starting from 5, the fifth wrong contact brings this to 0 and ends the round; only the
        // exact value 0 triggers GameOver.
        noOfLives--;
        livesDisplay.text = noOfLives.ToString();
        if (noOfLives == 0)
        {
            GameOver();
        }
    }

    void GameOver()
    {
        // Hiding every pooled object stops its movement and turns off its collider, so nothing
        // reaches a switch after the round ends.
        for (int i = 0; i < lines.Length; i++)
        {
            for (int j = 0; j < lines[i].movingObjects.Length; j++)
            {
                lines[i].movingObjects[j].gameObject.SetActive(false);
            }
        }
        Klik.clip = gameover;
        Klik.volume = 1;
        Klik.Play();
        gameOn = false;
        // Stops the InvokeRepeating started by LoadLevel; gameOn being false also stops taps from
        // toggling switches.
        CancelInvoke("GenerateMovingObj");

        mainMenu.SetActive(false);
        gameOverMenu.SetActive(true);

        //Give player coins
        Managers.Coin.AddCoins(numberOfContacts);

        Debug.Log(" Ima li video " + adsUnity.IMA_rewardVideo);

        ///ADVERTISING

        if (adsUnity.IMA_rewardVideo == true)
        {
            Debug.Log("Ovde proveris jel ima video");
            // The watch-video button appears only when adsUnity.IMA_rewardVideo is true at this
            // moment.
            watchVideoButton.SetActive(true);
        }
        else
        {
            watchVideoButton.SetActive(false);
        }

        //UPDATE PROGRESS!
        gameOverScoreDisplay.text = numberOfContacts.ToString();
    }

    public void GenerateMovingObj()
    {
        // Picks among the first numberOfActiveLines lines of the current static level, so only
        // visible lines receive objects.
        lines[Random.Range(0, levels[level].numberOfActiveLines)].SpawnNext();
    }

    public void LoadLevel(int _level)
    {
        // Cancelling first keeps a previous level's spawn timer from running alongside the new
        // one.
        CancelInvoke("GenerateMovingObj");

        // Every line and pooled object is hidden first, and the loop below re-shows only the lines
        // this level uses.
        for (int i = 0; i < lines.Length; i++)
        {
            for (int j = 0; j < lines[i].movingObjects.Length; j++)
            {
                lines[i].movingObjects[j].gameObject.SetActive(false);
            }
            lines[i].line.SetActive(false);
        }

        for (int i = 0; i < levels[_level].numberOfActiveLines; i++)
        {
            lines[i].line.SetActive(true);
            if (levels[_level].isOn[i] == true)
            {
                switches[i].isOn = true;
                lines[i].colorSwitch.GetComponent<Image>().sprite = onSprite;
            }
            else
            {
                switches[i].isOn = false;
                lines[i].colorSwitch.GetComponent<Image>().sprite = offSprite;
            }
        }

        activeLines = levels[_level].numberOfActiveLines;
        contactsRequired = levels[_level].numberOfContactsForNextLevel;
        s_moveSpeed = levels[_level].moveSpeed;
        // Spawning starts at once (delay 0) and then repeats every spawnRate seconds.
        InvokeRepeating("GenerateMovingObj", 0f, levels[_level].spawnRate);

        // Two toggles cancel out for a switch showing onSprite or offSprite: its sprite ends as it
        // was and isOn matches that sprite. The first call also makes each switch load its Image.
        for (int i = 0; i < activeLines; i++)
        {
            switches[i].SwitchColor();
        }
        for (int i = 0; i < activeLines; i++)
        {
            switches[i].SwitchColor();
        }
    }


    /// <summary>
    /// Flips the stored setting between 0 (on) and 1 (off) and saves at once, so the choice
    /// survives restarts.
    /// </summary>
    public void MusicOnOff()
    {
        if (PlayerPrefs.GetInt("ColorSwitchMiniSound") == 0)
        {
            asrc.Stop();
            musicImage.sprite = musicOffSprite;
            paligasi.SetActive(false);
            PlayerPrefs.SetInt("ColorSwitchMiniSound", 1);
        }
        else
        {
            // Clears the mute that Awake sets when music starts off.
            asrc.mute = false;
            asrc.Play();
            musicImage.sprite = musicOnSprite;
            paligasi.SetActive(true);
            PlayerPrefs.SetInt("ColorSwitchMiniSound", 0);
        }
        PlayerPrefs.Save();
    }

    public void GoHome()
    {
        adsUnity.HideBanner();
        Application.LoadLevel(0);
        Klik.clip = kliks;
        Klik.volume = 1;
        Klik.Play();
    }

    //Ads
    public void WatchVideo()
    {
        adsUnity.ShowRewardVide0("DoubleCoinsSwitch");
    }

    /// <summary>
    /// Pays numberOfContacts a second time, so the total matches the doubled figure shown. For
    /// example, 7 contacts pay 7 at game over and 7 here, and the display reads 14.
    /// </summary>
    public void RewardPlayer()
    {
        //give coins
        Managers.Coin.AddCoins(numberOfContacts);

        //update display
        gameOverScoreDisplay.text = (numberOfContacts * 2).ToString();

        //Save Coins
        PlayerPrefs.Save();
    }
}
