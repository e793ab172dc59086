/*
 * Buys a shelf item on click: when its renderer is visible and the coins cover the price, it
 * charges the coin manager, records the texture name in the inventory, spawns a textured copy of
 * the shelf's food prefab 0.1 in front of it, adds that copy to the cart list and plays the
 * success sound; a visible item the player cannot afford plays the failure sound instead.
 */
using UnityEngine;

public class BuyFood : MonoBehaviour {
	public AudioSource GlobalSource;
	public AudioClip MoneyIma;	
	public AudioClip MoneyNema;	
    [HideInInspector]
    public Food food;

    private GameObject _foodPrefab;
    private GameObject _foodCopy;
    private Vector3 _instantiatePosition;
    private Quaternion _instantiateRotation;
    private Material _newFoodMaterial;

    public void OnMouseDown()
    {
        // A price equal to the balance still buys: price 10 with 10 coins takes this branch and
        // leaves 0.
        if (gameObject.GetComponent<Renderer>().enabled == true && food.Price <= Managers.Coin.value)
        {	
            
            Managers.Coin.RemoveCoins(food.Price);

            Managers.Inventory.AddItem(gameObject.GetComponent<Renderer>().material.mainTexture.name);
            Debug.Log(gameObject.GetComponent<Renderer>().material.mainTexture.name);

            _foodPrefab = Managers.FoodShelf.foodPrefab;

            _instantiatePosition = gameObject.transform.position + new Vector3(0f, 0f, 0.1f);
            _instantiateRotation = gameObject.transform.rotation;
            _newFoodMaterial = new Material(Shader.Find("Standard"));
            _newFoodMaterial.CopyPropertiesFromMaterial(gameObject.GetComponent<Renderer>().material);
            _newFoodMaterial.mainTexture = gameObject.GetComponent<Renderer>().material.mainTexture;
            // Set on the prefab before Instantiate so the spawned copy carries this item's
            // texture.
            _foodPrefab.GetComponent<Renderer>().material = _newFoodMaterial;
            

            _foodCopy = Instantiate(_foodPrefab, _instantiatePosition, _instantiateRotation) as GameObject;

			GlobalSource.clip = MoneyIma;
			GlobalSource.Play ();

            Managers.FoodShelf.foodInCart.Add(_foodCopy);

        }
		else if(gameObject.GetComponent<Renderer>().enabled == true &&  food.Price >= Managers.Coin.value)
		{	
			GlobalSource.clip = MoneyNema;
			GlobalSource.Play();

		}
	}

	public void  BuyGame () {
	}
}
