/*
 * Turns clicks on the head into a combo of HeadTouch, then Head Touch2, then Fall, with prva and
 * druga holding the current step. The combo resets when more than 0.8 s pass after a release. In
 * the bedroom, clicks play the sleep or awake touch animations instead, and during speech they are
 * only logged.
 */
using UnityEngine;

public class HeadTouch : MonoBehaviour
{

    private bool prva;
    private bool druga;
    private float vreme;
    private float limit = 0.8f;

    void Update()
    {


        // vreme grows on every frame except the release frame, and OnMouseUp zeroes it, so it
        // measures the time since the last release over this collider.
        if (Input.GetMouseButtonUp(0))
        {


        }
        else
        {
            vreme += Time.deltaTime;
            // Example: a release followed by a 0.9 s wait clears both flags, so the next click
            // restarts at HeadTouch.
            if (vreme > limit)
            {
                prva = false;
                druga = false;
            }
        }
    }


    public void Start()
    {
        prva = false;
        druga = false;

    }

    public void OnMouseDown()
    {
        if (Managers.Room.speaktalk)
        {
            Debug.Log("slusa_Prica");
        }
        else
        {

            if (!Managers.Room.BedRoom.activeInHierarchy && Managers.Player.isAwake && !Managers.Level.levelUpCanvas.activeInHierarchy && !Managers.Player.wc.numberTwo && !Managers.Room.QuitPanel.activeInHierarchy && !Managers.Room.pada)
            {

                if (!prva && !druga)
                {

                    Managers.Player.anim.Play("HeadTouch");
                    prva = true;

                }

                else if (prva && !druga)
                {

                    Managers.Player.anim.Play("Head Touch2");
                    druga = true;

                }
                else if (prva && druga && !Managers.Room.Kitchen.activeInHierarchy && !Managers.Room.WC.activeInHierarchy)
                {
                    Managers.Player.anim.Play("Fall");
			        druga = false;
                    prva = false;
                }
                else
                {
					druga = false;
                    prva = false;
                }


            }
            // The first block requires being outside the bedroom, so only these bedroom branches
            // can run there.
            if (Managers.Room.BedRoom.activeInHierarchy && !Managers.Player.isAwake && !Managers.Level.levelUpCanvas.activeInHierarchy && !Managers.Room.QuitPanel.activeInHierarchy)
            {

                if (Managers.Player.anim.GetCurrentAnimatorStateInfo(0).IsName("Sleep"))
                {

                    Managers.Player.anim.Play("HeadTouchsleep");
                }
                else
                {

                    Managers.Player.anim.Play("HeadTouchsleep2");


                }

            }
            else if (Managers.Room.BedRoom.activeInHierarchy && Managers.Player.isAwake && !Managers.Level.levelUpCanvas.activeInHierarchy && !Managers.Room.QuitPanel.activeInHierarchy)
            {
                Managers.Player.anim.Play("HeadTouch");
            }

        }
    }

    void OnMouseUp()
    {

        vreme = 0;

    }

}
