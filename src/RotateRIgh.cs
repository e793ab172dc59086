/*
 * Drags the main texture offset of materijal with the left mouse button while Player.anim is in
 * Eat First or NoEat. The kitchen must be the only active room and the level-up canvas must be
 * hidden. The cursor-ray point goes through two clamps and is applied without negating x, unlike
 * RotateLeft. The offset resets to (0, 0) when the button is not held inside the gates, on release
 * and on disable.
 */
using UnityEngine;
using static Managers;

//texture rotation movage when drag mouse (right texture scrolly)

public class RotateRIgh : MonoBehaviour

{


    public Transform lookingObj;
    public Material materijal;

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
            // EatFirstLoop is not accepted here, so in that state the offset keeps its last value
            // until release or disable.
            if (Player.anim.GetCurrentAnimatorStateInfo(0).IsName("Eat First") || Player.anim.GetCurrentAnimatorStateInfo(0).IsName("NoEat"))
            {
                
                if (Input.GetMouseButtonDown(0))
                {
												
	                if (Room.Kitchen.activeInHierarchy && Player.eat.value < 95)
	                {
	                    LookingMouse = Camera.main.ScreenPointToRay(Input.mousePosition).GetPoint(10);
	                    // Example: a ray point with x = 0.5 and y = -1 gives oldX = 0.00111
	                    // (clamped from 0.025) and newX = 0.03 (clamped from 0.09329267). It gives
	                    // oldY = -0.05 and newY = 0.0435.
	                    float oldX = Mathf.Clamp(LookingMouse.x / 20, -0.13f, 0.00111f); float oldY = LookingMouse.y / 20;
	                    float newX = Mathf.Clamp(oldX + 0.09218267f, -0.13f, 0.03f);
	                    float newY = Mathf.Clamp(-(oldY + 0.0065f), -0.05111f, 0.07f);
						
	                    materijal.SetTextureOffset("_MainTex", new Vector2(newX, newY));

	                }
					else
	                {
	                    // At eat 95 or above the wider clamps apply, with the ray point still 10
	                    // units out on the press frame.
	                    LookingMouse = Camera.main.ScreenPointToRay(Input.mousePosition).GetPoint(10);
	                    float oldX = Mathf.Clamp(LookingMouse.x / 20, -0.14f, 0.00411f); float oldY = LookingMouse.y / 20;
	                    float newX = Mathf.Clamp(oldX + 0.09218267f, -0.14f, 0.06f);
	                    float newY = Mathf.Clamp(-(oldY + 0.0065f), -0.12111f, 0.1f);

	                    materijal.SetTextureOffset("_MainTex", new Vector2(newX, newY));
						
	                }

                }               




                else if (Input.GetMouseButton(0))
                {
	                if (Room.Kitchen.activeInHierarchy && Player.eat.value < 95)
	                {
	                    LookingMouse = Camera.main.ScreenPointToRay(Input.mousePosition).GetPoint(10);
	                    float oldX = Mathf.Clamp(LookingMouse.x / 20, -0.13f, 0.00111f);
	                    float oldY = LookingMouse.y / 20;
	                    float newX = Mathf.Clamp(oldX + 0.09218267f, -0.13f, 0.03f);
	                    float newY = Mathf.Clamp(-(oldY + 0.0065f), -0.05111f, 0.07f);

	                    materijal.SetTextureOffset("_MainTex", new Vector2(newX, newY));
						
	                }
	                else
	                {
	                    // On held frames the wider-range case takes the ray point 25 units out.
	                    LookingMouse = Camera.main.ScreenPointToRay(Input.mousePosition).GetPoint(25);

	                    float oldX = Mathf.Clamp(LookingMouse.x / 20, -0.14f, 0.00411f);
	                    float oldY = LookingMouse.y / 20;
	                    float newX = Mathf.Clamp(oldX + 0.09218267f, -0.14f, 0.06f);
	                    float newY = Mathf.Clamp(-(oldY + 0.0065f), -0.12111f, 0.1f);
						
	                    materijal.SetTextureOffset("_MainTex", new Vector2(newX, newY));
							
	                }
	            }


        
                else
                {
                     materijal.SetTextureOffset("_MainTex", new Vector2(0, 0));          
                }  
            }
                
        }

        // This runs outside every gate, so releasing the button always clears the offset even
        // after the room or animation has changed.
        if (Input.GetMouseButtonUp(0))
        {
             materijal.SetTextureOffset("_MainTex", new Vector2(0, 0));          
        }
    }


    void OnDisable()
    {
         materijal.SetTextureOffset("_MainTex", new Vector2(0, 0));          
    }

	
}
