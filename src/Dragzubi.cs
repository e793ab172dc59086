/*
 * Lets the player drag a brush object with the mouse inside a clamped area, and bends Animator
 * layers of karakter while Enterzubi reports contact. Contact time builds up in vreme through
 * Zubiadd and fills loadbar, which is full at 5. Releasing with a full bar hides the stroka guides
 * and, if Managers.Room.perizube is set, runs pustipartikal for the reward. The brush then glides
 * back to where Awake found it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

public class Dragzubi : MonoBehaviour{
	public static Dragzubi drag;
	public Image loadbar;

	public float vreme;
	public float time;
	private Vector3 _startPosition;
	public float retrunSpeed = 1.3f;
	public GameObject stroka;
	public GameObject stroka2;
	public GameObject partikal;


	private Vector3 _screenPoint;
	private Vector3 _offset;
	private Coroutine _retrunToStart;

	public GameObject collecter;

	public Animator skala;

	public Animator karakter;

	public AudioClip sparkle;
	public AudioSource globalsource;
	public float pozicija;
	public GameObject cetka;

	public Enterzubi zubienter;

	public void Awake()
	{
		drag = this;
		_startPosition = gameObject.transform.position;
	}

	public void Start()
	{ 
		pozicija = cetka.transform.position.x;

		if (Managers.Room.perizube == true) {
			stroka.SetActive (true);
			stroka2.SetActive (true);
		} else {
			stroka.SetActive (false);
			stroka2.SetActive (false);
		}


	}

	public void Update()
	{
		// A vreme of 2.5 gives a half-filled bar, and above 5 the fill stays full.
		time = vreme / 5;
		loadbar.fillAmount = time;
	}

	public void OnMouseDown()
	{
		// A brush picked up again on its way back stops returning.
		if (_retrunToStart != null) {
			StopCoroutine (_retrunToStart);
		}
		skala.Play ("pocetak");
		karakter.Play ("brush start");
		_screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		// Keeping the grab offset and the screen depth stops the brush's pivot from jumping to the
		// cursor.
		_offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenPoint.z));
	}

	void OnMouseDrag()
	{
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenPoint.z);

		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + _offset;
		curPosition.y = Mathf.Clamp(curPosition.y, -1.455009f, 0.58f);
		curPosition.x = Mathf.Clamp(curPosition.x, -0.02f, 1.47f);

		// Layer weights follow the position only while Enterzubi reports contact. For example, y =
		// 0.4 gives layers 1 and 2 a weight of 0.8, y = -0.333 gives layers 3 and 4 a weight of
		// 1.5, and x = 1.47 gives layer 5 a weight of 0.435.
		if(zubienter.unutra == true){

			if (curPosition.y > 0.18f) {
					karakter.SetLayerWeight (1, curPosition.y * 2);
					karakter.SetLayerWeight (2, curPosition.y * 2);
				}
			if (curPosition.y < 0.18f) {
					karakter.SetLayerWeight (3, curPosition.y / (-0.666f) * 3);
					karakter.SetLayerWeight (4, curPosition.y / (-0.666f) * 3);
				}
			if (curPosition.x < 1.45f) {
					karakter.SetLayerWeight (6, curPosition.x * -10);
				}
			if (curPosition.x > 1f) {
					karakter.SetLayerWeight (5, 0.5f * curPosition.x - 0.3f);
				}
		}


		transform.position = curPosition;
	}

	public void OnMouseUp()
	{


			karakter.SetLayerWeight (1, 0);
			karakter.SetLayerWeight (2, 0);
			karakter.SetLayerWeight (3, 0);
			karakter.SetLayerWeight (4, 0);
			karakter.SetLayerWeight (5, 0);
			karakter.SetLayerWeight (6, 0);

		// Below 5 the progress is kept, so several strokes can add up to a full bar.
		if (vreme >= 5f) {
			stroka.SetActive (false);
			stroka2.SetActive (false);

			if (Managers.Room.perizube == true) {
				StartCoroutine ("pustipartikal");
			}
			vreme = 0;
		} 
		karakter.SetTrigger ("tokraj");
		skala.Play ("vrati");

		_retrunToStart = StartCoroutine(MoveFromTo(gameObject.transform, gameObject.transform.position, _startPosition, retrunSpeed));
	}

	IEnumerator MoveFromTo(Transform objectToMove, Vector3 a, Vector3 b, float speed)
	{
		// The step is scaled so that speed means world units per second. With speed 1.3, a
		// distance of 1.3 and 0.02 s steps, each step is 0.02, so after about 15 steps the brush
		// is 30% of the way there and then snaps to b.
		float step = (speed / (a - b).magnitude) * Time.fixedDeltaTime;
		float t = 0;
		while(t <= 0.3f)
		{
			t += step;
			objectToMove.position = Vector3.Lerp(a, b, t);
			yield return new WaitForFixedUpdate();
		}
		objectToMove.position = b;
	}

	public IEnumerator Zubiadd() {
		// Adds one frame's time as soon as the coroutine starts; the wait that follows adds
		// nothing more.
		vreme += Time.deltaTime;
		yield return new WaitForSeconds (0.01f);
	}

	public IEnumerator pustipartikal()
	{

		globalsource.clip = sparkle;
		globalsource.Play ();

		Managers.Coin.AddCoins (20);
		// Clearing perizube stops the reward from repeating on later full bars.
		Managers.Room.perizube = false;
		Managers.Player.wc.value = Managers.Player.wc.value + 30;
		PlayerPrefs.SetFloat("wcValue", Managers.Player.wc.value);
		collecter.SetActive (true);
		partikal.SetActive (true);
		yield return new WaitForSeconds(3.0f);
		partikal.SetActive (false);
		collecter.SetActive (false);
	}
}
