/*
 * Keeps the play meter on a 0 to 100 scale and shows it on a slider and a percentage text. A drain
 * coroutine takes one point every decSpeed seconds. IncPlayValue starts a gain coroutine that
 * gives 1 XP per step and, in the gym, multiplies the value by 1.05 after each step. Update sets
 * the animator's Play parameter while the meter is at 15 or below.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class PlayManager : MonoBehaviour
{
	public Slider slid;

	public Text percentageText;

	public float value;

	public float incValue;

	public float incSpeed;

	public float decSpeed;

	public bool incValueCoroutineIsRunning;

	public bool decValueCoroutineIsRunning;

	public Coroutine IncValueCorutine;

	public Coroutine DecValueCorutine;

	public float addHapienesGame;

	private void Start()
	{
		addHapienesGame = PlayerPrefs.GetFloat("valuePlay", addHapienesGame);
		DecPlayValue();
		StartCoroutine(WaithforHapp(0.5f));
	}

	public IEnumerator IncValue()
	{
		incValueCoroutineIsRunning = true;
		int i = 0;
		// i runs from 0 through incValue inclusive, so an incValue of 10 gives 11 steps. In the
		// gym, 40 becomes (40 + 1) × 1.05 = 43.05, and 99 becomes 105, which is past 100; the text
		// clamps what it displays.
		while (i <= incValue && value < 100f)
		{
			if (!Managers.Room.Gym.activeInHierarchy)
			{
				value += 1f;
			}
			else if (Managers.Room.Gym.activeInHierarchy)
			{
				value += 1f;
				value *= 1.05f;
			}
			slid.value = value;
			SetPercentageText();
			PlayerPrefs.Save();
			Managers.Level.addXp(1f);
			yield return new WaitForSeconds(incSpeed);
			i++;
		}
		incValueCoroutineIsRunning = false;
	}

	public IEnumerator DecValue()
	{
		decValueCoroutineIsRunning = true;
		while (value > 0f)
		{
			value -= 1f;
			slid.value = value;
			SetPercentageText();
			PlayerPrefs.Save();
			yield return new WaitForSeconds(decSpeed);
		}
		decValueCoroutineIsRunning = false;
	}

	private void Update()
	{
		if (value <= 15f)
		{
			Managers.Player.anim.SetFloat("Play", 1f);
		}
		else
		{
			Managers.Player.anim.SetFloat("Play", 0f);
		}
	}

	public void SetPercentageText()
	{
		percentageText.text = Mathf.Clamp(value, 0f, 100f).ToString("F0") + " %";
	}

	public void IncPlayValue()
	{
		// A call made while a gain is running is ignored; it is not added to that gain.
		if (!incValueCoroutineIsRunning)
		{
			StartCoroutine(IncValue());
		}
		if (!decValueCoroutineIsRunning)
		{
			DecPlayValue();
		}
	}

	public void DecPlayValue()
	{
		SetPercentageText();
		if (!decValueCoroutineIsRunning)
		{
			StartCoroutine(DecValue());
		}
		PlayerPrefs.Save();
	}

	public IEnumerator WaithforHapp(float time)
	{
		// The reset to 0 and its save happen right away, and the wait that follows delays nothing.
		addHapienesGame = 0f;
		PlayerPrefs.SetFloat("valuePlay", addHapienesGame);
		yield return new WaitForSeconds(time);
	}
}
