/*
 * Plays the character's sound clips and drives a few props and UI states, mostly through public
 * methods with no return value that other components or animation events call by name. Nearly
 * every sound method sets the clip and volume of one shared AudioSource and then calls Play, so
 * each call replaces whatever that source was playing. A few methods alternate or cycle between
 * clips using private bool flags. Counter methods write to the animator integer "brojacanim". Prop
 * methods show an object under conditions and start a timed coroutine that hides it again. The
 * source starts at volume zero, so nothing is heard until one of these methods sets a volume.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// RequireComponent makes sure an AudioSource exists on this GameObject, so the GetComponent call
/// in Awake cannot come back empty.
/// </summary>
[RequireComponent(typeof(AudioSource))]

public class CharacterSoundPlayer : MonoBehaviour {
    public GameObject food;
    public GameObject pastadnevna;
    public GameObject pasta;
    public AudioClip Empty;
    /// <summary>
    /// Toggled by PlayDrink to choose between its two clips, and reset to false in Awake.
    /// </summary>
    public bool mazenje;
    public AudioClip Patos;
    public AudioClip Pad;
    public AudioClip Pad0;
    public AudioClip Pad2;
    public AudioClip Anim_0;
    public AudioClip Anim_1;
    public AudioClip Anim_2;
    public AudioClip Anim_3;
    public AudioClip Anim_4;
    public AudioClip Anim_5;
    public AudioClip Anim_5_2;
    public AudioClip Anim_5_3;
    public AudioClip Anim_6;
    public AudioClip Punch;
    public AudioClip peva;
    public AudioClip Anim_6_2;
    public AudioClip Anim_10;
    public AudioClip Anim_12;
    public AudioClip Anim_13;
    public AudioClip Anim_14;
    public AudioClip Anim_16;
    public AudioClip Anim_17;
    public AudioClip Anim_18_2;
    public AudioClip Anim19;
    public AudioClip Anim19_1;
    public AudioClip Anim21;
    public AudioClip Anim22;
    public AudioClip Anim23;
    public AudioClip Anim24;
    public AudioClip Anim25;
    public AudioClip Anim26;
    public AudioClip Dancing1;
    public AudioClip Anim20;
    public AudioClip Hi, Hi2, Hi3, Hi4, Hi5;
    public AudioClip Jupi, Smeh, Tegovi, Tezi;
    public AudioClip ToiletFlush1;
    public AudioClip Drink;
    public AudioSource _audioSrc;
    public GameObject z5;
    public GameObject Parent;
    public GameObject EfekatVatra;
    public GameObject EfekatZvezdice;
    /// <summary>
    /// Exactly one of these flags is true at a time: hi starts true and Hii passes the true value
    /// along the chain.
    /// </summary>
    bool hi, hi2, hi3, hi4, hi5;

    /// <summary>
    /// Brojac is shared by BrojacZaDve and BrojacZaTri, so mixing the two calls continues from the
    /// same count.
    /// </summary>
    public int Brojac;
    public int Stomak;
    /// <summary>
    /// Toggled by Mazenjee; left at the default false, so the first call plays Anim_18_2.
    /// </summary>
    bool mazenjee;
    public void Awake ()
    {
        mazenje = false;
        hi = true;
        hi2 = false;
        hi3 = false;
        hi4 = false;
        hi5 = false;
        _audioSrc = GetComponent<AudioSource>();
        // Muted at start; each play method sets its own volume before calling Play.
        _audioSrc.volume = 0;
    }

    public void Mazenjee() {
        // Alternates on each call: first Anim_18_2, then peva, then Anim_18_2 again, and so on.
        if(!mazenjee)
        {
            _audioSrc.clip = Anim_18_2;
            mazenjee = true;
        }
        else if(mazenjee)
        {
            _audioSrc.clip = peva;
            mazenjee = false;
        }
        _audioSrc.volume = 0.6f;
        _audioSrc.Play ();
    }
    public void ustajebool()
    {
        // ustajebool and padabool only set Managers.Room.pada, to false and to true.
        Managers.Room.pada = false;
    }
    public void padabool()
    {
        Managers.Room.pada = true;
    }
    public void pastacetkica()
    {
        // pasta is shown only while animator layer 0 is in state "Pasta", the character is awake,
        // no arrangement, level-up or quit panel is active, wc.numberTwo is false and a Kitchen
        // exists.
        if (Managers.Player.anim.GetCurrentAnimatorStateInfo(0).IsName("Pasta") && !Managers.Arrangement.isActiveArrangment && Managers.Player.isAwake
        && !Managers.Level.levelUpCanvas.activeInHierarchy && !Managers.Player.wc.numberTwo && !Managers.Room.QuitPanel.activeInHierarchy && Managers.Room.Kitchen != null)
        {
            pasta.SetActive(true);
        }


        // The hide coroutine starts whether or not pasta was shown. Each call starts another
        // timer, so pasta is hidden 3 seconds after the call.
        StartCoroutine("ugasipastu");
    }
    IEnumerator ugasipastu()
    {
        yield return new WaitForSeconds(3f);
        pasta.SetActive(false);
    }


    public void pastadnevnaa()
    {
        // Unlike pastacetkica, this shows the object with no checks and hides it after 2 seconds.
        pastadnevna.SetActive(true);

        StartCoroutine("ugasipastudnevna");
    }
    IEnumerator ugasipastudnevna()
    {
        yield return new WaitForSeconds(2f);
        pastadnevna.SetActive(false);
    }
    public void foodenter()
    {
        // Same gating as pastacetkica, but the animator must be in "Hangry Iddle" and the gift
        // panel must also be closed. food is hidden 1 second after every call.
        if (Managers.Player.anim.GetCurrentAnimatorStateInfo(0).IsName("Hangry Iddle") && !Managers.Arrangement.isActiveArrangment && Managers.Player.isAwake
        && !Managers.Level.levelUpCanvas.activeInHierarchy && !Managers.Player.wc.numberTwo && !Managers.Room.QuitPanel.activeInHierarchy && !Managers.Room.Giftpanel.activeInHierarchy)
        {
            food.SetActive(true);
        }
        
        StartCoroutine("ugasi");
    }
    IEnumerator ugasi()
    {
        yield return new WaitForSeconds(1f);
        food.SetActive(false);
    }
    public void Slusaprica()
    {
        // Sets speaktalk, which DragFood checks to skip starting the eating animation. It also
        // blocks five room buttons and the arrangement entry. Neslusaprica sets all of them back
        // to enabled, whatever their earlier state.
        Managers.Room.speaktalk = true;
        Managers.Room.Prekidac.interactable = false;
        Managers.Room.PlayButton.interactable = false;
        Managers.Room.SleepButton.interactable = false;
        Managers.Room.WcButton.interactable = false;
        Managers.Room.EatButton.interactable = false;
        Managers.Arrangement.EnterArrang.enabled = false;
    }
    public void Neslusaprica()
    {
        Managers.Room.speaktalk = false;
        Managers.Room.PlayButton.interactable = true;
        Managers.Room.SleepButton.interactable = true;
        Managers.Room.WcButton.interactable = true;
        Managers.Room.EatButton.interactable = true;
        Managers.Room.Prekidac.interactable = true;
        Managers.Arrangement.EnterArrang.enabled = true;
    }
  

    public void UTULIMUZIKU()
    {
        _audioSrc.clip = Empty;

        // The source is muted when the WC object is inactive and wc.value is above 20. For
        // example, value 25 with WC hidden gives 0. A value of 20, or WC shown, gives 0.7.
        if (!Managers.Room.WC.activeInHierarchy && Managers.Player.wc.value>20)
        {
            _audioSrc.volume = 0f;
        }
        else
        {
            _audioSrc.volume = 0.7f;
        }

        _audioSrc.Play();
    }


    public void BrojacZaDve()
    {
        // The count runs 1, 2, then on the third call fires "Vrati" and resets to 0, so
        // "brojacanim" receives 1, 2, 0, 1, and so on.
        Brojac++;
        if (Brojac > 2)
        {
            Managers.Player.anim.SetTrigger("Vrati");
            Brojac = 0;
        }

        Managers.Player.anim.SetInteger("brojacanim", Brojac);
    }
    public void Stomakdve()
    {
        // Alternates 1, 0, 1, 0 and writes to the same "brojacanim" parameter as the Brojac
        // methods.
        Stomak++;
        if (Stomak > 1)
        {
            Stomak = 0;
        }

        Managers.Player.anim.SetInteger("brojacanim", Stomak);
    }
    public void BrojacZaTri()
    {
        // Like BrojacZaDve but wraps after 3, giving 1, 2, 3, 0 and firing "Vrati" on the wrap.
        Brojac++;
        if (Brojac > 3)
        {
            Managers.Player.anim.SetTrigger("Vrati");
            Brojac = 0;
        }

        Managers.Player.anim.SetInteger("brojacanim", Brojac);
    }

    public void Patoss()
    {
        _audioSrc.clip = Patos;
        _audioSrc.volume = 0.2f;
        _audioSrc.Play();
    }

    public void Padapocetak()
    {
        _audioSrc.clip = Pad0;
        _audioSrc.volume = 0.6f;
        _audioSrc.Play();
    }

    public void Pada()
    {
        _audioSrc.clip = Pad;
        _audioSrc.volume = 0.6f;
        _audioSrc.Play();
    }
    public void pevanje()
    {
        _audioSrc.clip = peva;
        _audioSrc.volume = 0.6f;
        _audioSrc.Play();
    }
    public void Padakraj()
    {
        _audioSrc.clip = Pad2;
        _audioSrc.volume = 0.6f;
        _audioSrc.Play();
    }

    public void Smile()
    {
        _audioSrc.clip = Smeh;
        _audioSrc.volume = 0.8f;
        _audioSrc.Play();
    }

    public void Dancing()
    {
        _audioSrc.clip = Dancing1;
        _audioSrc.volume = 0.5f;
        _audioSrc.Play();
    }

    public void EmptySound()
    {
        _audioSrc.clip = Empty;
        _audioSrc.volume = 0.2f;
        _audioSrc.Play();
    }


    public void Hii()
    {
        
        // Each call plays the clip for the true flag and moves the flag on: Hi, Hi2, Hi3, Hi4,
        // Hi5, then back to Hi.
        if (hi)
        {
            _audioSrc.clip = Hi;
            hi = false;
            hi2 = true;
        }
        else if (hi2)
        {

            _audioSrc.clip = Hi2;
            hi2 = false;
            hi3 = true;
        }
        
        else if(hi3)
        {
            _audioSrc.clip = Hi3;
            hi3 = false;
            hi4 = true;
        }
        else if(hi4)
        {
            _audioSrc.clip = Hi4;
            hi4 = false;
            hi5 = true;
        }
        else if(hi5)
        {
            _audioSrc.clip = Hi5;
            hi5 = false;
            hi = true;
        }

        _audioSrc.volume = 0.8f;
        _audioSrc.Play();
    }

    public void Jupii()
    {
        _audioSrc.clip = Jupi;
        _audioSrc.volume = 0.8f;
        _audioSrc.Play();
    }

    public void PlayAnim_0(){
        _audioSrc.volume = 0.6f;
        _audioSrc.clip = Anim_0;
        _audioSrc.Play();
    }
    public void PlayAnim_1()
    {
        // While MiniGames.OpenMiniPanel is set, Anim_1 still plays but at volume 0.
        if (!MiniGames.OpenMiniPanel)
        {
            _audioSrc.volume = 1f;
        }
        else
        {
            _audioSrc.volume = 0f;
        }
      
        _audioSrc.clip = Anim_1;
        
        _audioSrc.Play();
    }
    public void PlayAnim_2()
    {
        _audioSrc.clip = Anim_2;
        _audioSrc.volume = 0.5f;
        _audioSrc.Play();
    }
    public void PlayAnim_tegovi()
    {
        _audioSrc.clip = Tegovi;
        _audioSrc.volume = 0.1f;
        _audioSrc.Play();
    }

    public void Tezii()
    {
        _audioSrc.clip = Tezi;
        _audioSrc.volume = 0.5f;
        _audioSrc.Play();
    }
    public void PlayAnim_3(){
        _audioSrc.clip = Anim_3;
        _audioSrc.volume = 0.5f;
        _audioSrc.Play();
    }
    public void PlayAnim_4(){
        _audioSrc.clip = Anim_4;
        _audioSrc.volume = 0.5f;
        _audioSrc.Play();
    }
    public void PlayAnim_5()
    {
        _audioSrc.clip = Anim_5;
        _audioSrc.volume = 0.8f;
        _audioSrc.Play();
    }
    public void PlayAnim_5_2()
    {
        _audioSrc.clip = Anim_5_2;
        _audioSrc.volume = 0.5f;
        _audioSrc.Play();
    }
    public void PlayAnim_5_3()
    {
        _audioSrc.clip = Anim_5_3;
        _audioSrc.volume = 0.5f;
        _audioSrc.Play();
    }
    /// <summary>
    /// PlayAnim_8 plays the Anim_1 clip, at 0.5 volume and with no mini-panel check.
    /// </summary>
    public void PlayAnim_8()
    {
        _audioSrc.clip = Anim_1;
        _audioSrc.volume = 0.5f;
        _audioSrc.Play();
    }
    public void PlayAnim_6()
    {
        _audioSrc.clip = Anim_6;
        _audioSrc.volume = 0.8f;
        _audioSrc.Play();
    }
    public void Punchh()
    {
        _audioSrc.clip = Punch;
        _audioSrc.volume = 0.8f;
        _audioSrc.Play();
    }
    public void PlayAnim_6_2()
    {
        _audioSrc.clip = Anim_6_2;
        _audioSrc.volume = 0.5f;
        // PlayOneShot layers Anim_6_2 over anything already playing instead of restarting the
        // source. Its 0.5 scale multiplies the 0.5 source volume, so the clip is heard at 0.25.
        _audioSrc.PlayOneShot(Anim_6_2, 0.5f);
    }
    public void PlayAnim_10()
    {
        _audioSrc.clip = Anim_10;
        _audioSrc.volume = 0.5f;
        _audioSrc.Play();
    }
    public void PlayAnim_12()
    {
        _audioSrc.clip = Anim_12;
        _audioSrc.volume = 0.5f;
        _audioSrc.Play();
    }
    public void PlayAnim_13()
    {
        _audioSrc.clip = Anim_13;
        _audioSrc.volume = 0.5f;
        _audioSrc.Play();
    }
    public void PlayAnim_14()
    {
        _audioSrc.clip = Anim_14;
        _audioSrc.volume = 0.5f;
        _audioSrc.Play();
    }
    public void PlayAnim_16()
    {
        _audioSrc.clip = Anim_16;
        _audioSrc.volume = 0.5f;
        _audioSrc.Play();
    }
    public void PlayAnim_17()
    {
        _audioSrc.clip = Anim_17;
        _audioSrc.volume = 0.5f;
        _audioSrc.Play();
    }
    public void PlayAnim_18_2()
    {
        _audioSrc.clip = Anim_18_2;
        _audioSrc.volume = 0.5f;
        // loop is only ever written here in this class, so it stays false for every later clip
        // played on this source.
        _audioSrc.loop = false;
        _audioSrc.Play();
    }
    public void PlayAnim_19()
    {
        _audioSrc.clip = Anim19;
        _audioSrc.volume = 0.2f;
        _audioSrc.Play();
    }
    public void PlayAnim_19_1()
    {
        _audioSrc.clip = Anim19_1;
        _audioSrc.volume = 0.12f;
        _audioSrc.Play();
    }
    public void PlayAnim_20()
    {
        _audioSrc.clip = Anim20;
        _audioSrc.volume = 0.5f;
        _audioSrc.Play();
    }
    public void PlayAnim_21()
    {
        _audioSrc.clip = Anim21;
        _audioSrc.volume = 0.5f;
        _audioSrc.Play();
    }
    public void PlayAnim_22()
    {
        _audioSrc.clip = Anim22;
        _audioSrc.volume = 0.5f;
        _audioSrc.Play();
    }
    public void PlayAnim_23()
    {
        _audioSrc.clip = Anim23;
        _audioSrc.volume = 0.5f;
        _audioSrc.Play();
    }
    public void PlayAnim_24()
    {
        _audioSrc.clip = Anim24;
        _audioSrc.volume = 0.5f;
        _audioSrc.Play();
    }
    public void PlayAnim_25()
    {
        _audioSrc.clip = Anim25;
        _audioSrc.volume = 0.5f;
        _audioSrc.Play();
    }
    public void PlayAnim_26()
    {
        _audioSrc.clip = Anim26;
        _audioSrc.volume = 0.8f;
        _audioSrc.Play();
    }
    public void PlayDrink()
    {
        // Alternates between Drink and Anim_17 on successive calls, using mazenje to remember
        // which comes next.
        if (!mazenje)
        {
            _audioSrc.clip = Drink;
            _audioSrc.volume = 0.5f;
            _audioSrc.Play();
            mazenje = true;
        }
        else if (mazenje)
        {
            _audioSrc.clip = Anim_17;
            _audioSrc.volume = 0.5f;
            _audioSrc.Play();
            mazenje = false;
        }

    }
    public void ToiletFlush()
    {
        _audioSrc.clip = ToiletFlush1;
        _audioSrc.volume = 0.5f;
        _audioSrc.Play();
    }
    public void TurnOf()
    {
        // Only deactivates the two effect objects; nothing here activates them again.
        EfekatVatra.SetActive(false);
        EfekatZvezdice.SetActive(false);
    }
}
