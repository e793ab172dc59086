/*
 * Each frame, hides slikaplus while any of the three slika objects has an enabled MeshRenderer,
 * and shows it when none do.
 */
using UnityEngine;

public class Checkfood : MonoBehaviour {

    public GameObject slikaplus, slika1, slika2, slika3;

	// Update is called once per frame
	void Update () {

        if(slika1.GetComponent<MeshRenderer>().enabled || slika2.GetComponent<MeshRenderer>().enabled || slika3.GetComponent<MeshRenderer>().enabled)
        {
            slikaplus.SetActive(false);
        }
        else
        {
            slikaplus.SetActive(true);
        }
    }
}
