/*
 * Lets the player drag a food item in 3D with the mouse and hands it to the character's eating
 * animation. Grabbing records the item's name in a static field and starts "Eat First" or "NoEat"
 * depending on the eat value. Dragging moves the item at a depth that slowly grows. Releasing sets
 * the static _canEat flag and starts two coroutines. WaithCollider waits half a second: if the
 * item's MeshRenderer has been disabled by then, the item is reset and the inventory refilled,
 * otherwise it glides back to its start. JedeWait picks a follow-up animation from the animator
 * state at the moment of release.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DragFood : MonoBehaviour
{

    /// <summary>
    /// _startPosition is the return point captured in Awake. _screenPoint.z is the drag depth from
    /// the camera. _offset keeps the grab point fixed relative to the cursor.
    /// </summary>
    private Vector3 _startPosition, _screenPoint, _offset;
    private Coroutine _retrunToStart;
    private Animator _anim;
    /// <summary>
    /// Static, so shared by every food item. It is true only from release until WaithCollider
    /// clears it half a second later.
    /// </summary>
    public static bool _canEat;
    private GameObject thisObject;

    public static string FoodName;
    public GameObject Food;
    public float collisionDole;
    public float retrunSpeed = 1.3f;

    public void Awake()
    {
        _startPosition = gameObject.transform.position;
    }

    public void Start()
    {

        _anim = Managers.Player.anim;
    }

    void OnMouseDown()
    {
        // Food grabbed again on its way back stops returning.
        if (_retrunToStart != null)
        {
            StopCoroutine(_retrunToStart);
        }
        FoodName = name;
        thisObject = GameObject.Find(FoodName);
        _canEat = false;


        // While speaktalk is set, the grab only logs a message and no eating animation starts,
        // though the item can still be dragged.
        if (Managers.Room.speaktalk == true)
        {
            Debug.Log("Neprekidajslusaprica");
        }
        else if (!Managers.Level.levelUpCanvas.activeInHierarchy && !Managers.Room.QuitPanel.activeInHierarchy && gameObject.GetComponent<MeshRenderer>().enabled == true)
        {
            Managers.Player.eatCollider.SetActive(true);
            // Below 95 the character eats; at 95 or above it refuses. For example, 94.9 plays "Eat
            // First" and 95 plays "NoEat".
            if(Managers.Player.eat.value < 95)
            {
                _anim.Play("Eat First");
            }
            else
            {
                _anim.Play("NoEat");
            }
          
            
           
        }


        if (gameObject.GetComponent<MeshRenderer>().enabled == false && !Managers.Room.OpenPause && !Managers.Arrangement.isActiveArrangment && !Managers.Level.levelUpCanvas.activeInHierarchy)
        {
            Debug.Log("Nemarana");
        }



        _screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        // Stores the gap between the item and the cursor's world point at the item's depth, so the
        // item does not jump to center on the cursor.
        _offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenPoint.z));

    }

    void OnMouseDrag()
    {
        if (!Managers.Room.OpenPause && !Managers.Level.levelUpCanvas.activeInHierarchy)
        {
            Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenPoint.z);
            Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + _offset;
            float itemBottom = curPosition.y;
            _canEat = false;

            // The depth grows by 1 per second while it is at most 1.5, pushing the item away from
            // the camera. It can end slightly above 1.5, by one frame's step.
            if (_screenPoint.z <= 1.5f)
            {
                _screenPoint.z += 1f * Time.deltaTime;
            }

            // The item only follows the cursor while the computed y is above 0.7; below that it
            // stays at its last position. The move uses the depth just updated.
            if (itemBottom > 0.7f)
            {
                Vector3 curScreenPoint2 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenPoint.z);
                Vector3 curPosition2 = Camera.main.ScreenToWorldPoint(curScreenPoint2) + _offset;
                transform.position = curPosition2;
            }
        }
    }

    public void OnMouseUp()
    {
        thisObject = GameObject.Find(FoodName);
        _canEat = true;
        StartCoroutine("WaithCollider");
        StartCoroutine("JedeWait");
    }

    public IEnumerator ReturnToStartPostion()
    {
        // A single Lerp step toward the start followed by a wait; it does not loop until the item
        // arrives.
        gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, _startPosition, Time.smoothDeltaTime);
        yield return new WaitForSeconds(0.1f);
    }

    IEnumerator MoveFromTo(Transform objectToMove, Vector3 a, Vector3 b, float speed)
    {
        // t grows by speed divided by distance per fixed step and stops after passing 0.3, then
        // the item snaps to b. For example, speed 1.3 over distance 2.6 with a 0.02 fixed step
        // gives a step of 0.01, about 30 steps. At zero distance the step is infinite, the loop
        // runs once, and Lerp clamps to b.
        float step = (speed / (a - b).magnitude) * Time.fixedDeltaTime;
        float t = 0;
        while (t <= 0.3f)
        {
            t += step;
            objectToMove.position = Vector3.Lerp(a, b, t);
            yield return new WaitForFixedUpdate();
        }
        objectToMove.position = b;
    }


    IEnumerator WaithCollider()
    {
        

            yield return new WaitForSeconds(0.5f);
        // A disabled renderer resets the item at once and refills the inventory. Otherwise the
        // glide back is kept in _retrunToStart so a new grab can stop it.
        if (gameObject.GetComponent<MeshRenderer>().enabled == false)
        {
    
            _canEat = false;
            gameObject.transform.position = _startPosition;
            Managers.Inventory.InstantiateItem();
            Managers.Inventory.FillEmptySlots();


        }
        else
        {
            _canEat = false;
            _retrunToStart = StartCoroutine(MoveFromTo(gameObject.transform, gameObject.transform.position, _startPosition, retrunSpeed));

        }
        // Turns off the eat collider in both branches, undoing its activation in OnMouseDown.
        Managers.Player.eatCollider.SetActive(false);
    }

    IEnumerator JedeWait()
    {
        // Reads the animator state once at release. If it matches none of the three states,
        // nothing further happens.
        if (Managers.Player.anim.GetCurrentAnimatorStateInfo(0).IsName("NoEat"))
        {
            yield return new WaitForSeconds(0.1f);
            _anim.Play("NoLag");
        }

        else if (Managers.Player.anim.GetCurrentAnimatorStateInfo(0).IsName("EatSecond"))
        {
            yield return new WaitForSeconds(0.4f);
        }
        else if (Managers.Player.anim.GetCurrentAnimatorStateInfo(0).IsName("EatFirstLoop"))
        {
            yield return new WaitForSeconds(0.1f);
            _anim.Play("Eat Lag");
        }

    }
}
