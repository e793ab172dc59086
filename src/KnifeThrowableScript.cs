/*
 * Drives one knife. A tap while the game is on launches it upward. A hit on the target sticks it
 * there and advances the round, and a hit on a hilt bounces it back and ends the game.
 */
using UnityEngine;
using SceneManager = UnityEngine.SceneManagement.SceneManager;
public class KnifeThrowableScript : MonoBehaviour
{
    private Rigidbody2D thisRb;

    void Awake()
    {
        thisRb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        if(KnifeMainScript.gameOn)
        {
            if(Input.GetMouseButtonDown(0))
            {
                thisRb.AddForce(Vector2.up * 5, ForceMode2D.Impulse);
                KnifeMainScript.Instance.PlayKnifeThrowSound();
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(KnifeMainScript.gameOn)
        {
            if(collision.collider.name == "Target")
            {
                // Parented to the target at its centre, then stripped of its Rigidbody2D and this
                // script, the knife turns with the target and ignores later taps.
                transform.SetParent(collision.transform);

                //For Precise collider
                transform.localPosition = Vector2.zero;
                KnifeMainScript.Instance.TrowKnife();
                KnifeMainScript.Instance.GenerateNewKnife();
                KnifeMainScript.Instance.PlayGoodHit();

                Destroy(thisRb);
                Destroy(this);
            }
            else if(collision.collider.name == "Hilt")
            {
                thisRb.AddForce(-(Vector2.up) * 10, ForceMode2D.Impulse);
                KnifeMainScript.Instance.PlayBadHit();
                KnifeMainScript.Instance.GameOverDelay();
                KnifeMainScript.gameOn = false;
            }
        }
    }
}
