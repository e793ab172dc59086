/*
 * A trigger that sets unutra and plays the paste animation on entry, adds brushing time to zubi
 * while the contact lasts and vreme is under 5, and clears unutra on exit.
 */
using UnityEngine;

public class Enterzubi : MonoBehaviour {
	public Animator pasta;
	public Dragzubi zubi;
	public bool unutra;

	public void OnTriggerEnter(Collider other) {
		unutra = true;
		pasta.Play ("start");
	}

	public void OnTriggerStay(Collider other) {
		if (zubi.vreme < 5f) {
			zubi.StartCoroutine ("Zubiadd");
		}
	}
		
	public void OnTriggerExit(Collider other) {
		unutra = false;
		if (pasta.GetCurrentAnimatorStateInfo (0).IsName ("start iddle")) {
			pasta.Play ("end");
		} 
		else { 	
			pasta.Play ("iddle pasta");
		}
	}
}
