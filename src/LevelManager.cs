/*
 * Tracks player XP and level against per-level XP thresholds and coin rewards read from the
 * database, and keeps both in PlayerPrefs. addXp adds XP until it reaches the threshold. levelUP
 * then builds a splash that lists the new level's items with sprites, pays the coins, advances the
 * level, and mutes the character's sound and touch colliders. ExitLevelUpSplash destroys the
 * listed items, restores the sound and, in most rooms, the colliders, then turns on a lights
 * effect for 4 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour, IGameManager
{
	public AudioSource LevelUpAudio;

	public AudioClip LevelMusic;

	public Slider xpSlid;

	public Text percentageText;

	public Text levelText;

	public GameObject levelUpCanvas;

	public Text levelUpLevel;

	public Text levelUpCoins;

	public GameObject ItemsGroupe;

	public GameObject UIItem;

	public Sprite Tv;

	public Sprite Carpet;

	public Sprite Wall;

	public Sprite Floor;

	public Sprite Picture;

	public Sprite Fridge;

	public Sprite window;

	public Sprite Table;

	public Sprite Tile;

	public Sprite Toilet;

	public Sprite Curtain;

	public Sprite Lamp;

	public Sprite Bedclothes;

	public Sprite Bed;

	public Sprite eyes;

	public Sprite glasses;

	public Sprite hats;

	public Sprite clothes;

	public Sprite fur;

	public GameObject LightsLevel;

	private float _xp;

	private float _xpToLevelUp;

	private List<Level> _levels;

	private int _maxLevel;

	private List<GameObject> _destroyOnExit;

	private Text _UIItemText;

	private Image _UIItemImage;

	public ManagerStatus status { get; private set; }

	public int level { get; private set; }

	public void Startup()
	{
		_levels = Managers.Database.GetLevelList();
		// _maxLevel is one more than the list count, so the last level that can be reached equals
		// the count. With 5 entries, _maxLevel is 6 and XP stops counting at level 5.
		_maxLevel = _levels.Count + 1;
		// A fresh install starts at level 1 with 0 XP.
		level = PlayerPrefs.GetInt("level", 1);
		_xp = PlayerPrefs.GetFloat("xp", 0f);
		// At the last level _xpToLevelUp keeps its default of 0, so the bar reads "xp/0".
		if (level < _maxLevel - 1)
		{
			_xpToLevelUp = _levels[level].Xp;
		}
		levelText.text = level.ToString();
		xpSlid.maxValue = _xpToLevelUp;
		xpSlid.value = _xp;
		percentageText.text = _xp + "/" + _xpToLevelUp;
		status = ManagerStatus.Started;
		LightsLevel.SetActive(false);
	}

	public void DisplayLevels()
	{
		print("Max level: " + _levels.Count);
		for (int i = 0; i < _levels.Count; i++)
		{
			print("Level: " + _levels[i].Id + " | XP: " + _levels[i].Xp + " | Coins: " + _levels[i].Coins);
		}
	}

	public void addXp(float xp)
	{
		if (level < _maxLevel - 1)
		{
			_xp += xp;
			PlayerPrefs.SetFloat("xp", _xp);
			xpSlid.value = _xp;
			// levelUP resets XP to 0 when the threshold is reached, so any excess is dropped. For
			// example, 48 XP plus 5 against a threshold of 50 leaves 0, not 3.
			if (_xp >= _xpToLevelUp)
			{
				levelUP();
			}
			// This line runs after levelUP, so the text already shows the new threshold.
			percentageText.text = _xp + "/" + _xpToLevelUp;
		}
	}

	private void levelUP()
	{
		if (level >= _maxLevel - 1)
		{
			return;
		}
		// Each level-up gets a new list, which holds the spawned item rows until ExitLevelUpSplash
		// destroys them.
		_destroyOnExit = new List<GameObject>();
		for (int i = 0; i < _levels[level].Items.Count; i++)
		{
			GameObject uiItem = Object.Instantiate(UIItem);
			_UIItemText = uiItem.transform.Find("Text").GetComponent<Text>();
			_UIItemImage = uiItem.transform.Find("Image").GetComponent<Image>();
			_UIItemText.text = _levels[level].Items[i].Title;
			// Item IDs are "<room>-<kind>-<n>". The kind, which may hold a '-' itself as in
			// "bed-bed-clothes-1", picks the sprite. Unmatched kinds keep the prefab's image and are
			// only logged.
			string[] idParts = _levels[level].Items[i].ID.Split('-');
			// For "bed-bed-clothes-1" the split gives 4 parts, and joining 4 - 2 = 2 of them from
			// index 1 yields "bed-clothes". An ID with no '-' makes the count negative, and Join
			// throws.
			string kind = string.Join("-", idParts, 1, idParts.Length - 2);
			switch (kind)
			{
			case "tv":
				_UIItemImage.sprite = Tv;
				break;
			case "carpet":
				_UIItemImage.sprite = Carpet;
				break;
			case "wall":
				_UIItemImage.sprite = Wall;
				break;
			case "floor":
				_UIItemImage.sprite = Floor;
				break;
			case "picture":
				_UIItemImage.sprite = Picture;
				break;
			case "fridge1":
				_UIItemImage.sprite = Fridge;
				break;
			case "window":
				_UIItemImage.sprite = window;
				break;
			case "table":
				_UIItemImage.sprite = Table;
				break;
			case "tiles":
				_UIItemImage.sprite = Tile;
				break;
			case "toilet":
				_UIItemImage.sprite = Toilet;
				break;
			case "curtain":
				_UIItemImage.sprite = Curtain;
				break;
			case "lamp":
				_UIItemImage.sprite = Lamp;
				break;
			case "bed-clothes":
				_UIItemImage.sprite = Bedclothes;
				break;
			case "bed":
				_UIItemImage.sprite = Bed;
				break;
			case "eyes":
				_UIItemImage.sprite = eyes;
				break;
			case "glasses":
				_UIItemImage.sprite = glasses;
				break;
			case "hat":
				_UIItemImage.sprite = hats;
				break;
			case "clothes":
				_UIItemImage.sprite = clothes;
				break;
			case "fur":
				_UIItemImage.sprite = fur;
				break;
			default:
				print("Missing image for: " + kind);
				break;
			}
			uiItem.transform.SetParent(ItemsGroupe.transform, false);
			_destroyOnExit.Add(uiItem);
		}
		// _levels[level] here, before level++, is the entry of the level being reached; the next
		// threshold is the one after it, with the same last-level guard as Startup.
		if (level + 1 < _maxLevel - 1)
		{
			_xpToLevelUp = _levels[level + 1].Xp;
		}
		// When there is no next threshold, the old value is kept and saved. After level++ the
		// level is then the last one, so addXp's guard stops further XP.
		PlayerPrefs.SetFloat("xpToLevelUp", _xpToLevelUp);
		xpSlid.maxValue = _xpToLevelUp;
		_xp = 0f;
		PlayerPrefs.SetFloat("xp", _xp);
		xpSlid.value = 0f;
		Managers.Coin.AddCoins(_levels[level].Coins);
		levelUpCoins.text = _levels[level].Coins.ToString();
		level++;
		levelText.text = level.ToString();
		levelUpLevel.text = level.ToString();
		PlayerPrefs.SetInt("level", level);
		levelUpCanvas.SetActive(true);
		// Setting the exposed mixer parameter to -80 dB silences the character's sound group
		// during the splash. ExitLevelUpSplash sets it back to 0 dB.
		Managers.Player.KarakterZvuk.SetFloat("BobVolume", -80f);
		if (Managers.Player.isAwake)
		{
			Managers.Player.anim.Play("Settings");
		}
		// With these colliders off, touches on the character have nothing to hit until
		// ExitLevelUpSplash turns them back on.
		Managers.Room.footCollider.SetActive(false);
		Managers.Room.playCollider.SetActive(false);
		Managers.Room.headCollider.SetActive(false);
		Managers.Room.handColliderRight.SetActive(false);
		Managers.Room.RepCollider.SetActive(false);
		LevelUpAudio.clip = LevelMusic;
		LevelUpAudio.Play();
		LevelUpAudio.volume = 0.5f;
	}

	public void ExitLevelUpSplash()
	{
		Managers.Player.KarakterZvuk.SetFloat("BobVolume", 0f);
		for (int i = 0; i < _destroyOnExit.Count; i++)
		{
			Object.Destroy(_destroyOnExit[i]);
		}
		_destroyOnExit.Clear();
		// The colliders and the idle animation come back only outside the bedroom and shower rooms
		// and while wc.numberTwo is false. In any other case they stay off after the splash.
		if (!Managers.Room.BedRoom.activeInHierarchy && !Managers.Player.wc.numberTwo && !Managers.Room.Showersoba.activeInHierarchy)
		{
			if (Managers.Room.Showersoba.activeInHierarchy)
			{
				Managers.Room.playCollider.SetActive(false);
				Managers.Room.headCollider.SetActive(true);
				Managers.Room.handColliderLeft.SetActive(false);
				Managers.Room.handColliderRight.SetActive(false);
				Managers.Room.footCollider.SetActive(false);
				Managers.Room.RepCollider.SetActive(false);
				Managers.Room.eatCollider.SetActive(false);
			}
			else
			{
				Managers.Player.anim.Play("LevelUPiddle");
				Managers.Room.RepCollider.SetActive(true);
				Managers.Room.footCollider.SetActive(true);
				Managers.Room.playCollider.SetActive(true);
				Managers.Room.headCollider.SetActive(true);
				Managers.Room.handColliderRight.SetActive(true);
			}
		}
		// The lights effect plays for 4 seconds whichever room is showing.
		StartCoroutine(ShowEffect(4f));
	}

	private IEnumerator ShowEffect(float time)
	{
		LightsLevel.SetActive(true);
		yield return new WaitForSeconds(time);
		LightsLevel.SetActive(false);
	}
}
