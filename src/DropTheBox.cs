/*
 * Runs a stacking game. A box hangs from a rope at defaultBoxPosition, and a tap in the middle
 * band of the screen releases it under gravity. A new box is hung one second later, while this
 * object and the rope climb to follow the stack. BoxScript ends the round when any box but the
 * first hits the ground. GameOver then glides this object back to its start, and the game-over
 * menu follows half a second after it arrives. The static noOfBoxes serves as both score and coin
 * payout, and the music choice is kept in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SceneManager = UnityEngine.SceneManagement.SceneManager;
public class DropTheBox : MonoBehaviour
{
    public AudioSource Klik;
    public AudioClip swich;
    public AudioClip gameover;
    public AudioClip kliks;
    public AudioClip Wrong;

    public static DropTheBox Instance;

    public GameObject boxPrefab;
    [HideInInspector]
    public GameObject newBox;
    public Sprite[] boxSprites;
    public Transform rope;
    public Transform defaultBoxPosition;
    public GameObject paligasi;
    /// <summary>
    /// Counts the boxes created this round, the first included; AddNewBox increments it after
    /// building each box.
    /// </summary>
    public static int noOfBoxes;
    private Vector3 startPos;
    private Vector3 ropeStartPos;


    public GameObject startMenu;
    public GameObject gameMenu;
    public static bool gameOn;
    public Sprite musicOnSprite;
    public Sprite musicOffSprite;
    public Image musicImage;
    public AudioSource asrc;
    public Text scoreDisplay;

    [Header("GameOver")]
    public GameObject gameOverMenu;
    public Text gameOverScoreDisplay;
    public GameObject watchVideoButton;

    /// <summary>
    /// Set in Awake to 15% and 85% of screen height; only taps between them drop a box.
    /// </summary>
    private float botScrLimit, topScrLimit;
    [HideInInspector]
    public static float lastBoxPos;
    private bool moveCamUp;
    private float timer;
    /// <summary>
    /// Cleared when a box is released and set again by AddNewBox, so one tap releases at most one
    /// box.
    /// </summary>
    private bool canClick;

    /// <summary>
    /// Static so BoxScript can read it; once it is true, further ground contacts only play the
    /// sound.
    /// </summary>
    public static bool gameOver;
    private bool moveCamDown;
    private float speed;

    //UNITY METHODS
    private void Awake()
    {
        adsUnity.HideBanner();
        Instance = this;

        botScrLimit = Screen.height * .15f;
        topScrLimit = Screen.height * .85f;

        rope.gameObject.SetActive(false);

        startMenu.SetActive(true);
        gameMenu.SetActive(false);
        gameOverMenu.SetActive(false);
        gameOn = false;

        // Recorded so StartGame and GameOver can return the rope and this object to where they
        // began after the climb.
        startPos = transform.position;
        ropeStartPos = rope.position;
        //GET MUSIC SETTING

        if (PlayerPrefs.GetInt("DropTheBoxMiniSound") == 0)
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


    ///BUTTONS METODE 
    public void StartGame()
    {
        adsUnity.HideBanner();
        Klik.clip = kliks;
        Klik.volume = 1;
        Klik.Play();
        rope.gameObject.SetActive(true);

        gameOver = false;
        moveCamUp = false;
        moveCamDown = false;

        rope.position = ropeStartPos;
        rope.eulerAngles = Vector3.zero;

        noOfBoxes = 0;

        //Destroy previous boxes
        GameObject[] tmp = SceneManager.GetActiveScene().GetRootGameObjects();
        // Only root-level objects are checked, and boxes are matched by the names AddNewBox gives
        // them.
        foreach (GameObject go in tmp)
        {
            if (go.name == "Box" || go.name == "FirstBox")
            {
                Destroy(go);
            }
        }

        AddNewBox();

        startMenu.SetActive(false);
        gameMenu.SetActive(true);
        gameOverMenu.SetActive(false);

        // gameOn stays false for half a second after starting. Cancelling first keeps a repeated
        // start from queuing two calls.
        CancelInvoke("SetGameOn");
        Invoke("SetGameOn", .5f);
    }

    public void AddNewBox()
    {
        // While a box is still hanging this only re-enables clicks, so the score and box count
        // can't run ahead.
        if (newBox == null)
        {

            // The score is shown before the increment, so it reads the number of boxes already
            // built: 0 with the first box hanging, 1 with the second.
            scoreDisplay.text = noOfBoxes.ToString();

            newBox = Instantiate(boxPrefab);

            // The first box keeps its BoxScript disabled, and BoxScript's own name check also
            // stops "FirstBox" from ending the round.
            if (noOfBoxes == 0)
            {
                newBox.name = "FirstBox";
                newBox.GetComponent<BoxScript>().enabled = false;
            }
            else
            {
                newBox.name = "Box";
            }

            newBox.transform.SetParent(rope.parent);
            // The box ends up at defaultBoxPosition with no offset, at three-quarters scale. It
            // floats with zero gravity until dropped.
            newBox.transform.SetParent(defaultBoxPosition);
            newBox.transform.localPosition = Vector3.zero;
            newBox.transform.localRotation = Quaternion.identity;
            newBox.transform.localScale = Vector3.one * .75f;
            newBox.GetComponent<Rigidbody2D>().gravityScale = 0f;
            newBox.GetComponent<SpriteRenderer>().sprite = boxSprites[Random.Range(0, boxSprites.Length)];

            // Later boxes get lighter as the stack grows: the second box weighs 1/3, the third 1/6
            // and the fifth 1/12. The first keeps the prefab's mass.
            if (noOfBoxes > 0)
            {
                //weight for top boxes
                newBox.GetComponent<Rigidbody2D>().mass = 1f / (noOfBoxes * 3f);
            }
            noOfBoxes++;
        }
        canClick = true;
    }


    private void SetGameOn()
    {
        gameOn = true;
    }

    public void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (gameOn && canClick)
            {
                if (Input.mousePosition.y > botScrLimit)
                {
                    if (Input.mousePosition.y < topScrLimit)
                    {
                        canClick = false;

                        // Moving the box to the rope's parent detaches it from the rope, so it
                        // falls freely instead of swinging with it.
                        newBox.transform.SetParent(rope.parent);
                        newBox.GetComponent<Rigidbody2D>().gravityScale = 1f;
                        newBox = null;

                        // From the second box on, each drop starts a climb; the first drop moves
                        // nothing.
                        if (noOfBoxes > 1)
                        {
                            //ako vec imamo par kutija, pokusaj da se pomeris gore
                            moveCamUp = true;
                            timer = 0;
                        }


                        CancelInvoke("AddNewBox");
                        // The next box appears one second after the drop; until then canClick
                        // blocks taps.
                        Invoke("AddNewBox", 1f);

                    }
                }
            }
        }

        // The climb runs about one second at 1.855 units per second, raising this object and the
        // rope by roughly 1.855 units per drop.
        if (moveCamUp && timer <= 1)
        {
            transform.position = Vector3.MoveTowards(transform.position, transform.position + Vector3.up, Time.deltaTime * 1.855f);
            rope.position = Vector3.MoveTowards(rope.position, rope.position + Vector3.up, Time.deltaTime * 1.855f);

            timer += Time.deltaTime;
        }

        if (gameOver && moveCamDown)
        {
            moveCamUp = false;
            // moveCamUp is forced off so a climb still running can't work against the glide back.
            transform.position = Vector3.MoveTowards(transform.position, startPos, speed * Time.deltaTime);
            // MoveTowards lands exactly on its target, so this exact comparison ends the glide.
            if (transform.position.y == startPos.y)
            {
                moveCamDown = false;
                Invoke("ActivateMainMenu", .5f);
            }
        }

        //Klike dugme back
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
                // Escape during play ends the round through the same path as a ground hit.
                GameOver();
            }
        }
    }

    public void GameOver()
    {
        // Using the distance as speed makes the return in Update take about one second at any
        // height. For example, 7 units back at 7 units per second.
        speed = Vector3.Distance(transform.position, startPos);

        Destroy(newBox); //brisi sa vage kutiju
        // Hiding the rope and destroying its box leaves only the dropped boxes on screen.
        rope.gameObject.SetActive(false);

        gameOver = true;
        gameOn = false;
        moveCamDown = true;

        Klik.clip = gameover;
        Klik.volume = 1;
        Klik.Play();
    }

    private void ActivateMainMenu()
    {
        // Removes a box created after GameOver, for example by an AddNewBox call still pending
        // from the last drop.
        if (newBox != null)
        {
            Destroy(newBox);
        }



        startMenu.SetActive(false);
        gameOverMenu.SetActive(true);

        // The payout equals the score shown: one coin per box created this round.
        gameOverScoreDisplay.text = noOfBoxes.ToString();

        Managers.Coin.AddCoins(noOfBoxes);

        //do we stil have a rewarded ad if we didn't watch it already?
        //if so, show button
        if (adsUnity.IMA_rewardVideo == true)
        {
            Debug.Log("Ovde proveris jel ima video");
            watchVideoButton.SetActive(true);
        }
        else
        {
            watchVideoButton.SetActive(false);
        }
    }

    public void MusicOnOff()
    {

        // Same 0-on, 1-off setting as Awake, with the switch click played either way.
        if (PlayerPrefs.GetInt("DropTheBoxMiniSound") == 0)
        {
            asrc.Stop();
            musicImage.sprite = musicOffSprite;
            paligasi.SetActive(false);
            Klik.clip = swich;
            Klik.volume = 1;
            Klik.Play();
            PlayerPrefs.SetInt("DropTheBoxMiniSound", 1);
        }
        else
        {
            asrc.mute = false;
            asrc.Play();
            musicImage.sprite = musicOnSprite;
            Klik.clip = swich;
            paligasi.SetActive(true);
            Klik.volume = 1;
            Klik.Play();
            PlayerPrefs.SetInt("DropTheBoxMiniSound", 0);
        }
        PlayerPrefs.Save();
    }

    public void GoHome()
    {
        Application.LoadLevel(0);
        Klik.clip = swich;
        Klik.volume = 1;
        Klik.Play();
    }

    //Ads
    public void WatchVideo()
    {
        adsUnity.ShowRewardVide0("DoubleCoinsDrop");
    }

    /// <summary>
    /// Pays noOfBoxes again on top of ActivateMainMenu's payout, matching the doubled figure shown.
    /// </summary>
    public void RewardPlayer()
    {
        //give coins
        Managers.Coin.AddCoins(noOfBoxes);

        //update display
        gameOverScoreDisplay.text = (noOfBoxes * 2).ToString();

        //Save Coins
        PlayerPrefs.Save();
    }
}
