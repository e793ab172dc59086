/*
 * Forces landscape screen orientation as soon as the object awakes.
 */
using UnityEngine;

public class Landscape : MonoBehaviour {
	private void Awake ()
	{
		Screen.orientation = ScreenOrientation.Landscape;
	}
}
