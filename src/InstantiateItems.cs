/*
 * Holds the browsable items of one slot and shows either the browsed or the selected one. Each
 * InstantiateItems loads its list from Managers.Database by JSONLevel0 and JSONLevel1. It keeps
 * _currentItem for browsing and _selectedItem for the choice saved in PlayerPrefs, and draws an
 * item by swapping a texture on one or two materials or by replacing its child with a prefab.
 * CicleItems registers the slot with ArrangementManager, whose buttons then call NextItem,
 * PreviousItem, isItemBought and SelectItem. Food extends Item with Restors and Shelf.
 */
using System.Collections.Generic;
using UnityEngine;

public class Food : Item {

	/// <summary>
	/// The parameterless Item constructor runs first, so Bought and Selected start false.
	/// </summary>
	public Food(string id, string title, int levelUnlock, int price, int restors , int shelf) {

		ID = id;
		Title = title;
		LevelUnlock = levelUnlock;
		Price = price;
		Restors = restors;
		Shelf = shelf;
	}
	public int Restors{ get; set;}
	public int Shelf{ get; set;}
}

public class InstantiateItems : MonoBehaviour {
	//dont change it if you make new room, make new script  
	public string JSONLevel0;
	public string JSONLevel1;
	public int uniqueID;
	public int defaultItem;
	//end of not changing
	
	[HideInInspector]
	public int _currentItem;
	[HideInInspector]
	public int _selectedItem;
	public List<Item> _items;

	public bool _setMaterialOnly;
	public bool _twoMaterials;
	public Material _material;
	public Material _material2;
	private ArrangementManager _arrangementManager;
	private GameObject _item;
	private GameObject _houseArrangementPanel;
	private string _currentItemPrefs;
	private string _selectedItemPrefs;

	// Use this for initialization
	public void Awake () {
		
		// The key joins both JSON levels and uniqueID, e.g. "a", "b" and 2 give
		// "a.b.2._selectedItem", so slots sharing one list need different uniqueID values; a
		// missing key yields item 0.
		_selectedItemPrefs = JSONLevel0 + "." + JSONLevel1 + "." + uniqueID.ToString () + "._selectedItem";
		_selectedItem = PlayerPrefs.GetInt (_selectedItemPrefs,0);
		_currentItem = _selectedItem;
		_arrangementManager = Managers.Arrangement;
		_houseArrangementPanel = _arrangementManager.arrangementPanel;
		_houseArrangementPanel.SetActive (false);
		_arrangementManager.living.SetActive (true);
		_arrangementManager.wc.SetActive (true);
		_arrangementManager.kitchen.SetActive (true);
		_arrangementManager.bedroom.SetActive (true);
		_items = Managers.Database.GetItemList (JSONLevel0, JSONLevel1);
		// Until firstLaunch exists, the selection is only saved, not drawn.
		if (!PlayerPrefs.HasKey ("firstLaunch")) {
			SaveItemsUsed ();
		}
		else{
			InstantiateSelectedItem();
		}
	}

	//when someone clicks on change arrengment button etc
	public void CicleItems(){
		Managers.Arrangement.VracajNormalno ();
		Managers.Wardrobe.VracajNormalno ();
		Managers.Room.NextItem_func ();
		Debug.Log ("CicleItem");
		// Wraps past the end, e.g. with 4 items index 3 goes to 0; an empty list makes the
		// InstantiateItem call below throw.
		if (_currentItem >= _items.Count-1)
			_currentItem = 0;
		else
			_currentItem++;
		InstantiateItem (_currentItem);
		_houseArrangementPanel.SetActive (true);
		_arrangementManager.living.SetActive (false);
		_arrangementManager.wc.SetActive (false);
		_arrangementManager.kitchen.SetActive (false);
		_arrangementManager.bedroom.SetActive (false);
		// Registers this slot so the arrangement buttons act on it.
		_arrangementManager._lastInstanciateItemsUsed = this;
		if (Managers.Wardrobe.isActiveWarderobe) {
			Managers.Player.anim.Play ("Wardrobe Iddle");

		}
		else if (Managers.Arrangement.isActiveArrangment) {
			Managers.Player.anim.Play ("Settings");

		}
	
	}

	//ista metoda kao i sa predmetima,npr da se stavi hrana u friz (samo mijenja texturu kostura friza)
	public void NextItem(){
		if (_currentItem >= _items.Count-1)
			_currentItem = 0;
		else
			_currentItem++;
		InstantiateItem (_currentItem);
	}

	public void PreviousItem(){
		// Wraps from 0 to the last index, e.g. to 3 with 4 items.
		if (_currentItem <= 0)
			_currentItem = _items.Count-1;
		else
		
			_currentItem--;
		
		InstantiateItem (_currentItem);
	}

	public Item getCurrentItem(){
		return _items [_currentItem];
	}

	public void isItemBought(bool _bought){
		_items [_currentItem].Bought = _bought;
	}

	public void InstantiateItem(int itemFromJSON){
		if (_setMaterialOnly && !_twoMaterials) {
			_material.mainTexture = Resources.Load ("Textures/" + JSONLevel0 + "/" + JSONLevel1 + "/" + _items [itemFromJSON].ID, typeof(Texture)) as Texture;

		} else if (_setMaterialOnly && _twoMaterials) {

			_material2.mainTexture = Resources.Load ("Textures/wardrobe/" + JSONLevel1 + "/" + _items [itemFromJSON].ID, typeof(Texture)) as Texture;
			_material.mainTexture = Resources.Load ("Textures/wardrobe/" + JSONLevel1 + "/" + _items [itemFromJSON].ID, typeof(Texture)) as Texture;

		} else {
			// Destroy takes effect at the end of the frame, so the old children still exist while
			// the new prefab is added.
			foreach (Transform child in transform)
				Destroy (child.gameObject);
			_item = Instantiate (Resources.Load ("Prefabs/" + JSONLevel0 + "/" + JSONLevel1 + "/" + _items [itemFromJSON].ID)) as GameObject;
			_item.transform.SetParent (gameObject.transform, false);
		}
		_arrangementManager.SetDisplayText (_items [itemFromJSON].Title, _items [itemFromJSON].Price, _items [itemFromJSON].LevelUnlock);
		// Unbought items show the buy button and unlock display, bought ones the select button.
		if (_items [itemFromJSON].Bought) {
			_arrangementManager.buyButton.SetActive (false);
			_arrangementManager.levelUnlockDisplay.SetActive (false);
			_arrangementManager.selectButton.SetActive (true);
		} else {
			_arrangementManager.buyButton.SetActive (true);
			_arrangementManager.levelUnlockDisplay.SetActive (true);
			_arrangementManager.selectButton.SetActive (false);
		}
	}

	//iz glavnog menija se gleda samo.
	public void InstantiateSelectedItem(){
		InstantiateItem (_selectedItem);
	}

	public void InstantiateDefaultItem(){
		// Acts only when defaultItem is 1, drawing and selecting index 0.
		if (defaultItem == 1) {
			InstantiateItem (defaultItem - 1);
			_selectedItem = defaultItem - 1;
		}
	}

	public void SelectItem(){
		_selectedItem = _currentItem; 
		_items [_currentItem].Selected = true;
	}

	//tako si i prostoriji na kraju ostao, kupi se hrana/item i klikne se select i tad se save u playerprefs
	public void SaveItemsUsed(){
		// PlayerPrefs.Save writes to disk now rather than at application quit.
		PlayerPrefs.SetInt (_selectedItemPrefs, _selectedItem);
		PlayerPrefs.Save ();
	}
}
