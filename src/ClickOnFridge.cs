/*
 * On click, unless pause, arrangement, level-up or quit is open, calls goToSupermarket and plays
 * the Play clip at full volume.
 */
using UnityEngine;

public class ClickOnFridge : MonoBehaviour {

    public AudioSource _audioSrc;
    public AudioClip Play;

    public void OnMouseDown()
    {
        if (!Managers.Room.OpenPause && !Managers.Arrangement.isActiveArrangment && !Managers.Level.levelUpCanvas.activeInHierarchy && !Managers.Room.QuitPanel.activeInHierarchy)
        {
         
            Managers.Room.goToSupermarket();
            _audioSrc.clip = Play;
            _audioSrc.volume = 1f;
            _audioSrc.Play();

        }

    }
}
