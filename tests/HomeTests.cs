using System.Linq;
using Assets.Scripts.Managers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>Levels, furniture, wardrobe, playing with the pet.</summary>
public class HomeTests
{
    [Fact]
    public void ReachingTheThresholdLevelsUpPaysAndListsTheUnlockedItems()
    {
        Start();
        // Level 1 needs 20 XP. 19 does not level up, and the next 1 reaches the threshold.
        Managers.Level.addXp(19);
        Assert.Equal(1, Managers.Level.level);
        Managers.Level.addXp(1);
        Run("wait 0.1");
        Assert.Equal(2, Managers.Level.level);
        // XP starts again from 0 against level 2's threshold of 40.
        Assert.Equal("0/40", Get<Text>("XpText").text);
        // First launch gives 50 coins, so reaching level 2 paid 10.
        Assert.Equal(60, Coins);
        Assert.True(Managers.Level.levelUpCanvas.activeSelf);
        int unlocked = Managers.Database.allItemsList.Count(i => i.LevelUnlock == 2);
        // The list holds one row for each item that unlocks at level 2.
        Assert.Equal(unlocked, Managers.Level.ItemsGroupe.transform.childCount);
        Assert.Contains("Flat TV", Managers.Level.ItemsGroupe.transform.Cast<Transform>().Select(t => t.Find("Text").GetComponent<Text>().text));
        Assert.False(Managers.Room.headCollider.activeSelf);
        Run("click CloseLevelUp", "wait 0.1");
        Assert.False(Managers.Level.levelUpCanvas.activeSelf);
        // Closing the panel removes the rows, so the next level-up does not pile up on old ones.
        Assert.Equal(0, Managers.Level.ItemsGroupe.transform.childCount);
        Assert.True(Managers.Room.headCollider.activeSelf);
        Assert.True(Managers.Player.anim.GetCurrentAnimatorStateInfo(0).IsName("LevelUPiddle"));
    }

    [Fact]
    public void XpStopsAtTheLastLevel()
    {
        Start(() => PlayerPrefs.SetInt("level", 5));
        string xp = Get<Text>("XpText").text;
        // Level 5 is the last one: XP is dropped, the text stays, and the saved XP stays 0.
        Managers.Level.addXp(500);
        Assert.Equal(5, Managers.Level.level);
        Assert.Equal(xp, Get<Text>("XpText").text);
        Assert.Equal(0f, PlayerPrefs.GetFloat("xp"));
    }

    [Fact]
    public void ArrangementCyclesBuysSelectsAndKeepsTheChoice()
    {
        string file = Start(() => { PlayerPrefs.SetInt("level", 2); PlayerPrefs.SetInt("coins", 150); PlayerPrefs.SetInt("firstLaunch", 1); });
        Run("click EnterArrangement", "wait 1.1");
        Assert.True(Managers.Arrangement.isActiveArrangment);
        Assert.True(Managers.Room.livingRoomArrangementCanvas.activeSelf);
        Run("click Slot-living-room-tv");
        Assert.Equal("Flat TV", Get<Text>("ItemTitle").text);
        Assert.Equal("100", Get<Text>("ItemPrice").text);
        Assert.Equal("living-tv-2(Clone)", Go("Item-living-room-tv").transform.GetChild(0).name);
        Run("click BuyItem");
        // 150 coins minus the Flat TV's 100.
        Assert.Equal(50, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("living-tv-2"));
        Assert.True(Managers.Arrangement.selectButton.activeSelf);
        Run("click NextItem");
        Assert.Equal("Old TV", Get<Text>("ItemTitle").text);
        Run("click Slot-living-room-wall", "click NextItem", "click NextItem");
        Assert.Equal("Striped Wall", Get<Text>("ItemTitle").text);
        Assert.True(Managers.Arrangement.lockImage.activeSelf);
        Run("click BuyItem");
        // A locked item cannot be bought, so the coins stay at 50.
        Assert.Equal(50, Coins);
        Run("click ExitArrangement");
        // Exit keeps the bought TV (index 1) even though Old TV was only browsed. The unbought
        // Striped Wall falls back to the first wall.
        Assert.Equal(1, PlayerPrefs.GetInt("living-room.tv.1._selectedItem"));
        Assert.Equal("living-wall-1", Go("Item-living-room-wall").GetComponent<InstantiateItems>()._material.mainTexture.name);
        Run("quit");
        // The game restarts from the save file that the first Start returned.
        Start(file: file);
        Assert.Equal("living-tv-2(Clone)", Go("Item-living-room-tv").transform.GetChild(0).name);
    }

