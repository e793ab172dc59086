/*
 * Rotates lookingObj toward the cursor while the kitchen is the only active room and the level-up
 * canvas is hidden. Player.anim must be in Eat First or NoEat. On the left button's press frame
 * and each held frame, the target is built from the point 100 units along the cursor ray.
 * Otherwise the rotation is not changed.
 */
using UnityEngine;
using static Managers;
 // mouse rotation on character when he is eating


public class rotatehead : MonoBehaviour

{

  
    public Transform lookingObj;
    

    Vector3 vektor;
    public Vector3 LookingMouse;


    // Use this for initialization
	void Start ()
    {
        vektor = Vector3.zero;
    }
    void LateUpdate()
    {


        if (Room.Kitchen.activeInHierarchy && !Room.WC.activeInHierarchy && !Room.livingRoom.activeInHierarchy && !Room.BedRoom.activeInHierarchy
            && !Managers.Level.levelUpCanvas.activeInHierarchy)
            
        {
            // EatFirstLoop is not in this list, so during that state lookingObj is not aimed at
            // all.
            if (Player.anim.GetCurrentAnimatorStateInfo(0).IsName("Eat First") || Player.anim.GetCurrentAnimatorStateInfo(0).IsName("NoEat"))
            {
                //Nebuli sun chon ne bi pritsnula hrana pri jelanju zalaganja

                if (Input.GetMouseButtonDown(0))
                {
                    
               
                    if (Room.Kitchen.activeInHierarchy && Player.eat.value < 95)
                    {
                        LookingMouse = Camera.main.ScreenPointToRay(Input.mousePosition).GetPoint(100);
                        // With eat below 95 the target keeps x and a third of y at z = 1, e.g.
                        // point (15, -9, 99) gives (15, -3, 1).
                        lookingObj.LookAt(new Vector3(LookingMouse.x, LookingMouse.y / 3, 1));
                       
                    }
                  
                    else

                    {
                        LookingMouse = Camera.main.ScreenPointToRay(Input.mousePosition).GetPoint(100);
                        // Otherwise both axes are negated and y is halved: the same point gives
                        // (-15, 4.5, 1).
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
