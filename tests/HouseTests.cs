/*
 * Tests drive the house scene through helpers imported statically from Game. Each test calls
 * Start, sometimes with a callback that writes PlayerPrefs before launch. It then feeds Run
 * scripted commands such as clicks, taps, drags, waits, key presses and focus loss, and checks the
 * managers reached through Managers. Start returns a value that a later Start(file: file) takes to
 * launch again, and tests that check resuming call PlayerPrefs.Save between the two launches. The
 * first class covers launch defaults, need decay, time away, room moves and the back-key pause;
 * the second covers the food shop, shelf categories, feeding, potions and the paged inventory.
 */
using System.Linq;
using Assets.Scripts.Managers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>Start, needs, rooms, pause.</summary>
public class StartAndRoomsTests
{
    [Fact]
    public void FirstLaunchStartsEveryManagerWithTheDefaults()
    {
        // The callback seeds a name and two floats before launch; the name comes back in NameField
        // and the first float as the red channel of Managers.Room.levooko.
        Start(() => { PlayerPrefs.SetString("CharacterName", "Bob"); PlayerPrefs.SetFloat("levookosminkar", 0.5f); PlayerPrefs.SetFloat("levookosminkaalpha", 1f); });
        var managers = Go("Managers").GetComponents<MonoBehaviour>().OfType<IGameManager>().ToList();
        // Only components implementing IGameManager are counted, so the expected count of 11 fails
        // if a manager is added or removed.
        Assert.Equal(11, managers.Count);
        Assert.All(managers, m => Assert.Equal(ManagerStatus.Started, m.status));
        Assert.NotEmpty(Managers.Database.dessertsList);
        Assert.Equal(50, Managers.Coin.value);
        Assert.Equal(1, Managers.Level.level);
        // A fresh save starts at level 1 with no XP toward the 20 shown as the target.
        Assert.Equal("0/20", Get<Text>("XpText").text);
        // Needs start at 50, and the range down to 49 allows for one decay tick that may already
        // have run.
        Assert.All(new[] { Managers.Player.play.value, Managers.Player.eat.value, Managers.Player.wc.value, Managers.Player.sleep.value },
            v => Assert.InRange(v, 49f, 50f));
        Assert.True(Managers.Room.livingRoom.activeSelf);
        Assert.False(Managers.Room.Kitchen.activeSelf);
        Assert.True(Managers.Player.isAwake);
        Assert.Equal("Bob", Get<InputField>("NameField").text);
        Assert.Equal(0.5f, Managers.Room.levooko.color.r);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void NeedsDropOnePointPerDecSpeedAndFocusLossSavesThem()
    {
        Start();
        float eat = Managers.Player.eat.value;
        // Waiting decSpeed plus half a second lets exactly one tick land while keeping the wait
        // off the tick boundary; with eat every 20 s this waits 20.5 s.
        Run("wait " + (Managers.Player.eat.decSpeed + 0.5f));
        Assert.Equal(eat - 1, Managers.Player.eat.value);
        // The label is the value followed by " %", for example 49 shows "49 %".
        Assert.Equal(eat - 1 + " %", Get<Text>("EatPercent").text);
        // EatButton moves to the kitchen, so the save on focus loss stores room 1 along with the
        // need values and the save time.
        Run("click EatButton", "focus off");
        Assert.Equal(Managers.Player.eat.value, PlayerPrefs.GetFloat("eatValue"));
        Assert.Equal(1, PlayerPrefs.GetInt("lastLoadedRoom"));
        Assert.True(PlayerPrefs.HasKey("timeOnSave"));
    }

    [Fact]
    public void TimeAwayDropsNeedsAndRaisesSleepWhileAsleep()
    {
        // Builds a save that is not a first launch: all four needs at 60, bedroom room 3, saved
        // 400 s before Now unless savedAt gives another time.
        void Saved(bool awake, int savedAt = 0) => Start(() =>
        {
            PlayerPrefs.SetInt("firstLaunch", 1);
            PlayerPrefs.SetInt("timeOnSave", savedAt == 0 ? Now() - 400 : savedAt);
            PlayerPrefs.SetFloat("eatValue", 60); PlayerPrefs.SetFloat("playValue", 60);
            PlayerPrefs.SetFloat("wcValue", 60); PlayerPrefs.SetFloat("sleepValue", 60);
            PlayerPrefs.SetInt("isAwake", awake ? 1 : 0);
            PlayerPrefs.SetInt("StrokaLevel1", 42);
            PlayerPrefs.SetInt("lastLoadedRoom", 3);
        });
        Saved(true);
        // 400 s away: eat (every 20 s) loses 20, wc (25 s) 16, play (30 s) about 13, sleep (40 s) 10; the live
        // coroutines then take their first point.
        Assert.InRange(Managers.Player.eat.value, 38f, 40f);
        // wc loses 400 / 25 = 16, from 60 to 44, and the range allows for its first live tick.
        Assert.InRange(Managers.Player.wc.value, 42f, 44f);
        // Awake, sleep falls by 400 / 40 = 10 to 50, less one possible live tick.
        Assert.InRange(Managers.Player.sleep.value, 48f, 50f);
        // Asleep, sleep rises by the same 10 instead, so 60 + 10 = 70 with a point of slack either
        // way.
        Saved(false);
        Assert.InRange(Managers.Player.sleep.value, 69f, 71f);
        Assert.Equal(100, Stroksi.StrokaLevel);
        // Focus reaches the scripts after their Starts: the bedroom resumes without a throw.
        Assert.True(Managers.Room.BedRoom.activeSelf);
        Assert.Empty(Engine.errors);
        // A month away, the same day of the month, empties every need.
        Saved(true, Seconds(System.DateTime.Now.AddMonths(-1)));
        Assert.All(new[] { Managers.Player.play.value, Managers.Player.eat.value, Managers.Player.wc.value, Managers.Player.sleep.value },
            v => Assert.Equal(0f, v));
    }

    [Fact]
    public void MiniGameTimeRaisesPlay()
    {
        Start();
        // Only the 8 s in the game count, not the 20 s in the house before it.
        Run("wait 20", "load ColorSwitch", "wait 8", "click Home", "wait 0.5");
        // playValue is read from PlayerPrefs after returning home, not from the live manager.
        float before = PlayerPrefs.GetFloat("playValue");
        Assert.Equal("house", Engine.sceneName);
        Assert.Equal(2f, HappinesMiniGames.ValueAdd);
        // Play starts near 49 to 50, so adding ValueAdd of 2 and allowing one tick gives at least
        // 49 + 2 − 1 = 50.
        Assert.True(before >= 49 + HappinesMiniGames.ValueAdd - 1);
    }

    [Fact]
    public void RoomButtonsMoveThePetAndTheNextStartResumesThere()
    {
        // The returned value is kept so the second Start resumes this same save.
        string file = Start();
        Run("click EatButton");
        var room = Managers.Room;
        Assert.True(room.Kitchen.activeSelf);
        Assert.False(room.livingRoom.activeSelf);
        Assert.Equal(room.CharacterKitchenPostion, room.Character.transform.position);
        Assert.True(room.eatHighLight.activeSelf);
        Assert.False(room.EatButton.interactable);
        // The button of the current room is disabled, and Run reports the refused click instead of
        // moving.
        Assert.Contains("EatButton is not interactable", Run("click EatButton"));
        Assert.Equal(1, PlayerPrefs.GetInt("lastLoadedRoom"));
        Run("click WcButton", "click SleepButton", "click PlayButton", "click GoToGymIcon");
        Assert.True(Managers.Room.Gym.activeSelf);
        // The wardrobe icon is not reachable from the gym, so the next step goes through
        // PlayButton first.
        Assert.Contains("no active button named WardrobeIcon", Run("click WardrobeIcon"));
        Run("click PlayButton", "click WardrobeIcon", "wait 0.5");
        Assert.True(Managers.Room.PresvlacenjeRoom.activeSelf);
        // Ending in the kitchen and losing focus stores room 1, which the relaunch below must
        // restore.
        Run("click ExitWardrobe", "click EatButton", "focus off");
        PlayerPrefs.Save();
        Start(file: file);
        // The short wait lets the resumed room settle before it is checked.
        Run("wait 0.2");
        Assert.True(Managers.Room.Kitchen.activeSelf);
        Assert.False(Managers.Room.livingRoom.activeSelf);
    }

    [Fact]
    public void NumberTwoAndPauseKeepTheRoom()
    {
        Start();
        // While numberTwo is set, a room button leaves the pet in the living room.
        Managers.Player.wc.numberTwo = true;
        Run("click EatButton");
        Assert.True(Managers.Room.livingRoom.activeSelf);
        Managers.Player.wc.numberTwo = false;
        // OpenPause also blocks room changes, and no room is stored, so lastLoadedRoom still reads
        // 0.
        Managers.Room.OpenPause = true;
        Run("click SleepButton");
        Assert.False(Managers.Room.BedRoom.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("lastLoadedRoom"));
    }

    [Fact]
    public void BackOpensThePausePanelAndResumeOrQuitCloseIt()
    {
        string file = Start();
        // Escape with the mini-game panel open leaves that panel up and opens no quit panel.
        Run("click MiniGames", "key Escape");
        Assert.True(Managers.Room.MiniGamePanel.activeSelf);
        Assert.False(Managers.Room.QuitPanel.activeSelf);
        // Back in the living room, Escape still leaves the quit panel closed; the kitchen below is
        // where it opens.
        Run("click ExitMiniGames", "key Escape");
        Assert.False(Managers.Room.MiniGamePanel.activeSelf);
        Assert.False(Managers.Room.QuitPanel.activeSelf);
        // Escape while the coin shop is open, followed by closing the shop, also leaves no quit
        // panel behind.
        Run("wait 2", "click CoinsIcon", "key Escape", "click CloseCoinShop", "wait 0.4");
        Assert.False(Managers.Room.QuitPanel.activeSelf);
        Run("click EatButton", "key Escape");
        Assert.True(Managers.Room.QuitPanel.activeSelf);
        Assert.True(Managers.Room.OpenPause);
        // Pausing moves the pet to PausePosition and sets BobVolume on the KarakterZvuk mixer to
        // −80.
        Assert.Equal(Managers.Room.PausePosition, Managers.Room.Character.transform.position);
        Assert.True(Managers.Player.KarakterZvuk.GetFloat("BobVolume", out float v) && v == -80);
        Run("click Resume");
        Assert.False(Managers.Room.QuitPanel.activeSelf);
        // Resume puts the pet back on the kitchen spot it had before the pause.
        Assert.Equal(Managers.Room.CharacterKitchenPostion, Managers.Room.Character.transform.position);
        // Back held for half a second leaves the supermarket once and opens no pause.
        Run("tap Fridge");
        // PressKey holds Escape through the half-second wait, so the key stays down over many
        // frames instead of one.
        Input.PressKey(KeyCode.Escape);
        Run("wait 0.5");
        Input.ReleaseKey(KeyCode.Escape);
        Assert.True(Managers.Room.Kitchen.activeSelf);
        Assert.False(Managers.Room.Supermarket.activeSelf);
        Assert.False(Managers.Room.QuitPanel.activeSelf);
        // The first Escape re-opens the pause, Resume closes it, then PlayButton leads to the
        // mini-game HUD.
        Run("key Escape", "click Resume", "click PlayButton");
        Assert.True(Managers.Room.minigamehud.activeSelf);
        Run("click EatButton", "key Escape");
        float eat = Managers.Player.eat.value;
        Run("click QuitGame");
        // QuitGame asks the engine to quit; the relaunch then checks that the kitchen and the eat
        // value survived.
        Assert.True(Engine.quitRequested);
        Start(file: file);
        Assert.True(Managers.Room.Kitchen.activeSelf);
        // Eat may drop by at most one tick between quitting and the relaunch.
        Assert.InRange(Managers.Player.eat.value, eat - 1, eat);
    }
}

/// <summary>The food shop and feeding.</summary>
public class FoodTests
{
    [Fact]
    public void BuyingFoodTakesItsPriceAndFillsInventoryAndCart()
    {
        Start();
        // Tapping the fridge from the kitchen opens the supermarket on the Desserts category.
        Run("click EatButton", "tap Fridge");
        Assert.True(Managers.Room.Supermarket.activeSelf);
        Assert.Equal("Desserts", Get<TextMesh>("FoodType").text);
        var food = Get<BuyFood>("Shelf1Slot1").food;
        Run("tap Shelf1Slot1");
        // Coins start at 50, so a dessert priced 5 would leave 45.
        Assert.Equal(50 - food.Price, Coins);
        Assert.Equal(1, Managers.Inventory.GetItemCount(food.ID));
        Assert.Single(Managers.FoodShelf.foodInCart);
        // With 1 coin left the next purchase is refused: coins, inventory and cart stay as they
        // were.
        Managers.Coin.value = 1;
        Run("tap Shelf1Slot2");
        Assert.Equal(1, Managers.Coin.value);
        Assert.Equal(0, Managers.Inventory.GetItemCount(Get<BuyFood>("Shelf1Slot2").food.ID));
        Assert.Single(Managers.FoodShelf.foodInCart);
    }

