// Scene 0, the house: the objects the house's scripts look up. Everything else they hold is left to
// the inspector fill's blanks.
using Assets.Scripts.Managers;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class House
{
    public static void Make()
    {
        var cam = MainCamera();
        // ImageEffectBase goes on the camera's own object.
        cam.gameObject.Add<UnityStandardAssets.ImageEffects.ImageEffectBase>();
        // The slider runs from 0 to 1. Each change calls slidee, which is not given the new value.
        // cameraward holds both the slider and the camera object.
        var camSlider = Bar("CameraSlider", null, 1f);
        var camWard = Go("CameraWard").Add<cameraward>();
        camWard.slide = camSlider;
        camWard.move = cam.gameObject;
        camSlider.onValueChanged.AddListener(v => camWard.slidee());

        // Outside services first: the language file and the store are ready when the managers start.
        var adsGo = Go("Ads");
        // Purchaser sits on the same Ads object as adsUnity. The adsUnity methods are wired into
        // room, mini-game and shop buttons further down.
        var ads = adsGo.Add<adsUnity>();
        adsGo.Add<Purchaser>();

        // Rooms. The living room shows at the start; the others wait for their button.
        var living = Go("LivingRoom");
        // Off builds each of these rooms hidden, leaving LivingRoom as the only active room.
        var kitchen = Off("Kitchen");
        var wc = Off("WC");
        var bedroom = Off("BedRoom");
        var gym = Off("Gym");
        var supermarket = Off("Supermarket");
        var showerRoom = Off("ShowerRoom");

        // The pet and its touch zones.
        var character = Go("Character", (Component)null, 0, -1, 0);
        var anim = character.Add<Animator>();
        var sounds = character.Add<CharacterSoundPlayer>();
        // The head's local y of 2 puts it at world y 1.
        var head = Go("Head", character, 0, 2, 0);
        head.Box();
        head.Add<HeadTouch>();
        foreach (var eye in new[] { "d", "l" })
        {
            // Eye "d" goes at x 0.3 and "l" at -0.3. Each gets a 0.2 box and an OciUdarac driving
            // the character's animator.
            var e = Go(eye, head, eye == "d" ? 0.3f : -0.3f, 0.2f, -0.5f);
            e.Box(0.2f, 0.2f, 0.2f);
            e.Add<OciUdarac>().Karakter = anim;
        }
        // The face wears the make-up materials and the wardrobe's eye materials, named as the scene names them.
        Material Face(string name, float x, float y)
        {
            var m = new Material((Shader)null) { name = name };
            // Each material has a null shader and the given name. It sits on a renderer child of
            // the character at height 2 + y, at z -0.5 in front of the body. The material is
            // returned so the managers' fields can hold it.
            Go(name, character, x, 2 + y, -0.5f).Add<MeshRenderer>().material = m;
            return m;
        }
        var eyes = Go("Eyes", head);
        // Six rotation components all sit on the one Eyes object under the head.
        eyes.Add<rotatehead>(); eyes.Add<Rotatehead>(); eyes.Add<RotateHeadru>();
        eyes.Add<RotateLeft>(); eyes.Add<RotateRIgh>(); eyes.Add<RotateRight>();
        var mouth = Go("Mouth", character, 0, 1.3f, 0);
        // The mouth is a trigger with EatFood. The same object becomes both player.eatCollider and
        // room.eatCollider.
        mouth.Box(0.6f, 0.3f, 1f, true);
        mouth.Add<EatFood>();
        var body = Go("Body", character, 0, 0.8f, 0);
        body.Box(0.8f, 0.6f);
        var handL = Go("HandL", character, -0.6f, 1f, 0);
        handL.Box(0.3f, 0.3f);
        handL.Add<HandTouch>();
        var handR = Go("HandR", character, 0.6f, 1f, 0);
        handR.Box(0.3f, 0.3f);
        handR.Add<HandTouch>();
        // Feet is an empty parent of the two feet, and room.footCollider is given this parent
        // rather than either foot.
        var feet = Go("Feet", character, 0, 0.2f, 0);
        var footR = Go("FootR", feet, 0.3f, 0, 0);
        footR.Box(0.3f, 0.3f);
        footR.Add<touchFoot>();
        var footL = Go("FootL", feet, -0.3f, 0, 0);
        footL.Box(0.3f, 0.3f);
        footL.Add<foottouchl>();
        // Washing zones: each part counts the soap's first touch and takes the shower's drops.
        var soapZone = Go("SoapCollider", character, 0, 1f, 0);
        // Five trigger parts spread from x -0.6 to 0.6 in steps of 0.3. Each is 1.6 tall and 30
        // deep, with a renderer and UnistyTrigger.
        for (int i = 0; i < 5; i++)
        {
            var part = Go("BodyPart" + (i + 1), soapZone, -0.6f + 0.3f * i, 0, 0);
            part.Box(0.25f, 1.6f, 30f, true);
            part.Add<MeshRenderer>();
            part.Add<UnistyTrigger>();
        }
        for (int i = 0; i < 4; i++)
        {
            // Four bubbles tagged "sope-sphere" line up at head height from x -0.45 to 0.45. Their
            // renderers and colliders start disabled.
            var bubble = Go("Bubble" + (i + 1), character, -0.45f + 0.3f * i, 1.9f, 0, "sope-sphere");
            bubble.Add<MeshRenderer>().enabled = false;
            bubble.Box(0.2f, 0.2f, 30f, true).enabled = false;
        }

        // The managers, with the needs on the same object.
        var managersGo = Go("Managers");
        // The eight managers are read back with GetComponent right after Managers is added, so
        // they must be on managersGo by then. A missing one comes back null, and the first field
        // set on it throws.
        managersGo.Add<Managers>();
        var room = managersGo.GetComponent<RoomManager>();
        var player = managersGo.GetComponent<PlayerManager>();
        var coin = managersGo.GetComponent<CoinManager>();
        var level = managersGo.GetComponent<LevelManager>();
        var inventory = managersGo.GetComponent<InventoryManager>();
        var shelf = managersGo.GetComponent<FoodShelfManager>();
        var arrangement = managersGo.GetComponent<ArrangementManager>();
        var wardrobe = managersGo.GetComponent<WardrobeMenager>();
        // These names match the zone materials Care.Makeup creates.
        room.levooko = Face("levooko", -0.3f, 0.4f); room.desnooko = Face("desnooko", 0.3f, 0.4f);
        room.leviobraz = Face("leviobraz", -0.5f, -0.2f); room.desniobraz = Face("desniobraz", 0.5f, -0.2f);
        room.usta = Face("usta", 0, -0.5f);
        wardrobe.leftEye = Face("leftEye", -0.3f, 0.2f); wardrobe.rightEye = Face("rightEye", 0.3f, 0.2f);
        // The four needs and Stroksi are added directly, not read back like the eight managers
        // above.
        var play = managersGo.Add<PlayManager>();
        var eat = managersGo.Add<EatManager>();
        var wcNeed = managersGo.Add<WCManager>();
        var sleep = managersGo.Add<SleepManager>();
        managersGo.Add<Stroksi>().DecSpeed = 5;

        var hud = Go("HUD");
        // Each need gets a Bar with a maximum of 100 and a percentage text. Only play and sleep
        // set incValue. Sleep's incSpeed is 1 against 0.05 for the others.
        play.slid = Bar("PlayBar", hud); play.percentageText = Txt("PlayPercent", hud);
        play.decSpeed = 30f; play.incSpeed = 0.05f; play.incValue = 10f;
        eat.slid = Bar("EatBar", hud); eat.percentageText = Txt("EatPercent", hud);
        eat.decSpeed = 20f; eat.incSpeed = 0.05f;
        wcNeed.slid = Bar("WcBar", hud); wcNeed.percentageText = Txt("WcPercent", hud);
        wcNeed.decSpeed = 25f; wcNeed.incSpeed = 0.05f;
        sleep.slid = Bar("SleepBar", hud); sleep.percentageText = Txt("SleepPercent", hud);
        sleep.decSpeed = 40f; sleep.incSpeed = 1f; sleep.incValue = 100f;
        // The same mouth object serves the player manager and the room manager.
        player.eatCollider = mouth;

        coin.coinDisplay = Txt("Coins", hud);
        // The supermarket's coin count is a world-space TextMesh, while the HUD's is a UI Text.
        coin.coinDisplaySupermarket = Mesh("ShopCoins", supermarket);

        // Room manager: rooms, places, colliders and buttons.
        room.Character = character;
        room.livingRoom = living; room.Kitchen = kitchen; room.WC = wc; room.BedRoom = bedroom; room.Gym = gym;
        room.Supermarket = supermarket; room.Showersoba = showerRoom;
        room.HUD = hud;
        // The living-room position matches where the character was created. The supermarket and
        // pause positions lie 20 and 30 units lower.
        room.CharacterLivingRoomPostion = new Vector3(0, -1, 0);
        room.CharacterKitchenPostion = new Vector3(0, 0, 0);
        room.CharacterWCPostion = new Vector3(1, -1, 0);
        room.CharacterWCPostionToilet = new Vector3(1.5f, -1, 0);
        room.CharacterBedRoomPostion = new Vector3(-1, -1, 0);
        room.CharacterSuperMarketPosition = new Vector3(0, -20, 0);
        room.PausePosition = new Vector3(0, -30, 0);
        room.GymRPosition = new Vector3(2, -1, 0);
        room.PresvlacenjePostion = new Vector3(0, -2, 0);
        room.showerpos = new Vector3(2.2f, 0, 0);
        // A chained assignment gives all seven scale fields Vector3.one.
        room.CharacterLivingRoomScale = room.CharacterKithchenScale = room.CharacterWCScale = room.CharacterWCScaleToilet =
            room.CharacterBedRoomScale = room.PresvlacenjeScale = room.showerscale = Vector3.one;
        room.playCollider = body; room.eatCollider = mouth; room.headCollider = head;
        // soapCollider is the soap zone's parent, the same object the Soap component receives
        // below.
        room.handColliderLeft = handL; room.handColliderRight = handR; room.footCollider = feet; room.soapCollider = soapZone;
        room.CharacterNameTextField = Go("NameField", hud).Add<InputField>();
        room.QuitPanel = Off("QuitPanel");
        room.MiniGamePanel = Off("MiniGamePanel");
        room.MiniGamePanel.Add<MiniGames>();
        room.PresvlacenjeRoom = Off("DressingRoom");
        room.WarderobeCanvas = wardrobe.WardrobeCanvas = Off("WardrobeCanvas");
        room.Giftpanel = Off("GiftPanel");
        room.ShowerEffect = Off("ShowerEffect");
        room.sapunicaslika = Off("SoapPicture");
        room.SleepPotion = Off("SleepPotion");
        room.TrakaIcon = Off("RunIcon", gym);
        room.TegoviIcon = Off("WeightsIcon", gym);
        room.Tegovi1 = Off("Weights1", gym);
        room.Tegovi2 = Off("Weights2", gym);
        room.livingRoomArrangementCanvas = Off("LivingArrangement");
        room.KitchenArrangementCanvas = Off("KitchenArrangement");
        room.WCArrangementCanvas = Off("WCArrangement");
        room.BedRoomArrangementCanvas = Off("BedRoomArrangement");
        room.GymArrangmentCanvas = Off("GymArrangement");
        room.HudIkoniceDole = Go("HudIcons", hud);
        // Each need button runs its room change, then its ad call, then InterstitialTime.
        // Kliksounds is added as a fourth listener near the end.
        room.PlayButton = Btn("PlayButton", hud, room.goToLivingRoom, ads.ReklamaHapiness, ads.InterstitialTime);
        room.EatButton = Btn("EatButton", hud, room.goToKitchen, ads.ReklamaEat, ads.InterstitialTime);
        room.WcButton = Btn("WcButton", hud, room.goToWC, ads.ReklamaWc, ads.InterstitialTime);
        room.SleepButton = Btn("SleepButton", hud, room.goToBedRoom, ads.ReklamaSleep, ads.InterstitialTime);
        room.GoToGymIcon = Btn("GoToGymIcon", hud, room.goToGym).gameObject;
        room.MicObject = Btn("Mic", hud, room.Listen).gameObject;
        Btn("Speak", hud, room.Speak);
        Btn("EndSpeak", hud, room.EndSpeak);
        var saveName = Btn("SaveName", hud, room.SaveName);
        Btn("Makeup", hud, room.gotosminka);
        Btn("Resume", room.QuitPanel, room.NoQuit);
        Btn("QuitGame", room.QuitPanel, room.Quit);
        Btn("ExitMiniGames", room.MiniGamePanel, room.Exit);

        // The pet's sound player and its effects.
        sounds.food = Off("FoodBubble");
        // Three effect objects for the pet's sound player, all hidden at start.
        sounds.pasta = Off("ToothpasteBubble");
        sounds.pastadnevna = Off("ToothpasteLiving");

        // Level: the splash starts hidden; its rows come from a prefab with "Text" and "Image".
        level.xpSlid = Bar("XpBar", hud, 1f);
        // The XP bar runs from 0 to 1.
        level.percentageText = Txt("XpText", hud);
        level.levelText = Txt("LevelText", hud);
        level.levelUpCanvas = Off("LevelUpCanvas");
        level.levelUpLevel = Txt("LevelUpLevel", level.levelUpCanvas);
        level.levelUpCoins = Txt("LevelUpCoins", level.levelUpCanvas);
        level.ItemsGroupe = Go("LevelUpItems", level.levelUpCanvas);
        level.UIItem = Engine.MakeAsset(() =>
        {
            var row = Go("UIItem");
            Go("Text", row).Add<Text>();
            Go("Image", row).Add<Image>();
            return row;
        });
        // The close button calls ExitLevelUpSplash first, then hides the canvas.
        Btn("CloseLevelUp", level.levelUpCanvas, level.ExitLevelUpSplash, () => level.levelUpCanvas.SetActive(false));

        // Kitchen: three food slots fed from the inventory, the fridge to the shop, the plus sign.
        var slots = new GameObject[3];
        inventory.foodContainers = new System.Collections.Generic.List<FoodContainer>();
        for (int i = 0; i < 3; i++)
        {
            // Slots are made top-level, tagged "food", at x -2 and y 1.3, 2.3 and 3.3. Their
            // renderers start off and each has a 0.5 box.
            var slot = Go("FoodSlot" + (i + 1), (Component)null, -2, 1.3f + i, 0, "food");
            slot.Add<MeshRenderer>().enabled = false;
            slot.Box(0.5f, 0.5f);
            slot.Add<Animator>();
            slot.Add<DragFood>();
            slots[i] = slot;
            var count = Txt("FoodCount" + (i + 1), kitchen, "0");
            // The list is filled in slot order, so index i pairs slot i with its count text, which
            // starts at "0".
            inventory.foodContainers.Add(new FoodContainer { container = slot, count = count });
        }
        var slotParent = Go("FoodSlots", kitchen);
        // Reparenting with worldPositionStays true keeps those world positions. The slots now live
        // under the hidden kitchen and hide with it.
        foreach (var s in slots) s.transform.SetParent(slotParent.transform, true);
        // These six fields alias entries 0, 1 and 2 of the same slots and count texts.
        inventory.PrvaSlika = slots[0]; inventory.DrugaSlika = slots[1]; inventory.TrecaSlika = slots[2];
        inventory.PrviText = inventory.foodContainers[0].count;
        inventory.DrugiText = inventory.foodContainers[1].count;
        inventory.TreciText = inventory.foodContainers[2].count;
        Btn("FoodLeft", kitchen, inventory.MoveFoodLeft);
        Btn("FoodRight", kitchen, inventory.MoveFoodRight);
        // Checkfood holds the plus sign and the three slots, all under the kitchen.
        var check = Go("Checkfood", kitchen).Add<Checkfood>();
        check.slikaplus = Go("FoodPlus", kitchen);
        check.slika1 = slots[0]; check.slika2 = slots[1]; check.slika3 = slots[2];
        var fridge = Go("Fridge", kitchen, 2, 0, 0);
        fridge.Box();
        fridge.Add<ClickOnFridge>();

        // Supermarket: food types with potions at index 6, three shelves of three slots.
        shelf.foodTypes = new[] { "desserts", "drinks", "fast-food", "fruits", "meals", "vegetables", "potions" };
        // The shop background and the food-type and price texts are TextMesh and renderer objects
        // inside the hidden supermarket.
        shelf.Background = Go("ShopBackground", supermarket);
        shelf.Background.Add<MeshRenderer>();
        shelf.FoodTypeDisplay = Mesh("FoodType", supermarket);
        shelf.shelf1Price = Mesh("Shelf1Price", supermarket); shelf.shelf2Price = Mesh("Shelf2Price", supermarket); shelf.shelf3Price = Mesh("Shelf3Price", supermarket);
        shelf.shelf1Restors = Mesh("Shelf1Restores", supermarket); shelf.shelf2Restors = Mesh("Shelf2Restores", supermarket); shelf.shelf3Restors = Mesh("Shelf3Restores", supermarket);
        shelf.ShelfPrice1 = shelf.shelf1Price.gameObject; shelf.ShelfPrice2 = shelf.shelf2Price.gameObject; shelf.ShelfPrice3 = shelf.shelf3Price.gameObject;
        shelf.ShelfRestor1 = shelf.shelf1Restors.gameObject; shelf.ShelfRestor2 = shelf.shelf2Restors.gameObject; shelf.ShelfRestor3 = shelf.shelf3Restors.gameObject;
        var shelves = new GameObject[3][];
        for (int s = 0; s < 3; s++)
        {
            shelves[s] = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                // In the slot grid, slot i sits at x -1 + i and shelf s at y 2 - s. For example,
                // shelf 2's third slot sits at (1, 1).
                var item = Go("Shelf" + (s + 1) + "Slot" + (i + 1), supermarket, -1 + i, 2 - s, 0);
                item.Add<MeshRenderer>();
                item.Box(0.5f, 0.5f);
                item.Add<BuyFood>();
                shelves[s][i] = item;
            }
        }
        shelf.foodShelf1 = shelves[0]; shelf.foodShelf2 = shelves[1]; shelf.foodShelf3 = shelves[2];
        // The food prefab is only a renderer; the factory is passed to Engine.MakeAsset.
        shelf.foodPrefab = Engine.MakeAsset(() => { var f = Go("Food"); f.Add<MeshRenderer>(); return f; });
        Btn("NextShelf", supermarket, shelf.NextShelf);
        Btn("PreviousShelf", supermarket, shelf.PreviousShelf);
        // BuyPotions calls BuyGame on a separate top-level Buying object.
        Btn("BuyPotions", supermarket, Go("Buying").Add<Buying>().BuyGame);

        // Arrangement: panel with next/previous/buy/select, and the mode's enter and exit buttons.
        arrangement.living = Go("LivingItems"); arrangement.kitchen = Go("KitchenItems");
        // The four item roots are top-level and active, unlike the rooms.
        arrangement.wc = Go("WCItems"); arrangement.bedroom = Go("BedRoomItems");
        // One hidden panel is shared by the arrangement and wardrobe managers through a chained
        // assignment.
        var panel = arrangement.arrangementPanel = wardrobe.ArrangementPanel = Off("ArrangementPanel");
        arrangement.itemTitle = Txt("ItemTitle", panel);
        arrangement.itemPriceText = Txt("ItemPrice", panel);
        arrangement.itemUnlockLevelText = Txt("ItemLevel", panel);
        arrangement.buyButton = Btn("BuyItem", panel, arrangement.BuyItem).gameObject;
        arrangement.selectButton = Btn("SelectItem", panel, arrangement.SelectItem).gameObject;
        Btn("NextItem", panel, arrangement.CallNextItem);
        Btn("PreviousItem", panel, arrangement.CallPreviousItem);
        // Both the Button and its GameObject are kept, as EnterArrang and enterArrangementButton.
        arrangement.EnterArrang = Btn("EnterArrangement", hud, arrangement.EnterArangment);
        arrangement.enterArrangementButton = arrangement.EnterArrang.gameObject;
        // The exit button passes false to ArrangementMode and is hidden until that mode is
        // entered.
        arrangement.exitArrangementButton = Btn("ExitArrangement", hud, () => arrangement.ArrangementMode(false)).gameObject;
        arrangement.exitArrangementButton.SetActive(false);
        arrangement.SettingsPanel = Off("SettingsPanel");
        // The speed-up icon starts hidden, as does the video icon below.
        arrangement.Speedup = Btn("SpeedUp", hud, arrangement.SpeedUp).gameObject;
        arrangement.Speedup.SetActive(false);
        arrangement.Speeduppanel = Off("SpeedUpPanel");
        Btn("SpeedUpCoins", arrangement.Speeduppanel, arrangement.ForMoney);
        Btn("SpeedUpVideo", arrangement.Speeduppanel, arrangement.ShowVideospeed);
        Btn("SpeedUpExit", arrangement.Speeduppanel, arrangement.SpeedUpexit);
        arrangement.Dugmevideo = Btn("SpeedUpVideoIcon", hud, arrangement.ShowVideospeed).gameObject;
        arrangement.Dugmevideo.SetActive(false);
        arrangement.ThanksForWatching = Off("ThanksForWatching");
        Btn("Collect", arrangement.ThanksForWatching, arrangement.ClickCollect);
        arrangement.Beloafter = Off("WhiteFlash");
        arrangement.nomoneyy = Off("NoMoney");
        Btn("CloseNoMoney", arrangement.nomoneyy, arrangement.closenomon);
        var settings = Go("SettingsIcon", hud).Add<AnimExpand>();
        // Settings runs AnimExpand's onClick, then shows the panel. Back runs onSecondClick, then
        // hides it.
        Btn("Settings", hud, settings.onClick, () => arrangement.SettingsPanel.SetActive(true));
        Btn("SettingsBack", arrangement.SettingsPanel, settings.onSecondClick, () => arrangement.SettingsPanel.SetActive(false));

        // Wardrobe: the icon goes to the dressing room and enters the mode.
        wardrobe.ExitWardrobeMode = Btn("ExitWardrobe", hud, () => wardrobe.WardrobeMode(false), room.goToLivingRoom).gameObject;
        // Exit Wardrobe calls WardrobeMode(false), then goToLivingRoom. It starts hidden.
        wardrobe.ExitWardrobeMode.SetActive(false);
        // One button object is stored by the room, wardrobe and arrangement managers. It runs
        // gotoPresvlacenje first, then the wardrobe's listener.
        room.WarderobeIcon = wardrobe.EnterWardrobeMode = arrangement.EnterWardrobeMode =
            Btn("WardrobeIcon", hud, room.gotoPresvlacenje, wardrobe.JebiSe).gameObject;
        // ArrangeIcon, EnterArrangementMode and enterArrangementButton are all the same object.
        room.ArrangeIcon = wardrobe.EnterArrangementMode = arrangement.enterArrangementButton;
        // Guitar and the PlayIcons object are plain HUD children; Guitar is shared by three
        // managers.
        room.Guitar = wardrobe.Guitar = arrangement.Guitar = Go("Guitar", hud);
        room.Play = Go("PlayIcons", hud);
        // The MiniGames button shows the panel, then calls KonzolaGasi. Its object is stored in
        // three places.
        var miniGames = Btn("MiniGames", hud, () => room.MiniGamePanel.SetActive(true), room.KonzolaGasi);
        wardrobe.MiniGames = arrangement.MiniGames = room.minigamehud = miniGames.gameObject;
        Btn("CicleEyes", wardrobe.WardrobeCanvas, wardrobe.CicleEyes);

        // Furniture and outfit slots: they wake after the managers, whose catalogue they read.
        Slot(room.livingRoomArrangementCanvas, "living-room", "tv", 1, false);
        // The ids run from 1 to 19, one per slot. The texture flag is true for carpets, wall,
        // floor, tile, curtain, bed-clothes, clothes and fur. The wardrobe slots use their own
        // tag, and only clothes and fur take two materials.
        Slot(room.livingRoomArrangementCanvas, "living-room", "carpet", 2, true);
        Slot(room.livingRoomArrangementCanvas, "living-room", "wall", 3, true);
        Slot(room.livingRoomArrangementCanvas, "living-room", "floor", 4, true);
        Slot(room.livingRoomArrangementCanvas, "living-room", "picture", 5, false);
        Slot(room.KitchenArrangementCanvas, "kitchen", "fridge1", 6, false);
        Slot(room.KitchenArrangementCanvas, "kitchen", "window", 7, false);
        Slot(room.KitchenArrangementCanvas, "kitchen", "table", 8, false);
        Slot(room.WCArrangementCanvas, "wc", "tile", 9, true);
        Slot(room.WCArrangementCanvas, "wc", "toilet", 10, false);
        Slot(room.WCArrangementCanvas, "wc", "carpet", 11, true);
        Slot(room.WCArrangementCanvas, "wc", "curtain", 12, true);
        Slot(room.BedRoomArrangementCanvas, "bed-room", "lamp", 13, false);
        Slot(room.BedRoomArrangementCanvas, "bed-room", "bed-clothes", 14, true);
        Slot(room.BedRoomArrangementCanvas, "bed-room", "bed", 15, false);
        Slot(wardrobe.WardrobeCanvas, "wardrobe", "hats", 16, false, "wardrobe-container");
        Slot(wardrobe.WardrobeCanvas, "wardrobe", "glasses", 17, false, "wardrobe-container");
        Slot(wardrobe.WardrobeCanvas, "wardrobe", "clothes", 18, true, "wardrobe-container", true);
        Slot(wardrobe.WardrobeCanvas, "wardrobe", "fur", 19, true, "wardrobe-container", true);

        // Bedroom: the light switch every room finds by name, and the lamp.
        var lampScript = Go("LampScript", (Component)null, -1, 2, 0);
        // LampScript is top-level with an AudioSource and LightToggle. sleep.lampa is read from it
        // after LightToggle is added.
        lampScript.Add<AudioSource>();
        var light = lampScript.Add<LightToggle>();
        sleep.lampa = lampScript.GetComponent<SphereCollider>();
        var lamp = Go("Lamp", bedroom, -2, 1, 0);
        lamp.Box();
        // The bedroom lamp's Lampa points at that LightToggle.
        lamp.Add<Lampa>().light = light;
        Go("Lights").Add<LightsManager>();

        // WC: shower, sink, curtain; the shower room with its head and soap.
        var shower = room.Shower = Go("Shower", wc, 2, 0, 0);
        // The shower is reached through Gotoshower and the sink through gotozubi, each on a unit
        // box.
        shower.Box();
        shower.Add<Gotoshower>();
        var sink = Go("Sink", wc, 0, 0, 0);
        sink.Box();
        sink.Add<gotozubi>();
        var curtain = room.Zavesa = Go("Curtain", wc, -3, 1, 0);
        curtain.Box();
        curtain.Add<Animator>();
        curtain.Add<DragObject>();
        // The open marker shares the curtain's start point (-3, 1), and the closed marker sits 2
        // to its left.
        room.ZavesaOtvorena = Go("CurtainOpen", wc, -3, 1, 0).transform;
        room.ZavesaZatvorena = Go("CurtainClosed", wc, -5, 1, 0).transform;
        // The soap is tagged "sapun" and sits in the shower room at (3.5, 1.8) as a 0.3 trigger.
        var soapGo = Go("Soap", showerRoom, 3.5f, 1.8f, 0, "sapun");
        soapGo.Add<SpriteRenderer>();
        soapGo.Add<AudioSource>();
        soapGo.Box(0.3f, 0.3f, 1f, true);
        var soap = soapGo.Add<Soap>();
        // The soap gets the soap zone, whose five parts carry UnistyTrigger.
        soap.soapCollider = soapZone;
        var head2 = Go("ShowerHead", showerRoom, 2.8f, 2.3f, 0);
        head2.Add<AudioSource>();
        head2.Box(0.3f, 0.3f);
        var showerController = head2.Add<ShowerController>();
        showerController.soap = soap;
        // The factory makes a top-level drop tagged "Unistivac". It has a Rigidbody with no
        // gravity and a mass of 0.01, and a 0.05 by 0.05 trigger 25 deep.
        showerController.Unistivac = Engine.MakeAsset(() =>
        {
            var drop = Go("Unistivac", tag: "Unistivac");
            var body = drop.Add<Rigidbody>();
            body.useGravity = false;
            body.mass = 0.01f;
            drop.Add<Moving>();
            drop.Box(0.05f, 0.05f, 25f, true);
            drop.Add<BubbleDestroyer>();
            drop.Add<destroyz>();
            return drop;
        });
        Btn("CloseShower", showerRoom, room.CloseShower);

        // Living room: the cup, the gift, mini-game and shop buttons.
        var cup = Go("Cup", living, 1.5f, 0, 0);
        // The cup sits in the living room at x 1.5, and the gift at x -1.5 is top-level.
        cup.Box();
        cup.Add<solja>();
        var gift = room.Gift = Go("Gift", (Component)null, -1.5f, 0, 0);
        gift.Box();
        var giftScript = gift.Add<Gift>();
        // Gift1 is the room's hidden gift panel, whose two buttons call back into this Gift.
        giftScript.Gift1 = room.Giftpanel;
        Btn("GiftNo", room.Giftpanel, giftScript.NoPress);
        Btn("GiftVideo", room.Giftpanel, giftScript.ShowVideo1);
        var main = Go("MainScene").Add<MainScene>();
        var t = Go("Test").Add<test>();
        Btn("OpenTest", room.MiniGamePanel, t.OpenTest);
        Btn("LoadTest", room.MiniGamePanel, t.LoadTest);
        // Loading runs before the ad call. Five games pair a load with an ad, while SpaceRocket
        // and TowerJump only load.
        Btn("PlayColorSwitch", room.MiniGamePanel, () => main.LoadLevel(Scenes.ColorSwitch), ads.ReklamaMiniGame1);
        Btn("PlayWhackAMole", room.MiniGamePanel, () => main.LoadLevel(Scenes.WhackAMole), ads.ReklamaMiniGame2);
        Btn("PlayNumberShooter", room.MiniGamePanel, () => main.LoadLevel(Scenes.NumberShooter), ads.ReklamaMiniGame3);
        Btn("PlayDropTheBox", room.MiniGamePanel, () => main.LoadLevel(Scenes.DropTheBox), ads.ReklamaMiniGame4);
        Btn("PlayKnifeHit", room.MiniGamePanel, () => main.LoadLevel(Scenes.KnifeHit), ads.ReklamaMiniGame5);
        Btn("PlaySpaceRocket", room.MiniGamePanel, () => main.LoadLevel(Scenes.SpaceRocket));
        Btn("PlayTowerJump", room.MiniGamePanel, () => main.LoadLevel(Scenes.TowerJump));

        // The coin shop starts hidden, with Ui and a price display holding its five price texts.
        var shop = Off("CoinShop");
        shop.Add<Ui>();
        var shopPrices = shop.Add<PrikazijLocCenu>();
        shopPrices.text1 = Txt("Price1", shop).gameObject; shopPrices.text2 = Txt("Price2", shop).gameObject;
        shopPrices.text3 = Txt("Price3", shop).gameObject; shopPrices.text4 = Txt("Price4", shop).gameObject;
        shopPrices.text5 = Txt("Price5", shop).gameObject;
        var buyCoins = Go("CoinShopSound").Add<BuyCoins>();
        // The coins icon shows the shop, then calls ShowMusic.
        room.CoinsIcon = Btn("CoinsIcon", hud, () => shop.SetActive(true), buyCoins.ShowMusic).gameObject;
        Btn("Buy1000", shop, ads.Buy1000);
        Btn("Buy12000", shop, ads.Buy2000);
        Btn("Buy35000", shop, ads.Buy4000);
        Btn("Buy99000", shop, ads.Buy5000);
        Btn("NoAds", shop, ads.No_Ads);
        Btn("CloseCoinShop", shop, () => shop.SetActive(false));
        // DugmeVideo on the settings panel holds the SettingsVideo button, which runs
        // ShowVideospeed.
        arrangement.SettingsPanel.Add<DugmeVideo>().Dugme = Btn("SettingsVideo", arrangement.SettingsPanel, arrangement.ShowVideospeed).gameObject;

        // Gym.
        var workout = Go("GymWorkOut", gym).Add<GymWorkOut>();
        // GymWorkOut gets the character, both gym icons and a hidden potion hint. The Run and
        // Weights buttons live inside the hidden icons.
        workout.Character = character;
        workout.TegIcon = room.TegoviIcon;
        workout.TrakaIcon = room.TrakaIcon;
        workout.MaxPotion = Off("PotionHint", gym);
        Btn("Run", room.TrakaIcon, workout.Run);
        Btn("Weights", room.TegoviIcon, workout.PressTegici);

        // Interface helpers and texts in the language file.
        var icons = Go("Icons").Add<Iconclick>();
        Btn("IconKlik", hud, icons.Klik);
        var uiSound = Go("UISound").Add<AudioSource>().gameObject.Add<UISoundPlayer>();
        var klik = Go("KlikSounds").Add<Kliksounds>();
        // The click sound is added last, so it runs after each need button's room change and ad
        // calls.
        foreach (var b in new[] { room.PlayButton, room.EatButton, room.WcButton, room.SleepButton }) b.onClick.AddListener(klik.klik);
        // Find looks the buttons up by the names given above, so renaming one there makes Find
        // return null. The coin sound is added after each purchase call.
        foreach (var b in new[] { "Buy1000", "Buy12000", "Buy35000", "Buy99000", "NoAds" }) shop.transform.Find(b).GetComponent<Button>().onClick.AddListener(uiSound.PlayCoinSound);
        // The save-name button saves first, then plays the confirmation sound.
        saveName.onClick.AddListener(uiSound.PlayConfirmationSound);
        var texts = Go("Texts", hud);
        var label = Go("PlayLabel", texts);
        label.Add<Text>();
        // The label gets its text through tx_LOC with the key "PLAY".
        label.Add<tx_LOC>().STRING = "PLAY";

        // A room-sized shell turned inside out at its start.
        var sky = Go("Sky");
        // The new filter's mesh holds one triangle over indices 0, 1 and 2. A MeshCollider and
        // ReverseNormals sit on the same object.
        var mesh = sky.Add<MeshFilter>().mesh;
        mesh.normals = new[] { Vector3.forward, Vector3.forward, Vector3.forward };
        mesh.SetTriangles(new[] { 0, 1, 2 }, 0);
        sky.Add<MeshCollider>();
        sky.Add<ReverseNormals>();
    }

    private static void Slot(GameObject canvas, string room, string kind, int id, bool texture, string tag = "item-container", bool twoMaterials = false)
    {
        // Each slot is a top-level object named from room and kind; for example, "wc" and "tile"
        // give "Item-wc-tile" and a button "Slot-wc-tile".
        var slot = Go("Item-" + room + "-" + kind, (Component)null, tag: tag).Add<InstantiateItems>();
        slot.JSONLevel0 = room;
        slot.JSONLevel1 = kind;
        slot.uniqueID = id;
        // The texture argument is stored as _setMaterialOnly.
        slot._setMaterialOnly = texture;
        slot._twoMaterials = twoMaterials;
        slot._material = new Material((Shader)null) { name = kind };
        // Both materials have a null shader, named kind and kind plus "2".
        slot._material2 = new Material((Shader)null) { name = kind + "2" };
        // The slot's button sits on the given canvas and calls CicleItems.
        Btn("Slot-" + room + "-" + kind, canvas, slot.CicleItems);
    }
}
