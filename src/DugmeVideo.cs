/*
 * Shows Dugme only while adsUnity reports a reward video, rechecked each time this is enabled.
 */
using UnityEngine;


public class DugmeVideo : MonoBehaviour {

    public GameObject Dugme;

    public void OnEnable()
    {


        if (adsUnity.IMA_rewardVideo)
        {
            
            Dugme.SetActive(true);
        }
        else
        {
            Dugme.SetActive(false);
        }
    }
}
