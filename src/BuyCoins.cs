/*
 * Plays the BuyCoinsPanel clip through BuyAudio when asked, replacing whatever clip that source
 * held.
 */
using UnityEngine;

public class BuyCoins : MonoBehaviour {

    public AudioClip BuyCoinsPanel;
    public AudioSource BuyAudio;

    public void ShowMusic()
    {
        BuyAudio.clip = BuyCoinsPanel;
        BuyAudio.Play();
    }
}
