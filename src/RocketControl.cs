/*
 * Runs a tap-timed, staged rocket launch. Start restores the saved rocket choice, unlocks and
 * sound toggles, then shows the start menu, or launches at once when the static replay flag
 * survived a Replay reload. StartGame counts down, gives an upward push and starts ScaleDownPart,
 * which shrinks the current stage. Each tap in Update fires that stage with thrust based on how
 * little of it was left, then moves on to the next stage. Letting a stage shrink to nothing ends
 * the run as a failure; after the last stage, the rocket's height decides between falling back and
 * reaching Mars, and GameOver shows the matching result. transformToScale, rocketPartsIndex,
 * exhaustOffset, gameOn and the camera targets are shared by Update and the coroutines.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

public class RocketControl : MonoBehaviour
{

    public AudioSource effectsAsrc;
    public AudioSource musicAsrc;

    public AudioClip clickSound;
    public AudioClip menuInSound;
    public AudioClip gameOverSound;


    public Transform[] rocketParts;

    public GameObject[] objectsToDeactivate;

    public GameObject airPierceEffect;
    public GameObject atmosphereBreak;

    Rigidbody2D thisRB;

    Transform transformToScale;

    WaitForEndOfFrame oneFrame;

    public Transform top;

    public Transform exhaust;
    public Transform goodTapEffect;
    public Transform gameOverTapEffect;

    Camera cam;

    int rocketPartsIndex;

    Vector3 camTargetPos;

    public Text tapQualityDisplay;

    public Transform downRotRef;
    public Image lightFlash;

    public Text timer;

    public GameObject startMenu;
    public GameObject gameMenu;
    public GameObject exitMenu;

    /// <summary>
    /// Static so it outlives the scene reload done by Replay; Start reads it to skip the start
    /// menu, and _StartGame clears it.
    /// </summary>
    private static bool replay = false;

    [Header("GameOver")]
    public GameObject gameOverMenu;
    public Text gameOverCoindDispay;
    public Text gameOverDiamondDispay;

    [Header("RocketSwap")]
    public GameObject swapRocketButton;
    public GameObject swapRocketMenu;
    public GameObject rocket0Display;
    public GameObject rocket1Display;
    public GameObject rocket2Display;

    public SpriteRenderer[] rocketRends;
    /// <summary>
    /// Indexed in step with rocketRends, so each sprite set needs at least rocketRends.Length
    /// entries.
    /// </summary>
    public Sprite[] rocket0Sprites;
    public Sprite[] rocket1Sprites;
    public Sprite[] rocket2Sprites;

    /// <summary>
    /// Offset from the exhaust to the current stage, taken when that stage becomes current;
    /// ScaleDownPart scales it by the stage's y scale, so the exhaust sits at its starting spot at
    /// scale 1 and reaches the stage's position at scale 0.
    /// </summary>
    Vector2 exhaustOffset;

    bool gameOn;
    bool scaleCam;
    bool moveCam;

    /// <summary>
    /// Orthographic size the camera eases toward; each fired stage lowers it by 1.
    /// </summary>
    float targetSize;
    /// <summary>
    /// Static and set by every ending of a run; GameOver reads it to choose the reward and whether
    /// the video controls appear.
    /// </summary>
    public static bool gotToMars;

    public GameObject watchVideoButton;
    public GameObject watchVideoText;




    void Start()
    {

        if (!PlayerPrefs.HasKey("UsedRocket"))
        {
            PlayerPrefs.SetInt("UsedRocket", 0);
            PlayerPrefs.Save();
        }

        // Child 1 of a display is always turned off for rocket 0, and for rockets 1 and 2 only
        // once their Rocket1 or Rocket2 key holds 1.
        rocket0Display.transform.GetChild(1).gameObject.SetActive(false);

        if (PlayerPrefs.GetInt("Rocket1") == 1)
            rocket1Display.transform.GetChild(1).gameObject.SetActive(false);

        if (PlayerPrefs.GetInt("Rocket2") == 1)
            rocket2Display.transform.GetChild(1).gameObject.SetActive(false);


        // Any stored value other than 1 or 2 falls back to rocket 0, and SwapRocketSprites then
        // saves 0 back.
        if (PlayerPrefs.GetInt("UsedRocket") == 0)
            SwapRocketSprites(0);
        else if (PlayerPrefs.GetInt("UsedRocket") == 1)
            SwapRocketSprites(1);
        else if (PlayerPrefs.GetInt("UsedRocket") == 2)
            SwapRocketSprites(2);
        else
            SwapRocketSprites(0);




        timer.text = "5";

        // A stored 0 means on, so a missing key, which GetInt reads as 0, plays the music and
        // unmutes the effects.
        if (PlayerPrefs.GetInt("musicOn") == 0)
            musicAsrc.Play();
        else
            musicAsrc.Stop();

        if (PlayerPrefs.GetInt("effectsOn") == 0)
        {
            StartCoroutine(WindDelaySound());
            effectsAsrc.mute = false;
        }
        else
            effectsAsrc.mute = true;

        startMenu.SetActive(true);
        gameMenu.SetActive(false);
        exitMenu.SetActive(false);

        swapRocketButton.SetActive(false);
        swapRocketMenu.SetActive(false);

        if (replay == true)
        {
            StartGame();
        }


    }

    public void StartGame()
    {
        StartCoroutine( _StartGame() );
    }

    IEnumerator _StartGame()
    {

        replay = false;

        startMenu.SetActive(false);
        gameMenu.SetActive(true);
        gameOverMenu.SetActive(false);

        exitMenu.SetActive(false);

        swapRocketButton.SetActive(true);

        int time = 5;

        // Shows 5 down to 0 one second apart, six ticks in all; the WaitWhile holds the count
        // while the swap menu is open, and the scaled-time wait also stops under a time scale of
        // 0.
        while (time > -1)
        {

            yield return new WaitWhile(() => swapRocketMenu.activeSelf);

            timer.text = time.ToString();

            time--;

            yield return new WaitForSeconds(1);

        }

        swapRocketButton.SetActive(false);

        timer.gameObject.SetActive(false);

        yield return new WaitForSeconds(1);

        thisRB = GetComponent<Rigidbody2D>();

        thisRB.AddForce(Vector2.up * 3);

        oneFrame = new WaitForEndOfFrame();
        rocketPartsIndex = 0;

        // Play starts with stage 0 and follows rocketParts in order.
        transformToScale = rocketParts[rocketPartsIndex];

        gameOn = true;

        exhaustOffset = transformToScale.position - exhaust.position;

        cam = Camera.main;

        targetSize = cam.orthographicSize;

        airPierceEffect.SetActive(true);
        tapQualityDisplay.color = Color.clear;

        top.GetComponent<CapsuleScript>().enabled = false;

        gameOverMenu.SetActive(false);
        lightFlash.gameObject.SetActive(false);

        // Runs until the current stage's y scale reaches 0, or until StopAllCoroutines cancels it
        // after the last stage is fired.
        StartCoroutine(ScaleDownPart());
    }

    /// <summary>
    /// Input and camera easing are handled only while gameOn is true, so Escape and taps during the
    /// countdown are ignored.
    /// </summary>
    void Update()
    {

        if (gameOn == true)
        {

            if (Input.GetKeyDown(KeyCode.Escape))
            {

                if (startMenu.activeSelf == true)
                {
                    GoHome();
                }
                else if (gameMenu.activeSelf && !exitMenu.activeSelf)
                {
                    // A time scale of 0 freezes the shrinking stage and the physics, because both
                    // move by scaled time.
                    Time.timeScale = 0;
                    exitMenu.SetActive(true);
                }
                else if (exitMenu.activeSelf)
                {
                    ResumeGame();
                }
                else if (gameOverMenu.activeSelf)
                    exitMenu.SetActive(true);

                effectsAsrc.PlayOneShot( clickSound );

            }

            else if (Input.GetMouseButtonDown(0))
            {

                // Thrust is (1 - y scale) times (stage index + 1), halved for Good and quartered
                // for Poor. At index 1: y 0.05 is Perfect, 0.95 * 2 = 1.9; y 0.2 is Good, 0.8 * 1
                // = 0.8; y 0.5 is Poor, 0.5 * 0.5 = 0.25.
                if (transformToScale.localScale.y > 0)
                {

                    if (transformToScale.localScale.y < 0.1f)
                    {
                        thisRB.AddForce(new Vector2(0, 1 - transformToScale.localScale.y) * (rocketPartsIndex + 1));
                        tapQualityDisplay.text = "Perfect";
                        tapQualityDisplay.color = Color.green;
                    }
                    else if (transformToScale.localScale.y < 0.25f)
                    {
                        thisRB.AddForce(new Vector2(0, 1 - transformToScale.localScale.y) * ((rocketPartsIndex + 1) * 0.5f));
                        tapQualityDisplay.text = "Good";
                        tapQualityDisplay.color = Color.yellow;
                    }
                    else
                    {
                        thisRB.AddForce(new Vector2(0, 1 - transformToScale.localScale.y) * ((rocketPartsIndex + 1) * 0.25f));
                        tapQualityDisplay.text = "Poor";
                        tapQualityDisplay.color = Color.red;
                    }

                    // Parenting the exhaust to the stage before hiding it hides the exhaust too;
                    // it is moved back under the rocket below only if another stage remains.
                    exhaust.SetParent(rocketParts[rocketPartsIndex]);

                    exhaust.localPosition = Vector2.zero;

                    // objectsToDeactivate is indexed like rocketParts, so it needs at least as
                    // many entries.
                    objectsToDeactivate[rocketPartsIndex].SetActive(false);
                    rocketParts[rocketPartsIndex].gameObject.SetActive(false);

                    scaleCam = true;
                    moveCam = true;

                    // Setting scaleCam and moveCam lets the blocks at the end of Update ease the
                    // camera toward this size and toward camTargetPos at 1 unit per second.
                    targetSize -= 1;

                    rocketPartsIndex++;

                    if (rocketPartsIndex < rocketParts.Length)
                    {

                        StartCoroutine(CamShake());

                        exhaust.transform.SetParent(transform);
                        exhaust.transform.localScale = new Vector2(0.45f, 1);

                        transformToScale = rocketParts[rocketPartsIndex];

                        goodTapEffect.position = rocketParts[rocketPartsIndex].position;
                        // Turning the effect off and on again restarts it at its new position.
                        goodTapEffect.gameObject.SetActive(false);
                        goodTapEffect.gameObject.SetActive(true);

                        gameOverTapEffect.localScale = Vector3.one;


                        // Taken fresh for the new stage so that ScaleDownPart drives the exhaust
                        // from this stage's position.
                        exhaustOffset = rocketParts[rocketPartsIndex].position - exhaust.position;
                        camTargetPos = new Vector3(transformToScale.localPosition.x, transformToScale.localPosition.y, -10);


                    }
                    else
                    {

                        tapQualityDisplay.color = Color.clear;

                        gameOn = false;

                        goodTapEffect.position = top.position;
                        goodTapEffect.gameObject.SetActive(false);
                        goodTapEffect.gameObject.SetActive(true);

                        atmosphereBreak.SetActive(true);
                        airPierceEffect.SetActive(false);

                        // Cancels ScaleDownPart so it cannot end the run as a failure, and cancels
                        // any running camera shake.
                        StopAllCoroutines();

                        // The rocket's height when its last stage is fired decides the outcome:
                        // below 200 it falls back, otherwise the Mars ending follows.
                        if (transform.position.y < 200)
                        {

                            // Gravity plus RotateDown tips the falling rocket toward downRotRef;
                            // the Invoke runs GameOver two seconds later.
                            thisRB.gravityScale = 1;

                            StartCoroutine(RotateDown());

                            cam.transform.SetParent(null);

                            cam.GetComponent<CamFollow>().enabled = true;
                            cam.transform.eulerAngles = Vector3.zero;

                            tapQualityDisplay.color = Color.clear;

                            Invoke("ShowGameOverMenu", 2);


                            gotToMars = false;



                        }
                        else
                        {
                            Debug.Log(transform.position.y + "    MAAARSSSS");

                            Debug.Log("GOING TO MARS");

                            gameMenu.SetActive(false);

                            gotToMars = true;

                            // Stops the rocket where it is, so the camera follows top from a
                            // standstill.
                            thisRB.velocity = Vector3.zero;

                            cam.transform.SetParent(null);

                            cam.GetComponent<CamFollow>().enabled = true;
                            cam.GetComponent<CamFollow>().transformToFolow = top;
                            cam.transform.eulerAngles = Vector3.zero;

                            top.GetComponent<CapsuleScript>().enabled = true;

                            StartCoroutine(FlashLight());


                        }




                    }




                }
                else
                {

                    // A tap on a stage with no height left ends the run in the same way as
                    // ScaleDownPart's own ending.
                    gameOn = false;

                    airPierceEffect.SetActive(false);

                    gameOverTapEffect.gameObject.SetActive(false);
                    gameOverTapEffect.gameObject.SetActive(true);

                    Debug.Log("Game Over");

                    gotToMars = false;

                    cam.transform.eulerAngles = Vector3.zero;

                    cam.transform.SetParent(null);

                    tapQualityDisplay.color = Color.clear;

                    Invoke("ShowGameOverMenu", 2);

                    // Deactivating this object also stops its coroutines and Update.
                    gameObject.SetActive(false);


                }


            }



            if (scaleCam == true)
            {

                // MoveTowards returns the target exactly once it is within one step, so the
                // equality check ends the easing; from size 10 to 9 it takes one second.
                cam.orthographicSize = Mathf.MoveTowards(cam.orthographicSize, targetSize, 1 * Time.deltaTime);


                if (cam.orthographicSize == targetSize)
                {
                    scaleCam = false;

                }
            }

            if (moveCam == true)
            {
                cam.transform.localPosition = Vector3.MoveTowards(cam.transform.localPosition, camTargetPos, 1 * Time.deltaTime);

                if (cam.transform.localPosition.y == camTargetPos.y)
                {
                    moveCam = false;
                }
            }



        }


    }

    /// <summary>
    /// Closes both overlays and restores normal time after the Escape pause.
    /// </summary>
    public void ResumeGame()
    {
        swapRocketMenu.SetActive(false);
        exitMenu.SetActive(false);
        Time.timeScale = 1;
    }

    public void GoHome()
    {
        replay = false;
        // A pause's time scale 0 does not follow to the home scene.
        Time.timeScale = 1;
        SceneManager.LoadScene(2);
    }

    /// <summary>
    /// Each frame it slerps toward downRotRef and zooms toward size 25 at 3 units per second. After
    /// 4 seconds of scaled time it opens the game over menu and disables CamFollow, while the
    /// rotation carries on until it equals downRotRef.
    /// </summary>
    IEnumerator RotateDown()
    {

        float time = 0;

        while (transform.rotation != downRotRef.rotation)
        {

            if (time < 4f)
            {
                time += Time.deltaTime;
                if (time >= 4f)
                {

                    gameOverMenu.SetActive(true);

                    cam.GetComponent<CamFollow>().enabled = false;
                }
            }

            transform.rotation = Quaternion.Slerp(transform.rotation, downRotRef.rotation, Time.deltaTime);

            cam.orthographicSize = Mathf.MoveTowards(cam.orthographicSize, 25, Time.deltaTime * 3);

            yield return oneFrame;

        }
    }

    /// <summary>
    /// Rolls the camera by a random angle from -1 to 1 degrees each frame for a quarter second of
    /// scaled time, then levels it.
    /// </summary>
    IEnumerator CamShake()
    {

        float time = 0;

        while (time < 0.25f)
        {

            cam.transform.eulerAngles = Vector3.forward * Random.Range(-1f, 1f);

            time += Time.deltaTime;

            yield return oneFrame;

        }

        cam.transform.eulerAngles = Vector3.zero;
    }

    /// <summary>
    /// Reads transformToScale every frame, so when Update switches stages the same loop goes on to
    /// shrink the new one. The speed, 0.5 to 1.5 per second, is picked once per run, so a stage
    /// starting at y scale 1 lasts 1 / speed seconds: between about 0.67 and 2.
    /// </summary>
    IEnumerator ScaleDownPart()
    {

        float scaleSpeed = Random.Range(0.5f, 1.5f);

        while (transformToScale.localScale.y > 0)
        {

            // x and z scale are forced to 1; only the height shrinks.
            transformToScale.localScale = new Vector3(1, transformToScale.localScale.y - Time.deltaTime * scaleSpeed, 1);
            goodTapEffect.position = transformToScale.position;

            tapQualityDisplay.color = Color.Lerp(tapQualityDisplay.color, Color.clear, 1 * Time.deltaTime);

            exhaust.position = (Vector2)transformToScale.position - exhaustOffset * transformToScale.localScale.y;

            yield return oneFrame;

        }

        // Reached only when a stage shrinks to zero before it is tapped, so this ending is always
        // a failure.
        gameOn = false;

        gameOverTapEffect.gameObject.SetActive(false);
        gameOverTapEffect.gameObject.SetActive(true);
        airPierceEffect.SetActive(false);

        Debug.Log("GameOver");

        cam.transform.eulerAngles = Vector3.zero;
        cam.transform.SetParent(null);

        tapQualityDisplay.color = Color.clear;

        Invoke("ShowGameOverMenu", 2);

        gotToMars = false;

        gameObject.SetActive(false);
    }

    IEnumerator FlashLight()
    {

        lightFlash.gameObject.SetActive(true);

        // Lerping by deltaTime shrinks the remaining color a little each frame; the loop ends once
        // the color compares equal to clear.
        while (lightFlash.color != Color.clear)
        {

            lightFlash.color = Color.Lerp(lightFlash.color, Color.clear, Time.deltaTime);
            yield return oneFrame;

        }

        lightFlash.gameObject.SetActive(false);

    }


    /// <summary>
    /// Called by name through Invoke, two seconds after a run ends.
    /// </summary>
    void ShowGameOverMenu()
    {
        GameOver();
    }

    /// <summary>
    /// Builds the result screen from gotToMars: coins are added only for Mars, and the video
    /// controls are shown only then.
    /// </summary>
    public void GameOver()
    {

        startMenu.SetActive(false);
        gameMenu.SetActive(false);
        gameOverMenu.SetActive(true);


        exitMenu.SetActive(false);

        // Mars pays 25 coins and shows 1 diamond; the video shows this doubled to 50 and 2.
        if (gotToMars == true)
        {
            Managers.Coin.AddCoins(25);
            gameOverCoindDispay.text = "25";
            gameOverDiamondDispay.text = "1";
        }
        else
        {
            gameOverCoindDispay.text = "0";
            gameOverDiamondDispay.text = "0";
        }

        effectsAsrc.PlayOneShot( gameOverSound );

        if (gotToMars)
        {
            watchVideoButton.SetActive(true);
            watchVideoText.SetActive(true);
        }
        else
        {
            watchVideoButton.SetActive(false);
            watchVideoText.SetActive(false);
        }
    }


    public void WatchVideo()
    {

        // Cancelling first means presses within half a second leave just one pending call.
        CancelInvoke("DelayAddForWatchVideo");

        Invoke("DelayAddForWatchVideo", 0.5f);
    }

    /// <summary>
    /// Puts the doubled totals on the result screen and hides the video controls.
    /// </summary>
    void DelayAddForWatchVideo()
    {
        watchVideoButton.SetActive(false);
        watchVideoText.SetActive(false);

        gameOverCoindDispay.text = "50";
        gameOverDiamondDispay.text = "2";


        watchVideoButton.SetActive(false);
        watchVideoText.SetActive(false);


    }

    /// <summary>
    /// The static replay flag outlives the reload, so the new scene's Start goes straight to
    /// StartGame.
    /// </summary>
    public void Replay()
    {
        replay = true;
        SceneManager.LoadScene("SpaceRocket");
    }

    IEnumerator WindDelaySound()
    {

        yield return new WaitForSeconds(0.2f);

        effectsAsrc.PlayOneShot( menuInSound );

    }

    public void PlayClickSound()
    {
        effectsAsrc.PlayOneShot( clickSound );
    }

    public void ShowSwapMenu()
    {
        // Recomputes child 1, and its first child, of each display from PlayerPrefs before opening
        // the menu; while the menu is open, the countdown in _StartGame waits.
        rocket0Display.transform.GetChild(1).gameObject.SetActive(false);


        if (PlayerPrefs.GetInt("Rocket1") == 1)
            rocket1Display.transform.GetChild(1).gameObject.SetActive(false);
        else
        {
            rocket1Display.transform.GetChild(1).gameObject.SetActive(true);
            rocket1Display.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
        }

        if (PlayerPrefs.GetInt("Rocket2") == 1)
            rocket2Display.transform.GetChild(1).gameObject.SetActive(false);
        else
        {
            rocket2Display.transform.GetChild(1).gameObject.SetActive(true);
            rocket2Display.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
        }


        swapRocketMenu.SetActive(true);
    }
    /// <summary>
    /// Carries the id from WatchVideoToUnlockRocket to the delayed DelayedRevard; a second call
    /// within 0.5 seconds overwrites it, so both pending calls use the latest id.
    /// </summary>
    int rocketToUnlock;

    public void WatchVideoToUnlockRocket(int id)
    {

        rocketToUnlock = id;
        Invoke("DelayedRevard", 0.5f);

    }

    /// <summary>
    /// Only ids 1 and 2 unlock anything; any other id only saves PlayerPrefs.
    /// </summary>
    void DelayedRevard()
    {
        if (rocketToUnlock == 1)
        {
            rocket1Display.transform.GetChild(1).gameObject.SetActive(false);
            PlayerPrefs.SetInt("Rocket1", 1);
        }
        else if (rocketToUnlock == 2)
        {
            rocket2Display.transform.GetChild(1).gameObject.SetActive(false);
            PlayerPrefs.SetInt("Rocket2", 1);
        }



        PlayerPrefs.Save();



    }

    /// <summary>
    /// Copies the chosen set's sprites onto every renderer by index and turns on child 2 of only
    /// the chosen display. An id outside 0 to 2 changes nothing on screen but is still saved as
    /// UsedRocket, which Start later treats as rocket 0.
    /// </summary>
    public void SwapRocketSprites(int id)
    {

        if (id == 0)
        {
            for (int i = 0; i < rocketRends.Length; i++)
            {
                rocketRends[i].sprite = rocket0Sprites[i];
            }

            rocket0Display.transform.GetChild(2).gameObject.SetActive(true);
            rocket1Display.transform.GetChild(2).gameObject.SetActive(false);
            rocket2Display.transform.GetChild(2).gameObject.SetActive(false);

        }
        else if (id == 1)
        {
            for (int i = 0; i < rocketRends.Length; i++)
            {
                rocketRends[i].sprite = rocket1Sprites[i];
            }

            rocket0Display.transform.GetChild(2).gameObject.SetActive(false);
            rocket1Display.transform.GetChild(2).gameObject.SetActive(true);
            rocket2Display.transform.GetChild(2).gameObject.SetActive(false);
        }
        else if (id == 2)
        {
            for (int i = 0; i < rocketRends.Length; i++)
            {
                rocketRends[i].sprite = rocket2Sprites[i];
            }

            rocket0Display.transform.GetChild(2).gameObject.SetActive(false);
            rocket1Display.transform.GetChild(2).gameObject.SetActive(false);
            rocket2Display.transform.GetChild(2).gameObject.SetActive(true);
        }



        PlayerPrefs.SetInt("UsedRocket", id);
        PlayerPrefs.Save();




    }
}
