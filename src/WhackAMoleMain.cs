/*
 * Runs the whack-a-mole round: menus, lives, score, sound settings and mole spawning. StartGame
 * resets state and schedules GenerateMoles, which activates idle MoleScript objects. Update
 * raycasts clicks and reacts to the hit object's name. ReduceLife and the bomb path lead to
 * GameOver, which stops spawning, resets every mole and pays out coins.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WhackAMoleMain : MonoBehaviour {
    /// <summary>
    /// Each mole reads Instance in its Start, so it must be set here in Awake first.
    /// </summary>
    public static WhackAMoleMain Instance;
    public Sprite[] moleSprites;
    public MoleScript[] moles;
    public GameObject mainMenu, gameMenu;
    public static bool gameOn;
    public float moleUpY;

    int molesHit;
    public Text lifesDisplay;
    public static int lifes;

    //Sound
    public GameObject paligasi;
    public Sprite musicOnSprite, musicOffSprite;
    public Image musicImage;
    public AudioSource asrc;
    public AudioClip swich, gameover, kliks, Wrong;



    //Points
    public static int totalPoints;
    public Text pointsDisplay;
    //GameOver
    [Header("GameOver")]
    public GameObject gameOverMenu;
    public Text gameOverScoreDisplay;

    float minSpeed = 1f, maxSpeed = 1.5f, minLife = 0.5f, maxLife = 2.5f;
    int noOfMolesToAcvt, loopCtrl;


    public GameObject watchVideoButton;

    void Awake()
    {

        adsUnity.HideBanner();
        Instance = this;
        if (!Application.isEditor)
        {
            Screen.orientation = ScreenOrientation.Portrait;
        }

        // A stored 0, also the value when unset, means music is on.
        if (PlayerPrefs.GetInt("MoleMiniSound") == 0)
        {
            //Music Playing
            asrc.Play();
            musicImage.sprite = musicOnSprite;
            paligasi.SetActive(true);

       
        }
        else
        {
            asrc.Stop();
            asrc.mute = true;
            musicImage.sprite = musicOffSprite;
            paligasi.SetActive(false);
        }
         
    }
	void Start () {

        adsUnity.HideBanner();
	    lifes = 3;
        lifesDisplay.text = lifes.ToString();
        mainMenu.SetActive(true);
        gameMenu.SetActive(false);
        gameOverMenu.SetActive(false);
        totalPoints = 0;
	}
	
    public void StartGame()
    {
        for (int i = 0; i < moles.Length; i++)
        {
            moles[i].DectivateMole();
        }
        lifes = 3;
        lifesDisplay.text = lifes.ToString();
        // This reset must follow the deactivation loop, because each DectivateMole call has just
        // raised the speeds.
        minSpeed = 1f; maxSpeed = 1.5f; minLife = 0.5f; maxLife = 2.5f;

        mainMenu.SetActive(false);
        gameMenu.SetActive(true);
        gameOverMenu.SetActive(false);
        gameOn = true;
        totalPoints = 0;
        pointsDisplay.text = "0";

        // The first wave spawns after 1 second, then one every 5 seconds until GameOver cancels
        // it.
        InvokeRepeating("GenerateMoles", 1f, 5f);

        asrc.clip = kliks;
        asrc.volume = 1f;
        asrc.Play();
    }

	void Update () {
        if (gameOn && Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 100f))
            {
                if (hit.collider.name == "Mole")
                {
                    Debug.Log(hit.collider.name);
                    hit.collider.GetComponent<MoleScript>().isHit = true;
                    // Disabling the collider keeps one target from being scored twice before it
                    // sinks.
                    hit.collider.enabled = false;
                    totalPoints++;
                    pointsDisplay.text = totalPoints.ToString();
                    asrc.clip = swich;
                    asrc.volume = 1f;
                    asrc.Play();
                    IncreaseSpeed();
                }
                else if (hit.collider.name == "Carrot")
                {
                    Debug.Log(hit.collider.name);
                    hit.collider.GetComponent<MoleScript>().isHit = true;
                    hit.collider.enabled = false;
                    ReduceLife();
                    asrc.clip = Wrong;
                    asrc.volume = 1f;
                    asrc.Play();
                    IncreaseSpeed();
                }
                else if (hit.collider.name == "Bomb")
                {
                    Debug.Log(hit.collider.name);
                    hit.collider.GetComponent<MoleScript>().isHit = true;
                    hit.collider.enabled = false;
                    // A bomb ends the game directly instead of going through ReduceLife.
                    lifes = 0;
                    asrc.clip = Wrong;
                    asrc.volume = 1f;
                    asrc.Play();
                    lifesDisplay.text = "0";
                    GameOver();
                }
            }
        }

        // Escape ends a running game; from the game-over or main menu it reloads scene 0.
        if(Input.GetKeyDown(KeyCode.Escape)){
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

    public void GenerateMoles()
    {
        Debug.Log("called");
        // Random.Range(1, 3) gives 1 or 2, and the loop runs while i <= that count, so it tries to
        // raise 2 or 3 moles. For example, with 1 it activates at i = 0 and i = 1. loopCtrl caps
        // the random picks at moles.Length, so a nearly full board yields fewer.
        noOfMolesToAcvt = Random.Range(1, 3);
        loopCtrl = 0;
        int i = 0;
        while (i <= noOfMolesToAcvt && loopCtrl < moles.Length)
        {
            int rand = Random.Range(0, moles.Length);
            loopCtrl++;
            if (!moles[rand].isActive)
            {
                i++;
                moles[rand].ActivateMole(Random.Range(minLife, maxLife), Random.Range(minSpeed, maxSpeed));
            }
        }
    }

    public void GoHome()
    {
        Application.LoadLevel(0);

        asrc.clip = swich;
        asrc.volume = 1f;
        asrc.Play();
    }

    public void ReduceLife()
    {
        lifes--;

        // A value below zero shows as 0, and GameOver runs only on the step that reaches exactly
        // 0.
        if (lifes >= 0)
        {
            lifesDisplay.text = lifes.ToString();
        }
        else
        {
            lifesDisplay.text = "0";
        }

        if (lifes == 0)
        {
            GameOver();
        }
    }

    public void GameOver()
    {
        CancelInvoke("GenerateMoles");
        gameOn = false;
        asrc.clip = gameover;
        asrc.volume = 1f;
        asrc.Play();

        for (int i = 0; i < moles.Length; i++)
        {
            moles[i].DectivateMole();
        }

        mainMenu.SetActive(false);
        gameOverMenu.SetActive(true);

        // The base payout happens here; RewardPlayer adds totalPoints once more, which is why it
        // shows the doubled score.
        Managers.Coin.AddCoins(totalPoints);
        if (adsUnity.IMA_rewardVideo)
        {
            Debug.Log("Ovde proveris jel ima video");
            watchVideoButton.SetActive(true);
        }
        else
        {
            watchVideoButton.SetActive(false);
        }
        
        gameOverScoreDisplay.text = totalPoints.ToString();
    }

    public void IncreaseSpeed()
    {
        // Speeds grow by ten frames' worth of deltaTime per call and are clamped to 1 to 3 and 1.5
        // to 5. The life bounds are rebuilt from 0.5 and 2.5 each call rather than accumulated: at
        // deltaTime 0.016 they become 0.42 and 2.42 however many calls came before.
        minSpeed += Time.deltaTime * 10f;
        minSpeed = Mathf.Clamp(minSpeed, 1f, 3f);
        maxSpeed += Time.deltaTime * 10f;
        maxSpeed = Mathf.Clamp(maxSpeed, 1.5f, 5f);

        minLife = 0.5f - Time.deltaTime * 5f;
        minLife = Mathf.Clamp01(minLife);
        maxLife = 2.5f - Time.deltaTime * 5f;
        maxLife = Mathf.Clamp(maxLife, 0.25f, 2.5f);
    }

    public void MusicOnOff()
    {
        if (PlayerPrefs.GetInt("MoleMiniSound") == 0)
        {

            asrc.Stop();
            musicImage.sprite = musicOffSprite;
            asrc.clip = swich;
            asrc.volume = 1f;
            asrc.Play();
            paligasi.SetActive(false);
            PlayerPrefs.SetInt("MoleMiniSound", 1);
        }
        else
        {

            // Unmuting undoes the mute that Awake applies when sound started off.
            asrc.mute = false;
            asrc.Play();
            musicImage.sprite = musicOnSprite;
            PlayerPrefs.SetInt("MoleMiniSound", 0);
            asrc.clip = swich;
            asrc.volume = 1f;
            asrc.Play();
            paligasi.SetActive(true);
        }
        PlayerPrefs.Save();
    }

    public void WatchVideo()
    {


        // The reward is requested under this placement name.
        adsUnity.ShowRewardVide0("DoubleCoinsWhackMole");
    }

    public void RewardPlayer()
    {

        Managers.Coin.AddCoins(totalPoints);
        gameOverScoreDisplay.text = (totalPoints * 2).ToString();
        PlayerPrefs.Save();
    }
}
