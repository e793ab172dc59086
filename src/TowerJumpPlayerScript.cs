/*
 * On landing on an object named Platform, the player scores, allows the next jump and asks for a
 * new platform. On hitting Right or Left, it is knocked away and the game ends two seconds later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TowerJumpPlayerScript : MonoBehaviour {
    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.collider.name == "Platform")
        {
            TowerJumpMain.canJump = true;

            // If the parent has no PlatformScript, the exception is swallowed and landing handling
            // continues.
            try
            {
                coll.transform.parent.GetComponent<PlatformScript>().gotToCenter = true;
            }
            catch
            {

            }
            TowerJumpMain.Instance.GeneratePlatform();
            // Renaming stops later contacts with the same platform from scoring again.
            coll.collider.name = "old";
            TowerJumpMain.score++;
            TowerJumpMain.minPlatformSpeed += 0.05f;
            TowerJumpMain.maxPlatformspeed += 0.05f;

            coll.transform.parent.GetChild(1).gameObject.SetActive(false);
            coll.transform.parent.GetChild(2).gameObject.SetActive(false);

            TowerJumpMain.playerAnimator.Play("GoToIddle", 0, 0f);
            TowerJumpMain.Instance.scoreDisplay.text = TowerJumpMain.score.ToString();
        }

        else if (coll.collider.name == "Right" || coll.collider.name == "Left")
        {
            TowerJumpMain.generateMore = false;
            // Vertical speed is zeroed before an impulse of 10 pushes the player away from the
            // wall it touched.
            GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, 0f);
            if (coll.collider.name == "Right")
            {
                GetComponent<Rigidbody2D>().AddForce(Vector2.left * 10f, ForceMode2D.Impulse);
            }
            else
            {
                GetComponent<Rigidbody2D>().AddForce(Vector2.right * 10f, ForceMode2D.Impulse);
            }
            TowerJumpMain.canJump = false;
            TowerJumpMain.gameOn = false;
            Invoke("GameOver", 2f);
        }
        // Cleared on every collision, whichever branch ran.
        TowerJumpMain.isUp = false;
    }

    void GameOver()
    {
        TowerJumpMain.Instance.GameOver();
    }
}
