/*
 * Clicks on the leg alternate between Left Leg and Left Leg2 while the character is awake and
 * outside the bedroom, kitchen, gym, wardrobe and blocking screens; during speech they are only
 * logged.
 */
using UnityEngine;



public class foottouchl : MonoBehaviour
{
    private CharacterSoundPlayer Sound;
    private bool prva;
    private bool druga;

    public void Start()
    {
        druga = false;
        prva = false;
    }
    public void OnMouseDown()
    {
        if (Managers.Room.speaktalk)
        {
            Debug.Log("slusa_Prica");
        }
        else if (Managers.Player.isAwake && !Managers.Room.BedRoom.activeInHierarchy && !Managers.Room.Kitchen.activeInHierarchy && !Managers.Room.Gym.activeInHierarchy && !Managers.Wardrobe.isActiveWarderobe && !Managers.Level.levelUpCanvas.activeInHierarchy && !Managers.Player.wc.numberTwo && !Managers.Room.QuitPanel.activeInHierarchy && !Managers.Room.pada)
        {
            if (!prva && !druga)
            {
                Managers.Player.anim.Play("Left Leg");
                prva = true;

            }
            else if (prva && !druga) {

                Managers.Player.anim.Play("Left Leg2");
                // Both flags reset here and druga is never set true, so clicks simply alternate
                // between the two animations.
                druga = false;
                prva = false;
            }

            
        }
    }
}
