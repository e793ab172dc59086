using UnityEngine;

/// <summary>
/// Play time adds happiness: the amount grows with the time since this game started, and the
/// rounded amount is added to the total when disabled.
/// </summary>
public class HappinesMiniGames : MonoBehaviour {

	public float value;
	public static float ValueAdd;
	private float ValueGlobal;

	void Start () {
		
		ValueGlobal = PlayerPrefs.GetFloat ("playValue", ValueGlobal);
		ValueAdd = PlayerPrefs.GetFloat ("valuePlay", ValueAdd);
		// fixedTime counts from app launch; taking off its value now leaves the time in this game,
		// so 40 seconds adds 10.
		value = value - (Time.fixedTime / 4);


	}

	void Update () {
		// Rounded every frame; the total is only updated in OnDisable.
		ValueAdd = Mathf.Round (value + (Time.fixedTime / 4));
		PlayerPrefs.SetFloat ("valuePlay", ValueAdd);

	}

	void OnDisable () {
		ValueGlobal = ValueGlobal + ValueAdd;
		PlayerPrefs.SetFloat ("playValue", ValueGlobal);
		PlayerPrefs.Save ();
	}
}
