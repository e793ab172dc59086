/*
 * On creation, pushes the attached Rigidbody down with a small force, then after a delay pushes it
 * up with an equal force.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Random = UnityEngine.Random;

public class Moving : MonoBehaviour
{
    private GameObject _tmpObject;

	private void Awake()
	{
        StartCoroutine(WaithAndMove(1f));
	}

	private IEnumerator WaithAndMove(float Time)
	{
        // AddForce uses the default ForceMode.Force, so each push acts only in the physics step
        // that follows it.
        gameObject.GetComponent<Rigidbody>().AddForce(0, -1, 0);
		yield return new WaitForSeconds(Time);
        gameObject.GetComponent<Rigidbody>().AddForce(0, 1, 0);
	}
}
