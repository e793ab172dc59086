/*
 * Runs two gym workouts, a run and a weights set, and each one first checks the player's sleep and
 * eat meters. A workout hides both gym icons, gives XP, starts a play gain, takes 30 sleep and
 * saves. After a wait it gives more XP and shows the icons again only if the gym room is still
 * active. When either meter is under 30, a potion prompt shows for 2 seconds instead. The run also
 * moves the character and the gym camera to set poses and puts the camera back afterwards.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GymWorkOut : MonoBehaviour
{
	public GameObject TegIcon;

	public GameObject TrakaIcon;

	public GameObject MaxPotion;

	public GameObject Character;

	public GameObject CameraGym;

	public Vector3 CameraGymPositionRun;

	public Vector3 CameraGymRotatioRun;

	public Vector3 CameraGymPositionNormal;

	public Vector3 CameraGymRotatioNormal;

	public Vector3 GymRun;

	public Vector3 GymRunRotation;

	public GameObject Tegovi1;

	public GameObject Tegovi2;

	public CharacterSoundPlayer status { get; private set; }

	public void Run()
	{
		// Both meters must be above 30. A meter at exactly 30 fails this test, and if neither
		// meter is below 30 the second branch fails too, so nothing happens.
		if (Managers.Player.sleep.value > 30f && Managers.Player.eat.value > 30f)
		{
			Managers.Level.addXp(3f);
			// A run gives 17 XP in total: 3 here, 7 when it starts and 7 after 5 seconds. A
			// weights set gives 3 + 3 + 7 = 13.
			StartCoroutine(Run(5f));
		}
		else if (Managers.Player.sleep.value < 30f || Managers.Player.eat.value < 30f)
		{
			StartCoroutine(Potion(2f));
		}
	}

	public void PressTegici()
	{
		if (Managers.Player.sleep.value > 30f && Managers.Player.eat.value > 30f)
		{
			Managers.Level.addXp(3f);
			StartCoroutine(Tegici(9f));
		}
		else if (Managers.Player.sleep.value < 30f || Managers.Player.eat.value < 30f)
		{
			StartCoroutine(Potion(2f));
		}
	}

	private IEnumerator Tegici(float vremence)
	{
		TegIcon.SetActive(false);
		TrakaIcon.SetActive(false);
		Tegovi1.SetActive(true);
		Tegovi2.SetActive(true);
		Managers.Level.addXp(3f);
		Managers.Player.play.IncPlayValue();
		// The meter value and its slider are lowered one after the other, so both drop by 30
		// together.
		Managers.Player.sleep.value -= 30f;
		Managers.Player.sleep.slid.value -= 30f;
		Managers.Player.AutoSavePlayerPrefs();
		yield return new WaitForSeconds(vremence);
		Managers.Level.addXp(7f);
		Tegovi1.SetActive(false);
		Tegovi2.SetActive(false);
		// The icons come back only if the gym is still the active room when the wait ends, so
		// leaving in the middle of a workout keeps them hidden.
		if (Managers.Room.Gym.activeInHierarchy)
		{
			TegIcon.SetActive(true);
			TrakaIcon.SetActive(true);
		}
		else
		{
			TegIcon.SetActive(false);
			TrakaIcon.SetActive(false);
		}
	}

	private IEnumerator Potion(float Time)
	{
		MaxPotion.SetActive(true);
		yield return new WaitForSeconds(Time);
		MaxPotion.SetActive(false);
	}

	private IEnumerator Run(float vremence)
	{
		TegIcon.SetActive(false);
		TrakaIcon.SetActive(false);
		Character.transform.position = GymRun;
		Character.transform.rotation = Quaternion.Euler(GymRunRotation);
		CameraGym.transform.rotation = Quaternion.Euler(CameraGymRotatioRun);
		CameraGym.transform.position = CameraGymPositionRun;
		Managers.Level.addXp(7f);
		Managers.Player.play.IncPlayValue();
		Managers.Player.sleep.value -= 30f;
		Managers.Player.sleep.slid.value -= 30f;
		Managers.Player.AutoSavePlayerPrefs();
		yield return new WaitForSeconds(vremence);
		Managers.Level.addXp(7f);
		Managers.Player.anim.Play("1_Idle");
		if (Managers.Room.Gym.activeInHierarchy)
		{
			// The character goes to the room's gym pose, not to the pose it had before the run.
			Character.transform.position = Managers.Room.GymRPosition;
			Character.transform.rotation = Quaternion.Euler(Managers.Room.GymRotation);
			TegIcon.SetActive(true);
			TrakaIcon.SetActive(true);
		}
		else
		{
			TegIcon.SetActive(false);
			TrakaIcon.SetActive(false);
		}
		CameraGym.transform.rotation = Quaternion.Euler(CameraGymRotatioNormal);
		CameraGym.transform.position = CameraGymPositionNormal;
	}
}
