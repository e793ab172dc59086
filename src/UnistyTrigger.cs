/*
 * Handles bubble and soap contacts on one foam object and clears the foam afterwards. Unistivac
 * hits are destroyed, add 2 to wc and hide this object's mesh. The first soap contact raises the
 * shared hit count. Releasing, or Room.vremetrese reaching 10, starts Proveri. Proveri plays the
 * shake animations, clears every bubble after 0.6 s, brings back the pet's touch colliders and
 * sets Udarac from the bubble count taken at the last press.
 */
using UnityEngine;
using System.Collections;
using Assets.Scripts.Managers;

public class UnistyTrigger : MonoBehaviour

{
    private bool OnObject;
    public static bool Udarac;
    public Animator Soap1;
    public GameObject Soap11;
    private int TEmp;
    private GameObject[] Sapunica1;

    public void Update()
	{
		// While vremetrese is at least 10, another Proveri starts every frame.
		if (Managers.Room.vremetrese >= 10f)
		{
            StartCoroutine("Proveri");
		}
        
	}
    void OnMouseDown()
    {
       
            // Each press adds the current bubble count to TEmp. For example, 6 bubbles make TEmp
            // 6, and the next Proveri sets Udarac true.
            GameObject[] Sapunica1 = GameObject.FindGameObjectsWithTag("sope-sphere");

            foreach (var sapun in Sapunica1)
            {
                TEmp += 1;
                Debug.Log(TEmp + " BROJIIIII");

            }

    }



    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Unistivac")
        {
            Destroy(col.gameObject);
            Managers.Player.wc.IncWCValue(2f);
            StartCoroutine("Destroy");

        }

        if (col.gameObject.tag == "sapun")
        {
            // The first contact counts before Brojac sets OnObject 0.01 s later. Nothing in this
            // class resets OnObject, so later contacts do not count.
            if (OnObject != true)
            {
                Soap.KOlkoBalonceta += 1;
            }
            StartCoroutine("Brojac");
        }

    }

    public void OnMouseUp()
    {

        StartCoroutine("Proveri");
        Managers.Room.StartCoroutine("kapljicee");
        
    }
    private IEnumerator Proveri()
    {
        if (Managers.Level.levelUpCanvas.activeInHierarchy != true)
        {
            Managers.Room.aktivnasapunica = false;
            Managers.Player.anim.Play("Shakesoap");
            Soap1.Play("smanji");
        }
        // The wait lets the shake and "smanji" animations play before the bubbles vanish.
        yield return new WaitForSeconds(0.6f);
            DestroyNaUdarac();
        Managers.Room.playCollider.SetActive(true);
        Managers.Room.eatCollider.SetActive(true);
        Managers.Room.headCollider.SetActive(true);
        Managers.Room.footCollider.SetActive(true);
        Managers.Room.RepCollider.SetActive(true);
        Managers.Room.handColliderRight.SetActive(true);

        
        // TEmp is reset either way, so Udarac reflects only the presses since the last Proveri.
        if (TEmp > 5)
        {
            Udarac = true;
            TEmp = 0;
        }
        else {
            TEmp = 0;
            Udarac = false;
        }
	}
	private IEnumerator Destroy()
	{
        yield return new WaitForSeconds(0.2f);
        gameObject.GetComponent<MeshRenderer>().enabled = false;
    }
	private IEnumerator Brojac()
	{

		yield return new WaitForSeconds(0.01f);
        OnObject = true;
    }
    /// <summary>
    /// Resets the hit count and hides every bubble with its collider. Soap11 is deactivated inside
    /// the loop, so that happens only when at least one bubble exists.
    /// </summary>
    public void DestroyNaUdarac()
    {
        Soap.KOlkoBalonceta = 0;
		Sapunica1 = GameObject.FindGameObjectsWithTag("sope-sphere");
		foreach (var sapun in Sapunica1)
		{
			
			sapun.GetComponent<MeshRenderer>().enabled = false;
			sapun.GetComponent<BoxCollider>().enabled = false;
            Soap11.SetActive(false);

		}
	}
}
