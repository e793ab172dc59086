/*
 * Plays button sounds through one shared AudioSource: each method swaps in its clip, sets the
 * volume to 0.5 and plays, so a new call cuts off whatever that source was playing.
 */
using UnityEngine;

public class Kliksounds : MonoBehaviour {
    public AudioClip ConfirmationSound;
    public AudioClip CoinSound;
    public AudioClip NextRoom;
    public AudioSource _GlobalSoundSource;

    public void PlayConfirmationSound()
    {
            _GlobalSoundSource.clip = ConfirmationSound;
            _GlobalSoundSource.volume = 0.5f;
            _GlobalSoundSource.Play();

        
    }
    public void klik()
    {
            _GlobalSoundSource.clip = NextRoom;
            _GlobalSoundSource.volume = 0.5f;
            _GlobalSoundSource.Play();

        
    }


    public void PlayCoinSound()
    {
        
            _GlobalSoundSource.clip = CoinSound;
            _GlobalSoundSource.volume = 0.5f;
            _GlobalSoundSource.Play();
        
    }
}
