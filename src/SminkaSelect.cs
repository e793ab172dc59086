/*
 * Switches the makeup screen between the Oci, usta and obrazi modes by toggling the tool panels
 * and the face colliders that receive paint. Each goto method enables only its own area's
 * colliders and panel, plus gumica. ugasi hides everything, including Dugmici, and Start hides
 * everything except Dugmici.
 */
using UnityEngine;

public class SminkaSelect : MonoBehaviour {
	public GameObject Dugmici;
	public GameObject Oci;
	public GameObject usta;
	public GameObject obrazi;
	//Collideri
	public SphereCollider kapakl;
	public SphereCollider kapakd;
	public BoxCollider usne;

	public SphereCollider obrazl;
	public SphereCollider obrazd;

	public GameObject gumica;

	// Use this for initialization
	public void Start () {
		kapakd.enabled = false;
		kapakl.enabled = false;
		usne.enabled = false;
		obrazd.enabled = false;
		obrazl.enabled = false;
		gumica.SetActive (false);
		Oci.SetActive (false);
		usta.SetActive (false);
		obrazi.SetActive (false);
	}

	/// <summary>
	/// SminkanjeManager.Buy calls this before it opens the buy panel, and UgasiPanel and both buy
	/// methods show Dugmici again afterwards.
	/// </summary>
	public void ugasi(){
		
		gumica.SetActive (false);
		obrazi.SetActive (false);
		usta.SetActive (false);
		Oci.SetActive (false);
		Dugmici.SetActive (false);
		kapakd.enabled = false;
		kapakl.enabled = false;
		obrazd.enabled = false;
		obrazl.enabled = false;
		usne.enabled = false;

	}

	/// <summary>
	/// Only the kapakl and kapakd colliders stay enabled here, so strokes reach only those areas.
	/// </summary>
	public void gotosminkaoci(){
			kapakd.enabled = true;
			kapakl.enabled = true;
			usne.enabled = false;
			obrazd.enabled = false;
			obrazl.enabled = false;
			gumica.SetActive (true);
			Oci.SetActive (true);
			usta.SetActive (false);
			obrazi.SetActive (false);

	}

	public void gotousta(){
		kapakd.enabled = false;
		kapakl.enabled = false;
		usne.enabled = true;
		obrazd.enabled = false;
		obrazl.enabled = false;
		gumica.SetActive (true);
		Oci.SetActive (false);
		usta.SetActive (true);
		obrazi.SetActive (false);
	}

	public void gotoobrazi(){
		kapakd.enabled = false;
		kapakl.enabled = false;
		usne.enabled = false;
		obrazd.enabled = true;
		obrazl.enabled = true;
		gumica.SetActive (true);
		Oci.SetActive (false);
		usta.SetActive (false);
		obrazi.SetActive (true);
	}
}
