/*
 * Holds a nested component that prints a fixed message on each particle collision.
 */
using UnityEngine;

public class Destroy :MonoBehaviour {
  public class ParticleCollision : MonoBehaviour
{

    
    void OnParticleCollision(GameObject other)
    {
            print("bla");
        }
}
	}
