/*
 * Clicking sends the room manager to the shower unless a level-up, arrangement, quit or shower
 * screen is active.
 */
using UnityEngine;

public class Gotoshower : MonoBehaviour {


    public void OnMouseDown()
    {
		if (!Managers.Level.levelUpCanvas.activeInHierarchy && !Managers.Arrangement.isActiveArrangment && !Managers.Room.QuitPanel.activeInHierarchy && !Managers.Room.Showersoba.activeInHierarchy)
            {

			Managers.Room.gotoshower();

            }
	}
}
