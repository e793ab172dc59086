/*
 * Drives the house arrangement mode and the sleep speed-up flow through the Managers facade.
 * ArrangementMode switches between browsing items and normal room play. It hides or restores room
 * buttons for the active room, and on exit it makes every item-container slot show and save its
 * selected item. InstantiateItems slots register themselves in _lastInstanciateItemsUsed, and the
 * browse, buy and select buttons here forward to that slot after playing a clip on Global. Sleep
 * is refilled either by a reward video (ShowVideospeed, then Collect and ClickCollect) or by 50
 * coins in ForMoney, while OnApplicationFocus closes or restores panels as focus changes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;


public class ArrangementManager : MonoBehaviour,IGameManager {
	public GameObject living,kitchen,wc,bedroom;
	public Button EnterArrang;
	public GameObject LevelePanel;
	public GameObject SettingsPanel;
	public ManagerStatus status{get;private set;}
	public AudioClip Select;
	public AudioSource  Global;
	public AudioClip ImaPare; 
	public AudioClip NemaPare;
	public AudioClip Next;
	public AudioClip Panel;
	public GameObject Speeduppanel;
	public GameObject Dugmevideo;
	public GameObject Speedup;
	public GameObject ThanksForWatching;
	public GameObject Beloafter;
	/// <summary>
	/// Used as a 0/1 flag: BuyItem sets it to 1 after a purchase, and ArrangementMode(false) reads
	/// it to choose the exit animation and then clears it.
	/// </summary>
	public float Buyed;
	public BoxCollider sapunn;
	public GameObject nomoneyy;
	[HideInInspector]
	public InstantiateItems _lastInstanciateItemsUsed;
	[HideInInspector]
	public GameObject _displayCanvas;
	private GameObject _houseArrangementCanvas;
	public Text itemTitle;
	public Text itemUnlockLevelText;
	public Text itemPriceText;
	public GameObject buyButton;
	public GameObject selectButton;
	public GameObject levelUnlockDisplay;
	public GameObject lockImage;
	/// <summary>
	/// Cached by SetDisplayText for the item on display so BuyItem can check level and coins
	/// without asking the slot again.
	/// </summary>
	private int _itemUnlockLevel;
	private int _itemPrice;
	public GameObject arrangementPanel;
	public GameObject enterArrangementButton;
	public BoxCollider2D consolegame;
	public GameObject exitArrangementButton;
	public GameObject playerUI;
	public GameObject shower;
	public GameObject foodCanvas;
	public GameObject EnterWardrobeMode;
	public GameObject Open;
	public GameObject character;
	public GameObject Sapun;
	public GameObject prekidac;
	public GameObject FoodKontejer;
	public Animator ArangmentIcon;
	/// <summary>
	/// Mirrors the argument of the last ArrangementMode call; OnApplicationFocus and
	/// InstantiateItems.CicleItems read it.
	/// </summary>
	public bool isActiveArrangment = false;

	public GameObject Character;
	public GameObject Guitar;
	public GameObject MiniGames;
	public GameObject PushRecord;

	public void Startup() {
		// Room.Exit runs first, then the room's character is copied into both Character and
		// character, which the branches of ArrangementMode use interchangeably.
		Managers.Room.Exit ();

		Buyed = 0;

		status = ManagerStatus.Started;

		Character = Managers.Room.Character;

		character = Managers.Room.Character;


	}

	//#################################################################
	public void OnApplicationFocus (bool focus){
		// On regaining focus the reward-video button wins over the speed-up button: Dugmevideo
		// shows whenever adsUnity.IMA_rewardVideo is set, Speedup only when the player is asleep
		// and no video is ready, and neither in other cases.
		if (focus) {
			
			Managers.Room.speaktalk=false;

			if (adsUnity.IMA_rewardVideo == true) { 
				Dugmevideo.SetActive (true);
				Speedup.SetActive (false);
			} else if (Managers.Player.isAwake == false) {
				Speedup.SetActive (true);
			} else {
				Dugmevideo.SetActive (false);
				Speedup.SetActive (false);
			}

			if(Managers.Level.levelUpCanvas.activeInHierarchy){
				Managers.Player.KarakterZvuk.SetFloat ("BobVolume", -80);
			}
			// The banner is hidden while the settings (closed here), supermarket or mini-game
			// panel is open, the mini-game also being left through Room.Exit; it is shown in every
			// other case.
			if(SettingsPanel.activeInHierarchy){
				adsUnity.HideBanner ();
				SettingsPanel.SetActive (false);

			}else if (Managers.Room.Supermarket.activeInHierarchy) {
				adsUnity.HideBanner();

			}else if (Managers.Room.MiniGamePanel.activeInHierarchy) {
				adsUnity.HideBanner();
				Managers.Room.Exit();

			}else {
				adsUnity.ShowBanner();

			}

			// Still in arrangement mode after regaining focus: the character goes back to
			// PausePosition and the room buttons that ArrangementMode(true) hides are hidden
			// again.
			if(isActiveArrangment){
				character.transform.position = Managers.Room.PausePosition;
				EnterWardrobeMode.SetActive (false);
				Open.SetActive (false);
				Guitar.SetActive (false);
				MiniGames.SetActive (false);
				PushRecord.SetActive (false);
				consolegame.enabled = false;
				Managers.Room.GoToGymIcon.SetActive (false);
				Managers.Player.anim.Play ("Settings");
				Managers.Room.Gift.SetActive (false);
	
			
							}



		}
		// Losing focus closes the speed-up and thank-you panels and leaves arrangement mode
		// through ArrangementMode(false), so slots revert to their saved selections; it also
		// closes the gift panel and the wardrobe.
		if (!focus) {
			
			Managers.Room.speaktalk=false;
			Beloafter.SetActive (false);
			ThanksForWatching.SetActive (false);
			Speeduppanel.SetActive(false);



			ArrangementMode (false);
			if (Managers.Player.isAwake == true) {
				Managers.Player.anim.Play ("Settings");
			}
			Managers.Room.Giftpanel.SetActive (false);
			Managers.Room.NoQuit ();
			Managers.Room.Gift.SetActive (false);
			if (Managers.Wardrobe.isActiveWarderobe == true) {
				Managers.Wardrobe.WardrobeMode (false);
			}
		}	
	}

	//#################################################################

	public void SetDisplayText(string _title, int _price, int _unlockLevel){
		// Price and unlock level are kept for BuyItem; the lock image shows when the player's
		// level is below the unlock level, e.g. level 3 against unlock 5 shows it, level 5 hides
		// it.
		_itemPrice = _price;
		_itemUnlockLevel = _unlockLevel;
		if (Managers.Level.level >= _itemUnlockLevel) {
			lockImage.SetActive (false);
		} else {
			lockImage.SetActive (true);
		}
		itemTitle.text = _title;
		itemPriceText.text = _price.ToString();
		itemUnlockLevelText.text = _unlockLevel.ToString ();
	}

	public void CallNextItem(){
		// Plays the Next clip, then advances the registered slot, which redraws itself and calls
		// back SetDisplayText.
		NextItem_func ();
		_lastInstanciateItemsUsed.NextItem ();
	}


	//------------------------- SLEEP

	public void Collect(){

		// Started by name, so renaming izbaciPanel breaks this call without a compile error; the
		// panel appears 2.5 s later while sleep is refilled to 100 at once.
		StartCoroutine ("izbaciPanel");
		Managers.Player.KarakterZvuk.SetFloat ("BobVolume", -80);

		Managers.Player.sleep.value=100;
		// Slider and percentage text are copied from sleep.value by hand, so they must follow the
		// value assignment.
		Managers.Player.sleep.slid.value=Managers.Player.sleep.value;
		Managers.Player.sleep.SetPercentageText ();


	}

	//Speedup


	public void ClickCollect(){ //kad se klikne na dugme
		enterArrangementButton.SetActive (true);
		prekidac.SetActive (true);
		ThanksForWatching.SetActive (false);
		// Restores BobVolume to 0 after Collect, ShowVideospeed or SpeedUp set it to -80.
		Managers.Player.KarakterZvuk.SetFloat ("BobVolume", 0);
		StartCoroutine("Belo");	
	}
	IEnumerator Belo(){
		Beloafter.SetActive (true);
		yield return new WaitForSeconds (0.2f);
		Beloafter.SetActive (false);

	}

	public void ShowVideospeed(){
		enterArrangementButton.SetActive (false);
		prekidac.SetActive (false);
		Managers.Player.KarakterZvuk.SetFloat ("BobVolume", -80);

		Speeduppanel.SetActive (false);
		Speedup.SetActive (false);
		// Entry buttons and the speed-up panel are hidden before the ad call, which receives
		// "Sleep".
		adsUnity.ShowRewardVide0 ("Sleep");	
	}


	IEnumerator izbaciPanel(){
		yield return new WaitForSeconds(2.5f);
		ThanksForWatching.SetActive (true);
		Global.clip = Panel;		
		Global.Play ();
		Global.volume = 0.5f;
	
	}


	public void ForMoney(){
		// The check is inclusive, so exactly 50 coins is enough.
		if (50 <= Managers.Coin.value) {
			Managers.Coin.RemoveCoins (50);

			Managers.Player.sleep.value = 100;
			Managers.Player.sleep.slid.value = Managers.Player.sleep.value;
			Managers.Player.sleep.SetPercentageText ();
			Global.clip = ImaPare;
			Global.Play ();
			Global.volume = 0.5f;
			// After its 2 s flash, Kupiozapare sends Toggle to the object named LampScript;
			// GameObject.Find returns null when no active object has that name, and the call then
			// throws.
			StartCoroutine ("Kupiozapare");

		} else {


			Global.clip = NemaPare;
			Global.Play ();
			Global.volume = 0.5f;
			// Stays open until closenomon is called.
			nomoneyy.SetActive (true);


		}
	
	}
	public IEnumerator Kupiozapare(){
		Beloafter.SetActive (true);
		yield return new WaitForSeconds (2);
		Beloafter.SetActive (false);
		GameObject.Find ("LampScript").SendMessage ("Toggle");	
	}
	public void closenomon(){
		nomoneyy.SetActive (false);


	}
	public void SpeedUp(){
		Managers.Player.KarakterZvuk.SetFloat ("BobVolume", -80);
		// Opens the speed-up choice and hides the entry buttons; SpeedUpexit closes it, shows
		// Speedup and prekidac again and hides the room buttons.
		Speeduppanel.SetActive (true);
		Speedup.SetActive (false);
		Global.clip = Panel;		
		Global.Play ();
		Global.volume = 0.5f;
		enterArrangementButton.SetActive (false);
		prekidac.SetActive (false);

	}	

	public void SpeedUpexit(){
		Managers.Player.KarakterZvuk.SetFloat ("BobVolume", 0);
		EnterWardrobeMode.SetActive (false);
		enterArrangementButton.SetActive (false);
		Open.SetActive (false);
		Guitar.SetActive (false);
		MiniGames.SetActive (false);
		Speeduppanel.SetActive (false);
		prekidac.SetActive (true);
		Speedup.SetActive (true);
	}


	public void CallPreviousItem(){
		// Same clip as CallNextItem, then the slot steps backwards with wrap-around.
		NextItem_func ();
		_lastInstanciateItemsUsed.PreviousItem();
	}

	public void BuyItem(){
		// Coins and level must both suffice, e.g. price 120 with 100 coins fails even at the
		// required level.
		if (_itemPrice <= Managers.Coin.value && Managers.Level.level >= _itemUnlockLevel) {
			Managers.Coin.RemoveCoins (_itemPrice); 
			// Ownership is stored in PlayerPrefs with the item's ID as key and 1 as value; the
			// slot's in-memory Bought flag is set separately on the next line.
			PlayerPrefs.SetInt (_lastInstanciateItemsUsed.getCurrentItem().ID, 1);
			_lastInstanciateItemsUsed.isItemBought (true);
			buyButton.SetActive (false);	
			levelUnlockDisplay.SetActive (false);
			selectButton.SetActive (true);
			Global.clip = ImaPare;
			Global.Play ();
			Global.volume = 0.5f;
			// A purchase also selects the item at once.
			SelectItem ();
			Buyed = 1;
		} else {
			Buyed = 0;
			Global.clip = NemaPare;
			Global.Play ();
			Global.volume = 0.5f;
		}
	}

	public void SelectItem(){
		Global.clip = Select;
		Global.Play ();
		Global.volume = 0.5f;
		// Only sets the slot's _selectedItem; it reaches PlayerPrefs when ArrangementMode(false)
		// or VracajNormalno calls SaveItemsUsed.
		_lastInstanciateItemsUsed.SelectItem ();
	}

	public void NextItem_func(){
		Global.clip = Next;
		Global.Play ();
		Global.volume = 0.5f;
	}

	public void ArrangementMode(bool isActive){

		Debug.Log ("test");
		isActiveArrangment = isActive;
		Debug.Log (isActiveArrangment);
		// The canvas is fetched from Room on every call, so the current room's canvas is the one
		// toggled.
		_houseArrangementCanvas = Managers.Room.currentArrangementCanvas;
		playerUI.SetActive (!isActive);
		consolegame.enabled = false;
		Sapun.SetActive (!isActive);
		_houseArrangementCanvas.SetActive (isActive);
		arrangementPanel.SetActive (false);
		// All four room tabs are shown again; CicleItems hides them while an item is being
		// browsed.
		living.SetActive (true);
		wc.SetActive (true);
		kitchen.SetActive (true);
		bedroom.SetActive (true);
		enterArrangementButton.SetActive (false);
		exitArrangementButton.SetActive (isActive);
		character.transform.position = Managers.Room.PausePosition;
	
		shower.SetActive(!isActive);
		foodCanvas.SetActive (!isActive);
		FoodKontejer.SetActive (false);
		Managers.Room.GoToGymIcon.SetActive (!isActive);



		// Entering: the gym icon ends up hidden in both branches of the living-room check.
		if (isActive) {
			Managers.Room.Gift.SetActive (false);
			enterArrangementButton.SetActive (false);
			prekidac.SetActive (false);
			EnterWardrobeMode.SetActive (false);
			Open.SetActive (false);
			Guitar.SetActive (false);
			consolegame.enabled = false;
			MiniGames.SetActive (false);
			PushRecord.SetActive (false);
			if (Managers.Room.livingRoom.activeInHierarchy) {
				Managers.Room.GoToGymIcon.SetActive (false);
			}else {
				
			
			Managers.Room.GoToGymIcon.SetActive (false);
			}
		} else if (!isActiveArrangment) {
			enterArrangementButton.SetActive (true);
			FoodKontejer.SetActive (true);
			if (Managers.Room.livingRoom.activeInHierarchy) {
				if (adsUnity.IMA_rewardVideo == true) {
					Managers.Room.Gift.SetActive (true);
				} else {
					Managers.Room.Gift.SetActive (false);
				}
				Managers.Room.GoToGymIcon.SetActive (true);
				character.transform.position = Managers.Room.CharacterLivingRoomPostion;
				EnterWardrobeMode.SetActive (true);
				Open.SetActive (true);
				Guitar.SetActive (true);
				MiniGames.SetActive (true);
				PushRecord.SetActive (true);
				consolegame.enabled = true;
				Managers.Player.anim.Play ("1_Idle");

			} else if (Managers.Room.Kitchen.activeInHierarchy) {
				character.transform.position = Managers.Room.CharacterKitchenPostion;
				EnterWardrobeMode.SetActive (false);
				Open.SetActive (false);
				Guitar.SetActive (false);
				PushRecord.SetActive (false);
				MiniGames.SetActive (false);
				PushRecord.SetActive (false);
				Managers.Room.GoToGymIcon.SetActive (false);
				consolegame.enabled = false;
				Managers.Player.anim.Play ("1_Idle");

			} else if (Managers.Room.WC.activeInHierarchy) {
				// The shower is closed before the character is placed in the WC.
				Managers.Room.CloseShower ();
				character.transform.position = Managers.Room.CharacterWCPostion;
				EnterWardrobeMode.SetActive (false);
				Open.SetActive (false);
				Guitar.SetActive (false);
				MiniGames.SetActive (false);
				PushRecord.SetActive (false);
				Managers.Room.GoToGymIcon.SetActive (false);
				consolegame.enabled = false;
				Managers.Player.anim.Play ("1_Idle");
				sapunn.enabled = true;
			} else if (Managers.Player.wc.numberTwo == true) {

				Character.transform.position = Managers.Room.CharacterWCPostionToilet;
				EnterWardrobeMode.SetActive (false);
				enterArrangementButton.SetActive (false);
				Open.SetActive (false);
				Guitar.SetActive (false);
				MiniGames.SetActive (false);
				PushRecord.SetActive (false);
				Managers.Room.GoToGymIcon.SetActive (false);
				consolegame.enabled = false;
				sapunn.enabled = false;
				
			} else if (Managers.Room.BedRoom.activeInHierarchy) {

				character.transform.position = Managers.Room.CharacterBedRoomPostion;
				EnterWardrobeMode.SetActive (false);
				prekidac.SetActive (true);
				Guitar.SetActive (false);
				MiniGames.SetActive (false);
				PushRecord.SetActive (false);
				Managers.Room.GoToGymIcon.SetActive (false);
				consolegame.enabled = false;
				Managers.Player.anim.Play ("1_Idle");
			}
		}

		// Leaving: each object tagged item-container that has an InstantiateItems shows its saved
		// selection again, dropping any item browsed but not selected, and saves that selection.
		if (!isActive) {
			GameObject[] _itemContainers = GameObject.FindGameObjectsWithTag ("item-container");
			for (int i = 0; i < _itemContainers.Length; i++) {
				InstantiateItems _instance = _itemContainers [i].GetComponent<InstantiateItems> ();
				if (_instance != null) {
					_instance.InstantiateSelectedItem ();
					_instance.SaveItemsUsed();
				}
			}

				// After a purchase the character plays Sleep Start in the bedroom or Settings
				// elsewhere; Buyed is then cleared so this happens only once.
				if (Buyed == 1) {
				if (Managers.Room.isInBedRoom == true) {
					Managers.Player.anim.Play ("Sleep Start");
				} else {
					Managers.Player.anim.Play ("Settings");
				}
				Buyed = 0;
			}
		}
	}

	
	public void EnterArangment(){
		// Waits one second while the icon animation plays, then enters arrangement mode.
		StartCoroutine (IconClick(1));
	}

	public void VracajNormalno(){
		// Same loop as the exit path of ArrangementMode, with no UI changes; CicleItems calls it
		// so every slot drops its unsaved preview before one slot is cycled.
		GameObject[] _itemContainers = GameObject.FindGameObjectsWithTag ("item-container");
		for (int i = 0; i < _itemContainers.Length; i++) {
			InstantiateItems _instance = _itemContainers [i].GetComponent<InstantiateItems> ();
			if (_instance != null) {
				_instance.InstantiateSelectedItem ();
				_instance.SaveItemsUsed();
			}
		}
	}

	IEnumerator IconClick(float Time){
		ArangmentIcon.Play ("Arranngment");
		yield return new WaitForSeconds (Time);
		ArrangementMode (true);
		// Runs after ArrangementMode(true), so these settings are what remain once the wait ends.
		consolegame.enabled = false;
		prekidac.SetActive (false);
		Managers.Player.anim.Play ("Settings");
	}

}
