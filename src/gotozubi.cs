/*
 * A click loads scene 11 only if wc.numberTwo is false and the level-up canvas, arrangement mode,
 * QuitPanel and Showersoba are all inactive.
 */
using UnityEngine;

public class gotozubi : MonoBehaviour {
	public void OnMouseDown()
	{
		if (Managers.Player.wc.numberTwo == false &&
			Managers.Level.levelUpCanvas.activeInHierarchy == false &&
			Managers.Arrangement.isActiveArrangment == false &&
			Managers.Room.QuitPanel.activeInHierarchy == false &&
			Managers.Room.Showersoba.activeInHierarchy == false)
		{
			Application.LoadLevel (11);
		}
	}
}
