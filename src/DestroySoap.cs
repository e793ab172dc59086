/*
 * On trigger entry by a "sope-sphere"-tagged object, disables that object's BoxCollider so it
 * stops colliding.
 */
using UnityEngine;

public class DestroySoap : MonoBehaviour {

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "sope-sphere")
        {
            col.GetComponent<BoxCollider>().enabled = false;
        }
    }
}
