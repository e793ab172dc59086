/*
 * Clicking the gift opens its panel when no quit, mini-game, arrangement or level-up screen is up;
 * it sets the Zvuk float on KarakterZvuk to -80, plays the gift sound and runs snow for three
 * seconds. Both button handlers close the panel and return to the living room, one of them after
 * requesting a reward video.
 */
using UnityEngine;
using System.Collections;

public class Gift : MonoBehaviour {
    public GameObject Gift1;
	public ParticleSystem snow;
	public AudioClip ZVUK;
	public AudioSource giftsound;


    private void Start()
    {
        // Hidden at start so the check in OnMouseDown can open it.
        Gift1.SetActive(false);
    }

    void OnMouseDown()
    {
        if (!Managers.Room.QuitPanel.activeInHierarchy && !Managers.Room.MiniGamePanel.activeInHierarchy && !Managers.Arrangement.isActiveArrangment && !Managers.Level.levelUpCanvas.activeInHierarchy && !Gift1.activeInHierarchy)
        {
            Gift1.SetActive(true);
            Managers.Player.KarakterZvuk.SetFloat("Zvuk", -80);
			giftsound.clip = ZVUK;
			giftsound.volume = 1;
			giftsound.Play();
			snow.enableEmission = false;
			StartCoroutine("Sneg");
        }

        // Runs on every click, including clicks the check above rejected.
        Managers.Room.Character.transform.position = Managers.Room.PausePosition;
        Managers.Room.OpenPause = true;
    }

    public void NoPress()
    {
        Gift1.SetActive(false);
        Managers.Room.Character.SetActive(true);
        Managers.Room.OpenPause = false;
        Managers.Room.goToLivingRoom();
        Managers.Player.KarakterZvuk.SetFloat("BobVolume", 0);
		snow.enableEmission = false;
    }

    public void ShowVideo1()
    {
        adsUnity.ShowRewardVide0("Gift");
        Gift1.SetActive(false);
        Managers.Room.Character.SetActive(true);
        Managers.Room.OpenPause = false;
        Managers.Room.goToLivingRoom();
    }

	public IEnumerator Sneg()
	{
		snow.enableEmission = true;
		yield return new WaitForSeconds(3f);	
		snow.enableEmission = false;

	} 
}
