/*
 * Holds one instance of each game manager as a static property and starts them in a fixed order.
 * Each instance is taken from a component on the same GameObject. Awake fills the properties,
 * locks the screen to portrait and launches a coroutine that calls every Startup. The coroutine
 * then counts the managers reporting Started and yields a frame each time that count grows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Managers;

/// <summary>
/// RequireComponent makes Unity add these components when Managers is added, so the GetComponent
/// calls in Awake find them.
/// </summary>
[RequireComponent(typeof(DatabaseManager))]
[RequireComponent(typeof(PlayerManager))]
[RequireComponent(typeof(CoinManager))]
[RequireComponent(typeof(LevelManager))]
[RequireComponent(typeof(InventoryManager))]
[RequireComponent(typeof(PrefsManager))]
[RequireComponent(typeof(RoomManager))]
[RequireComponent(typeof(FoodShelfManager))]
[RequireComponent(typeof(ArrangementManager))]
[RequireComponent(typeof(WardrobeMenager))]
[RequireComponent(typeof(NotificationManager))]
public class Managers : MonoBehaviour
{
	private List<IGameManager> _startSequence;

	public static DatabaseManager Database { get; private set; }

	public static PlayerManager Player { get; private set; }

	public static CoinManager Coin { get; private set; }

	public static LevelManager Level { get; private set; }

	public static InventoryManager Inventory { get; private set; }

	public static PrefsManager Prefs { get; private set; }

	public static RoomManager Room { get; private set; }

	public static FoodShelfManager FoodShelf { get; private set; }

	public static ArrangementManager Arrangement { get; private set; }

	public static WardrobeMenager Wardrobe { get; private set; }

	public static NotificationManager Notification { get; private set; }

	/// <summary>
	/// Other scripts reach the managers through these statics, which stay null until this Awake has
	/// run.
	/// </summary>
	private void Awake()
	{
		Screen.orientation = ScreenOrientation.Portrait;
		Database = GetComponent<DatabaseManager>();
		Player = GetComponent<PlayerManager>();
		Coin = GetComponent<CoinManager>();
		Level = GetComponent<LevelManager>();
		Inventory = GetComponent<InventoryManager>();
		Prefs = GetComponent<PrefsManager>();
		Room = GetComponent<RoomManager>();
		FoodShelf = GetComponent<FoodShelfManager>();
		Arrangement = GetComponent<ArrangementManager>();
		Wardrobe = GetComponent<WardrobeMenager>();
		Notification = GetComponent<NotificationManager>();
		_startSequence = new List<IGameManager>();
		// The order matters. Level.Startup reads the level list from Database, so Database has to
		// start before Level. Player.Startup already reads Room fields before Room's own Startup
		// runs.
		_startSequence.Add(Prefs);
		_startSequence.Add(Player);
		_startSequence.Add(Database);
		_startSequence.Add(Coin);
		_startSequence.Add(Level);
		_startSequence.Add(Inventory);
		_startSequence.Add(Room);
		_startSequence.Add(FoodShelf);
		_startSequence.Add(Arrangement);
		_startSequence.Add(Wardrobe);
		_startSequence.Add(Notification);
		StartCoroutine(StartupManagers());
	}

	private IEnumerator StartupManagers()
	{
		foreach (IGameManager module in _startSequence)
		{
			// Every Startup call runs in this first frame, before the first yield.
			module.Startup();
		}
		yield return null;
		int numModules = _startSequence.Count;
		int numReady = 0;
		while (numReady < numModules)
		{
			int lastReady = numReady;
			numReady = 0;
			foreach (IGameManager item in _startSequence)
			{
				if (item.status == ManagerStatus.Started)
				{
					numReady++;
				}
			}
			if (numReady > lastReady)
			{
				yield return null;
			}
		}
	}
}
