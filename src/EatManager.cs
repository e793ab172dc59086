using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The food need, in the range 0 to 100. The coroutines change it by one point per step.
/// </summary>
public class EatManager : MonoBehaviour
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

	private Coroutine incValueCoroutine;

	public bool daljede;

	public IEnumerator IncValue()
	{
		incValueCoroutineIsRunning = true;
		// incValue holds the points still to give, so a feed that restarts this coroutine adds to
		// what is left. It runs incValue steps, stopping early at 100. Each step also gives 1 XP.
		// For example, an incValue of 5 gives up to 5 points and 5 XP.
		while (incValue > 0f && value < 100f)
		{
			value += 1f;
			slid.value = value;
			SetPercentageText();
			Managers.Level.addXp(1f);
			incValue--;
			yield return new WaitForSeconds(incSpeed);
		}
		incValue = 0f;
		incValueCoroutineIsRunning = false;
	}

	private void Update()
	{
		// At 20 or below, the Animator's "Food" float is set to 1.
		if (value <= 20f)
		{
			Managers.Player.anim.SetFloat("Food", 1f);
		}
		else
		{
			Managers.Player.anim.SetFloat("Food", 0f);
		}
	}

	public IEnumerator DecValue()
	{
		decValueCoroutineIsRunning = true;
		while (value > 0f)
		{
			value -= 1f;
			slid.value = value;
			SetPercentageText();
			yield return new WaitForSeconds(decSpeed);
		}
		decValueCoroutineIsRunning = false;
	}

	public void SetPercentageText()
	{
		percentageText.text = Mathf.Clamp(value, 0f, 100f).ToString("F0") + " %";
	}

	public void IncEatValue(int incVal)
	{
		// incValueCoroutine is never cleared after it finishes, so every feed after the first
		// takes the restart branch, which adds to the points still pending. A feed is dropped
		// while more than 100 points are pending.
		if (incValueCoroutine == null)
		{
			incValue = incVal;
			incValueCoroutine = StartCoroutine(IncValue());
		}
		else if (incValue <= 100f)
		{
			incValue += incVal;
			// The restarted coroutine gives the combined pending total.
			StopCoroutine(incValueCoroutine);
			incValueCoroutine = null;
			incValueCoroutine = StartCoroutine(IncValue());
		}
		if (!decValueCoroutineIsRunning)
		{
			DecEatValue();
		}
	}

	public void DecEatValue()
	{
		slid.value = value;
		SetPercentageText();
		if (!decValueCoroutineIsRunning)
		{
			StartCoroutine(DecValue());
		}
	}
}
