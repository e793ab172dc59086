/*
 * Answers taps on the pet's foot with alternating animations, only when the pet is awake, no other
 * room or wardrobe is open, no blocking panel or fall is active, and speaktalk is off.
 */
using UnityEngine;
using Assets.Scripts.Managers;

public class touchFoot : MonoBehaviour {
	private bool prva;
	private bool druga;

    

	public void Start()
	{

		druga = false;
		prva = false;
	}
    
    public void OnMouseDown () {


		// While speaktalk is set, a tap only logs.
		if (Managers.Room.speaktalk == true)
		{
            Debug.Log("slusa_Prica");
        }
		else if (Managers.Player.isAwake == true && !Managers.Room.BedRoom.activeInHierarchy && !Managers.Room.Kitchen.activeInHierarchy && !Managers.Room.Gym.activeInHierarchy && !Managers.Wardrobe.isActiveWarderobe && Managers.Level.levelUpCanvas.activeInHierarchy != true && Managers.Player.wc.numberTwo != true && Managers.Room.QuitPanel.activeInHierarchy != true && Managers.Room.pada !=true)
		{
			// The first tap plays "Right Leg" and sets prva. The second plays "Right Leg2" and
			// clears both flags, so the taps alternate.
			if (prva == false && druga == false)
			{
				Managers.Player.anim.Play("Right Leg");
				prva = true;
			}
			else if (prva == true && druga == false)
			{
                Managers.Player.anim.Play("Right Leg2");
				druga = false;
				prva = false;
				
			}
		}
        
        
    }
}
