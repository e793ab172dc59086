/*
 * Runs the number-shooter round and is fetched from the main camera by ObstacleScript. Awake sets
 * the shared static tuning values, the touch limits and the menus, and fits the camera and the
 * bullet destroyer to three aspect-ratio bands. StartGame resets speeds and score, attaches the
 * camera to the player and activates the first obstacle row. ObstacleScript then raises the
 * statics as blocks clear and calls back into GeneratObstacles or GameOver. GameOver restores the
 * camera, hides the rows and credits coins, and RewardPlayer can credit the same score again.
 */
using UnityEngine;
using UnityEngine.UI;
public class NumberShooterMain : MonoBehaviour {
    public static NumberShooterMain Instance;
    public static bool gameOn = false;
    public GameObject paligasi;
	public GameObject mainMenu;
	public GameObject gameMenu;
	public GameObject gameUI;
	public PlayerControl player;
	/// <summary>
	/// Shared by every bullet; it starts each round at 600 and rises by 10 per cleared block.
	/// </summary>
	public static float bulletSpeed;
	/// <summary>
	/// Random.Range with ints excludes the upper bound, so block counts run from minLives to
	/// maxLives - 1.
	/// </summary>
	public static int minLives;
	public static int maxLives;
	public static float playerYMoveSpeed;
	public AudioClip swich;
	public AudioClip gameover;
	public AudioClip kliks;
	public AudioClip Wrong;
    public ObstaclesManager[] obstacles;
    Vector3 startPos;
    float camYoffset;
    Transform camParent;
    public RectTransform bulletDestroyer;
    public static RectTransform s_player;
    public static int score;
    public Text scoreDisplay;
	public static Text s_scoreDisplay;
    public Sprite musicOnSprite;
    public Sprite musicOffSprite;
    public Image musicImage;
	public AudioSource asrc;
	/// <summary>
	/// Touches steer the player only between 15% and 85% of the screen height.
	/// </summary>
	public static float botScrLimit;
	public static float topScrLimit;
	[Header("GameOver")]
	public GameObject gameOverMenu;
	public Text gameOverScoreDisplay;
	public GameObject watchVideoButton;
	/// <summary>
	/// Index of the next obstacle row to activate; it wraps to 0 after the last row.
	/// </summary>
	int obstacleCtrl;
    void Awake()
    {

        Instance = this;
        adsUnity.HideBanner();
        botScrLimit = Screen.height * 0.15f;
		topScrLimit = Screen.height * 0.85f;
        startPos = transform.position;
        s_player = player.GetComponent<RectTransform>();
        s_scoreDisplay = scoreDisplay;
        bulletSpeed = 500;
		playerYMoveSpeed = 200;
		obstacleCtrl = 0;
		minLives = 1;
		maxLives = 6;
        score = 0;
        s_scoreDisplay.text = "0";
        mainMenu.SetActive(true);
		gameMenu.SetActive(false);
		gameUI.SetActive(false);
		gameOverMenu.SetActive(false);
        // Offset kept so that Update holds the camera at the same height above the player.
        camYoffset = transform.position.y - player.transform.position.y;
        gameOn = false;
        camParent = transform.parent;
        for (int i = 0; i < obstacles.Length; i++)
        {
            obstacles[i].Init();
        }
        // Worked example: a 1080x1920 screen has aspect 0.5625 and takes the second band. Aspects
        // outside all three bands keep the scene's camera size and destroyer position.
        if(Camera.main.aspect > 0.73f && Camera.main.aspect < 0.77f)
        {
            Camera.main.orthographicSize = 7;
            bulletDestroyer.anchoredPosition = new Vector2(0, 860);
        }
	    else if(Camera.main.aspect > 0.55f && Camera.main.aspect < 0.575f)
	    {
		    Camera.main.orthographicSize = 9.3f;
		    bulletDestroyer.anchoredPosition = new Vector2(0, 1030);
	    }
	    else if(Camera.main.aspect > 0.61f && Camera.main.aspect < 0.635f)
	    {
		    Camera.main.orthographicSize = 8.4f;
		    bulletDestroyer.anchoredPosition = new Vector2(0, 960);
	    }
		// GetInt returns 0 for a missing key, so a first launch starts with music on.
		if(PlayerPrefs.GetInt("NumberShooterMiniSound")==0)
		{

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
	void Start()
	{
		adsUnity.HideBanner();
		// ObstaclesManager.Init, called in Awake, activated each row to lay it out; Start hides
		// the rows again until a round begins.
		for (int i = 0; i < obstacles.Length; i++)
		{
			obstacles[i].gameObject.SetActive(false);
		}
		gameMenu.SetActive(false);
		  
		 
    }
	public void StartGame()
	{
		// While gameOn, Update also sets the camera's position every frame from the player's y.
		transform.SetParent(player.transform);
        transform.position = startPos;
        // Awake uses 500, but each round starts at 600.
        bulletSpeed = 600;
		playerYMoveSpeed = 200;
		obstacleCtrl = 0;
        score = 0;
        s_scoreDisplay.text = "0";
        mainMenu.SetActive(false);
		gameMenu.SetActive(true);
		gameUI.SetActive(true);
		gameOverMenu.SetActive(false);
		gameOn = true;
        asrc.clip = kliks;
        asrc.volume = 1f;
        asrc.Play();
        player.StartGame();
		// Only one row is activated here; later rows come when the player touches a cleared block.
		GeneratObstacles();
		
	}
	public void GeneratObstacles()
	{
		// Rows are reused round robin, so with three rows the calls go 0, 1, 2, 0. Init places the
		// row 1500 units above the player and rerolls its counts.
		obstacles[obstacleCtrl].Init();
		obstacleCtrl++;
		if(obstacleCtrl == obstacles.Length)
		{
			obstacleCtrl = 0;
		}
	}
    void Update()
    {
        if (gameOn)
        {
            // Camera x is pinned to 0, and y follows the player using the offset from Awake.
            transform.position = new Vector3(0, player.transform.position.y + camYoffset, transform.position.z);
        }
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// On the game-over or main menu, Escape loads scene 1; during a round it ends the game
			// instead.
			if(gameOverMenu.activeSelf)
			{
				GoHome();
			}
			else if(mainMenu.activeSelf)
			{
                GoHome();
            }
			else if(gameMenu.activeSelf)
			{
				GameOver();
			}
		}
    }
    public void GameOver()
	{
		asrc.clip = gameover;
        asrc.volume = 1f;
        asrc.Play();
        gameOn = false;
		player.GameOver();
		mainMenu.SetActive(false);
		gameOverMenu.SetActive(true);
        // The camera returns to its original parent and start position for the menus.
        transform.SetParent(camParent);
		transform.position = startPos;
		for (int i = 0; i < obstacles.Length; i++)
		{
			obstacles[i].gameObject.SetActive(false);
		}
        // The round's score is credited here, before any reward.
        Managers.Coin.AddCoins(score);
        if (adsUnity.IMA_rewardVideo)
        {
            Debug.Log("Ovde proveris jel ima video");
            // The button shows only when adsUnity reports a reward video.
            watchVideoButton.SetActive(true);
        }
        else
        {
			watchVideoButton.SetActive(false);
		}
        gameOverScoreDisplay.text = score.ToString();
    }
	public void GoHome()
	{
        // Loads the scene at build index 1.
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
        
    }
	public void MusicOnOff()
	{
		
		// Turning music off still plays the switch clip once. Turning it on clears the mute that
		// Awake sets when the scene starts with music off.
		if(PlayerPrefs.GetInt("NumberShooterMiniSound")==0)
		{
			asrc.Stop();
            paligasi.SetActive(false);
            musicImage.sprite = musicOffSprite;
			asrc.clip = swich;
            asrc.volume = 1f;
            asrc.Play();
            // A stored 1 means music off, and Awake reads it on the next load.
            PlayerPrefs.SetInt("NumberShooterMiniSound", 1);
           
        }
		else
		{
			asrc.mute = false;
			asrc.Play();
            musicImage.sprite = musicOnSprite;
            paligasi.SetActive(true);
			asrc.clip = swich;
            asrc.volume = 1f;
            asrc.Play();
            PlayerPrefs.SetInt("NumberShooterMiniSound", 0);
            
        }
        // Saves at once so the choice survives a scene reload.
        PlayerPrefs.Save();
    }
    public void WatchVideo()
    {
        adsUnity.ShowRewardVide0("DoubleCoinsNumber");
    }
    public void RewardPlayer()
	{
		// Adds the score a second time, so the shown total doubles; for example, score 7 shows 14
		// after 7 coins here and 7 in GameOver.
		Managers.Coin.AddCoins(score);

        gameOverScoreDisplay.text = (score*2).ToString();
        PlayerPrefs.Save();
    }

}
