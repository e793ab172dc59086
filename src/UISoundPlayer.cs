/*
 * Plays confirmation, room-change and coin clips through one AudioSource at half volume, taken
 * from the same GameObject in Awake.
 */
using UnityEngine;
using Assets.Scripts.Managers;

public class UISoundPlayer : MonoBehaviour {
    public AudioClip ConfirmationSound;
    public AudioClip CoinSound;
    public AudioClip NextRoom;
    private AudioSource _GlobalSoundSource;
	public void Awake()
	{
        _GlobalSoundSource = GetComponent<AudioSource>();
	}

    public void PlayConfirmationSound()
    {
        // Swapping the clip and calling Play cuts off whatever this shared source was playing.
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
