/*
 * Keeps the camera on the target's x and y at depth -10, but only while the camera is above y 10.
 */
using UnityEngine;

public class CamFollow : MonoBehaviour {
    public Transform transformToFolow;

	void Start () {
	
	}
	
	void LateUpdate () {
        if(transform.position.y > 10)
        {
            transform.position = new Vector3(transformToFolow.position.x, transformToFolow.position.y, -10);
        }
    }
}
