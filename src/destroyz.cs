/*
 * Destroys its own game object 1.5 seconds after Start, using a coroutine wait.
 */
using UnityEngine;
using System.Collections;

public class destroyz : MonoBehaviour {

	void Start () {		
		StartCoroutine(Destroys(1.5F));
	}


	IEnumerator Destroys(float Time)
	{
		yield return new WaitForSeconds(Time);   
		Destroy(gameObject);
	}

}
