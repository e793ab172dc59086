/*
 * Shows this mesh for one second after each trigger entry.
 */
using UnityEngine;
using System.Collections;

public class Sapunicaenter : MonoBehaviour {
	private MeshRenderer mesh;

	public void Start(){
		mesh = this.gameObject.GetComponent<MeshRenderer> ();
	}

	/// <summary>
	/// Each entry restarts the visible window.
	/// </summary>
	public void OnTriggerEnter(Collider other) {
		// Stopping first means a new entry restarts the full second instead of being cut short by
		// an older run.
		StopCoroutine ("vrati");
		StartCoroutine ("vrati");
	}

	IEnumerator vrati (){
		mesh.enabled = true;
		yield return new WaitForSeconds (1.0f);
		mesh.enabled = false;
	}
}
