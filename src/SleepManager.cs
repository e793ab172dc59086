/*
 * Runs a 0–100 sleep meter shown on a slider and a percentage text. IncSleepValue and
 * DecSleepValue each stop the opposite coroutine, then start their own only if no handle is
 * stored. Through these methods, filling and draining never run at the same time. IncDecSleepValue
 * picks the direction from the player's awake state and then stores that state. Each frame, Update
 * reads the value to show or hide the switch object and lamp collider, and to set the "Spavaj"
 * animator parameter.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SleepManager : MonoBehaviour
{

    public Slider slid;
    public Text percentageText;

    public float value;
    public float incValue;
    public float incSpeed;
    public float decSpeed;


    public SphereCollider lampa;
    

    public bool incValueCoroutineIsRunning = false;
    public bool decValueCoroutineIsRunning = false;

    public Coroutine IncValueCorutine;
    public Coroutine DecValueCorutine;



    void Update()
    {
        // At 80 or more, or while either panel is showing, the switch and lamp are hidden. Below
        // 80, they come back only when no arrangement is active.
        if((value >= 80)||(Managers.Arrangement.Speeduppanel.activeInHierarchy|| Managers.Arrangement.ThanksForWatching.activeInHierarchy))
        {
            Managers.Arrangement.prekidac.SetActive(false);
            lampa.enabled = false;
        }
        else if(!Managers.Arrangement.isActiveArrangment)
        {
            Managers.Arrangement.prekidac.SetActive(true);
            lampa.enabled = true;
        }
        if (Managers.Room.BedRoom.activeInHierarchy && value>=100 && !Managers.Level.levelUpCanvas.activeInHierarchy )
        {
          
        }
        // At exactly 20 neither branch runs, so "Spavaj" keeps its previous value.
        if (value < 20 && !Managers.Level.levelUpCanvas.activeInHierarchy && !Managers.Room.BedRoom.activeInHierarchy )
        {
           Managers.Player.anim.SetFloat("Spavaj", 1);
     
        }
        else if (value > 20)
        {
          
            Managers.Player.anim.SetFloat("Spavaj", 0);  
        }
    }

    public IEnumerator IncValue()
    {
        incValueCoroutineIsRunning = true;
        // Runs at most incValue + 1 steps and stops at 100. With value 95 and incValue 10, it
        // stops after 5 steps and grants 5 XP.
        for (int i = 0; (i <= incValue) && (value < 100); i++)
        {
            value++;
            slid.value = value;
            SetPercentageText();
            Managers.Level.addXp(1);
            yield return new WaitForSeconds(incSpeed);

        }

        incValueCoroutineIsRunning = false;
        // Cleared when the fill ends by itself too, so IncSleepValue can start the next one.
        IncValueCorutine = null;

    }
    public IEnumerator DecValue()
    {

        decValueCoroutineIsRunning = true;
        while (value > 0)
        {
            value--;
            slid.value = value;
            SetPercentageText();
            // At 10 or below, every drain tick replays "Iddle Sleep" while the player is awake.
            if (value <= 10)
            {
                if (Managers.Player.isAwake)
                {
                 
                    Managers.Player.anim.Play("Iddle Sleep");
                }
            }

            yield return new WaitForSeconds(decSpeed);
        }

        decValueCoroutineIsRunning = false;
        // Clearing the handle lets DecSleepValue start a new drain later.
        DecValueCorutine = null;

    }
    public void SetPercentageText()
    {
        // Refresh Percentage text
        percentageText.text = Mathf.Clamp(value, 0f, 100f).ToString("F0") + " %";
    }
    public void IncSleepValue()
    {
       
        if (DecValueCorutine != null)
        {
            StopCoroutine(DecValueCorutine);
            DecValueCorutine = null;
        }  
         if (IncValueCorutine == null)
         {
             IncValueCorutine = StartCoroutine(IncValue());
         }
        
    }
    public void DecSleepValue()
    {
        // The slider and text are refreshed before the drain starts, so they show the current
        // value at once.
        Managers.Room.DestroyZEf();
        slid.value = value;
        SetPercentageText();

        if (IncValueCorutine != null)
        {
            StopCoroutine(IncValueCorutine);
            IncValueCorutine = null;
        }
        if (DecValueCorutine == null)
        {
            DecValueCorutine = StartCoroutine(DecValue());
        }

    }
    public void IncDecSleepValue()
    {
        SetPercentageText();
        if (Managers.Player.isAwake == false)
        {
          
            Debug.Log("Spava");
            IncSleepValue();
        }
        else if (Managers.Player.isAwake)
        {
            DecSleepValue();
        }
        // The awake state is saved after the direction is chosen, under the key "isAwake".
        PrefsManager.SetBool("isAwake", Managers.Player.isAwake);
        
    }

}
