/*
 * A click plays "desno oko" on Karakter if this object is named d, otherwise "levo oko".
 */
using UnityEngine;

public class OciUdarac : MonoBehaviour {
	public Animator Karakter;
	public void OnMouseDown(){
		if ((this.name == "d")) {
			Karakter.Play ("desno oko");
		} else {
			Karakter.Play ("levo oko");
		}
	}
}