    [Fact]
    public void ShelvesCycleCategoriesWithThePotionsLayoutAtSix()
    {
        Start();
        // PreviousShelf from Desserts wraps round to Potions.
        Run("click EatButton", "tap Fridge", "click PreviousShelf");
        Assert.Equal("Potions", Get<TextMesh>("FoodType").text);
        // The potions layout hides Shelf2Slot3 and drops the price and restore labels.
        Assert.False(Managers.Room.Supermarket.transform.Find("Shelf2Slot3").GetComponent<MeshRenderer>().enabled);
        Assert.Equal("food-potions-1-Energy-Potion", Get<Renderer>("Shelf1Slot1").material.mainTexture.name);
        Assert.Null(GameObject.Find("Shelf1Price"));
        Assert.Null(GameObject.Find("Shelf3Restores"));
        Run("click NextShelf");
        Assert.Equal("Desserts", Get<TextMesh>("FoodType").text);
        Assert.NotNull(GameObject.Find("Shelf1Price"));
        // BuyPotions adds 5 Max potions and 10 Energy potions to the inventory in one click.
        Run("click BuyPotions");
        Assert.Equal(5, Managers.Inventory.GetItemCount("food-potions-3-Max-Potion"));
        Assert.Equal(10, Managers.Inventory.GetItemCount("food-potions-1-Energy-Potion"));
        // Every category but potions shows only slots of its own foods, each at its shelf's price,
        // drinks too with a food fewer on shelves 2 and 3 than desserts.
        var drinks = Managers.Database.GetFoodList("drinks");
        drinks.Remove(drinks.Last(f => f.Shelf == 2));
        drinks.Remove(drinks.Last(f => f.Shelf == 3));
        var shelf = Managers.FoodShelf;
        // The loop step clicks NextShelf after each check, so c walks foodTypes from Desserts at
        // index 0 through index 5.
        for (int c = 0; c < 6; c++, Run("click NextShelf"))
            foreach (var slot in shelf.foodShelf1.Concat(shelf.foodShelf2).Concat(shelf.foodShelf3).Where(s => s.GetComponent<MeshRenderer>().enabled))
            {
                var food = slot.GetComponent<BuyFood>().food;
                // A visible slot must hold a food of category c, use the texture named by the
                // food's ID and sit under its shelf's price label.
                Assert.StartsWith("food-" + shelf.foodTypes[c] + "-", food.ID);
                Assert.Equal(food.ID, slot.GetComponent<Renderer>().material.mainTexture.name);
                Assert.Equal(food.Price.ToString(), Get<TextMesh>("Shelf" + food.Shelf + "Price").text);
            }
    }

