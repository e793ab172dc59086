/*
 * Keeps food counts keyed by texture name and shows them a window at a time in the foodContainers
 * slots. Drawing a food into a slot decrements its count and hiding a slot adds it back, while
 * Save re-adds shown foods so the stored counts stay whole. MoveFoodLeft and MoveFoodRight hide
 * all slots, shift _moveIndex with wrap-around and redraw. Counts persist in PlayerPrefs under
 * "_items" as name*count* pairs.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


public class InventoryManager : MonoBehaviour ,IGameManager{
	public AudioSource _Global;
	public AudioClip Click;
	public GameObject PrvaSlika;
	public GameObject DrugaSlika;
	public GameObject TrecaSlika;

	public Text PrviText;

	public Text DrugiText;
	
	public Text TreciText;
	public ManagerStatus status {get;private set;}

	private GameObject _food;
	public List<FoodContainer> foodContainers;
	private int _moveIndex;
	private Dictionary<string, int> _items;
	private bool _doInstantiate;

	public void Startup(){
		_items = new Dictionary<string, int>();
		_moveIndex = 0;
		// When saved data exists, Load replaces the empty dictionary.
		Load();
		status = ManagerStatus.Started;
	}

	public void AddItem(string name){
		if (_items.ContainsKey (name)) {
			_items[name]++;
		} else {
			_items[name] = 1;
		}
	}

	private void Update() {

		// Every frame, a hidden slot has its count text forced to "0".
		if(PrvaSlika.GetComponent<MeshRenderer> ().enabled == false) {
			
			PrviText.text= "0";
		}

		if (DrugaSlika.GetComponent<MeshRenderer> ().enabled == false) {

			DrugiText.text = "0";
		}

		if (TrecaSlika.GetComponent<MeshRenderer> ().enabled == false) {

			TreciText.text = "0";
		}

	}

	/// <summary>
	/// The count is floored at 0 and the key is kept; false is returned only when the name is
	/// absent, and DeleteItems drops zero entries later.
	/// </summary>
	public bool RemoveItem(string name){
		if (_items.ContainsKey (name)) {
			_items [name]--;
			if (_items[name] < 0) {
				_items[name] = 0;
			}
		} else {
			return false;
		}
		return true;
	}

	public void DeleteItems(){
		List<string> itemKeys = new List<string> (_items.Keys);
		for (int i = 0; i < itemKeys.Count; i++) {
			if (_items[itemKeys[i]] == 0) {
				if (_items.ContainsKey (itemKeys [i])) {
					_items.Remove (itemKeys [i]);
				}
			}
		}
	}

	public void HideFoodContainers(){
		for (int i = 0; i < foodContainers.Count; i++) {
			if (foodContainers[i].container.gameObject.GetComponent<MeshRenderer>().enabled == true) {
				// The texture name serves as the item key, matching the last path segment
				// InstantiateItem loaded it from.
				AddItem(foodContainers[i].container.gameObject.GetComponent<Renderer>().material.mainTexture.name);
				foodContainers[i].container.gameObject.GetComponent<MeshRenderer>().enabled = false;
			}
		}
	}

	public List<string> GetItemList() {
		List<string> itemKeys = new List<string>(_items.Keys);
		return itemKeys;
	}

	public int GetItemCount(string name) {
		if (_items.ContainsKey(name)) {
			return _items[name];
		}
		return 0;
	}

	public void InstantiateItem(){
		List<string> itemKeys = new List<string> (_items.Keys);
		// Slot i shows key i + _moveIndex, stopping when either keys or slots run out; only hidden
		// slots are filled.
		for (int i = 0; i+_moveIndex < itemKeys.Count && i < foodContainers.Count; i++) {
			if (_items.ContainsKey(itemKeys[i+_moveIndex]) && foodContainers[i].container.gameObject.GetComponent<MeshRenderer>().enabled == false) {
				// Folder from the key, e.g. "x-milk-2": first digit '2', text before it "x-milk-",
				// trimmed to "x-milk", after the first dash "milk"; a key without a digit throws
				// here.
				char digit = Regex.Match (itemKeys [i + _moveIndex], @"\d+").Value.ToCharArray ()[0];
				string folderName = itemKeys [i + _moveIndex].Split (digit) [0].TrimEnd('-');
				folderName = folderName.Substring (folderName.IndexOf ('-') + 1);

				foodContainers [i].container.GetComponent<Renderer> ().material.mainTexture = Resources.Load("Textures/food/"+folderName+"/"+itemKeys[i+_moveIndex], typeof(Texture)) as Texture;

				if (_items [itemKeys [i + _moveIndex]] > 0) {
					foodContainers [i].container.GetComponent<MeshRenderer> ().enabled = true;
					foodContainers [i].count.text = "0";
				}
						
				foodContainers[i].count.text = _items[itemKeys[i+_moveIndex]].ToString();
				// The shown unit leaves the dictionary count; HideFoodContainers or Save adds it
				// back.
				RemoveItem (itemKeys [i + _moveIndex]);
			}
		}
		Save ();
	}
	
	public void MoveFoodLeft(){

		_Global.clip = Click;		
		_Global.Play ();
		_Global.volume = 0.5f;
		HideFoodContainers ();
		DeleteItems ();
		// With 5 items and 3 slots, left from 0 wraps to 2 and right from 2 wraps to 0; with fewer
		// than 3 items the index stays.
		if (_items.Count >= 3) {
			if (_moveIndex <= 0)
				_moveIndex =  _items.Count - foodContainers.Count;
			else
				_moveIndex--;
		}
		InstantiateItem ();
	}
	public void MoveFoodRight(){
		_Global.clip = Click;		
		_Global.Play ();
		_Global.volume = 0.5f;
		HideFoodContainers ();

		if (_items.Count >= 3) {

				if (_moveIndex >= _items.Count - foodContainers.Count)
				_moveIndex = 0;
				else if (_moveIndex < _items.Count - foodContainers.Count) {
					
						print("radiNesto");
					
				_moveIndex++;
			}

		}
		InstantiateItem ();
	}
	public void FillEmptySlots(){
		for (int i = 0; i < foodContainers.Count; i++) { 
			if (foodContainers[i].container.GetComponent<MeshRenderer>().enabled == false) {
				HideFoodContainers ();
				DeleteItems ();
				InstantiateItem ();
			}
		}
	}

	//Persistence
	public void Save(){
		string saveString = string.Empty;
		// A food shown in a slot was taken out of _items, so it is counted back in here.
		foreach(KeyValuePair<string,int> pair in _items){
			int shown = foodContainers.FindAll (f => f.container.GetComponent<MeshRenderer> ().enabled && f.container.GetComponent<Renderer> ().material.mainTexture.name == pair.Key).Count;
			saveString += pair.Key + "*" + (pair.Value + shown) + "*";
		}
		PlayerPrefs.SetString ("_items", saveString);
		PlayerPrefs.Save ();
	}

	public void Load(){
		string savedItems = PlayerPrefs.GetString("_items",string.Empty);
		if (savedItems != string.Empty) {
			_items = new Dictionary<string, int> ();
			string[] items = savedItems.Split ('*');
			// The trailing '*' leaves one empty last element, which the Length-1 bound skips.
			for (int i=0; i<items.Length-1; i+=2) {
				if (int.Parse (items [i + 1]) == 0) {
					_items.Add (items [i], int.Parse (items [i + 1]));
				} else {
					_items.Add (items [i], int.Parse (items [i + 1]));
				}
			}
		}
	}
}
