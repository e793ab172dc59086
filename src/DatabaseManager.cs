/*
 * Loads one JSON catalogue from the streaming assets folder at startup and turns its sections into
 * typed lists of room items, wardrobe items and food that other managers query. Startup parses the
 * file, then builds each category list through GetItems or GetFood, which also append every entry
 * to allItemsList or allFoodList. GetItemList and GetFoodList only pick one of these cached lists
 * by key, while GetLevelList and GetStringValue read the parsed data again on each call. Startup
 * must run before any getter, and GetLevelList relies on allItemsList already being filled.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System.IO;

public class DatabaseManager : MonoBehaviour, IGameManager
{
    /// <summary>
    /// Becomes Started once Startup has parsed the file; it is set in that same call before the
    /// category lists are filled.
    /// </summary>
    public ManagerStatus status { get; private set; }

    /// <summary>
    /// Every Item built by GetItems, in the order Startup requests the categories, living room
    /// first and wardrobe last; GetLevelList scans it to attach items to levels.
    /// </summary>
    public List<Item> allItemsList { get; private set; }

    public List<Item> livingTvList { get; private set; }
    public List<Item> livingCarpetList { get; private set; }
    public List<Item> livingWallList { get; private set; }
    public List<Item> livingFloorList { get; private set; }
    public List<Item> livingPictureList { get; private set; }

    public List<Item> kitchenFridgeList { get; private set; }
    public List<Item> kitchenTableList { get; private set; }
    public List<Item> kitchenWindowList { get; private set; }

    public List<Item> wcTileList { get; private set; }
    public List<Item> wcToiletList { get; private set; }
    public List<Item> wcCarpetList { get; private set; }
    public List<Item> wcCurtainList { get; private set; }

    public List<Item> bedLampList { get; private set; }
    public List<Item> bedClothesList { get; private set; }
    public List<Item> bedList { get; private set; }

    /// <summary>
    /// Every Food built by GetFood, in Startup's call order from desserts to vegetables.
    /// </summary>
    public List<Food> allFoodList { get; private set; }

    public List<Food> dessertsList { get; private set; }
    public List<Food> drinksList { get; private set; }
    public List<Food> fastFoodList { get; private set; }
    public List<Food> fruitsList { get; private set; }
    public List<Food> mealsList { get; private set; }
    public List<Food> potionsList { get; private set; }
    public List<Food> vegetablesList { get; private set; }

    public List<Item> hatsList { get; private set; }
    public List<Item> glassesList { get; private set; }
    public List<Item> eyesList { get; private set; }
    public List<Item> clothesList { get; private set; }
    public List<Item> furList { get; private set; }

    /// <summary>
    /// Root of the parsed catalogue that GetItems, GetFood, GetLevelList and GetStringValue all
    /// index into, so it is null until LoadJSONData has run.
    /// </summary>
    private JsonData _data;
    private string _filePath;

    /// <summary>
    /// Raw text of the catalogue, kept after parsing.
    /// </summary>
    private string _result = string.Empty;

    public void Startup()
    {
        // Parsing has to come first because every GetItems and GetFood call below reads _data.
        LoadJSONData();

        status = ManagerStatus.Started;

        // The two combined lists are created before any category is read because GetItems and
        // GetFood append to them; a second Startup call starts them empty rather than doubling
        // entries.
        allItemsList = new List<Item>();
        allFoodList = new List<Food>();

        livingTvList = GetItems("living-room", "tv");
        livingCarpetList = GetItems("living-room", "carpet");
        livingWallList = GetItems("living-room", "wall");
        livingFloorList = GetItems("living-room", "floor");
        livingPictureList = GetItems("living-room", "picture");

        // The JSON key here is "fridge1", and GetItemList matches the same key, so both must
        // change together.
        kitchenFridgeList = GetItems("kitchen", "fridge1");
        kitchenWindowList = GetItems("kitchen", "window");
        kitchenTableList = GetItems("kitchen", "table");

        wcTileList = GetItems("wc", "tile");
        wcToiletList = GetItems("wc", "toilet");
        wcCarpetList = GetItems("wc", "carpet");
        wcCurtainList = GetItems("wc", "curtain");

        bedLampList = GetItems("bed-room", "lamp");
        bedClothesList = GetItems("bed-room", "bed-clothes");
        bedList = GetItems("bed-room", "bed");

        dessertsList = GetFood("desserts");
        drinksList = GetFood("drinks");
        fastFoodList = GetFood("fast-food");
        fruitsList = GetFood("fruits");
        mealsList = GetFood("meals");
        potionsList = GetFood("potions");
        vegetablesList = GetFood("vegetables");

        hatsList = GetItems("wardrobe", "hats");
        glassesList = GetItems("wardrobe", "glasses");
        eyesList = GetItems("wardrobe", "eyes");
        clothesList = GetItems("wardrobe", "clothes");
        furList = GetItems("wardrobe", "fur");

    }
    

    private void LoadJSONData()
    {
        _filePath = Application.streamingAssetsPath + "/Items.json";
        

        // A path containing "://" is a URL, as streaming assets are on Android, so it cannot be
        // read with File and goes through a WWW request instead.
        if (_filePath.Contains("://"))
        {
            // The request is polled in an empty loop, so Startup blocks the calling thread until
            // the whole file has arrived.
            WWW www = new WWW(_filePath);

            //wait until request is done
            while (!www.isDone)
            { }

            _result = www.text; 
            www.Dispose();
        }
        else
        {
            _result = File.ReadAllText(_filePath);
        }

        // JsonMapper.ToObject turns the text into a JsonData tree that the methods below index by
        // key and by position.
        _data = JsonMapper.ToObject(_result);
        
    }
    

    /// <summary>
    /// Reads the array at _data[JLevel0][JLevel1] and turns each entry into an Item, adding it both
    /// to the returned list and to allItemsList. Each entry needs id, title, levelUnlock and price,
    /// the last two stored as JSON integers for the (int) casts. An item counts as unlocked when
    /// PlayerPrefs holds any key equal to its id, whatever value is stored; the last constructor
    /// argument is always false here.
    /// </summary>
    private List<Item> GetItems(string JLevel0, string JLevel1)
    {
        JsonData tempData = _data[JLevel0][JLevel1];
        List<Item> tempList = new List<Item>();

        // An empty array gives an empty list and adds nothing to allItemsList.
        for (int i = 0; i < tempData.Count; i++)
        {
            Item tempItem = new Item((tempData[i]["id"]).ToString(),
                                      (tempData[i]["title"]).ToString(),
                                      (int)tempData[i]["levelUnlock"],
                                      (int)tempData[i]["price"],
                                      PlayerPrefs.HasKey((tempData[i]["id"]).ToString()), // unlockedBool
                                      false);

            tempList.Add(tempItem);
            allItemsList.Add(tempItem);
        }

        return tempList;
    }

    /// <summary>
    /// Maps a room and category key to the list Startup already built and returns that same list
    /// instance, so a change made by one caller is seen by every other caller. An unknown category
    /// inside a known room prints a message; an unknown room falls to the outer default silently;
    /// both return the new empty list made below.
    /// </summary>
    public List<Item> GetItemList(string JLevel0, string JLevel1)
    {
        List<Item> returnList = new List<Item>();

        switch (JLevel0)
        {
            case "living-room":
                switch (JLevel1)
                {
                    case "tv":
                        returnList = livingTvList;
                        break;
                    case "carpet":
                        returnList = livingCarpetList;
                        break;
                    case "wall":
                        returnList = livingWallList;
                        break;
                    case "floor":
                        returnList = livingFloorList;
                        break;
                    case "picture":
                        returnList = livingPictureList;
                        break;
                    default:
                        print("Item list does not exist!!!");
                        break;
                }
                break;
            case "kitchen":
                switch (JLevel1)
                {
                    case "fridge1":
                        returnList = kitchenFridgeList;
                        break;
                    case "table":
                        returnList = kitchenTableList;
                        break;
                    case "window":
                        // Only this case logs before returning, and the log does not change the
                        // result.
                        Debug.Log("Window");
                        returnList = kitchenWindowList;
                        break;
                    default:
                        print("Item list does not exist!!!");
                        break;
                }
                break;
            case "wc":
                switch (JLevel1)
                {
                    case "tile":
                        returnList = wcTileList;
                        break;
                    case "toilet":
                        returnList = wcToiletList;
                        break;
                    case "carpet":
                        returnList = wcCarpetList;
                        break;
                    case "curtain":
                        returnList = wcCurtainList;
                        break;
                    default:
                        print("Item list does not exist!!!");
                        break;
                }
                break;
            case "bed-room":
                switch (JLevel1)
                {
                    case "lamp":
                        returnList = bedLampList;
                        break;
                    case "bed-clothes":
                        returnList = bedClothesList;
                        break;
                    case "bed":
                        returnList = bedList;
                        break;
                    default:
                        print("Item list does not exist!!!");
                        break;
                }
                break;
            case "wardrobe":
                switch (JLevel1)
                {
                    case "hats":
                        returnList = hatsList;
                        break;
                    case "glasses":
                        returnList = glassesList;
                        break;
                    case "eyes":
                        returnList = eyesList;
                        break;
                    case "clothes":
                        returnList = clothesList;
                        break;
                    case "fur":
                        returnList = furList;
                        break;
                    default:
                        print("Item list does not exist!!!");
                        break;
                }
                break;
            // Unknown room names end here with no message, leaving returnList as the empty list
            // made above.
            default:
                break;
        }

        return returnList;
    }

    /// <summary>
    /// Builds a fresh Level for each entry of the "Levels" array from its id, xp and coins, then
    /// attaches every item from allItemsList whose LevelUnlock equals that id. For example a level
    /// with id 3 collects each item whose levelUnlock is 3, in allItemsList order; food is not
    /// scanned. Each call rereads the JSON and creates new Level objects.
    /// </summary>
    public List<Level> GetLevelList()
    {
        JsonData tempData = _data["Levels"];
        List<Level> tempList = new List<Level>();

        for (int i = 0; i < tempData.Count; i++)
        {
            Level tempLevel = new Level((int)tempData[i]["id"],
                                          (int)tempData[i]["xp"],
                                          (int)tempData[i]["coins"]);

            // The whole item list is scanned once per level, so the cost is levels times items.
            for (int j = 0; j < allItemsList.Count; j++)
            {
                if (tempLevel.Id == allItemsList[j].LevelUnlock)
                {
                    tempLevel.AddItem(allItemsList[j].ID, allItemsList[j].Title);
                }
            }

            tempList.Add(tempLevel);
        }

        return tempList;
    }

    /// <summary>
    /// Works like GetItems but under the top-level "food" key, also reading restors and shelf as
    /// integers; each Food goes into both the returned list and allFoodList. FoodShelfManager uses
    /// the shelf value to choose which shelf shows the food.
    /// </summary>
    public List<Food> GetFood(string JLevel1)
    {
        JsonData tempData = _data["food"][JLevel1];
        List<Food> tempList = new List<Food>();

        for (int i = 0; i < tempData.Count; i++)
        {
            Food tempItem = new Food((tempData[i]["id"]).ToString(),
                                      (tempData[i]["title"]).ToString(),
                                      (int)tempData[i]["levelUnlock"],
                                      (int)tempData[i]["price"],
                                      (int)tempData[i]["restors"],
                                      (int)tempData[i]["shelf"]);

            tempList.Add(tempItem);
            allFoodList.Add(tempItem);
        }

        return tempList;
    }

    /// <summary>
    /// Returns the cached list for a food category, shared rather than rebuilt; an unknown key
    /// prints an error and returns an empty list.
    /// </summary>
    public List<Food> GetFoodList(string JLevel1)
    {
        List<Food> returnList = new List<Food>();

        switch (JLevel1)
        {
            case "desserts":
                returnList = dessertsList;
                break;
            case "drinks":
                returnList = drinksList;
                break;
            case "fast-food":
                returnList = fastFoodList;
                break;
            case "fruits":
                returnList = fruitsList;
                break;
            case "meals":
                returnList = mealsList;
                break;
            case "potions":
                returnList = potionsList;
                break;
            case "vegetables":
                returnList = vegetablesList;
                break;
            default:
                print("ERROR! Non existant food type.");
                break;
        }

        return returnList;
    }

    /// <summary>
    /// Collects the "message" field of each entry in the array at _data[JLevel0][JLevel1], in array
    /// order; nothing here is cached.
    /// </summary>
    public List<string> GetStringValue(string JLevel0, string JLevel1)
    {
        JsonData tempData = _data[JLevel0][JLevel1];
        List<string> tempList = new List<string>();

        for (int i = 0; i < tempData.Count; i++)
        {
            tempList.Add((tempData[i]["message"]).ToString());
        }

        return tempList;
    }



    
}
