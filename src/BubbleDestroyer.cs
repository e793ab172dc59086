/*
 * Destroys objects tagged sope-sphere or Unistivac that enter this trigger; only a sope-sphere
 * also resets the static Soap._isSoap flag to false.
 */
using UnityEngine;

public class BubbleDestroyer : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "sope-sphere")
        {
            Destroy(other.gameObject);
            Soap._isSoap = false;
        }
        else if (other.gameObject.tag == "Unistivac")
        {
            Destroy(other.gameObject);
        }
    }
}
