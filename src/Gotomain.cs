/*
 * Loads the scene at build index 7 when GotoMain is called.
 */
using UnityEngine;

public class Gotomain : MonoBehaviour {
	public void GotoMain(){
		Application.LoadLevel (7);
	}
}
