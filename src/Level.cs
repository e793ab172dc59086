/*
 * Level record with Id, Xp, Coins and an Items list that AddItem fills through Item's two-argument
 * constructor.
 */
using System.Collections.Generic;

public class Level {
	public Level (int id, int xp, int coins){
		Id = id;
		Xp = xp;
		Coins = coins;
		Items = new List<Item>();
	}
	public int Id { get; set;}
	public int Xp { get; set;}
	public int Coins { get; set;}
	public List<Item> Items {get; set;}
	public void AddItem(string id,string title){
		Items.Add (new Item (id, title));
	}
}
