/*
 * Drives the room-to-room flow of the character scene. Each goTo method turns one room object on
 * and the others off, applies that room's stored character pose, and sets the HUD icons, touch
 * colliders and need buttons. It then records the room in PlayerPrefs under "lastLoadedRoom",
 * which LoadLastRoom reads back on enable and on regaining focus to pick the matching goTo method.
 * Losing focus or being disabled clears the sleep effects and writes the room again. Startup must
 * run before goToLivingRoom, goToKitchen, goToWC, goToBedRoom or the shower methods, because they
 * use the animator it caches, and the OpenPause flag set by Escape makes the living room, kitchen,
 * WC, bedroom and gym methods skip most of their switch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RoomManager : MonoBehaviour, IGameManager
{
    /// <summary>
    /// Reported through IGameManager; Startup sets it to Started.
    /// </summary>
    public ManagerStatus status { get; private set; }

    public GameObject Character; // refernca na objekat karaktera
    public Material levooko; //refenca na materijal leve zenice oka
    public  Material desnooko; //refenca na materijal desne zenice oka
    public Material desniobraz; //refenca na materijal desne strane obraza
    public Material leviobraz; //refenca na materixal  leve strane obraza
    public Material usta; //refenca na materijal usta
    public InputField CharacterNameTextField;
    /// <summary>
    /// Fallback name used when PlayerPrefs has no "CharacterName"; LoadName and goToLivingRoom
    /// overwrite it with the stored value.
    /// </summary>
    public string CharacterName;
    public GameObject PresvlacenjeRoom;
    public GameObject HudIkoniceDole;
    public Button Prekidac;
    public ParticleSystem After;
    public GameObject Shadows;
    public GameObject svetlolavabo;
    public GameObject svetlokada;

    public Animator livinganim;
    public Animator kitchenanim;
    public Animator wcanim;
    public Animator sleepanim;

    public GameObject tablawc;
    public GameObject kapljice;
    public GameObject Zavesa;
    public Transform ZavesaOtvorena;
    public Transform ZavesaZatvorena;

    /// <summary>
    /// Copy of Managers.Player.anim taken in Startup, so it is null until Startup runs and the
    /// methods that set layer weights on it need Startup first.
    /// </summary>
    private Animator _anim;
    public BoxCollider vrata;
    public BoxCollider2D konzola;

    public GameObject minigamehud;

    public GameObject WarderobeCanvas;
    /// <summary>
    /// When true, the room methods leave the current animation running and only write a log line
    /// instead of playing "1_Idle".
    /// </summary>
    public  bool speaktalk;
    public GameObject Tegovi1;
    public GameObject Tegovi2;
    /// <summary>
    /// Set by the Escape branch of ButtonFunctions and cleared only by NoQuit; while true, the
    /// living room, kitchen, WC, bedroom and gym methods skip the room switch, the transition sound
    /// and the button updates.
    /// </summary>
    public bool OpenPause;
    public GameObject SleepPotion;
    public GameObject TrakaIcon;
    public GameObject TegoviIcon;
    public GameObject GoToGymIcon;
    public GameObject QuitPanel;
    public GameObject ArrangeIcon;
    public GameObject WarderobeIcon;
    public GameObject Open;
    public GameObject Play;
    public GameObject Guitar;
    public GameObject Shower;
    public GameObject Gift;
    public GameObject Giftpanel;
    public GameObject MicObject;
    public GameObject Volume;
    public GameObject CoinsIcon;
    /// <summary>
    /// Where the character is parked while asleep in the living room, kitchen or WC, while the
    /// pause panel is open, and while awake in the bedroom with an arrangement open.
    /// </summary>
    public Vector3 PausePosition;
    public Vector3 CharacterLivingRoomPostion;
    public Vector3 CharacterLivingRoomScale;
    public Vector3 CharacterKitchenPostion;
    public Vector3 CharacterKithchenScale;
    public Vector3 CharacterWCPostion;
    public Vector3 CharacterWCScale;
    public Vector3 CharacterWCPostionToilet;
    public Vector3 CharacterWCScaleToilet;
    public Vector3 CharacterBedRoomPostion;
    public Vector3 CharacterBedRoomScale;
    public Vector3 CharacterSuperMarketPosition;
    public Vector3 GymRPosition;
    public Vector3 PresvlacenjePostion;
    public Vector3 PresvlacenjeScale;
    public Vector3 CharacterLivingRoomRotation;
    public Vector3 CharacterKitchenRotation;
    public Vector3 CharacterWCRotation;
    public Vector3 CharacterWCRotationToilet;
    public Vector3 CharacterBedRoomRotation;
    public Vector3 PresvlacenjeRotation;
    public Vector3 GymRotation;
    public GameObject ShowerEffect;
    public Vector3 showerpos;
    public Vector3 showerrot;
    public Vector3 showerscale;
    public GameObject Showersoba;
    public GameObject sapunicaslika;
    public bool InBedRoom;

    public bool perizube;

    private int _canQuit;

    //in game
    public GameObject playHighLight;
    public GameObject eatHighLight;
    public GameObject wcHighLight;
    public GameObject sleepHighLight;
    public GameObject GymLight;
    /// <summary>
    /// The numbers are what SaveLastRoom writes and LoadLastRoom casts back, so renumbering a value
    /// remaps existing saves. Presvlacenje is never assigned to lastLoadedRoom, and a stored value
    /// with no switch case, such as 5, loads the living room.
    /// </summary>
    private enum Rooms { LivingRoom = 0, Kitchen = 1, WC = 2, BedRoom = 3,GymRoom = 4, Presvlacenje = 5, Supermarket = 6 }
    public GameObject livingRoom;
    public GameObject Kitchen;
    public GameObject BedRoom;
    public GameObject WC;
    public GameObject Gym;
    public GameObject livingRoomArrangementCanvas;
    public GameObject KitchenArrangementCanvas;
    public GameObject BedRoomArrangementCanvas;
    public GameObject WCArrangementCanvas;
    public GameObject GymArrangmentCanvas;


    public GameObject Supermarket;
    public GameObject HUD;
    public AudioSource GlobalAudioSource;
    public AudioClip MaleUrinating;
    public AudioClip toiletFlush;
    public AudioClip ShowerCurtainClose;
    public AudioClip NexTRoom;
    public AudioClip NextItem;

    /// <summary>
    /// Arrangement canvas of the room in view; Startup starts it at the living room canvas, and
    /// each room method except the changing room and supermarket points it at its own room's
    /// canvas.
    /// </summary>
    public GameObject currentArrangementCanvas;

    /// <summary>
    /// Read by OnApplicationFocus through Managers.Room and hidden again by Exit.
    /// </summary>
    public GameObject MiniGamePanel;
   

    public GameObject playCollider;
    public GameObject eatCollider;
    public GameObject headCollider;
    public GameObject handColliderLeft;
    public GameObject handColliderRight;
    public GameObject footCollider;
    public GameObject RepCollider;
    public GameObject soapCollider;


    /// <summary>
    /// Room last entered through a goTo method. Only SaveLastRoom persists it, and goToKitchen
    /// reads it before overwriting it to learn whether the player came from the supermarket.
    /// </summary>
    private Rooms lastLoadedRoom;
    /// <summary>
    /// goToWC clears it when the character is awake; while it is true, NoQuit skips both the WC and
    /// the gym layout restores.
    /// </summary>
    public bool toilet;
    public bool pada;

    public Button PlayButton;
    public Button SleepButton;
    public Button EatButton;
    public Button WcButton;
    public GameObject HudCanvas;
    /// <summary>
    /// Seconds the sapunica has been active. dodajvreme grows it until it reaches 10, and
    /// LateUpdate resets it to 0 on every frame where aktivnasapunica is false.
    /// </summary>
    public float vremetrese;
    /// <summary>
    /// Cleared by every room switch, and by DestroySapunica when it finds at least one tagged
    /// sphere.
    /// </summary>
    public bool aktivnasapunica;
    private bool after;

    /// <summary>
    /// True only after goToBedRoom completes its switch; every other method that switches rooms
    /// sets it false.
    /// </summary>
    public bool isInBedRoom { get; private set; }

    public adsUnity ads { get; private set; }
    // Use this for initialization
    void Awake()
    {
        // Each material's color is rebuilt from four floats stored under the material's name plus
        // "sminkar", "sminkag", "sminkab" and "sminkaalpha". A missing key reads as 0, so a
        // material that was never saved becomes Color(0, 0, 0, 0). Whatever saves these colors
        // must use the same key scheme, and renaming a material loses the link to its saved color.
        aktivnasapunica = false;
        pada = false;
        levooko.color = new Color(PlayerPrefs.GetFloat(levooko.name + "sminkar"),
                						PlayerPrefs.GetFloat(levooko.name + "sminkag"),
                						PlayerPrefs.GetFloat(levooko.name + "sminkab"),
                						PlayerPrefs.GetFloat(levooko.name + "sminkaalpha")
                							);
        desnooko.color = new Color(PlayerPrefs.GetFloat(desnooko.name + "sminkar"),
                						PlayerPrefs.GetFloat(desnooko.name + "sminkag"),
                						PlayerPrefs.GetFloat(desnooko.name + "sminkab"),
                						PlayerPrefs.GetFloat(desnooko.name + "sminkaalpha")
                							);

        desniobraz.color = new Color(PlayerPrefs.GetFloat(desniobraz.name + "sminkar"),
                						PlayerPrefs.GetFloat(desniobraz.name + "sminkag"),
                						PlayerPrefs.GetFloat(desniobraz.name + "sminkab"),
                						PlayerPrefs.GetFloat(desniobraz.name + "sminkaalpha")
                							);
        leviobraz.color = new Color(PlayerPrefs.GetFloat(leviobraz.name + "sminkar"),
                						PlayerPrefs.GetFloat(leviobraz.name + "sminkag"),
                						PlayerPrefs.GetFloat(leviobraz.name + "sminkab"),
                						PlayerPrefs.GetFloat(leviobraz.name + "sminkaalpha")
                							);
        usta.color = new Color(PlayerPrefs.GetFloat(usta.name + "sminkar"),
                						PlayerPrefs.GetFloat(usta.name + "sminkag"),
                						PlayerPrefs.GetFloat(usta.name + "sminkab"),
                						PlayerPrefs.GetFloat(usta.name + "sminkaalpha")
                							);

    }

    public void gotosminka()
    {
        // Loads by build index, so the target scene must stay at index 10 in the build settings.
        SceneManager.LoadScene(10);
    }

    /// <summary>
    /// Called through IGameManager. It hides the quit panel, caches the player's animator in _anim,
    /// marks the manager Started and puts the stored name into the text field.
    /// </summary>
    public void Startup()
    {
        QuitPanel.SetActive(false);
        currentArrangementCanvas = livingRoomArrangementCanvas;
        _anim = Managers.Player.anim;
        status = ManagerStatus.Started;
        LoadName();
    }




    public void Partikal(bool after)
    {
        // true stops the after-shower particles, false starts them.
        if (after == true)
        {
            // Toggling emission only stops or resumes new particles; particles already alive
            // finish their lifetime.
            After.enableEmission = false;
        }
        else
            if (after == false)
        {
            After.enableEmission = true;
        }
    }


    void LateUpdate()
    {
        // LateUpdate runs after every Update. The timer therefore restarts from 0 on the first
        // frame the sapunica is off, and a later activation counts from zero again.
        if (!aktivnasapunica)
        {
            vremetrese = 0;
        }
    }

    void Update()
    {


        // Escape handling runs every frame, before the timer step.
        ButtonFunctions();



        // Each frame under the 10 limit starts a new dodajvreme run, and its first step adds that
        // frame's Time.deltaTime at once. At 60 frames per second about 0.0167 s is added per
        // frame, so the limit is reached after roughly 600 frames and the timer stops near 10.
        if (aktivnasapunica == true && vremetrese < 10)
        {
            StartCoroutine("dodajvreme");
        }
    }

    /// <summary>
    /// Only the step before the yield changes anything; the wait then ends the run.
    /// </summary>
    public IEnumerator dodajvreme()
    {
        vremetrese += Time.deltaTime;
        yield return new WaitForSeconds(0.01f);
    }

    void OnEnable()
    {
        // Room loading is delayed by 0.1 s instead of running inside OnEnable itself.
        StartCoroutine(LoadLastRoom1(0.1f));
        // The gift button is shown only while a reward video is available.
        if (!adsUnity.IMA_rewardVideo)
        {
            Gift.SetActive(false);
        }
        else
        {
            Gift.SetActive(true);
        }


    }

    void OnApplicationFocus(bool focus)
    {
        if (focus == true)
        {
            // Waith's wait ends on a later frame, so LoadLastRoom below restores the saved room
            // first and StartZ then tests the room it restored.
            StartCoroutine(Waith(0.0001f));
            LoadLastRoom();
            // With an arrangement open, or the wardrobe active while the mini-game panel is shown,
            // the icons LoadLastRoom just turned on are hidden again. The Settings animation then
            // plays and BobVolume is set to -80.
            if (Managers.Arrangement.isActiveArrangment == true || (Managers.Wardrobe.isActiveWarderobe == true && Managers.Room.MiniGamePanel.activeInHierarchy == true))
            {
                WarderobeIcon.SetActive(false);
                Open.SetActive(false);
                ArrangeIcon.SetActive(false);
                GoToGymIcon.SetActive(false);
                Guitar.SetActive(false);
                Play.SetActive(false);
                Managers.Player.anim.Play("Settings");
                Managers.Player.KarakterZvuk.SetFloat("BobVolume", -80);
            }
        }

        if (focus == false)
        {
            // Arrangement canvases are hidden on focus loss only while arrangement mode is on.
            if (Managers.Arrangement.isActiveArrangment == true)
            {
                ArrangeIcon.SetActive(false);
                livingRoomArrangementCanvas.SetActive(false);
                BedRoomArrangementCanvas.SetActive(false);
                KitchenArrangementCanvas.SetActive(false);
                WarderobeCanvas.SetActive(false);
                WCArrangementCanvas.SetActive(false);
            }
            // Stops the repeated Slip calls and removes the ZZZ objects before saving. It then
            // sets firstLaunch so that later starts take LoadLastRoom's saved-room path.
            Cancel();
            DestroyZEf(); 

            SaveLastRoom();
            PlayerPrefs.SetInt("firstLaunch", 1);
            PlayerPrefs.Save();
            // The curtain is put back at its open marker on every focus loss.
            Zavesa.transform.position = ZavesaOtvorena.position;
            Managers.Player.anim.Play("Settings");
        }

    }


    void OnDisable()
    {
        // Same teardown and save as losing focus, without touching the canvases, the curtain or
        // the animation.
        Cancel();
        DestroyZEf();
        SaveLastRoom();
        PlayerPrefs.SetInt("firstLaunch", 1);
        PlayerPrefs.Save();
    }


    public void Listen()
    {
        // Started by name, so StopCoroutine("slusaj") can stop it before its 0.1 s wait ends and
        // Listen plays.
        StartCoroutine("slusaj");
    }

    public IEnumerator slusaj()
    {
        yield return new WaitForSeconds(0.1f);
        Managers.Player.anim.Play("Listen");
    }

    public void Speak()
    {
        Managers.Player.anim.Play("Speak");
    }

    public void EndSpeak()
    {
        // Only sets the trigger; the animator's own transitions decide when the speech state ends.
        Managers.Player.anim.SetTrigger("PricaEnd");
    }

    public void LoadLastRoom()
    {
        // Without firstLaunch, the character is placed in the living room directly instead of
        // through goToLivingRoom, so none of that method's HUD, sound or button setup runs. The
        // living room is saved as the start room. Only focus loss and OnDisable write firstLaunch,
        // so this path repeats until one of them has happened.
        if (!PlayerPrefs.HasKey("firstLaunch"))
        {
            Character.SetActive(true);
            Character.transform.position = CharacterLivingRoomPostion;
            Character.transform.localScale = CharacterLivingRoomScale;
            Character.transform.rotation = Quaternion.Euler(CharacterLivingRoomRotation);

            livingRoom.SetActive(true);
            Kitchen.SetActive(false);
            WC.SetActive(false);
            BedRoom.SetActive(false);

            playHighLight.SetActive(true);
            eatHighLight.SetActive(false);
            wcHighLight.SetActive(false);
            sleepHighLight.SetActive(false);
            currentArrangementCanvas = livingRoomArrangementCanvas;
            lastLoadedRoom = Rooms.LivingRoom;
            SaveLastRoom();
        }
        else
        {
            // A missing "lastLoadedRoom" key reads as 0, which is the living room.
            lastLoadedRoom = (Rooms)PlayerPrefs.GetInt("lastLoadedRoom");
            switch (lastLoadedRoom)
            {
                case Rooms.LivingRoom:
                    goToLivingRoom();
                    break;
                case Rooms.Kitchen:
                    goToKitchen();
                    break;
                case Rooms.WC:
                    goToWC();
                    break;
                case Rooms.BedRoom:
                    goToBedRoom();
                    break;
                case Rooms.GymRoom:
                    goToGym();
                    break;
                case Rooms.Supermarket:
                    goToSupermarket();
                    break;
                default:
                    goToLivingRoom();
                    break;
            }
        }
    }

    /// <summary>
    /// Called by every room method, including gotoPresvlacenje, which leaves lastLoadedRoom
    /// unchanged and so saves the previous room again.
    /// </summary>
    public void SaveLastRoom()
    {
        PlayerPrefs.SetInt("lastLoadedRoom", (int)lastLoadedRoom);
        PlayerPrefs.Save();
    }

    public void goToLivingRoom()
    {
        // Layer 1 weight is 0 in the living room, kitchen and WC, and 0.8 in the bedroom.
        _anim.SetLayerWeight(1, 0.0f);
        aktivnasapunica = false;
        pada = false;
        // Every step before the OpenPause test runs even when OpenPause or wc.numberTwo later
        // blocks the switch.
        livinganim.Play("rotate");
        Shadows.SetActive(true);
        Managers.Arrangement.Beloafter.SetActive(false);
        Managers.Arrangement.Speeduppanel.SetActive(false);
        Managers.Arrangement.ThanksForWatching.SetActive(false);
        Managers.Arrangement.Speedup.SetActive(false);
        adsUnity.ShowBanner();
        Managers.Player.KarakterZvuk.SetFloat("BobVolume", 0);
        // The name is reloaded on each living room entry, with the current value as fallback.
        CharacterName = PlayerPrefs.GetString("CharacterName", CharacterName);
        CharacterNameTextField.text = CharacterName;
        DestroySapunica();
        minigamehud.SetActive(true);
        if (Managers.Player.isAwake == false)
        {
            // GameObject.Find only returns active objects, so an active object named "LampScript"
            // with a Toggle method must exist whenever the character is asleep here; the same call
            // is made in the kitchen, WC and bedroom methods.
            GameObject.Find("LampScript").SendMessage("Toggle");
        }
        PresvlacenjeRoom.SetActive(false);
        HudIkoniceDole.SetActive(true);
        MicObject.SetActive(true);
        if (Managers.Player.isAwake)
        {
            // The "Empty Iddle" state is played when all four needs are at 0, as in goToKitchen
            // and goToWC.
            if (Managers.Player.play.value == 0f && Managers.Player.eat.value == 0f && Managers.Player.wc.value == 0f &&
                Managers.Player.sleep.value == 0f)
            {
                Managers.Player.anim.Play("Empty Iddle");
            }
            else if (Managers.Room.speaktalk == true)
            {
                Debug.Log("slusa_Prica");
            }
            else
            {
                Managers.Player.anim.Play("1_Idle");
            }
        }
        else
        if (Managers.Player.isAwake == false)
        {
            Managers.Player.anim.Play("Sleep");
        }
        // Gym equipment, the ZZZ objects and the Slip repeat are cleared on every living room
        // entry.
        Tegovi1.SetActive(false);
        Tegovi2.SetActive(false);
        DestroyZEf();
        Cancel();
        TrakaIcon.SetActive(false);
        TegoviIcon.SetActive(false);
        SleepPotion.SetActive(false);
        GoToGymIcon.SetActive(true);
        // While the pause panel is open, only the steps above run: no sound plays, no room objects
        // swap and lastLoadedRoom keeps its value. While wc.numberTwo is true the same switch is
        // skipped, but the transition sound still plays.
        if (OpenPause == false)
        {
            GlobalAudioSource.clip = NexTRoom;
            GlobalAudioSource.Play();
            GlobalAudioSource.volume = 0.5f;

            if (Managers.Player.wc.numberTwo == false)
            {
                // These icons are set here and set again by the isAwake test below, which decides
                // their final state.
                Play.SetActive(true);
                Guitar.SetActive(true);
                ArrangeIcon.SetActive(false);
                WarderobeIcon.SetActive(true);
                Open.SetActive(true);
                ShowerEffect.SetActive(false);
                Managers.Arrangement.sapunn.enabled = false;
                playCollider.SetActive(true);
                headCollider.SetActive(true);
                handColliderLeft.SetActive(true);
                handColliderRight.SetActive(true);
                footCollider.SetActive(true);
                RepCollider.SetActive(true);
                eatCollider.SetActive(false);
                HUD.SetActive(true);
                if (Managers.Player.isAwake == false)
                {
                    Play.SetActive(false);
                    Guitar.SetActive(false);
                    ArrangeIcon.SetActive(false);
                    WarderobeIcon.SetActive(false);
                    Open.SetActive(false);
                    GoToGymIcon.SetActive(false);
                    // Asleep, the character is parked at PausePosition with the living room
                    // rotation, and its scale is left unchanged.
                    Character.transform.position = PausePosition;
                    Character.transform.rotation = Quaternion.Euler(CharacterLivingRoomRotation);
                }
                else
                {
                    Play.SetActive(true);
                    Guitar.SetActive(true);
                    ArrangeIcon.SetActive(true);
                    WarderobeIcon.SetActive(true);
                    Open.SetActive(true);
                    GoToGymIcon.SetActive(true);
                    Character.transform.position = CharacterLivingRoomPostion;
                    Character.transform.localScale = CharacterLivingRoomScale;
                    Character.transform.rotation = Quaternion.Euler(CharacterLivingRoomRotation);
                }
                livingRoom.SetActive(true);
                Kitchen.SetActive(false);
                WC.SetActive(false);
                PresvlacenjeRoom.SetActive(false);
                BedRoom.SetActive(false);
                Supermarket.SetActive(false);
                Gym.SetActive(false);

                playHighLight.SetActive(true);
                eatHighLight.SetActive(false);
                wcHighLight.SetActive(false);
                sleepHighLight.SetActive(false);
                currentArrangementCanvas = livingRoomArrangementCanvas;
                lastLoadedRoom = Rooms.LivingRoom;
                isInBedRoom = false;
                SaveLastRoom();
                // The button of the room already shown is disabled, and the other three stay
                // usable.
                PlayButton.interactable = false;
                SleepButton.interactable = true;
                WcButton.interactable = true;
                EatButton.interactable = true;
            }
        }

        // Runs even when the pause or numberTwo guard skipped the switch.
        konzola.enabled = true;
    }

    public void SaveName()
    {
        // Writes without calling PlayerPrefs.Save. The value reaches disk on the next Save, such
        // as on focus loss, OnDisable, Escape, Quit or NoQuit.
        PlayerPrefs.SetString("CharacterName", CharacterNameTextField.text);
    }
    public void KonzolaGasi()
    {
        konzola.enabled = false;
    }
    public void KonzolaPali()
    {
        konzola.enabled = true;
    }
    public void LoadName()
    {
        // The current CharacterName is the fallback, so with no stored name the field shows the
        // inspector value.
        CharacterName = PlayerPrefs.GetString("CharacterName", CharacterName);
        CharacterNameTextField.text = CharacterName;
    }

    public void goToKitchen()
    {
        _anim.SetLayerWeight(1, 0.0f);
        aktivnasapunica = false;
        pada = false;
        kitchenanim.Play("rotate");
        Shadows.SetActive(false);
        Managers.Arrangement.Beloafter.SetActive(false);
        Managers.Arrangement.Speeduppanel.SetActive(false);
        Managers.Arrangement.ThanksForWatching.SetActive(false);
        Managers.Arrangement.Speedup.SetActive(false);
        adsUnity.ShowBanner();
        Managers.Player.KarakterZvuk.SetFloat("BobVolume", 0);
        DestroySapunica();
        if (Managers.Player.isAwake == false)
        {
            GameObject.Find("LampScript").SendMessage("Toggle");
        }
        PresvlacenjeRoom.SetActive(false);
        HudIkoniceDole.SetActive(true);
        MicObject.SetActive(false);
        if (Managers.Player.isAwake)
        {
            if (Managers.Player.play.value == 0f && Managers.Player.eat.value == 0f && Managers.Player.wc.value == 0f &&
                Managers.Player.sleep.value == 0f)
            {
                Managers.Player.anim.Play("Empty Iddle");
            }
            else
                if (Managers.Room.speaktalk == true)
            {
                Debug.Log("slusa_Prica");
            }
            else
            {
                Managers.Player.anim.Play("1_Idle");
            }
        }
        else
        if (Managers.Player.isAwake == false)
        {
            Managers.Player.anim.Play("Sleep");
        }
        Tegovi1.SetActive(false);
        Tegovi2.SetActive(false);
        SleepPotion.SetActive(false);
        DestroyZEf();
        Cancel();
        GoToGymIcon.SetActive(false);
        TrakaIcon.SetActive(false);
        TegoviIcon.SetActive(false);
        minigamehud.SetActive(false);

        // Unlike in the living room, the kitchen pose is applied before the OpenPause test, so it
        // changes even while paused.
        if (Managers.Player.isAwake == false)
        {
            ArrangeIcon.SetActive(false);
            Character.transform.position = PausePosition;
        }
        else
        {
            ArrangeIcon.SetActive(true);
            Character.transform.position = CharacterKitchenPostion;
            Character.transform.localScale = CharacterKithchenScale;
            Character.transform.rotation = Quaternion.Euler(CharacterKitchenRotation);
        }
        if (OpenPause == false)
        {
            GlobalAudioSource.clip = NexTRoom;
            GlobalAudioSource.Play();
            GlobalAudioSource.volume = 0.5f;
            if (Managers.Player.wc.numberTwo == false)
            {
                Play.SetActive(false);
                Guitar.SetActive(false);
                WarderobeIcon.SetActive(false);
                Open.SetActive(false);
                playCollider.SetActive(true);
                headCollider.SetActive(true);
                handColliderLeft.SetActive(true);
                handColliderRight.SetActive(true);
                footCollider.SetActive(true);
                RepCollider.SetActive(true);
                eatCollider.SetActive(true);
                HUD.SetActive(true);
                livingRoom.SetActive(false);
                Kitchen.SetActive(true);
                WC.SetActive(false);
                BedRoom.SetActive(false);
                Supermarket.SetActive(false);
                Gym.SetActive(false);

                playHighLight.SetActive(false);
                eatHighLight.SetActive(true);
                wcHighLight.SetActive(false);
                sleepHighLight.SetActive(false);
                currentArrangementCanvas = KitchenArrangementCanvas;
                // Must be read before lastLoadedRoom is overwritten below. Coming from the
                // supermarket clears the cart first, and then the inventory's food is rebuilt by
                // hiding the containers, deleting the items and instantiating them again, in that
                // order.
                if (lastLoadedRoom == Rooms.Supermarket)
                {
                    Managers.FoodShelf.DestroyFoodFromCart();
                }
                Managers.Inventory.HideFoodContainers();
                Managers.Inventory.DeleteItems();
                Managers.Inventory.InstantiateItem();
                ShowerEffect.SetActive(false);
                lastLoadedRoom = Rooms.Kitchen;
                isInBedRoom = false;
                SaveLastRoom();
                PlayButton.interactable = true;
                SleepButton.interactable = true;
                WcButton.interactable = true;
                EatButton.interactable = false;
            }
        }
    }

    /// <summary>
    /// Started by goToWC. Emission is turned off at once. After one second it is turned back on
    /// only if base layer state is "Bathing Iddle", "Bathing end" or "Shake", so the particles show
    /// only when the character is still in a bathing state at that moment.
    /// </summary>
    public IEnumerator check()
    {
        After.enableEmission = false;
        yield return new WaitForSeconds(1f);
        if (Managers.Player.anim.GetCurrentAnimatorStateInfo(0).IsName("Bathing Iddle") || Managers.Player.anim.GetCurrentAnimatorStateInfo(0).IsName("Bathing end") || Managers.Player.anim.GetCurrentAnimatorStateInfo(0).IsName("Shake"))
        {
            After.enableEmission = true;
        }
        else
        {
            After.enableEmission = false;
        }

    }

    /// <summary>
    /// Switches the WC view to the shower. The WC camera and both lights go off, layer 2 takes over
    /// with "Bathingiddle", the character gets the shower pose, and of the touch colliders only the
    /// head collider stays active; CloseShower undoes these steps.
    /// </summary>
    public void gotoshower()
    {
        wccamera.SetActive(false);
        sapunicaslika.SetActive(false);
        _anim.SetLayerWeight(2, 100.0f);
        _anim.Play("Bathingiddle");
        Showersoba.SetActive(true);
        HudIkoniceDole.SetActive(false);
        ArrangeIcon.SetActive(false);
        svetlokada.SetActive(false);
        svetlolavabo.SetActive(false);
        Character.transform.position = showerpos;
        Character.transform.localScale = showerscale;
        Character.transform.rotation = Quaternion.Euler(showerrot);
        playCollider.SetActive(false);
        headCollider.SetActive(true);
        handColliderLeft.SetActive(false);
        handColliderRight.SetActive(false);
        footCollider.SetActive(false);
        RepCollider.SetActive(false);
        eatCollider.SetActive(false);
    }
    /// <summary>
    /// Also called at the start of goToWC, so entering the WC always resets the shower state and
    /// the WC pose, even when the shower was not open.
    /// </summary>
    public void CloseShower()
    {
        wccamera.SetActive(true);
        _anim.Play("1_Idle");
        sapunicaslika.SetActive(false);
        _anim.SetLayerWeight(2, 0.0f);
        Showersoba.SetActive(false);
        HudIkoniceDole.SetActive(true);
        ArrangeIcon.SetActive(true);
        DestroySapunica();
        playCollider.SetActive(true);
        headCollider.SetActive(true);
        handColliderLeft.SetActive(true);
        handColliderRight.SetActive(true);
        footCollider.SetActive(true);
        RepCollider.SetActive(true);
        eatCollider.SetActive(true);
        Character.transform.position = CharacterWCPostion;
        Character.transform.localScale = CharacterWCScale;
        Character.transform.rotation = Quaternion.Euler(CharacterWCRotation);
        // The lights come back only below 20, while goToWC tests 20 or lower. For example, at
        // exactly 20 CloseShower leaves them as they were, and goToWC then turns them on through
        // perizube.
        if (Managers.Player.wc.value < 20f)
        {
            svetlokada.SetActive(true);
            svetlolavabo.SetActive(true);
        }
    }





    /// <summary>
    /// Turned off while the shower is open, and turned back on by CloseShower.
    /// </summary>
    public GameObject wccamera;


    public void goToWC()
    {
        _anim.SetLayerWeight(2, 0.0f);
        // CloseShower runs first, so its "1_Idle" and WC pose can be replaced by the idle choice
        // and placement further down.
        CloseShower();
        _anim.SetLayerWeight(1, 0.0f);
        aktivnasapunica = false;
        pada = false;
        // perizube is also set by eating and is cleared only when the teeth are brushed, so once wc
        // has dropped to 20 or lower the lights stay on for later visits until then.
        if (Managers.Player.wc.value <= 20f)
        {
            perizube = true;
        }
        if (perizube == true)
        {
            svetlolavabo.SetActive(true);
            svetlokada.SetActive(true);
        }
        else
        {
            svetlolavabo.SetActive(false);
            svetlokada.SetActive(false);
        }
        wcanim.Play("rotate");
        Shadows.SetActive(false);
        Managers.Arrangement.Beloafter.SetActive(false);
        Managers.Arrangement.Speeduppanel.SetActive(false);
        Managers.Arrangement.ThanksForWatching.SetActive(false);
        Managers.Arrangement.Speedup.SetActive(false);
        adsUnity.ShowBanner();
        Managers.Player.KarakterZvuk.SetFloat("BobVolume", 0);

        // Started by name on each entry; check makes the one-second particle decision.
        StartCoroutine("check");


        after = false;
        // With an arrangement open, Settings plays here, but when the character is awake the idle
        // choice below replaces it unless speaktalk is set.
        if (Managers.Arrangement.isActiveArrangment == true)
        {
            Managers.Player.anim.Play("Settings");
            after = false;
        }
        if (Managers.Player.isAwake == false)
        {
            GameObject.Find("LampScript").SendMessage("Toggle");
        }
        PresvlacenjeRoom.SetActive(false);
        HudIkoniceDole.SetActive(true);
        MicObject.SetActive(false);
        if (Managers.Player.isAwake)
        {
            if (Managers.Player.play.value == 0f && Managers.Player.eat.value == 0f && Managers.Player.wc.value == 0f &&
                Managers.Player.sleep.value == 0f)
            {
                Managers.Player.anim.Play("Empty Iddle");
            }
            else
                if (Managers.Room.speaktalk == true)
            {
                Debug.Log("slusa_Prica");
            }
            else
            {
                Managers.Player.anim.Play("1_Idle");
            }
        }
        else
        if (Managers.Player.isAwake == false)
        {
            Managers.Player.anim.Play("Sleep");
        }
        Tegovi1.SetActive(false);
        Tegovi2.SetActive(false);
        SleepPotion.SetActive(false);
        DestroyZEf();
        GoToGymIcon.SetActive(false);
        Cancel();
        TrakaIcon.SetActive(false);
        TegoviIcon.SetActive(false);
        minigamehud.SetActive(false);

        // Unlike in the living room and kitchen, wc.numberTwo here only guards the icon and sound
        // changes. The WC is shown and saved whenever the pause panel is closed.
        if (OpenPause == false)
        {
            if (Managers.Player.wc.numberTwo == false)
            {
                Managers.Arrangement.Speeduppanel.SetActive(false);
                Managers.Arrangement.ThanksForWatching.SetActive(false);
                Managers.Arrangement.Speedup.SetActive(false);
                Play.SetActive(false);
                Managers.Arrangement.sapunn.enabled = false;
                Guitar.SetActive(false);
                WarderobeIcon.SetActive(false);
                ArrangeIcon.SetActive(false);
                Open.SetActive(false);

                GlobalAudioSource.clip = NexTRoom;
                GlobalAudioSource.Play();
                GlobalAudioSource.volume = 0.5f;
            }
            playCollider.SetActive(true);
            headCollider.SetActive(true);
            handColliderLeft.SetActive(true);
            handColliderRight.SetActive(true);
            footCollider.SetActive(true);
            RepCollider.SetActive(true);
            eatCollider.SetActive(false);
            HUD.SetActive(true);

            if (Managers.Player.isAwake)
            {
                // Awake, the WC opens with tablawc hidden, Zavesa at its open marker, the door
                // collider and sapunn enabled, and the shower object shown.
                toilet = false;
                print("1_ovde");
                tablawc.SetActive(false);
                Zavesa.transform.position = ZavesaOtvorena.position;

                ArrangeIcon.SetActive(true);

                vrata.enabled = true;
                Managers.Arrangement.sapunn.enabled = true;
                Shower.SetActive(true);
                Character.transform.position = CharacterWCPostion;
                Character.transform.localScale = CharacterWCScale;
                Character.transform.rotation = Quaternion.Euler(CharacterWCRotation);
                PlayButton.interactable = true;
                SleepButton.interactable = true;
                WcButton.interactable = false;
                EatButton.interactable = true;
            }
            else if (Managers.Player.isAwake == false)
            {
                // Asleep, the arrange icon is hidden and the character is parked at PausePosition.
                ArrangeIcon.SetActive(false);
                Character.transform.position = PausePosition;
            }

            livingRoom.SetActive(false);
            Kitchen.SetActive(false);
            WC.SetActive(true);
            BedRoom.SetActive(false);
            Supermarket.SetActive(false);
            Gym.SetActive(false);

            playHighLight.SetActive(false);
            eatHighLight.SetActive(false);
            wcHighLight.SetActive(true);
            sleepHighLight.SetActive(false);
            currentArrangementCanvas = WCArrangementCanvas;
            lastLoadedRoom = Rooms.WC;
            isInBedRoom = false;
            SaveLastRoom();

            DestroyZEf();
            Cancel();
        }
    }

    public void goToBedRoom()
    {
        // The bedroom's layer 1 weight; the living room, kitchen and WC set 0.
        _anim.SetLayerWeight(1, 0.8f);
        aktivnasapunica = false;
        pada = false;
        sleepanim.Play("rotate");
        Shadows.SetActive(false);
        adsUnity.ShowBanner();
        Managers.Player.KarakterZvuk.SetFloat("BobVolume", 0);
        // Prekidac is made usable on every bedroom entry.
        Prekidac.interactable = true;
        DestroySapunica();
        minigamehud.SetActive(false);
        if (Managers.Player.isAwake == false)
        {
            GameObject.Find("LampScript").SendMessage("Toggle");
        }
        PresvlacenjeRoom.SetActive(false);
        HudIkoniceDole.SetActive(true);
        MicObject.SetActive(false);
        Tegovi1.SetActive(false);
        Tegovi2.SetActive(false);
        SleepPotion.SetActive(false);
        DestroyZEf();
        Cancel();
        GoToGymIcon.SetActive(false);
        TrakaIcon.SetActive(false);
        TegoviIcon.SetActive(false);
        // The bedroom pose is applied before the guard, so the character is placed even when the
        // switch itself is skipped.
        Character.transform.position = CharacterBedRoomPostion;
        Character.transform.localScale = CharacterBedRoomScale;
        Character.transform.rotation = Quaternion.Euler(CharacterBedRoomRotation);

        // The switch is skipped while paused and also when the bedroom is already active, so
        // calling goToBedRoom again from the bedroom only repeats the steps above.
        if (OpenPause == false && BedRoom.activeInHierarchy == false)
        {
            if (Managers.Player.play.value == 0f && Managers.Player.eat.value == 0f && Managers.Player.wc.value == 0f &&
                Managers.Player.sleep.value == 0f)
            {
                Managers.Player.anim.Play("Empty Iddle");
            }
            DestroyZEf();
            Cancel();
            GlobalAudioSource.clip = NexTRoom;
            GlobalAudioSource.Play();
            GlobalAudioSource.volume = 0.5f;
            WarderobeIcon.SetActive(false);
            Open.SetActive(false);
            
            if (Managers.Player.wc.numberTwo == false)
            {
                Play.SetActive(false);
                Guitar.SetActive(false);
                // Awake with an arrangement open, the character is parked at PausePosition and the
                // arrange icon is hidden.
                if (Managers.Player.isAwake == true)
                {
                    if (Managers.Arrangement.isActiveArrangment == false)
                    {
                        Character.SetActive(true);
                        ArrangeIcon.SetActive(true);
                    }
                    else
                    {
                        Character.transform.position = PausePosition;
                        ArrangeIcon.SetActive(false);
                    }
                    if (Managers.Room.speaktalk == true)
                    {
                        Debug.Log("slusa_Prica");
                    }
                    else
                    {
                        Managers.Player.anim.Play("1_Idle");
                    }
                    DestroyZEf();
                    Cancel();
                }
                else
                if (Managers.Player.isAwake == false )
                {
                    // Asleep with no arrangement open, StartZ runs after 1 s and starts repeating
                    // Slip every 0.7 s while sleep is under 100. With an arrangement open, the
                    // character is hidden and the effects are cleared instead.
                    if(Managers.Arrangement.isActiveArrangment == false)
                    {
                        Character.SetActive(true);
                        StartCoroutine(Waith(1.0f));
                    }
                    else
                    {
                        Character.SetActive(false);
                        DestroyZEf();
                        Cancel();
                    }
                    Managers.Player.anim.Play("Sleep");
                    ArrangeIcon.SetActive(false);
                }
                HUD.SetActive(true);
                // In the bedroom, only the head collider stays active.
                playCollider.SetActive(false);
                headCollider.SetActive(true);
                handColliderLeft.SetActive(false);
                handColliderRight.SetActive(false);
                footCollider.SetActive(false);
                RepCollider.SetActive(false);
                eatCollider.SetActive(false);
                livingRoom.SetActive(false);
                Kitchen.SetActive(false);
                WC.SetActive(false);
                BedRoom.SetActive(true);
                Supermarket.SetActive(false);
                Gym.SetActive(false);

                playHighLight.SetActive(false);
                eatHighLight.SetActive(false);
                wcHighLight.SetActive(false);
                sleepHighLight.SetActive(true);
                currentArrangementCanvas = BedRoomArrangementCanvas;
                lastLoadedRoom = Rooms.BedRoom;
                isInBedRoom = true;
                ShowerEffect.SetActive(false);

                SaveLastRoom();
                PlayButton.interactable = true;
                SleepButton.interactable = false;
                WcButton.interactable = true;
                EatButton.interactable = true;
            }
        }
    }

    public void goToGym()
    {
        // The icon changes above the guard happen even while paused.
        HudIkoniceDole.SetActive(true);
        MicObject.SetActive(false);
        GoToGymIcon.SetActive(false);
        DestroyZEf();
        Cancel();
        WarderobeIcon.SetActive(false);
        Open.SetActive(false);
        TrakaIcon.SetActive(true);
        TegoviIcon.SetActive(true);
        ArrangeIcon.SetActive(false);
        if (OpenPause == false)
        {
            
            // The clip plays without setting the volume, so it uses whatever volume the last clip
            // left: 0.5 after another room, 0.3 after NextItem_func.
            GlobalAudioSource.clip = NexTRoom;
            GlobalAudioSource.Play();
            if (Managers.Player.wc.numberTwo == false)
            {
                ArrangeIcon.SetActive(false);
                Play.SetActive(false);
                Guitar.SetActive(false);
                WarderobeIcon.SetActive(false);
                Open.SetActive(false);
                // The character is hidden unless it is awake and no arrangement is open.
                if (Managers.Player.isAwake && Managers.Arrangement.isActiveArrangment == false)
                {
                    Character.SetActive(true);
                    if (Managers.Player.play.value == 0f && Managers.Player.eat.value == 0f && Managers.Player.wc.value == 0f &&
                         Managers.Player.sleep.value == 0f)
                    {
                        Managers.Player.anim.Play("Empty Iddle");
                    }
                    else
                    {
                        Managers.Player.anim.Play("1_Idle");
                    }

                }
                else
                {
                    Character.SetActive(false);
                }
                playCollider.SetActive(true);
                headCollider.SetActive(true);
                handColliderLeft.SetActive(true);
                handColliderRight.SetActive(true);
                footCollider.SetActive(true);
                RepCollider.SetActive(true);
                eatCollider.SetActive(false);
                HUD.SetActive(true);
                // Position and rotation are set but not scale, so the scale from the previous room
                // carries over.
                Character.transform.position = GymRPosition;
                Character.transform.rotation = Quaternion.Euler(GymRotation);
                livingRoom.SetActive(false);
                Kitchen.SetActive(false);
                WC.SetActive(false);
                BedRoom.SetActive(false);
                Supermarket.SetActive(false);
                Gym.SetActive(true);

                playHighLight.SetActive(false);
                eatHighLight.SetActive(false);
                wcHighLight.SetActive(false);
                sleepHighLight.SetActive(false);
                GymLight.SetActive(true);
                currentArrangementCanvas = GymArrangmentCanvas;
                ShowerEffect.SetActive(false);
                lastLoadedRoom = Rooms.GymRoom;
                isInBedRoom = false;
                SaveLastRoom();

                PlayButton.interactable = true;
                SleepButton.interactable = true;
                WcButton.interactable = true;
                EatButton.interactable = true;
                ArrangeIcon.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Hides rather than destroys: each active object tagged "sope-sphere" has its MeshRenderer and
    /// BoxCollider disabled, so each such object must have both. With no tagged objects,
    /// aktivnasapunica keeps its value.
    /// </summary>
    public void DestroySapunica()
    {
        GameObject[] sapuns = GameObject.FindGameObjectsWithTag("sope-sphere");
        foreach (GameObject item in sapuns)
        {
            aktivnasapunica = false;
            item.GetComponent<MeshRenderer>().enabled = false;
            item.GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// Enters the changing room. The ad banner is hidden, every touch collider is turned off, all
    /// rooms are hidden and PresvlacenjeRoom is shown. There is no OpenPause test, and
    /// lastLoadedRoom is not changed, so the room saved here is the previous one and a restart
    /// returns to it.
    /// </summary>
    public void gotoPresvlacenje()
    {
        Shadows.SetActive(false);
        adsUnity.HideBanner();
        Managers.Player.KarakterZvuk.SetFloat("BobVolume", 0);
        MicObject.SetActive(false);
        minigamehud.SetActive(false);
        GoToGymIcon.SetActive(false);
        DestroyZEf();
        Cancel();
        WarderobeIcon.SetActive(false);
        Open.SetActive(false);
        ArrangeIcon.SetActive(false);
        playCollider.SetActive(false);
        headCollider.SetActive(false);
        handColliderLeft.SetActive(false);
        handColliderRight.SetActive(false);
        footCollider.SetActive(false);
        RepCollider.SetActive(false);
        eatCollider.SetActive(false);
        Character.transform.position = PresvlacenjePostion;
        Character.transform.rotation = Quaternion.Euler(PresvlacenjeRotation);
        Character.transform.localScale = PresvlacenjeScale;
        livingRoom.SetActive(false);
        Kitchen.SetActive(false);
        WC.SetActive(false);
        BedRoom.SetActive(false);
        Supermarket.SetActive(false);
        Gym.SetActive(false);

        PresvlacenjeRoom.SetActive(true);
        playHighLight.SetActive(false);
        eatHighLight.SetActive(false);
        wcHighLight.SetActive(false);
        sleepHighLight.SetActive(false);
        GymLight.SetActive(true);
        ShowerEffect.SetActive(false);
        isInBedRoom = false;

        SaveLastRoom();
        ArrangeIcon.SetActive(false);
    }

    /// <summary>
    /// Shows the supermarket with the HUD hidden and the Settings animation, and saves it as the
    /// last room. Escape in the supermarket later leads to goToKitchen, which sees Supermarket in
    /// lastLoadedRoom and clears the cart.
    /// </summary>
    public void goToSupermarket()
    {
        Managers.Player.KarakterZvuk.SetFloat("BobVolume", -80);
        Tegovi1.SetActive(false);
        minigamehud.SetActive(false);
        Tegovi2.SetActive(false);
        GoToGymIcon.SetActive(false);
        TrakaIcon.SetActive(false);
        TegoviIcon.SetActive(false);
        SleepPotion.SetActive(false);

        Character.transform.position = CharacterSuperMarketPosition;
        HUD.SetActive(false);
        livingRoom.SetActive(false);
        Managers.Player.anim.Play("Settings");
        WC.SetActive(false);
        BedRoom.SetActive(false);
        Supermarket.SetActive(true);
        lastLoadedRoom = Rooms.Supermarket;
        isInBedRoom = false;

        SaveLastRoom();
        adsUnity.HideBanner();
    }

    /// <summary>
    /// Delays StartZ so that it sees the room and sleep state left by the current switch.
    /// </summary>
    public IEnumerator Waith(float time)
    {
        yield return new WaitForSeconds(time);
        StartZ();
    }




    /// <summary>
    /// Repeats Slip at once and then every 0.7 s only when the character is asleep, the bedroom is
    /// active and sleep is below 100; for example, sleep at 100 goes to Cancel instead. Each
    /// qualifying call adds another repeat, and Cancel removes them all.
    /// </summary>
    public void StartZ()
    {
        if (Managers.Player.isAwake == false && BedRoom.activeInHierarchy == true && Managers.Player.sleep.value < 100)
        {
            InvokeRepeating("Slip", 0, 0.7f);
        }
        else
        {
            Cancel();
        }
    }


    /// <summary>
    /// Target of StartZ's InvokeRepeating, which finds it by method name, so renaming it breaks the
    /// repeat.
    /// </summary>
    public void Slip()
    {
        StartCoroutine(Instantiate(0f));

    }

    /// <summary>
    /// Destroys every active object tagged "ZZZ"; Destroy takes effect at the end of the frame.
    /// </summary>
    public void DestroyZEf()
    {
        GameObject[] zEffects = GameObject.FindGameObjectsWithTag("ZZZ");
        if (zEffects != null)
        {
            foreach (GameObject item in zEffects)
            {
                Destroy(item);
            }
        }

    }

    /// <summary>
    /// CancelInvoke with no arguments stops every pending Invoke and InvokeRepeating on this
    /// component, not only Slip.
    /// </summary>
    public void Cancel()
    {
        CancelInvoke();
    }

    IEnumerator Instantiate(float time)
    {
        yield return new WaitForSeconds(1.0f);
    }

    void FixedUpdate()
    {

    }

    public void NextItem_func()
    {
        // The 0.3 volume stays on GlobalAudioSource until a room method sets it back to 0.5.
        GlobalAudioSource.clip = NextItem;
        GlobalAudioSource.volume = 0.3f;
        GlobalAudioSource.Play();
    }

    /// <summary>
    /// GetKeyDown is true only on the frame the key goes down, so a held key acts once.
    /// </summary>
    public void ButtonFunctions()
    {
        // Opening the pause panel needs no mini-game panel, no supermarket, no Ui panel and no
        // level-up canvas. When one of these blocks it, only the supermarket and Ui panel cases
        // below react, and otherwise Escape does nothing here.
        if (Input.GetKeyDown(KeyCode.Escape) && MiniGames.OpenMiniPanel == false && Supermarket.activeInHierarchy == false && Ui.OpenPanel == false && Managers.Level.levelUpCanvas.activeInHierarchy == false)
        {
            OpenPause = true;
            Play.SetActive(false);
            ArrangeIcon.SetActive(false);
            WarderobeIcon.SetActive(false);
            Open.SetActive(false);
            Guitar.SetActive(false);
            MicObject.SetActive(false);
            Volume.SetActive(false);
            TrakaIcon.SetActive(false);
            TegoviIcon.SetActive(false);
            konzola.enabled = false;
            WarderobeCanvas.SetActive(false);
            CoinsIcon.SetActive(false);
            Giftpanel.SetActive(false);

            GlobalAudioSource.clip = ShowerCurtainClose;
            GlobalAudioSource.Play();
            // Prefs and inventory are written when the panel opens, as well as on Quit and NoQuit.
            PlayerPrefs.Save();
            Managers.Inventory.Save();
            QuitPanel.SetActive(true);
            BedRoomArrangementCanvas.SetActive(false);
            KitchenArrangementCanvas.SetActive(false);
            livingRoomArrangementCanvas.SetActive(false);
            WCArrangementCanvas.SetActive(false);
            HudIkoniceDole.SetActive(false);
            Managers.Arrangement.SettingsPanel.SetActive(false);
            // Arrangement mode is closed and the character sound muted before the character is
            // parked.
            Managers.Arrangement.ArrangementMode(false);
            Managers.Player.KarakterZvuk.SetFloat("BobVolume", -80);
            // An open shower is closed first; the character then goes to PausePosition.
            if (Showersoba.activeSelf)
            {
                // Run before parking, because CloseShower moves the character to the WC pose.
                CloseShower();
            }
            Character.transform.position = PausePosition;
            Managers.Arrangement.ThanksForWatching.SetActive(false);
            _anim.Play("Settings");
        }
        else
            if (Supermarket.activeInHierarchy == true && Input.GetKeyDown(KeyCode.Escape))
        {
            // After 0.2 s the supermarket is left for the kitchen, which then clears the cart
            // because lastLoadedRoom still holds Supermarket.
            StartCoroutine(WaithSupermarket(0.2f));
        }
        else if (Ui.OpenPanel == true && Input.GetKeyDown(KeyCode.Escape))
        {
            // Ui.OpenPanel stays true for 0.3 s, so Escape presses in that window take this branch
            // again instead of opening the pause panel.
            StartCoroutine(WaithNovcici(0.3f));
        }
    }

    /// <summary>
    /// Saves prefs and inventory before Application.Quit, which has no effect inside the editor.
    /// </summary>
    public void Quit()
    {
        konzola.enabled = true;
        HudIkoniceDole.SetActive(true);
        Managers.Player.KarakterZvuk.SetFloat("BobVolume", -80);
        PlayerPrefs.Save();
        Managers.Inventory.Save();
        Application.Quit();
    }

    /// <summary>
    /// Returns from the mini-game panel to the living room pose, resets MiniGames.OpenMini to 0 and
    /// stores it. OpenMiniPanel is cleared only 2 s later by WaithFalse, so Escape cannot open the
    /// pause panel during that time.
    /// </summary>
    public void Exit()
    {
        if (!adsUnity.IMA_rewardVideo)
        {
            Gift.SetActive(false);
        }
        else
        {
            Gift.SetActive(true);
        }
        Managers.Player.KarakterZvuk.SetFloat("BobVolume", 0);
        Managers.Player.anim.Play("1_Idle");
        Character.transform.position = CharacterLivingRoomPostion;
        Character.transform.localScale = CharacterLivingRoomScale;
        MiniGamePanel.SetActive(false);
        konzola.enabled = true;
        HudCanvas.SetActive(true);
        MiniGames.OpenMini = 0;
        PlayerPrefs.SetInt("OpenMini", MiniGames.OpenMini);
        PlayerPrefs.Save();
        StartCoroutine(WaithFalse(2.0f));
    }

    /// <summary>
    /// Closes the pause panel and restores the layout of whichever room object is active, testing
    /// the living room, kitchen, WC, bedroom and gym in that order after the wardrobe restore.
    /// Asleep outside the bedroom, no room branch matches, so the character stays at PausePosition.
    /// </summary>
    public void NoQuit()
    {
        Managers.Player.KarakterZvuk.SetFloat("BobVolume", 0);
        konzola.enabled = true;
        OpenPause = false;
        HudIkoniceDole.SetActive(true);

        if (Managers.Arrangement.isActiveArrangment == true)
        {
            // Arrangement mode is closed rather than resumed.
            Managers.Arrangement.ArrangementMode(false);
        }

        if (Managers.Wardrobe.isActiveWarderobe == true)
        {
            Managers.Wardrobe.WardrobeMode(true);
            Character.transform.position = PresvlacenjePostion;
            Character.transform.localScale = PresvlacenjeScale;
            Play.SetActive(false);
            Guitar.SetActive(false);
            WarderobeIcon.SetActive(false);
            Open.SetActive(false);
            HudIkoniceDole.SetActive(false);
            ArrangeIcon.SetActive(false);
            WarderobeCanvas.SetActive(true);
        }
        if (Giftpanel.activeInHierarchy == true)
        {
            Giftpanel.SetActive(false);
            Gift.SetActive(true);
        }
        if (livingRoom.activeInHierarchy == true && Managers.Player.isAwake)
        {
            Character.transform.position = CharacterLivingRoomPostion;
            Character.transform.localScale = CharacterLivingRoomScale;
            Play.SetActive(true);
            Guitar.SetActive(true);
            WarderobeIcon.SetActive(true);
            Open.SetActive(true);
            Managers.Player.anim.Play("1_Idle");

        }
        else if (Kitchen.activeInHierarchy == true && Managers.Player.isAwake == true)
        {
            Character.transform.position = CharacterKitchenPostion;
            Character.transform.localScale = CharacterKithchenScale;
            Play.SetActive(false);
            Guitar.SetActive(false);
            WarderobeIcon.SetActive(false);
            Open.SetActive(false);
            Managers.Player.anim.Play("1_Idle");

        }
        else if (WC.activeInHierarchy == true && Managers.Player.isAwake && toilet == false)
        {
            Play.SetActive(false);
            Character.transform.position = CharacterWCPostion;
            Character.transform.localScale = CharacterWCScale;
            Guitar.SetActive(false);
            WarderobeIcon.SetActive(false);
            Open.SetActive(false);
            Managers.Player.anim.Play("1_Idle");

        }
        else if (BedRoom.activeInHierarchy == true)
        {
            Play.SetActive(false);
            Character.transform.position = CharacterBedRoomPostion;
            Character.transform.localScale = CharacterBedRoomScale;
            Guitar.SetActive(false);
            WarderobeIcon.SetActive(false);
            Open.SetActive(false);
            if (Managers.Player.isAwake == false)
            {
                HudIkoniceDole.SetActive(false);
                Debug.Log("test");
                _anim.Play("Sleep");
                // Asleep with Speeduppanel open, that panel is closed and Speedup is shown.
                if (Managers.Arrangement.Speeduppanel.activeInHierarchy == true)
                {
                    Managers.Arrangement.Speedup.SetActive(true);
                    Managers.Arrangement.Speeduppanel.SetActive(false);
                }
            }
            else
            {
                HudIkoniceDole.SetActive(true);
                _anim.Play("1_Idle");
            }
        }
        else
        if (toilet == false)
        {
            // The gym restore also needs toilet to be false.
            if (Gym.activeInHierarchy == true && Managers.Player.isAwake)
            {

                Play.SetActive(false);
                Character.transform.position = GymRPosition;
                Guitar.SetActive(false);
                WarderobeIcon.SetActive(false);
                Open.SetActive(false);
                TrakaIcon.SetActive(true);
                TegoviIcon.SetActive(true);

            }
        }
        // The arrange icon ends on when the character is awake and no wardrobe is active, and off
        // when the character is asleep.
        if (Managers.Player.isAwake)
        {
            if (Managers.Wardrobe.isActiveWarderobe == false)
            {
                ArrangeIcon.SetActive(true);
            }
        }
        else if (Managers.Player.isAwake == false)
        {
            ArrangeIcon.SetActive(false);
        }
        Volume.SetActive(true);
        CoinsIcon.SetActive(true);
        PlayerPrefs.Save();
        Managers.Inventory.Save();
        QuitPanel.SetActive(false);
        // The mic is shown again only in the living room, matching goToLivingRoom.
        if (livingRoom.activeInHierarchy == true)
        {
            MicObject.SetActive(true);
        }
    }

    IEnumerator WaithFalse(float time)
    {
        yield return new WaitForSeconds(time);
        MiniGames.OpenMiniPanel = false;
    }

    /// <summary>
    /// Clears OpenMiniPanel before switching to the kitchen.
    /// </summary>
    IEnumerator WaithSupermarket(float time)
    {
        yield return new WaitForSeconds(time);
        MiniGames.OpenMiniPanel = false;
        goToKitchen();
    }

    IEnumerator WaithNovcici(float time)
    {
        yield return new WaitForSeconds(time);
        Ui.OpenPanel = false;
    }


    /// <summary>
    /// Used by OnEnable for its 0.1 s delay before restoring the room.
    /// </summary>
    IEnumerator LoadLastRoom1(float time)
    {
        yield return new WaitForSeconds(time);
        LoadLastRoom();
    }


    /// <summary>
    /// Moves Zavesa to the world position of the ZavesaZatvorena marker; BuZavesa, goToWC and focus
    /// loss move it back to ZavesaOtvorena.
    /// </summary>
    public void ZatvorenaZavesa()
    {
        Zavesa.transform.position = ZavesaZatvorena.position;
    }

    public void BuZavesa()
    {
        Zavesa.transform.position = ZavesaOtvorena.position;
    }

    /// <summary>
    /// Must be started with StartCoroutine. Each run shows kapljice and hides it 2 s after that
    /// run's own start.
    /// </summary>
    public IEnumerator kapljicee()
    {
        kapljice.SetActive(true);
        yield return new WaitForSeconds(2f);
        kapljice.SetActive(false);
    }
}
