/*
 * Switches the scene between night and day, with the light's enabled state standing for the
 * character being awake. Start matches the light to the saved awake flag, and Toggle flips it.
 * Going dark puts the character to sleep and brings in the camera zoom, audio, black screen, stars
 * and speed-up button; lighting up reverses these and wakes the character. Extra lights follow the
 * main one, and a click passes OnMouseDown's screen checks before toggling.
 */
using UnityEngine;

/// <summary>
/// The SphereCollider receives the clicks for OnMouseDown.
/// </summary>
[RequireComponent(typeof(SphereCollider), typeof(Light))]
public class LightToggle : MonoBehaviour
{
    public Light[] moreLights;
    /// <summary>
    /// Both default to 1.15, so as set here the two branches in Start give the same ambient
    /// intensity.
    /// </summary>
    public static float ambientIntensityON = 1.15F;
    public static float ambientIntensityOFF = 1.15f;

    private Light lightToToggle;
    private Animator _anim;
    public Animator lamp;

    public ParticleSystem stars;
    public GameObject blackscreen;
    public GameObject lighteffect;

    private AudioSource _toogleSound;

    public AudioSource _audioSrc;

    public AudioClip Play;

    public Animator Spavacakamera;


    /// <summary>
    /// Fetched in Awake so that Start and Toggle can use them.
    /// </summary>
    public void Awake()
    {
        lightToToggle = GetComponent<Light>();
        _toogleSound = GetComponent<AudioSource>();
    }

    public void Start()
    {
        lightToToggle.enabled = Managers.Player.isAwake;


        if (Managers.Player.isAwake)
        {
            RenderSettings.ambientIntensity = ambientIntensityON;

        }
        else
        {
            RenderSettings.ambientIntensity = ambientIntensityOFF;
        }

        _anim = Managers.Player.anim;
    }

    public void Toggle()
    {

        _toogleSound.Play();

        if (lightToToggle.enabled)
        {
           	StartCoroutine( Managers.Room.Waith(5));
            print("enabled");
            lightToToggle.enabled = false;
            Managers.Player.isAwake = false;
            Managers.Player.sleep.IncSleepValue();
           
            _audioSrc.clip = Play;
            _audioSrc.volume = 1;
            _audioSrc.Play();
            Spavacakamera.Play("bedroomzoom");
            _anim.Play("Sleep Start");
            Managers.Room.HudIkoniceDole.SetActive(false);
            Managers.Arrangement.Speedup.SetActive(true);
            blackscreen.SetActive(true);

           
            
            // isAwake was set false just above, so this reduces to whether a reward video is
            // ready.
            if (adsUnity.IMA_rewardVideo && !Managers.Player.isAwake)
            {
                Managers.Arrangement.Dugmevideo.SetActive(true);
            }
            else
            {
                Managers.Arrangement.Dugmevideo.SetActive(false);
            }


            lighteffect.SetActive(false);
            stars.enableEmission = true;
            lamp.Play("off");
            Managers.Room.ArrangeIcon.SetActive(false);
        }
        else
        {
            Spavacakamera.SetTrigger("tonormal");
          
            Managers.Room.HudIkoniceDole.SetActive(true);
            print("dis");
            Managers.Room.DestroyZEf();
            Managers.Room.Cancel();
            lightToToggle.enabled = true;
            Managers.Player.isAwake = true;
            Managers.Player.sleep.DecSleepValue();
            Managers.Player.anim.Play("Sleep Wake");

            blackscreen.SetActive(false);
            Managers.Arrangement.Speedup.SetActive(false);
            lighteffect.SetActive(true);
            stars.enableEmission = false;
            lamp.Play("on");
            Managers.Room.ArrangeIcon.SetActive(true);
        }



        // Runs after either branch so every extra light matches the new state.
        for (int i = 0; i < moreLights.Length; i++)
        {
            moreLights[i].enabled = lightToToggle.enabled;
        }

    }

    public void OnMouseDown()
    {


        if (!Managers.Room.OpenPause && !Managers.Arrangement.isActiveArrangment && !Managers.Level.levelUpCanvas.activeInHierarchy && !Managers.Arrangement.Speeduppanel.activeInHierarchy && !Managers.Arrangement.ThanksForWatching.activeInHierarchy && !Managers.Room.speaktalk)
        {

            Toggle();
            // Called after Toggle so it sees the updated awake flag; Lampa calls Toggle without
            // this step.
            Managers.Player.sleep.IncDecSleepValue();
        }
    }
}
