/*
 * Lets the player drag a soap bar over the pet. Pressing stops the soap's return, shows the soap
 * collider and sound object, lifts the sprite's sorting order and turns the bubble colliders back
 * on. Dragging keeps the pet's touch colliders off and moves the soap with the cursor. Touching a
 * "sope-sphere" bubble makes it visible, and touching "SoundColl" starts the scrubbing sound.
 * Releasing moves the soap back to its start and, 0.1 s later, flags the room as having active
 * foam when any bubble is visible.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Random = UnityEngine.Random;
using Assets.Scripts.Managers;
using UnityEngine.UI;

public class Soap : MonoBehaviour
{
    public GameObject soapCollider;
    public GameObject SoapZvuk;
    public bool imali;
    public float retrunSpeed = 1.3f;

    public static bool _isSoap;

    private Vector3 _startPosition;
    private Vector3 _screenPoint;
    private Vector3 _offset;
    private Coroutine _retrunToStart;
    private List<GameObject> _sopeSpheres;
    private float _instantiateCNT;
    private GameObject _tmpObj;
    private AudioSource _soapSound;
    GameObject[] respown;
    /// <summary>
    /// A static hit count shared across scripts. UnistyTrigger raises it, ShowerController pays
    /// coins when it is above 3, and the bath-end and DestroyNaUdarac paths reset it.
    /// </summary>
    public static int KOlkoBalonceta;
    

    public void Awake()
    {
        soapCollider.SetActive(false);
        SoapZvuk.SetActive(false);
        _isSoap = false;

        _startPosition = gameObject.transform.position;

        _instantiateCNT = 0f;
        _sopeSpheres = new List<GameObject>();
        _soapSound = GetComponent<AudioSource>();
    }

    public void OnMouseDown()
    {
        // Soap grabbed again on its way back stops returning.
        if (_retrunToStart != null)
        {
            // A press during the trip back stops that trip, so the soap stays under the finger.
            StopCoroutine(_retrunToStart);
        }
        soapCollider.SetActive(true);
        SoapZvuk.SetActive(true);
        
        Managers.Player.anim.Play("Bathingiddle");

        

        // Cancels the foam check still pending from the previous release.
        StopCoroutine("Brojac123");
        respown = GameObject.FindGameObjectsWithTag("sope-sphere");
        foreach (var sapun in respown)
        {
            // Turns on the colliders that DestroyNaUdarac switched off, so the bubbles can receive
            // trigger contacts again.
            sapun.GetComponent<BoxCollider>().enabled = true;
            
        }
        // The held soap draws at order 150, above other sprites; release sets it back to 26.
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = 150;
        _screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		_offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenPoint.z));
    }
	private void OnMouseDrag()
	{
        Managers.Room.aktivnasapunica = false;
        SoapZvuk.SetActive(true);
        Managers.Room.playCollider.SetActive(false);
        Managers.Room.eatCollider.SetActive(false);
        Managers.Room.headCollider.SetActive(false);
        Managers.Room.footCollider.SetActive(false);
        Managers.Room.RepCollider.SetActive(false);
        Managers.Room.handColliderRight.SetActive(false);

        Managers.Player.anim.Play("Bathingiddle");
        Managers.Room.sapunicaslika.SetActive(true);
        // The soap moves only when no pause is open, the pet is awake, numberTwo is false and no
        // level-up is showing.
        if (!Managers.Room.OpenPause && Managers.Player.isAwake == true && !Managers.Player.wc.numberTwo && Managers.Level.levelUpCanvas.activeInHierarchy != true)
        {
            var curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenPoint.z);

            // Moves only while the list holds fewer than ten entries; ShowerController empties it
            // on every shower release.
            if (_sopeSpheres.Count < 10)
            {
                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(curScreenPoint);
                if (Physics.Raycast(ray, out hit) && _instantiateCNT > 0f)
                {
                    _instantiateCNT = 3f;
                }
                var pozicija = Camera.main.ScreenToWorldPoint(curScreenPoint) + _offset;

                curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenPoint.z);
                // The final position is the cursor's world point at the press depth, without
                // _offset.
                pozicija = Camera.main.ScreenToWorldPoint(curScreenPoint);
                transform.position = pozicija;
            }
        }
    }

    public IEnumerator ReturnToStartPostion()
    {
        gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, _startPosition, Time.smoothDeltaTime);
        yield return new WaitForSeconds(0.1f);

    }

    private IEnumerator MoveFromTo(Transform objectToMove, Vector3 a, Vector3 b, float speed)
    {
        var step = (speed / (a - b).magnitude) * Time.fixedDeltaTime;
        // Starts at t = 0.5, so the first step jumps more than halfway. For example, with speed
        // 1.3, distance 1.3 and fixedDeltaTime 0.02, step is 0.02 and the return takes about 25
        // physics steps.
        var t = .5f;
        while (t <= 1.0f)
        {
            t += step;
            objectToMove.position = Vector3.Lerp(a, b, t);
            yield return new WaitForFixedUpdate();
        }
        objectToMove.position = b;
    }

    public void RestSphereList()
    {
        // Called by ShowerController on every shower release.
        _sopeSpheres.Clear();
		

	}

    public void OnTriggerEnter(Collider col)
    {
        if (col.name == "SoundColl")
        {
            Debug.Log("KOLAJDERRRRRRRRRRRRR");
            Managers.Player.anim.Play("Bathingiddle");
            // The isPlaying check keeps a repeated contact from restarting the sound.
            if (!_soapSound.isPlaying)
            {
                _soapSound.Play();
            }
        }

        if (col.gameObject.tag=="sope-sphere")
        {
            // A touched bubble becomes visible and collidable. These visible renderers are what
            // the shower and foam counts look for.
            col.gameObject.active = true;
			col.GetComponent<BoxCollider>().enabled = true;
            col.GetComponent<MeshRenderer>().enabled = true;
        }


    }
    void OnTriggerExit(Collider col)
    {
        if (col.name == "SoundColl")
        {
            Debug.Log("KOLAJDERRRRRRRRRRRRR");
            Managers.Player.anim.Play("Bathingiddle");
            if (_soapSound.isPlaying)
            {
                _soapSound.Stop();
            }
        }

        if (col.gameObject.tag == "NePropadaj")
        {
            
        }
	}
	public void OnMouseUp()
    {
        
        StartCoroutine("Brojac123");
        SoapZvuk.SetActive(false);
        _soapSound.Stop();
        _retrunToStart = StartCoroutine(MoveFromTo(gameObject.transform, gameObject.transform.position, _startPosition, retrunSpeed));
        gameObject.GetComponent<SpriteRenderer>().sortingOrder =26;
    }
    /// <summary>
    /// Only ever sets aktivnasapunica to true; clearing it is left to the drag and shower code.
    /// </summary>
    public IEnumerator Brojac123()
    {
        
        yield return new WaitForSeconds(0.1f);
        respown = GameObject.FindGameObjectsWithTag("sope-sphere");
        foreach (var sapun in respown)
        {
            if (sapun.GetComponent<MeshRenderer>().enabled == true)
            {
                Managers.Room.aktivnasapunica = true;

            }
        }
    }
}
