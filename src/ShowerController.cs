/*
 * Lets the player drag the shower head inside a fixed rectangle. While it is held, water and
 * bubble particles play, Unistivac objects spawn and the pet's wc value rises every frame.
 * Pressing turns the pet's touch colliders off. Releasing sends the head back to its start, counts
 * the soap bubbles that are still visible, and 1.5 s later decides whether the bath has ended.
 * When no bubble is left visible, the bath-end animation plays, the colliders come back and the
 * After particles play briefly. The coroutines are started by name so that the next press can stop
 * them with StopCoroutine(string). The class shares Soap.KOlkoBalonceta, ParticleCollider's flag
 * and Room.aktivnasapunica with the soap code.
 */
using System.Collections;
using Assets.Scripts.Managers;
using UnityEngine;

public class ShowerController : MonoBehaviour
{
    /// <summary>
    /// Holds the number of visible "sope-sphere" bubbles found by the latest count.
    /// </summary>
    private int BrojacSapun;
    public GameObject SapunicaBrojac;
    public ParticleSystem After;

    public ParticleSystem Bubble;
    public ParticleSystem Bubble1;
    public ParticleSystem Bubble2;
    public ParticleSystem emit;
    public float retrunSpeed = 1.3f;
    public Soap soap;

	/// <summary>
	/// Static flag that is true from the first drag frame until release.
	/// </summary>
	public static bool MrdaTus;
    private Vector3 _startPosition;
    private Vector3 _screenPoint;
    private Vector3 _offset;
    private Coroutine _retrunToStart;
    private float _removeCNT;
    private AudioSource _showerSound;
    public GameObject Unistivac;
    private GameObject[] respown;
    private bool provera;
    /// <summary>
    /// Holds the wc value recorded at the last release that paid coins. The next press only logs
    /// how far wc has moved since then.
    /// </summary>
    public float WcBroj;

	
    public void Awake()
    {
        BrojacSapun = 0;
        // The position where the head sits at startup; every release moves it back here.
        _startPosition = gameObject.transform.position;
        _removeCNT = 0f;
        _showerSound = GetComponent<AudioSource>();
        // The After particles stay off until the bath-end logic turns them on.
        After.enableEmission = false;
    }

    public void Ajde()
    {
        After.enableEmission = false;
    }

