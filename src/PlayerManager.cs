/*
 * Owns the character's four need meters, play, eat, wc and sleep, and saves and restores them with
 * PlayerPrefs when the app loses and regains focus. On losing focus or being disabled, it stores
 * the current time in seconds along with the meters. On regaining focus, it takes off the time
 * passed, turning seconds into points with each meter's decSpeed, and then restarts the drains.
 * Startup links the meter components and the character's animator, loads the saved values and
 * copies them to the sliders.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class PlayerManager : MonoBehaviour, IGameManager
{
	public Animator anim;

	public GameObject eatCollider;

	public bool isAwake;

	public PlayManager play;

	public EatManager eat;

	public WCManager wc;

	public SleepManager sleep;

	public Stroksi stroka;

	private int _timeOnAwake;

	private int _timeOnSave;

	private float _timePassed;

	private bool isFocus;

	public AudioMixer KarakterZvuk;

	public ManagerStatus status { get; private set; }

	public void Startup()
	{
		anim = Managers.Room.Character.GetComponent<Animator>();
		play = GetComponent<PlayManager>();
		eat = GetComponent<EatManager>();
		wc = GetComponent<WCManager>();
		sleep = GetComponent<SleepManager>();
		stroka = GetComponent<Stroksi>();
		AutoLoadPlayerPrefs();
		play.slid.value = play.value;
		play.SetPercentageText();
		eat.slid.value = eat.value;
		eat.SetPercentageText();
		wc.slid.value = wc.value;
		wc.SetPercentageText();
		sleep.slid.value = sleep.value;
		sleep.SetPercentageText();
		if (Managers.Player.isAwake)
		{
			Managers.Player.sleep.DecValue();
		}
		else if (!Managers.Player.isAwake && !Managers.Room.BedRoom.activeInHierarchy)
		{
			Managers.Player.sleep.IncValue();
			Managers.Room.Character.transform.position = Managers.Room.PausePosition;
		}
		status = ManagerStatus.Started;
		AutoLoadPlayerPrefs();
	}

	public void OnEnable()
	{
		StartCoroutine(Waith(0.1f));
	}

	public void OnApplicationFocus(bool focus)
	{
		if (focus)
		{
			isFocus = focus;
			Init();
		}
		if (!focus)
		{
			DeInit();
		}
	}

	private void OnDisable()
	{
		DeInit();
	}

	private void Init()
	{
		// Without a "firstLaunch" key every meter starts at 50 and the character starts awake.
		// This method does not write that key.
		if (!PlayerPrefs.HasKey("firstLaunch"))
		{
			play.value = 50f;
			eat.value = 50f;
			wc.value = 50f;
			sleep.value = 50f;
			Managers.Room.Character.transform.position = Managers.Room.CharacterLivingRoomPostion;
			sleep.DecValue();
			isAwake = true;
		}
		else
		{
			_timeOnAwake = DateTimeNowInSec();
			// Dividing the elapsed seconds by decSpeed matches the drain coroutines' rate of one
			// point per decSpeed seconds. For example, 600 s away with a decSpeed of 6 takes 100
			// points, which clamps to 0.
			_timePassed = _timeOnAwake - _timeOnSave;
			play.value -= _timePassed / play.decSpeed;
			play.value = Mathf.Clamp(play.value, 0f, 100f);
			play.slid.value = play.value;
			eat.value -= _timePassed / eat.decSpeed;
			eat.value = Mathf.Clamp(eat.value, 0f, 100f);
			eat.slid.value = eat.value;
			wc.value -= _timePassed / wc.decSpeed;
			wc.value = Mathf.Clamp(wc.value, 0f, 100f);
			wc.slid.value = wc.value;
			if (isAwake)
			{
				sleep.value -= _timePassed / sleep.decSpeed;
				sleep.value = Mathf.Clamp(sleep.value, 0f, 100f);
				sleep.slid.value = sleep.value;
			}
			else
			{
				// While asleep, the sleep meter rises at the same rate it would fall while awake.
				sleep.value += _timePassed / sleep.decSpeed;
				sleep.value = Mathf.Clamp(sleep.value, 0f, 100f);
				sleep.slid.value = sleep.value;
			}
		}
		// The play and eat meters each start their drain coroutine only when one is not already
		// running.
		play.DecPlayValue();
		eat.DecEatValue();
		wc.DecWCValue();
		sleep.IncDecSleepValue();
	}

	private void DeInit()
	{
		_timeOnSave = DateTimeNowInSec();
		AutoSavePlayerPrefs();
	}

	/// <summary>
	/// The int holds up to 2,147,483,647 seconds, which is about 68 years past that start.
	/// </summary>
	private int DateTimeNowInSec()
	{
		// Uses local time, counting seconds since 1 January 2020, so the count goes on across months
		// and years.
		return (int)(DateTime.Now - new DateTime(2020, 1, 1)).TotalSeconds;
	}

	private IEnumerator InitCo(float Time)
	{
		yield return new WaitForSeconds(0.1f);
		Init();
	}

	private IEnumerator DeInitCo(float Time)
	{
		yield return new WaitForSeconds(0f);
		Debug.Log("CoRutina");
		DeInit();
	}

	public void AutoSavePlayerPrefs()
	{
		// _timeOnSave is written as DeInit last set it, so a save made from anywhere else keeps
		// the earlier timestamp.
		PlayerPrefs.SetInt("timeOnSave", _timeOnSave);
		PlayerPrefs.SetFloat("playValue", play.value);
		PlayerPrefs.SetFloat("eatValue", eat.value);
		PlayerPrefs.SetFloat("wcValue", wc.value);
		PlayerPrefs.SetFloat("sleepValue", sleep.value);
		PrefsManager.SetBool("isAwake", isAwake);
		PlayerPrefs.Save();
	}

	public void AutoLoadPlayerPrefs()
	{
		// Missing keys read as 0, so before the first save every meter loads at 0 until Init's
		// first-launch branch sets it to 50.
		_timeOnSave = PlayerPrefs.GetInt("timeOnSave");
		play.value = PlayerPrefs.GetFloat("playValue");
		eat.value = PlayerPrefs.GetFloat("eatValue");
		wc.value = PlayerPrefs.GetFloat("wcValue");
		sleep.value = PlayerPrefs.GetFloat("sleepValue");
		sleep.slid.value = sleep.value;
		isAwake = PrefsManager.GetBool("isAwake");
	}

	private IEnumerator WaithLoad(float time)
	{
		play.slid.value = play.value;
		eat.slid.value = eat.value;
		wc.slid.value = wc.value;
		sleep.slid.value = sleep.value;
		yield return new WaitForSeconds(time);
		play.SetPercentageText();
		eat.SetPercentageText();
		wc.SetPercentageText();
		sleep.SetPercentageText();
	}

	public IEnumerator Waith(float Time)
	{
		yield return new WaitForSeconds(Time);
		// Reloading before Init gives it the saved time and meters to subtract from.
		if (Loading.isFocus1)
		{
			AutoLoadPlayerPrefs();
			Init();
		}
	}
}