    [Fact]
    public void WardrobeCyclesOutfitAndEyesAndSavesOnExit()
    {
        Start(() => { PlayerPrefs.SetInt("firstLaunch", 1); PlayerPrefs.SetInt("level", 2); PlayerPrefs.SetInt("coins", 200); });
        Run("click WardrobeIcon", "wait 0.3");
        Assert.True(Managers.Wardrobe.isActiveWarderobe);
        Assert.True(Managers.Wardrobe.WardrobeCanvas.activeSelf);
        Assert.Equal(Managers.Room.PresvlacenjePostion, Managers.Room.Character.transform.position);
        Run("click Slot-wardrobe-hats", "click BuyItem", "click Slot-wardrobe-clothes");
        // 200 coins minus 80 for the hat.
        Assert.Equal(120, Coins);
        Assert.Equal("wardrobe-hat-2(Clone)", Go("Item-wardrobe-hats").transform.Cast<Transform>().Last().name);
        var clothes = Go("Item-wardrobe-clothes").GetComponent<InstantiateItems>();
        Assert.Equal("wardrobe-clothes-2", clothes._material.mainTexture.name);
        Assert.Equal("wardrobe-clothes-2", clothes._material2.mainTexture.name);
        // The host shows the eyes' textures with their folder.
        Assert.Contains("leftEye: texture wardrobe-eyes-1/right", Run("click CicleEyes"));
        Run("click ExitWardrobe");
        Assert.False(Managers.Wardrobe.isActiveWarderobe);
        Assert.Equal(1, PlayerPrefs.GetInt("wardrobe.hats.16._selectedItem"));
        // The clothes were only browsed, so exit keeps index 0 and the first texture.
        Assert.Equal(0, PlayerPrefs.GetInt("wardrobe.clothes.18._selectedItem"));
        Assert.Equal("wardrobe-clothes-1", clothes._material.mainTexture.name);
        Assert.Contains("Main Camera: position (0.00, 20.00, -111.00)", Run("send CameraSlider set_value 0.5"));
    }

    [Fact]
    public void TapsOnHeadLegsEyesAndHandsPlayTheirAnimations()
    {
        Start(SavedAwake);
        bool State(string s) => Managers.Player.anim.GetCurrentAnimatorStateInfo(0).IsName(s);
        Assert.Contains("Character: animation HeadTouch", Run("tap Head"));
        Run("tap Head");
        // Taps on the head step through HeadTouch, Head Touch2 and then Fall.
        Assert.True(State("Head Touch2"));
        Run("tap Head");
        Assert.True(State("Fall"));
        Run("wait 1", "tap Head");
        // After a second's pause the head sequence starts again from the first animation.
        Assert.True(State("HeadTouch"));
        Run("tap FootR");
        Assert.True(State("Right Leg"));
        Run("tap FootR");
        Assert.True(State("Right Leg2"));
        Run("tap FootL");
        Assert.True(State("Left Leg"));
        Run("tap d");
        Assert.True(State("desno oko"));
        Run("tap l");
        Assert.True(State("levo oko"));
        Run("tap HandR");
        Assert.True(State("Head Touch2"));
        Run("click SleepButton", "tap LampScript", "tap Head");
        // While the pet sleeps, a head tap plays the sleeping variant.
        Assert.True(State("HeadTouchsleep2"));
    }

    [Fact]
    public void ListeningLocksTheHudAndTheNameIsSavedAndLoaded()
    {
        string file = Start();
        Run("click Mic", "wait 0.2");
        Assert.True(Managers.Player.anim.GetCurrentAnimatorStateInfo(0).IsName("Listen"));
        Run("send Character Slusaprica");
        Assert.True(Managers.Room.speaktalk);
        // While the pet listens, the HUD buttons are not interactable and head taps are ignored.
        Assert.Contains("not interactable", Run("click EatButton"));
        Assert.Contains("not interactable", Run("click EnterArrangement"));
        Run("tap Head");
        Assert.False(Managers.Player.anim.GetCurrentAnimatorStateInfo(0).IsName("HeadTouch"));
        Run("send Character Neslusaprica", "click EatButton");
        Assert.True(Managers.Room.Kitchen.activeSelf);
        Run("send NameField set_text Rex", "click SaveName", "focus off");
        // The prefs are written to the file before Start reloads from it.
        PlayerPrefs.Save();
        Start(file: file);
        Assert.Equal("Rex", Get<InputField>("NameField").text);
    }

    [Fact]
    public void AnimationEventsPlayTheirSoundsAndIconsAnimate()
    {
        Start();
        var sounds = Get<CharacterSoundPlayer>("Character");
        // The newline pins the name to Hi, since "sound Hi" alone would also match Hi2. Sending
        // Hii twice alternates the two sounds.
        Assert.Contains("Character: sound Hi" + System.Environment.NewLine, Run("send Character Hii"));
        Assert.Contains("Character: sound Hi2", Run("send Character Hii"));
        Run("send Character PlayAnim_6_2");
        Assert.Same(sounds.Anim_6_2, sounds._audioSrc.lastOneShot);
        Run("send Character BrojacZaDve", "send Character BrojacZaDve", "send Character BrojacZaDve");
        // The third BrojacZaDve sets Vrati and resets the counter to 0.
        Assert.True(Managers.Player.anim.IsTriggerSet("Vrati"));
        Assert.Equal(0, Managers.Player.anim.GetInteger("brojacanim"));
        var icons = Get<Iconclick>("Icons");
        Run("click IconKlik");
        Assert.True(icons.anima.GetCurrentAnimatorStateInfo(0).IsName("klik"));
        Run("wait 0.3");
        // The klik state returns to pocetno on its own within 0.3 s.
        Assert.True(icons.anima.GetCurrentAnimatorStateInfo(0).IsName("pocetno"));
        Run("tap Cup");
        Assert.True(Get<solja>("Cup").audioSrc.isPlaying);
    }
}