    private static void BuyTwoAndGoToKitchen()
    {
        // Buys the first two desserts, leaves the supermarket with Escape and waits for the
        // kitchen to show.
        Run("click EatButton", "tap Fridge", "tap Shelf1Slot1", "tap Shelf1Slot2", "key Escape", "wait 0.3");
    }

    [Fact]
    public void FoodDroppedOnTheMouthIsEatenAndTheSlotRefills()
    {
        Start();
        BuyTwoAndGoToKitchen();
        Assert.True(Get<MeshRenderer>("FoodSlot1").enabled);
        Assert.True(Get<MeshRenderer>("FoodSlot2").enabled);
        var plus = Managers.Room.Kitchen.transform.Find("FoodPlus").gameObject;
        Assert.False(plus.activeSelf);
        // A slot's texture is named by the food ID, so the name identifies which food is eaten.
        string eaten = Get<Renderer>("FoodSlot1").material.mainTexture.name;
        int restore = Managers.Database.allFoodList.First(f => f.ID == eaten).Restors;
        float eat = Managers.Player.eat.value;
        Run("drag FoodSlot1 Mouth 0.3", "wait 1");
        // Eating adds the food's Restors to eat and to XP; a food restoring 5 would show "5/20".
        Assert.Equal(eat + restore, Managers.Player.eat.value);
        Assert.Equal(restore + "/20", Get<Text>("XpText").text);
        // The slot refills with the other food; the second slot empties.
        Assert.True(Get<MeshRenderer>("FoodSlot1").enabled);
        Assert.NotEqual(eaten, Get<Renderer>("FoodSlot1").material.mainTexture.name);
        Assert.False(Get<MeshRenderer>("FoodSlot2").enabled);
        Managers.Player.eat.value = 40;
        // The first feeding may have levelled up, so an open level-up canvas is closed before the
        // next drag.
        if (Managers.Level.levelUpCanvas.activeSelf) Run("click CloseLevelUp");
        Run("drag FoodSlot1 Mouth 0.3", "wait 1");
        // With no food left, slot 1 empties and the FoodPlus prompt appears.
        Assert.False(Get<MeshRenderer>("FoodSlot1").enabled);
        Assert.True(plus.activeSelf);
    }

