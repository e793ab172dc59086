/*
 * Runs a 0–100 WC meter shown on a slider and a percentage text. IncWCValue sets how much to add
 * and starts a fill unless one is flagged as running. It also starts the drain if none is running,
 * so filling and draining can step the value in opposite directions at the same time. Each frame,
 * Update fades the alpha of the Stroka material and sets the "Wc" animator parameter from the
 * value.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class WCManager : MonoBehaviour
{
    public Slider slid;
    public Text percentageText;

    public float value;
    public float incValue;
    public float incSpeed;
    public float decSpeed;


    public bool incValueCoroutineIsRunning = false;
    public bool decValueCoroutineIsRunning = false;


    [HideInInspector]
    public Coroutine IncValueCorutine;
    [HideInInspector]
    public Coroutine DecValueCorutine;

    public bool numberTwo;


    public Animator cutrainAnim;

    public Transform Zavesa;
    public Transform ZavesaOtvorena;
    public Transform ZavesaZatvorena;

    public Material Stroka;

    public float beta;


    void Update()
    {


        
        if (value <= 30)
        {
            // Alpha is 1 minus value/100, so it is 0.7 at 30 and 1 at 0. Above 30, alpha is set
            // from the old beta before beta becomes 0, so the first frame keeps the last fade and
            // later frames use 0.
            beta = 1 - value / 100;
            Stroka.color = new Color(1, 1, 1, beta);
        }
        else
        {
            Stroka.color = new Color(1, 1, 1, beta);
            beta = 0;
        }

        if (value <= 20)
        {
            Managers.Player.anim.SetFloat("Wc", 1);

        }
        else
        {
            Managers.Player.anim.SetFloat("Wc", 0);
        }

       
    }

    public IEnumerator IncValue()
    {
        incValueCoroutineIsRunning = true;
        // Runs at most incValue + 1 steps and stops at 100. Each step adds 1 XP.
        for (int i = 0; (i <= incValue) && (value < 100); i++)
        {
            value++;
            slid.value = value;
            SetPercentageText();
            Managers.Level.addXp(1);
            yield return new WaitForSeconds(incSpeed);
        }

        incValueCoroutineIsRunning = false;

    }

    public IEnumerator DecValue()
    {

        decValueCoroutineIsRunning = true;
        while (value > 0)
        {
            value--;
            slid.value = value;
            SetPercentageText();
            yield return new WaitForSeconds(decSpeed);
        }
        // These checks run once, after the drain loop ends with the value at zero or below.
        if (value <= 20)
        {

            Managers.Player.anim.SetFloat("Wc", 1);
        }
        else
        {
            Managers.Player.anim.SetFloat("Wc", 0);
        }

        if ((value <= 15) && Managers.Player.isAwake && !Managers.Room.isInBedRoom && !Managers.Room.WC.activeInHierarchy && !Managers.Level.levelUpCanvas.activeInHierarchy)
        {
            Managers.Player.anim.Play("Iddle WC");
           
        }

     

        decValueCoroutineIsRunning = false;

    }

    public void SetPercentageText()
    {
        // Refresh Percentage text
        percentageText.text = Mathf.Clamp(value, 0f, 100f).ToString("F0") + " %";
    }

    public void IncWCValue(float val)   
    {

        incValue = val;
        // Unity runs a coroutine up to its first yield inside StartCoroutine, so the running flag
        // is already set before any later call checks it.
        if (!incValueCoroutineIsRunning)
        {
            StartCoroutine(IncValue());
        }

        SetPercentageText();
        if (!decValueCoroutineIsRunning)
        {
            DecWCValue();
        }

    }

    public void DecWCValue()
    {
        slid.value = value;
        SetPercentageText();
        if (!decValueCoroutineIsRunning)
        {
            StartCoroutine(DecValue());
        }


    }
}
