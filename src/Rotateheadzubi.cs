/*
 * Turns lookingObj toward a damped, mirrored cursor point while the left button is held. Its own
 * Animator must be in brush start, brush iddle or brush end.
 */
using UnityEngine;

public class Rotateheadzubi : MonoBehaviour
{

  
    public Transform lookingObj;
    public Animator anim;
    float yosa;
    public Vector3 LookingMouse;

    Vector3 vektor;


    // Use this for initialization
	void Start ()
    {
     
        yosa = 0;
        vektor = Vector3.zero;
    }
    void LateUpdate()
    {


    if (Input.GetMouseButton(0))
        {
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("brush start") || anim.GetCurrentAnimatorStateInfo(0).IsName("brush iddle")
                || anim.GetCurrentAnimatorStateInfo(0).IsName("brush end"))

            {

                LookingMouse = Camera.main.ScreenPointToRay(Input.mousePosition).GetPoint(100);
                // Example: ray point (20, 10, 95) gives target (-4, -1, 95); x and y are mirrored
                // and scaled down, and depth is kept.
                lookingObj.LookAt(new Vector3(-LookingMouse.x / 5, -LookingMouse.y / 10, LookingMouse.z));
            }
                   
        }
      
       
	}

	
}
