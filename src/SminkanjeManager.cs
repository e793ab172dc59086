/*
 * Runs the makeup shop, where each list entry pairs a price, a lock image and the collider that
 * makes the item usable. The CheckStates methods read "SnimanjeK", "SnimanjeS" or "SnimanjeR" plus
 * the index from PlayerPrefs and lock or unlock each entry. They also set WhatState to 0, 2 or 3,
 * which picks the list that Buy, BuyForCoins and BuyForAds act on. Buy stores the chosen index in
 * KojBroj and shows its price. BuyForCoins unlocks the item only if MainCoin covers the price,
 * while BuyForAds unlocks it without charging anything.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// One Karmin slot: Snimanje is the owned flag mirrored from PlayerPrefs, Objekat is enabled only
/// while the item is owned, and Pare is the price in coins.
/// </summary>
[System.Serializable]
public class Karmin
{
	public int Snimanje;
	public SphereCollider Objekat;
	public int Pare;
	public GameObject LockImage;
}

[System.Serializable]
public class Maskara
{
	public int Snimanje;
	public SphereCollider Objekat;
	public int Pare;
	public GameObject LockImage;
}

/// <summary>
/// Same fields as Karmin, stored under the SnimanjeS keys.
/// </summary>
[System.Serializable]
public class Senke
{
	public int Snimanje;
	public SphereCollider Objekat;
	public int Pare;
	public GameObject LockImage;
}

/// <summary>
/// Same fields as Karmin, stored under the SnimanjeR keys.
/// </summary>
[System.Serializable]
public class Rumenilo
{
	public int Snimanje;
	public SphereCollider Objekat;
	public int Pare;
	public GameObject LockImage;
}

public class SminkanjeManager : MonoBehaviour {

	/// <summary>
	/// Set by the most recent Awake; OpenBuy reaches the shop through it.
	/// </summary>
	public static SminkanjeManager instance;

	public List<Karmin> KarminLista;
	public List<Senke> SenkaLista;
	public List<Rumenilo> RumeniloLista;
	public SminkaSelect sminkaa;

	/// <summary>
	/// 0 selects KarminLista, 2 selects SenkaLista and 3 selects RumeniloLista. With any other
	/// value, Buy opens the panel without setting a price, and the buy methods unlock nothing.
	/// </summary>
	public int WhatState;
	/// <summary>
	/// The index whose item in every category is marked as owned in Start.
	/// </summary>
	public int tmpbroj;
	/// <summary>
	/// Set by Buy and read by BuyForCoins and BuyForAds, so it must be a valid index into the list
	/// that WhatState selects.
	/// </summary>
	public int KojBroj;
	public GameObject BuyPanel;
	public Text CenaTeks;

	//coins add
	public int MainCoin;
	public Text PareMainText;
	public AudioSource ZvukUI;
	public AudioClip iks;
	public AudioClip Nemapare;
	public AudioClip OtvoriPanel;
	public AudioClip ImaPare;


	public void Awake(){
		SminkanjeManager.instance = this;
	}
	void Start () {
		// Falls back to 50 when "coins" has never been saved.
		MainCoin = PlayerPrefs.GetInt ("coins", 50);
		PareMainText.text = MainCoin.ToString ();

		int a = PlayerPrefs.GetInt ("SnimanjeS1", 0);
		Debug.Log (a + "GdeSIIIII");

		// Each start marks item tmpbroj as owned in every category, so that item is always
		// unlocked.
		PlayerPrefs.SetInt("SnimanjeK" + tmpbroj.ToString () , 1);
		PlayerPrefs.SetInt("SnimanjeS" + tmpbroj.ToString () , 1);
		PlayerPrefs.SetInt("SnimanjeM" + tmpbroj.ToString () , 1);
		PlayerPrefs.SetInt("SnimanjeR" + tmpbroj.ToString () , 1);


		// The shop opens in the Karmin state, which also plays the iks sound once at start.
		CheckStatesKarmin ();
	}

	//Proveri da li je placeno za karmin
	public void CheckStatesKarmin(){
		ZvukUI.clip = iks;
		ZvukUI.Play ();

		WhatState = 0;
		for (int i = 0; i < KarminLista.Count; i++) {
			// GetInt with no default returns 0 for a key that was never written, so items stay
			// locked until they are bought.
			KarminLista [i].Snimanje = PlayerPrefs.GetInt ("SnimanjeK" + i.ToString());
			if (KarminLista [i].Snimanje != 0) {
				KarminLista [i].LockImage.SetActive (false);
				KarminLista [i].Objekat.enabled = true;
			} else {
				KarminLista [i].LockImage.SetActive (true);
				KarminLista [i].Objekat.enabled = false;
			}
		}
	}

	//Proveri da li je placeno za senke
	public void CheckStatesSenka(){

		ZvukUI.clip = iks;
		ZvukUI.Play ();

		Debug.Log ("Senkaaaa");
		WhatState = 2;
		for (int i = 0; i < SenkaLista.Count; i++) {
			Debug.Log ("SnimanjeS" + i.ToString());
			SenkaLista [i].Snimanje = PlayerPrefs.GetInt ("SnimanjeS" + i.ToString());
			if (SenkaLista [i].Snimanje != 0) {
				SenkaLista [i].LockImage.SetActive (false);
				SenkaLista [i].Objekat.enabled = true;
			} else {
				SenkaLista [i].LockImage.SetActive (true);
				SenkaLista [i].Objekat.enabled = false;
			}
		}
	}

	//Proveri da li je placeno za rumenilo
	public void CheckStatesRumenilo(){

		ZvukUI.clip = iks;
		ZvukUI.Play ();

		Debug.Log ("ProveriRumenilo");
		WhatState = 3;
		for (int i = 0; i < RumeniloLista.Count; i++) {
			RumeniloLista [i].Snimanje = PlayerPrefs.GetInt ("SnimanjeR" + i.ToString());
			if (RumeniloLista [i].Snimanje != 0) {
				RumeniloLista [i].LockImage.SetActive (false);
				RumeniloLista [i].Objekat.enabled = true;
			} else {
				RumeniloLista [i].LockImage.SetActive (true);
				RumeniloLista [i].Objekat.enabled = false;
			}
		}
	}

	//Kupovina
	public void Buy(int Broj){

		sminkaa.ugasi ();

		KojBroj = Broj;

		ZvukUI.clip = OtvoriPanel;
		ZvukUI.Play ();
		BuyPanel.SetActive (true);
		// The price comes from the list that WhatState selects; for example, Buy(2) in state 2
		// shows SenkaLista[2].Pare.
		if (WhatState == 0) {
			CenaTeks.text = KarminLista [KojBroj].Pare.ToString ();	
		} else if (WhatState == 2) {
			CenaTeks.text = SenkaLista [KojBroj].Pare.ToString ();	
		} else if (WhatState == 3) {
			CenaTeks.text = RumeniloLista [KojBroj].Pare.ToString ();	
		}
	}

	//Zatvori panel za devise
	public void UgasiPanel(){
		ZvukUI.clip = iks;
		ZvukUI.Play ();
		BuyPanel.SetActive (false);
		sminkaa.Dugmici.SetActive (true);
	}


	//Kupovina za prebacivanje deviza
	public void BuyForCoins(){
		
		// Dugmici comes back whether or not the purchase goes through.
		sminkaa.Dugmici.SetActive (true);
		Debug.Log (WhatState);
		if (WhatState == 0) {
			// With MainCoin at 50 and a price of 30, the item unlocks and 20 is saved as the
			// balance. With a price of 60, the Nemapare sound plays, the panel closes and nothing
			// is saved.
			if (MainCoin >= KarminLista [KojBroj].Pare) {
				KarminLista [KojBroj].Snimanje = 1;
				// The flag is written with the same key format that the CheckStates methods read,
				// so the unlock persists in PlayerPrefs.
				PlayerPrefs.SetInt ("SnimanjeK" + KojBroj.ToString (), KarminLista [KojBroj].Snimanje);

				KarminLista [KojBroj].LockImage.SetActive (false);
				KarminLista [KojBroj].Objekat.enabled = true;
				BuyPanel.SetActive (false);

				//Uzmi pare koje je platio
				MainCoin = MainCoin - KarminLista [KojBroj].Pare;
				PlayerPrefs.SetInt ("coins", MainCoin);
				PareMainText.text = MainCoin.ToString ();

				ZvukUI.clip = ImaPare;
				ZvukUI.Play ();
			} else {
				ZvukUI.clip = Nemapare;
				ZvukUI.Play ();
				BuyPanel.SetActive (false);
			}
		} else if (WhatState == 2) {
			if (MainCoin >= SenkaLista [KojBroj].Pare) {
				Debug.Log ("SenkaSnimiii");
				Debug.Log ("KojBroj" + KojBroj);
				SenkaLista [KojBroj].Snimanje = 1;
				PlayerPrefs.SetInt ("SnimanjeS" + KojBroj.ToString () , SenkaLista [KojBroj].Snimanje);

				// Reads back the flag that was just written, only for the log line.
				int a = PlayerPrefs.GetInt ("SnimanjeS" + KojBroj.ToString ());
				Debug.Log (a + "GdeSIIIII");

				SenkaLista [KojBroj].LockImage.SetActive (false);
				SenkaLista [KojBroj].Objekat.enabled = true;
				BuyPanel.SetActive (false);

				//Uzmi pare koje je platio
				MainCoin = MainCoin - SenkaLista [KojBroj].Pare;
				PlayerPrefs.SetInt ("coins", MainCoin);
				PareMainText.text = MainCoin.ToString ();

				ZvukUI.clip = ImaPare;
				ZvukUI.Play ();
			} else {
				ZvukUI.clip = Nemapare;
				ZvukUI.Play ();
				BuyPanel.SetActive (false);
			}
		} else if (WhatState == 3) {
			if (MainCoin >= RumeniloLista [KojBroj].Pare) {
				RumeniloLista [KojBroj].Snimanje = 1;
				PlayerPrefs.SetInt ("SnimanjeR" + KojBroj.ToString () , RumeniloLista [KojBroj].Snimanje);
				RumeniloLista [KojBroj].LockImage.SetActive (false);
				RumeniloLista [KojBroj].Objekat.enabled = true;
				BuyPanel.SetActive (false);

				//Uzmi pare koje je platio
				MainCoin = MainCoin - RumeniloLista [KojBroj].Pare;
				PlayerPrefs.SetInt ("coins", MainCoin);
				PareMainText.text = MainCoin.ToString ();

				ZvukUI.clip = ImaPare;
				ZvukUI.Play ();
			} else {
				ZvukUI.clip = Nemapare;
				ZvukUI.Play ();
				BuyPanel.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Adds Kolko to the balance, saves it under "coins" and refreshes the label.
	/// </summary>
	public void AddCoins(int Kolko){
		MainCoin += Kolko;
		PlayerPrefs.SetInt ("coins", MainCoin);
		PareMainText.text = MainCoin.ToString ();
	}

	/// <summary>
	/// Goes through main so that the click sound starts before the scene change.
	/// </summary>
	public void GotoMain(){
		StartCoroutine ("main");
	}
		
	//Kupovina za gledanje video oglasa
	public void BuyForAds(){
		
		sminkaa.Dugmici.SetActive (true);
		Debug.Log (WhatState);
		if (WhatState == 0) {
			
			KarminLista [KojBroj].Snimanje = 1;
			PlayerPrefs.SetInt ("SnimanjeK" + KojBroj.ToString (), KarminLista [KojBroj].Snimanje);

			KarminLista [KojBroj].LockImage.SetActive (false);
			KarminLista [KojBroj].Objekat.enabled = true;
			BuyPanel.SetActive (false);
		} else if (WhatState == 2) {
			
			Debug.Log ("SenkaSnimiii");
			Debug.Log ("KojBroj" + KojBroj);
			SenkaLista [KojBroj].Snimanje = 1;
			PlayerPrefs.SetInt ("SnimanjeS" + KojBroj.ToString () , SenkaLista [KojBroj].Snimanje);

			int a = PlayerPrefs.GetInt ("SnimanjeS" + KojBroj.ToString ());
			Debug.Log (a + "GdeSIIIII");

			SenkaLista [KojBroj].LockImage.SetActive (false);
			SenkaLista [KojBroj].Objekat.enabled = true;
			BuyPanel.SetActive (false);
		} else if (WhatState == 3) {
			RumeniloLista [KojBroj].Snimanje = 1;
			PlayerPrefs.SetInt ("SnimanjeR" + KojBroj.ToString () , RumeniloLista [KojBroj].Snimanje);
			RumeniloLista [KojBroj].LockImage.SetActive (false);
			RumeniloLista [KojBroj].Objekat.enabled = true;
			BuyPanel.SetActive (false);
		}
	}


	//Pozovi plaćanje video oglasa
	public void GledajVideo(){
		adsUnity.ShowRewardVide0 ("Sminka");
	}


	//Coroutine
	public IEnumerator main(){
		ZvukUI.clip = iks;
		ZvukUI.Play ();
		yield return new WaitForSeconds (0.1f);
		Application.LoadLevel (7);
	}
}
