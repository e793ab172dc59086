/*
 * Plays click animations on anima: Klik1 and Klik2 always return to "pocetno" after 0.2 s, while
 * Klik does so only in the living room and elsewhere leaves the "kliknuto" state showing.
 */
using UnityEngine;
using System.Collections;

public class Iconclick : MonoBehaviour {
    public Animator anima;
    public void Klik()
    {
        if (Managers.Room.livingRoom.activeInHierarchy)
        {
            anima.Play("klik");
            StartCoroutine("Wait2");
        }
        else
        {
            anima.Play("kliknuto");
        }
    }



    public void Klik1()
    {
        anima.Play("klik 1");
        StartCoroutine("Wait2");
    }
    public void Klik2()
    {
        anima.Play("klik");
        StartCoroutine("Wait2");
    }

   IEnumerator Wait2()
    {
         yield return new WaitForSeconds(0.2f);

       anima.Play("pocetno");

    }
}
