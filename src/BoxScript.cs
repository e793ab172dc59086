/*
 * Handles a box's 2D collisions: a ground hit by any box but the first ends the round once, and
 * other box or ground contacts play the landing sound.
 */
using UnityEngine;

public class BoxScript : MonoBehaviour
{
    public AudioSource zvuk;
    public AudioClip kadlupne;

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.collider.name == "Ground" && gameObject.name != "FirstBox" && !DropTheBox.gameOver)
        {
            DropTheBox.gameOver = true;
            DropTheBox.Instance.GameOver();
        }
        else if (coll.collider.name == "Box" || coll.collider.name == "Ground")
        {
            zvuk.clip = kadlupne;
            zvuk.volume = 1;
            zvuk.Play();
        }
    }

}
