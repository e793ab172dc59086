/*
 * Keeps one static flag that is true while any collider tagged "sope-sphere" is inside this
 * trigger; fade objects read it to decide whether to shrink.
 */
using UnityEngine;
using Assets.Scripts.Managers;

public class ParticleCollider : MonoBehaviour
{
	/// <summary>
	/// The flag is static and shared by every instance, so an exit on any instance clears it for
	/// all of them.
	/// </summary>
	public static bool _ParticleCollider;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "sope-sphere")
        {
            print("idiot0");
            _ParticleCollider = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "sope-sphere")
        {

            _ParticleCollider = false;

        }
    }
}
