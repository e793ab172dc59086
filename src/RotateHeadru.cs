/*
 * Aims lookingObj at a point taken from the mouse cursor while Player.anim is in Eat First, NoEat
 * or EatFirstLoop. The kitchen must be the only active room and the level-up canvas must be
 * hidden. Aiming happens on the left button's press frame and on every held frame. When the button
 * is up the rotation is not touched.
 */
using UnityEngine;
using static Managers;

 // mouse rotation on character when he is eating (no left or right hand textures shown on drag eating other active texture is disabled)


public class RotateHeadru : MonoBehaviour

{

  
    public Transform lookingObj;
    

    Vector3 vektor;
    public Vector3 LookingMouse;


    // Use this for initialization
	void Start ()
    {
        vektor = Vector3.zero;
    }
    /// <summary>
    /// LateUpdate runs after the Animator has posed this frame, so the LookAt rotation is applied
    /// on top of the animation rather than being overwritten by it.
    /// </summary>
    void LateUpdate()
    {


        if (Room.Kitchen.activeInHierarchy && !Room.WC.activeInHierarchy && !Room.livingRoom.activeInHierarchy && !Room.BedRoom.activeInHierarchy
            && !Managers.Level.levelUpCanvas.activeInHierarchy)
            
        {
            if (Player.anim.GetCurrentAnimatorStateInfo(0).IsName("Eat First") || Player.anim.GetCurrentAnimatorStateInfo(0).IsName("NoEat") || Player.anim.GetCurrentAnimatorStateInfo(0).IsName("EatFirstLoop"))
            {
                if (Input.GetMouseButtonDown(0))
                {
                    
               
                    if (Room.Kitchen.activeInHierarchy && Player.eat.value < 95)
                    {
                        // The ray point is 100 units from the camera. With eat below 95 the target
                        // keeps x and a third of y at z = 1; e.g. point (30, 12, 80) gives (30, 4,
                        // 1).
                        LookingMouse = Camera.main.ScreenPointToRay(Input.mousePosition).GetPoint(100);
                        lookingObj.LookAt(new Vector3(LookingMouse.x, LookingMouse.y / 3, 1));
                       
                    }
                  
                    else

                    {
                        // At eat 95 or above the target is mirrored and y is halved: the same
                        // point (30, 12, 80) gives (-30, -6, 1).
                        LookingMouse = Camera.main.ScreenPointToRay(Input.mousePosition).GetPoint(100);
                        lookingObj.LookAt(new Vector3(-LookingMouse.x, -LookingMouse.y / 2, 1));
                       
                    }
                }      
                


         else if (Input.GetMouseButton(0))
         {
			//Nebuli sun chon ne bi pritsnula hrana pri jelanju zalaganja
			if (Room.Kitchen.activeInHierarchy && Player.eat.value < 95)
                    {
                        LookingMouse = Camera.main.ScreenPointToRay(Input.mousePosition).GetPoint(100);
                        lookingObj.LookAt(new Vector3(LookingMouse.x, LookingMouse.y / 3, 1));
                        
                    }

                    else
                    {
                        LookingMouse = Camera.main.ScreenPointToRay(Input.mousePosition).GetPoint(100);
                        lookingObj.LookAt(new Vector3(-LookingMouse.x, -LookingMouse.y / 2, 1));
                       
                    }
            }


        
        else
        {
                   
        }  
            }
                
        }
       
	}

	
}
