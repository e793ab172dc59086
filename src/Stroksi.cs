/*
 * Keeps a level that is restored from PlayerPrefs on Awake and saved back every frame. Each Update
 * starts two flag-gated coroutines: one subtracts one and the other sets the level to 100. Each
 * flag stays set for DecSpeed seconds.
 */
using UnityEngine;
using System.Collections;

public class Stroksi : MonoBehaviour
{
    public int DecSpeed;
    /// <summary>
    /// Because this is static, every Stroksi instance reads and changes one shared value.
    /// </summary>
    public static int StrokaLevel;
    public int StrokaLevelPreuzimanje;
    public bool decValueRunning;
    public bool incValueRunning;

    void Awake()
    {
        StrokaLevel = PlayerPrefs.GetInt("StrokaLevel1", StrokaLevel);
    }

    void Update()
    {
        INcDec();
        StrokaLevelFunc();
    }

    IEnumerator DecValue()
    {
        decValueRunning = true;

        StrokaLevel = StrokaLevel - 1;

        yield return new WaitForSeconds(DecSpeed);

        decValueRunning = false;
    }

    IEnumerator IncValue()
    {
        incValueRunning = true;

        StrokaLevel = 100;

        yield return new WaitForSeconds(DecSpeed);

        incValueRunning = false;
    }

    public void IncStrokaValue()
    {
        if (!incValueRunning)
        {
            StartCoroutine(IncValue());
        }
    }
    public void DecWCValue()
    {
        if (!decValueRunning)
        {
            StartCoroutine(DecValue());
        }
    }

    void INcDec()
    {
        // The decrement runs before the reset, so in a frame where both gates are open the level
        // ends at 100.
        DecWCValue();
        IncStrokaValue();
    }

    void StrokaLevelFunc()
    {
        PlayerPrefs.SetInt("StrokaLevel1", StrokaLevel);
    }
}
