/*
 * Aims lookingObj toward the cursor while the Kitchen is active, the level-up canvas is hidden and
 * Player.anim plays Eat First, NoEat or EatFirstLoop. It builds its targets the same way as
 * RotateHeadru. Its room gate tests only the Kitchen, not whether other rooms are inactive. Aiming
 * happens on the press frame and each held frame of the left button; with the button up the
 * rotation is left alone.
 */
using UnityEngine;
using static Managers;
 // mouse rotation on character when he is eating (older version)


public class Rotatehead : MonoBehaviour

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

        if (Room.Kitchen.activeInHierarchy &&
            !Managers.Level.levelUpCanvas.activeInHierarchy)
        {



         if (Player.anim.GetCurrentAnimatorStateInfo(0).IsName("Eat First") || Player.anim.GetCurrentAnimatorStateInfo(0).IsName("NoEat") || Player.anim.GetCurrentAnimatorStateInfo(0).IsName("EatFirstLoop"))
            {
                if (Input.GetMouseButtonDown(0))
                {                 
               
                    if (Room.Kitchen.activeInHierarchy && Player.eat.value < 95)
                    {
                        // Example: a ray point (-40, 9, 90), 100 units along the cursor ray, gives
                        // the target (-40, 3, 1) when eat is below 95.
                        LookingMouse = Camera.main.ScreenPointToRay(Input.mousePosition).GetPoint(100);
                        lookingObj.LookAt(new Vector3(LookingMouse.x, LookingMouse.y / 3, 1));
                       
                    }
                  
                    else

                    {
                        // At eat 95 or above the target is mirrored and y is halved: the same
                        // point gives (40, -4.5, 1).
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
