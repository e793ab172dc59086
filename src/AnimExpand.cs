/*
 * The first click plays the player's Settings state and this animator's click clip. The second
 * resets this animator, replays Settings and enables konzola.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimExpand : MonoBehaviour
{
    public Animator animator;

    public void onClick()
    {
        Managers.Player.anim.Play("Settings");
        animator.Play("Anim click");
    }

    public void onSecondClick()
    {
        animator.Play("pocetno");
        Managers.Player.anim.Play("Settings");
        Managers.Room.konzola.enabled = true;
    }

}