    private void OnMouseDown()
    {

        Managers.Room.aktivnasapunica = false;


        // The soap collider comes on and the pet's touch colliders go off, so taps during the
        // shower do not reach the pet.
        soap.soapCollider.SetActive(true);
        Managers.Room.playCollider.SetActive(false);
        Managers.Room.eatCollider.SetActive(false);
        Managers.Room.headCollider.SetActive(false);
        Managers.Room.footCollider.SetActive(false);
        Managers.Room.handColliderRight.SetActive(false);
        Managers.Room.RepCollider.SetActive(false);
        

        // While the level-up canvas or the quit panel is open, a press only changes colliders and
        // starts no shower.
        if (Managers.Level.levelUpCanvas.activeInHierarchy != true && Managers.Room.QuitPanel.activeInHierarchy != true)
        {
            float wcChange = Mathf.Abs(Managers.Player.wc.value - WcBroj);
            Debug.Log(wcChange+"BRojRacunaj");


            // Stops the four-second collider restore and the bath-end check started by the
            // previous release, so neither can turn the pet's touch colliders back on mid-shower.
            StopCoroutine("Brojac");
            StopCoroutine("ProveriJosJednom");
            _showerSound.Play();
            emit.enableEmission = true;
            Bubble.enableEmission = true;
            Bubble1.enableEmission = true;
            Bubble2.enableEmission = true;
            // The three bubble emitters stop after 1 s, while emit keeps running until release.
            StartCoroutine("Bubbles");


			// The offset between the head and the cursor's world point at the head's screen depth
			// lets the drag keep the grab point under the finger.
			_screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			_offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenPoint.z));
            Instantiate(Unistivac, new Vector3(transform.position.x, transform.position.y, -10.04f), Quaternion.identity);
            // Poziv sets provera after 1 s. Only then can a drag switch the pet from "Bathing" to
            // "Bathing Iddle".
            if(Managers.Player.isAwake == true)
			    StartCoroutine("Poziv");
        }
    }

	private void OnMouseDrag()
	{
        Managers.Room.playCollider.SetActive(false);
        Managers.Room.eatCollider.SetActive(false);
        Managers.Room.headCollider.SetActive(false);
        Managers.Room.footCollider.SetActive(false);
        Managers.Room.RepCollider.SetActive(false);
        Managers.Room.handColliderRight.SetActive(false);

        MrdaTus = true;
        // Moving requires no open pause, level-up or quit panel; the colliders above are switched
        // off even when moving is blocked.
        if (Managers.Room.OpenPause != true && Managers.Level.levelUpCanvas.activeInHierarchy != true && Managers.Room.QuitPanel.activeInHierarchy != true)
        {
            var curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenPoint.z);
            var worldPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + _offset;
            // The position is clamped to x 1.72–2.81 and y 2–2.62. For example, a cursor at world
            // x 3.5 puts the head at x 2.81.
            worldPosition.y = Mathf.Clamp(worldPosition.y, 2f, 2.62f);
            worldPosition.x = Mathf.Clamp(worldPosition.x, 1.72f, 2.81f);
            transform.position = worldPosition;
            // Random.Range with ints excludes 10, so roll is 0–9 and an Unistivac spawns in about
            // 3 of 10 drag frames.
            int roll = Random.Range(0, 10);
            if (roll < 3)
            {
                Instantiate(Unistivac, new Vector3(worldPosition.x, worldPosition.y, -10.04f),Quaternion.identity);
            }

            if (Managers.Player.anim.GetCurrentAnimatorStateInfo(0).IsName("Bathing") && provera == true)
            {
                Managers.Player.anim.Play("Bathing Iddle");
            }

            // Adds 15 to wc on every frame the drag is allowed to move the head.
            Managers.Player.wc.IncWCValue(15f);

            _removeCNT = 0f;
            _removeCNT += Time.deltaTime;
        }
    }
    public void OnMouseUp()
    {
        // Brojac runs for 4 s after release and may turn the pet colliders back on.
        StartCoroutine("Brojac");

        // Pays 3 coins when more than three bubble hits were counted, wc is at most 95 and the pet
        // is awake, then records wc in WcBroj.
        if (Soap.KOlkoBalonceta>3 && (Managers.Player.wc.value <= 95f) && Managers.Player.isAwake == true)
        {
            Managers.Coin.AddCoins(3);

            WcBroj = Managers.Player.wc.value;
        }
                // In this pass each visible bubble adds one and fires the "sapunicaima" trigger,
                // and each hidden bubble subtracts one. Only the triggers outlast the method,
                // because the count and aktivnasapunica are reset and recounted below.
                respown = GameObject.FindGameObjectsWithTag("sope-sphere");
                BrojacSapun = 0;
                Managers.Room.aktivnasapunica = false;
                    foreach (var sapun in respown)
                    {
                        if (sapun.GetComponent<MeshRenderer>().enabled == true)
                        {
                            BrojacSapun += 1;
                            Managers.Room.aktivnasapunica = true;
                            Managers.Player.anim.SetTrigger("sapunicaima");
                    }
                    else
                    {
                        BrojacSapun -= 1;
                    }
                }


        _showerSound.Stop();
        emit.enableEmission = false;
        Bubble.enableEmission = false;
        Bubble1.enableEmission = false;
        Bubble2.enableEmission = false;
        // The handle is kept in _retrunToStart. See MoveFromTo for how the speed becomes a
        // per-step fraction.
        _retrunToStart = StartCoroutine(MoveFromTo(gameObject.transform,gameObject.transform.position, _startPosition, retrunSpeed));
        soap.RestSphereList();        
        // Clearing the shared flag stops fade objects from shrinking after release.
        ParticleCollider._ParticleCollider = false;
        MrdaTus = false;
        BrojacSapun = 0;
        Managers.Room.aktivnasapunica = false;

        // This recount adds visible bubbles only, so BrojacSapun ends at 0 or higher.
        respown = GameObject.FindGameObjectsWithTag("sope-sphere");

		foreach (var sapun in respown)
		{
			if (sapun.GetComponent<MeshRenderer>().enabled == true)
			{
                BrojacSapun += 1;
                Managers.Room.aktivnasapunica = true;
            }
        }
        StartCoroutine("ProveriJosJednom");
    }
    /// <summary>
    /// Waits 1.5 s, then counts visible bubbles again. If the pet is awake, no level-up is showing
    /// and none are visible, it ends the bath: drops via kapljicee unless the pet is in "Bathing
    /// Iddle", fires "tobathingend", brings the colliders back and resets the hit count to 0. If
    /// bubbles remain, the hit count becomes 1 and the After particles flash briefly. When the pet
    /// is asleep or level-up is open, nothing changes after the recount.
    /// </summary>
    private IEnumerator ProveriJosJednom()
    {
        
        yield return new WaitForSeconds(1.5f);
        BrojacSapun = 0;
        Managers.Room.aktivnasapunica = false;

        respown = GameObject.FindGameObjectsWithTag("sope-sphere");

        foreach (var sapun in respown)
        {
            if (sapun.GetComponent<MeshRenderer>().enabled == true)
            {
                BrojacSapun += 1;
                Managers.Room.aktivnasapunica = true;
            }
        }

        if (Managers.Player.isAwake == true && Managers.Level.levelUpCanvas.activeInHierarchy != true)
        {
            if (BrojacSapun <= 0)
            
            {
                if (Managers.Player.anim.GetCurrentAnimatorStateInfo(0).IsName("Bathing Iddle") == false)
                {
                    Managers.Room.StartCoroutine("kapljicee");
                }
                Managers.Room.aktivnasapunica = false;
                Managers.Player.anim.SetTrigger("tobathingend");
                soap.soapCollider.SetActive(false);
                Managers.Room.playCollider.SetActive(true);
                Managers.Room.eatCollider.SetActive(true);
                Managers.Room.RepCollider.SetActive(true);
                Managers.Room.headCollider.SetActive(true);
                Managers.Room.footCollider.SetActive(true);
                Managers.Room.handColliderRight.SetActive(true);
                provera = false;
                
                // After plays only in "Bathing Iddle", "Bathing end" or "Shake"; in "Settings" it
                // is turned off.
                if (Managers.Player.anim.GetCurrentAnimatorStateInfo(0).IsName("Settings") == true)
                {
                    After.enableEmission = false;
                }
                else if (Managers.Player.anim.GetCurrentAnimatorStateInfo(0).IsName("Bathing Iddle") == true || Managers.Player.anim.GetCurrentAnimatorStateInfo(0).IsName("Bathing end") == true || Managers.Player.anim.GetCurrentAnimatorStateInfo(0).IsName("Shake") == true)
                {
                    After.enableEmission = true;
                }
                
                StartCoroutine("Partikal1");
                Soap.KOlkoBalonceta = 0;
            }
            else
            {
                // A count of 1 is below the "more than three" threshold, so the next release pays
                // only after further hits.
                Soap.KOlkoBalonceta=1;
                if (Managers.Player.anim.GetCurrentAnimatorStateInfo(0).IsName("Settings") == true)
                {
                    After.enableEmission = false;
                }
                else
                {
                    After.enableEmission = true;
                }
                // Partikal1 turns After off after 1 s. Check turns it off after 0.1 s unless
                // pause, arrangement or level-up is active at the moment Check starts.
                StartCoroutine("Check");
                StartCoroutine("Partikal1");
                StartCoroutine("Check");
            }
        }
    }
    public IEnumerator ReturnToStartPostion()
    {
        // Moves only a fraction smoothDeltaTime of the way toward the start, once, and then waits.
        gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, _startPosition, Time.smoothDeltaTime);
        yield return new WaitForSeconds(0.1f);

    }
    private IEnumerator MoveFromTo(Transform objectToMove, Vector3 a, Vector3 b, float speed)
    {
        // The step fraction grows as the distance shrinks. For example, with speed 1.3, distance
        // 0.65 and fixedDeltaTime 0.02, step = 2 × 0.02 × 20 = 0.8, so t goes 0.8 then 1.6 and the
        // head arrives after two physics steps. At zero distance the step is infinite, and Lerp's
        // clamping finishes the move in one step.
        var step = (speed / (a - b).magnitude) * Time.fixedDeltaTime*20;
        var t = 0f;
        while (t <= 1.0f)
        {
            t += step;
            objectToMove.position = Vector3.Lerp(a, b, t);
            yield return new WaitForFixedUpdate();
        }
        // The final assignment puts the head exactly on b, whatever Lerp reached last.
        objectToMove.position = b;
        if (objectToMove.transform.position.y == b.y)
        {
            Debug.Log("KADDDD");
        }
    }
    private IEnumerator Bubbles()
    {
        yield return new WaitForSeconds(1f);
        Bubble.enableEmission = false;
        Bubble1.enableEmission = false;
        Bubble2.enableEmission = false;

    }
    private IEnumerator Poziv()
    {
        // Plays "Bathing" right away and unlocks the drag's switch to "Bathing Iddle" 1 s later.
        Managers.Player.anim.Play("Bathing");
        yield return new WaitForSeconds(1f);
        provera = true;
    }

    public void Stvori()
    {
        // Spawns an Unistivac at the head's position, at the same z of -10.04 used by the press
        // and the drag.
        Instantiate(Unistivac, new Vector3(transform.position.x, transform.position.y, -10.04f), Quaternion.identity);
    }

    /// <summary>
    /// Four seconds after release, turns the pet's touch colliders back on when no bubble is visible
    /// and the pet is awake, and not in "wc ulazi" or level-up.
    /// </summary>
    public IEnumerator Brojac()
    {
        // The colliders go off at once and stay off for the full 4 s wait.
        Managers.Room.playCollider.SetActive(false);
        Managers.Room.eatCollider.SetActive(false);
        Managers.Room.headCollider.SetActive(false);
        Managers.Room.footCollider.SetActive(false);
        Managers.Room.handColliderRight.SetActive(false);
        Managers.Room.RepCollider.SetActive(false);

        
        yield return new WaitForSeconds(4f);
        respown = GameObject.FindGameObjectsWithTag("sope-sphere");
        foreach (var sapun in respown)
        {
            // Bubbles are visited in FindGameObjectsWithTag order. A hidden bubble seen first can
            // turn the colliders on before a visible one turns them off. With no tagged bubble at
            // all, the loop does not run and the colliders stay off.
            if (sapun.GetComponent<MeshRenderer>().enabled == true)
            {
                Managers.Room.RepCollider.SetActive(false);
                Managers.Room.playCollider.SetActive(false);
                Managers.Room.eatCollider.SetActive(false);
                Managers.Room.headCollider.SetActive(false);
                Managers.Room.footCollider.SetActive(false);
                Managers.Room.handColliderRight.SetActive(false);
                // One visible bubble keeps them off, whatever the bubbles after it.
                break;
            }
            else if (Managers.Player.isAwake == true)
            {
                if (Managers.Player.anim.GetCurrentAnimatorStateInfo(0).IsName("wc ulazi") != true && Managers.Level.levelUpCanvas.activeInHierarchy != true)
                {
                    Managers.Room.RepCollider.SetActive(true);
                    Managers.Room.playCollider.SetActive(true);
                    Managers.Room.eatCollider.SetActive(true);
                    Managers.Room.headCollider.SetActive(true);
                    Managers.Room.footCollider.SetActive(true);
                    Managers.Room.handColliderRight.SetActive(true);
                }
            }
        }
    }
    public IEnumerator Partikal1()
    {
        yield return new WaitForSeconds(1f);
        // Stops the After particles 1 s after this coroutine starts.
        After.enableEmission = false;
    }
    public IEnumerator Check()
    {
        // The conditions are read once, when Check starts; if any fails, Check ends without
        // touching After.
        if (Managers.Room.OpenPause != true  && Managers.Arrangement.isActiveArrangment != true && Managers.Level.levelUpCanvas.activeInHierarchy != true )
        {
            yield return new WaitForSeconds(0.1f);
        After.enableEmission = false;
        }
    }
}
