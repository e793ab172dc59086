/*
 * Slides the main texture offset of materijal with a left-mouse drag, mirrored on x, while
 * Player.anim plays an eating state. The kitchen must be the only active room. On the press frame
 * and each held frame, the point on the cursor ray is clamped twice into an offset. The offset
 * returns to (0, 0) when the button is not held, on release and on disable.
 */
using UnityEngine;
using static Managers;

 //texture rotation when drag on teeth

public class RotateLeft : MonoBehaviour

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
            if (Player.anim.GetCurrentAnimatorStateInfo(0).IsName("Eat First") || Player.anim.GetCurrentAnimatorStateInfo(0).IsName("NoEat") || Player.anim.GetCurrentAnimatorStateInfo(0).IsName("EatFirstLoop"))
            {
                if (Input.GetMouseButtonDown(0))
                {
                  

                    // The outer check already requires the Kitchen, so only Player.eat.value below
                    // 95 selects these narrower clamps.
                    if (Player.eat.value < 95)
                    {
                        LookingMouse = Camera.main.ScreenPointToRay(Input.mousePosition).GetPoint(10);
                        // Example: LookingMouse.x = -2 gives oldX = -0.1 and newX = -0.00781733,
                        // stored as x = 0.00781733 after the sign flip. LookingMouse.y = 0.5 gives
                        // newY = -0.0315. Because oldX tops out at 0.00111, newX can reach its
                        // 0.03 cap but never its -0.15 floor.
                        float oldX = Mathf.Clamp(LookingMouse.x / 20, -0.13f, 0.00111f); float oldY = LookingMouse.y / 20;
                        float newX = Mathf.Clamp(oldX + 0.09218267f, -0.15f, 0.03f);
                        float newY = Mathf.Clamp(-(oldY + 0.0065f), -0.05111f, 0.07f);
                        materijal.SetTextureOffset("_MainTex", new Vector2(-1 * newX, newY));

                    }

                    else
                    {
                        // Here the ray point is 25 units out and the clamps are wider, so the
                        // texture can shift further.
                        LookingMouse = Camera.main.ScreenPointToRay(Input.mousePosition).GetPoint(25);
                        float oldX = Mathf.Clamp(LookingMouse.x / 20, -0.14f, 0.00411f); float oldY = LookingMouse.y / 20;
                        float newX = Mathf.Clamp(oldX + 0.09218267f, -0.14f, 0.06f);
                        float newY = Mathf.Clamp(-(oldY + 0.0065f), -0.12111f, 0.1f);
                        materijal.SetTextureOffset("_MainTex", new Vector2(-1 * newX, newY));
                    }

                }


                else if (Input.GetMouseButton(0))
                {
                    if (Room.Kitchen.activeInHierarchy && Player.eat.value < 95)
                    {
                        LookingMouse = Camera.main.ScreenPointToRay(Input.mousePosition).GetPoint(10);

                        float oldX = Mathf.Clamp(LookingMouse.x / 20, -0.13f, 0.00111f); float oldY = LookingMouse.y / 20;
                        float newX = Mathf.Clamp(oldX + 0.09218267f, -0.13f, 0.03f);
                        float newY = Mathf.Clamp(-(oldY + 0.0065f), -0.05111f, 0.07f);
                        materijal.SetTextureOffset("_MainTex", new Vector2(-1 * newX, newY));
                    }
                    else
                    {
                        LookingMouse = Camera.main.ScreenPointToRay(Input.mousePosition).GetPoint(25);

                        float oldX = Mathf.Clamp(LookingMouse.x / 20, -0.14f, 0.00411f);
                        float oldY = LookingMouse.y / 20;
                        float newX = Mathf.Clamp(oldX + 0.09218267f, -0.14f, 0.06f);
                        float newY = Mathf.Clamp(-(oldY + 0.0065f), -0.12111f, 0.1f);
                        materijal.SetTextureOffset("_MainTex", new Vector2(-1 * newX, newY));
                       
                    }
                }



                else
                {
                    // The left button is not held while the gates pass, so the offset is cleared
                    // every frame.
                    materijal.SetTextureOffset("_MainTex", new Vector2(0, 0));
                   
                }
            }

        }
        // This sits outside the room and animation checks, so a drag that ends after leaving those
        // states still clears the offset.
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