    [Fact]
    public void PotionsFillTheirNeeds()
    {
        Start();
        Run("click EatButton", "tap Fridge", "click BuyPotions", "key Escape", "wait 0.3");
        var slots = new[] { "FoodSlot1", "FoodSlot2", "FoodSlot3" };
        // The slot holding the Max potion is found by texture name, since the slot order is not
        // fixed.
        string max = slots.First(s => Get<Renderer>(s).material.mainTexture.name == "food-potions-3-Max-Potion");
        Run("drag " + max + " Mouth 0.3", "wait 0.2");
        // One Max potion fills sleep, wc and play to 100 each.
        Assert.Equal(100f, Managers.Player.sleep.value);
        Assert.Equal(100f, Managers.Player.wc.value);
        Assert.Equal(100f, Managers.Player.play.value);
    }

    /// <summary>Each filled slot's food and the count shown under it.</summary>
    private static System.Collections.Generic.List<string> Shown() =>
        Enumerable.Range(1, 3).Where(i => Get<MeshRenderer>("FoodSlot" + i).enabled)
            .Select(i => Get<Renderer>("FoodSlot" + i).material.mainTexture.name + " " + Get<Text>("FoodCount" + i).text).ToList();

    [Fact]
    public void InventoryPagesAndSurvivesARestart()
    {
        string file = Start();
        Run("click EatButton", "tap Fridge", "click BuyPotions", "key Escape", "wait 0.3");
        // Snapshot of the first inventory page, used to check paging and the relaunch.
        var names = Shown();
        Run("click FoodRight");
        // FoodRight shows a different page, and FoodLeft must bring the first page back unchanged.
        Assert.NotEqual(names, Shown());
        Run("click FoodLeft");
        Assert.Equal(names, Shown());
        Run("focus off");
        PlayerPrefs.Save();
        Start(file: file);
        Run("wait 0.3");
        Assert.True(Managers.Room.Kitchen.activeSelf);
        // After the relaunch the kitchen and the same inventory page come back, food names and
        // counts alike.
        Assert.Equal(names, Shown());
    }

    [Fact]
    public void FourBellyTapsMakeThePetFall()
    {
        Start();
        Run("click EatButton");
        // Three taps on the mouth, each followed by 4.1 s, leave the pet in the HeadTouch state.
        for (int i = 0; i < 3; i++) Run("tap Mouth", "wait 4.1");
        Assert.True(Managers.Player.anim.GetCurrentAnimatorStateInfo(0).IsName("HeadTouch"));
        // Forcing the idle state first makes the fourth tap play Fall from a known state.
        Managers.Player.anim.Play("1_Idle");
        Run("tap Mouth");
        Assert.True(Managers.Player.anim.GetCurrentAnimatorStateInfo(0).IsName("Fall"));
    }
}
