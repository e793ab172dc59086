/*
 * Plays the assigned clip at full volume on click, unless numberTwo, level-up, arrangement or the
 * quit panel is active.
 */
using UnityEngine;
using Assets.Scripts.Managers;

public class solja : MonoBehaviour
{
    public AudioClip Solja;
    public AudioSource audioSrc;

    void OnMouseDown()
    {
        if (Managers.Player.wc.numberTwo !=true  && Managers.Level.levelUpCanvas.activeInHierarchy != true && Managers.Arrangement.isActiveArrangment != true && Managers.Room.QuitPanel.activeInHierarchy != true)
        {
            audioSrc.clip = Solja;
            audioSrc.volume = 1f;

            audioSrc.Play();
        }
    }


}
