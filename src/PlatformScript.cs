/*
 * Slides the object along x toward x = 0 at a speed picked once at random in Start, keeping its y
 * and z, and sets gotToCenter on arrival, which stops all further movement.
 */
using UnityEngine;

public class PlatformScript : MonoBehaviour
{


    Vector3 targetPos;

    float speed;

    public bool gotToCenter;
   
    void Start ()
    {
        targetPos = new Vector3(0, transform.position.y, transform.position.z);

        speed = Random.Range(TowerJumpMain.minPlatformSpeed, TowerJumpMain.maxPlatformspeed);
    }
	
	
	void Update ()
    {


        if (gotToCenter == false)
        {
            transform.position = Vector3.MoveTowards(transform.position, targetPos, speed * Time.deltaTime);

            if (transform.position.x == 0)
            {
                gotToCenter = true;
            }
                
        }
		
	}
        
}
