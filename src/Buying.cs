/*
 * Grants a fixed bundle of potions: BuyGame runs Buyui, which fills the shared inventory manager
 * one AddItem call at a time.
 */
using UnityEngine;

public class Buying : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}

    public void BuyGame()
    {
        Buyui();
    }

    void Buyui()
    {
        // Grant order is 5 Max, 10 Energy, 10 Hungry, then 1 Sleep potion, 26 AddItem calls in
        // total per purchase.
        MaxPotions();
        Energy();
        Food();
        SleepPotions();
    }

    /// <summary>
    /// Adds a single Sleep potion.
    /// </summary>
    void SleepPotions() {
        Managers.Inventory.AddItem("food-potions-4-Sleep-Potion");
    }

    void MaxPotions()
    {
		// Each call adds one item, so these five identical lines grant five Max potions; to change
		// the count, add or remove lines.
		Managers.Inventory.AddItem("food-potions-3-Max-Potion");
		Managers.Inventory.AddItem("food-potions-3-Max-Potion");
		Managers.Inventory.AddItem("food-potions-3-Max-Potion");
		Managers.Inventory.AddItem("food-potions-3-Max-Potion");
		Managers.Inventory.AddItem("food-potions-3-Max-Potion");

    }

    void Energy()
    {
		// Two runs of five calls grant ten Energy potions per purchase.
		Managers.Inventory.AddItem("food-potions-1-Energy-Potion");
		Managers.Inventory.AddItem("food-potions-1-Energy-Potion");
		Managers.Inventory.AddItem("food-potions-1-Energy-Potion");
		Managers.Inventory.AddItem("food-potions-1-Energy-Potion");
		Managers.Inventory.AddItem("food-potions-1-Energy-Potion");

		Managers.Inventory.AddItem("food-potions-1-Energy-Potion");
		Managers.Inventory.AddItem("food-potions-1-Energy-Potion");
		Managers.Inventory.AddItem("food-potions-1-Energy-Potion");
		Managers.Inventory.AddItem("food-potions-1-Energy-Potion");
		Managers.Inventory.AddItem("food-potions-1-Energy-Potion");

    }

    void Food()
    {
		// Ten calls grant ten Hungry potions per purchase.
		Managers.Inventory.AddItem("food-potions-2-Hungry-Potion");
		Managers.Inventory.AddItem("food-potions-2-Hungry-Potion");
		Managers.Inventory.AddItem("food-potions-2-Hungry-Potion");
		Managers.Inventory.AddItem("food-potions-2-Hungry-Potion");
		Managers.Inventory.AddItem("food-potions-2-Hungry-Potion");
		Managers.Inventory.AddItem("food-potions-2-Hungry-Potion");
		Managers.Inventory.AddItem("food-potions-2-Hungry-Potion");
		Managers.Inventory.AddItem("food-potions-2-Hungry-Potion");
		Managers.Inventory.AddItem("food-potions-2-Hungry-Potion");
		Managers.Inventory.AddItem("food-potions-2-Hungry-Potion");
    }

	

}
