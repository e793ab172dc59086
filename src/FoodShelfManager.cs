/*
 * Shows one food category at a time on three shelves of slot objects and lets the player step
 * through the categories. AddFood fetches the category's list from Managers.Database, puts each
 * food in the next free slot of the shelf its Shelf value names, then hides unused slots, switches
 * layout for category index 6, moves a lone item to the middle slot and writes one price and
 * restore label per shelf. The three shelf counters are shared state: AddFood leaves them at each
 * shelf's length, so Startup, NextShelf and PreviousShelf zero them before calling it. The
 * database manager must have started first.
 */
using UnityEngine;
using System.Collections.Generic;

public class FoodShelfManager : MonoBehaviour, IGameManager
{

    public ManagerStatus status { get; private set; }

    /// <summary>
    /// Category keys passed to GetFoodList and used as texture folder names; their order sets the
    /// browsing order, and index 6 gets its own layout.
    /// </summary>
    public string[] foodTypes;

    /// <summary>
    /// Indexed by food position in AddFood and touched only for a food that does not fit in any
    /// shelf slot.
    /// </summary>
    public GameObject[] foodContainers;

    public GameObject[] foodShelf1;
    public GameObject[] foodShelf2;
    public GameObject[] foodShelf3;

    public TextMesh shelf1Price;
    public TextMesh shelf2Price;
    public TextMesh shelf3Price;

    public TextMesh shelf1Restors;
    public TextMesh shelf2Restors;
    public TextMesh shelf3Restors;

    public TextMesh FoodTypeDisplay;

    public GameObject foodPrefab;

    /// <summary>
    /// GameObjects that DestroyFoodFromCart destroys and then removes.
    /// </summary>
    public List<GameObject> foodInCart;

    public GameObject Background;

    public GameObject EnergyPotion, MaxPotion, SleepPotion, HungryPotion;

    public GameObject ShelfPrice1;
    public GameObject ShelfPrice2;
    public GameObject ShelfPrice3;

    public GameObject ShelfRestor1;
    public GameObject ShelfRestor2;
    public GameObject ShelfRestor3;
    
    private List<Food> _food;

    private int _foodTypeIndex;

    /// <summary>
    /// Total slots over all three shelves, computed once in Startup; foods beyond this count are
    /// not placed.
    /// </summary>
    private int _shelfSpacesCnt;

    /// <summary>
    /// Next free slot on each shelf while AddFood fills it; afterwards equal to that shelf's
    /// length.
    /// </summary>
    private int _shelf1Cnt;
    private int _shelf2Cnt;
    private int _shelf3Cnt;

    /// <summary>
    /// Price and restore value of the last food placed on each shelf, shown on that shelf's labels.
    /// </summary>
    private int _shelf1Price;
    private int _shelf2Price;
    private int _shelf3Price;

    private int _shelf1Restors;
    private int _shelf2Restors;
    private int _shelf3Restors;

    public AudioSource _Global;
    public AudioClip Click;

    public void Startup()
    {
        ShelfPrice1.SetActive(true);
        ShelfPrice2.SetActive(true);
        ShelfPrice3.SetActive(true);

        ShelfRestor1.SetActive(true);
        ShelfRestor2.SetActive(true);
        ShelfRestor3.SetActive(true);

        // The standard background is set here as well, so the first category starts from it
        // whatever the scene had.
        Material myMaterial = Resources.Load("BackStandard", typeof(Material)) as Material;

        Background.GetComponent<Renderer>().material = myMaterial;

        _foodTypeIndex = 0;

        // For example shelves of 3, 3 and 3 slots give 9, so a tenth food in one category would be
        // left off.
        _shelfSpacesCnt = foodShelf1.Length + foodShelf2.Length + foodShelf3.Length;

        _shelf1Cnt = 0;
        _shelf2Cnt = 0;
        _shelf3Cnt = 0;
        
        // The counters are zero at this point, which AddFood needs in order to fill slots from the
        // start.
        AddFood(0);

        status = ManagerStatus.Started;
    }

    /// <summary>
    /// Redraws every shelf for the category at foodTypeIndex; the caller must have reset the three
    /// shelf counters to zero, otherwise placement starts mid-shelf or past the end.
    /// </summary>
    public void AddFood(int foodTypeIndex)
    {   
        string word = foodTypes[foodTypeIndex];
        

        // The display key is the category name in upper case with a hyphen turned into a space, so
        // "fast-food" becomes "FAST FOOD" and "fruits" becomes "FRUITS"; only the first two
        // hyphen-separated parts are kept.
        if (word.ToLower().IndexOf('-') != -1)
        {
            string[] words = word.Split('-');
            word = words[0].Substring(0,1).ToUpper() + words[0].Substring(1) + " " + words[1].Substring(0,1).ToUpper() + words[1].Substring(1);
            FoodTypeDisplay.text = TextManager.GetText(word.ToUpper());
        }
        else
        {
            string temp = word.Substring(0, 1).ToUpper() + word.Substring(1);
            FoodTypeDisplay.text = TextManager.GetText(temp.ToUpper());
        }

        // This is the list cached by the database; the loop below only reads it.
        _food = Managers.Database.GetFoodList(foodTypes[foodTypeIndex]);
        // A shelf this category leaves empty shows no price or restore value of the last one.
        _shelf1Price = _shelf2Price = _shelf3Price = 0;
        _shelf1Restors = _shelf2Restors = _shelf3Restors = 0;
        
        for (int i = 0; i < _food.Count; i++)
        {
                if (i >= _shelfSpacesCnt)
                {
                    foodContainers[i].SetActive(false);
                    print("!!! THERE IS MORE FOOD THEN CAN FIT ON SHELFS !!!");
                    print("_food.Count: " + _food.Count);
                }
                else
                {
                    // Each shelf array must have room for every food with that shelf number, since
                    // the counter indexes it directly; a Shelf value other than 1 to 3 is printed
                    // and skipped.
                    switch (_food[i].Shelf)
                    {
                        case 1:
                            foodShelf1[_shelf1Cnt].GetComponent<Renderer>().material.mainTexture = Resources.Load("Textures/food/" + foodTypes[foodTypeIndex] + "/" + _food[i].ID, typeof(Texture)) as Texture;
                            foodShelf1[_shelf1Cnt].GetComponent<MeshRenderer>().enabled = true;

                            // The slot gets its own Food built from the database entry, so what
                            // BuyFood holds is a separate object from the one in the cached list.
                            foodShelf1[_shelf1Cnt].GetComponent<BuyFood>().food = new Food(_food[i].ID, _food[i].Title, _food[i].LevelUnlock, _food[i].Price, _food[i].Restors, _food[i].Shelf);

                            // Each later food on this shelf overwrites the value, so with prices
                            // 10 then 15 the label shows 15.
                            _shelf1Price = _food[i].Price;

                            _shelf1Restors = _food[i].Restors;

                            _shelf1Cnt++;
                            break;
                        case 2:
                            foodShelf2[_shelf2Cnt].GetComponent<Renderer>().material.mainTexture = Resources.Load("Textures/food/" + foodTypes[foodTypeIndex] + "/" + _food[i].ID, typeof(Texture)) as Texture;
                            foodShelf2[_shelf2Cnt].GetComponent<MeshRenderer>().enabled = true;

                            foodShelf2[_shelf2Cnt].GetComponent<BuyFood>().food = new Food(_food[i].ID, _food[i].Title, _food[i].LevelUnlock, _food[i].Price, _food[i].Restors, _food[i].Shelf);

                            _shelf2Price = _food[i].Price;

                            _shelf2Restors = _food[i].Restors;

                            _shelf2Cnt++;
                            break;
                        case 3:
                            foodShelf3[_shelf3Cnt].GetComponent<Renderer>().material.mainTexture = Resources.Load("Textures/food/" + foodTypes[foodTypeIndex] + "/" + _food[i].ID, typeof(Texture)) as Texture;
                            foodShelf3[_shelf3Cnt].GetComponent<MeshRenderer>().enabled = true;

                            foodShelf3[_shelf3Cnt].GetComponent<BuyFood>().food = new Food(_food[i].ID, _food[i].Title, _food[i].LevelUnlock, _food[i].Price, _food[i].Restors, _food[i].Shelf);

                            _shelf3Price = _food[i].Price;

                            _shelf3Restors = _food[i].Restors;

                            _shelf3Cnt++;
                            break;
                        default:
                            print("shelf error");
                            break;
                    }


                }
            
        }

        // Category index 6 hides all price and restore labels, loads the "Potions" background and
        // hides three fixed slots, so shelves 2 and 3 need at least three slots each.
        if (foodTypeIndex == 6)
        {
            ShelfPrice1.SetActive(false);
            ShelfPrice2.SetActive(false);
            ShelfPrice3.SetActive(false);

            ShelfRestor1.SetActive(false);
            ShelfRestor2.SetActive(false);
            ShelfRestor3.SetActive(false);

            // The shelf 2 counter is bumped once, so the hide loop below starts one slot later on
            // that shelf.
            _shelf2Cnt++;

            foodShelf2[1].GetComponent<MeshRenderer>().enabled = false;

            foodShelf2[2].GetComponent<MeshRenderer>().enabled = false;
            foodShelf3[2].GetComponent<MeshRenderer>().enabled = false;

            Material myMaterial = Resources.Load("Potions", typeof(Material)) as Material;

            Background.GetComponent<Renderer>().material = myMaterial;
        }
        else
        {
            ShelfPrice1.SetActive(true);
            ShelfPrice2.SetActive(true);
            ShelfPrice3.SetActive(true);

            ShelfRestor1.SetActive(true);
            ShelfRestor2.SetActive(true);
            ShelfRestor3.SetActive(true);

            // These slots are shown again for every other category; the hide loops below still
            // hide any of them at or beyond the shelf's counter, so only filled ones stay visible.
            foodShelf2[1].GetComponent<MeshRenderer>().enabled = true;

            foodShelf2[2].GetComponent<MeshRenderer>().enabled = true;
            foodShelf3[2].GetComponent<MeshRenderer>().enabled = true;

            Material myMaterial = Resources.Load("BackStandard", typeof(Material)) as Material;

            Background.GetComponent<Renderer>().material = myMaterial;
        }

        // Each loop hides the slots from the shelf's counter to its end and leaves the counter
        // equal to the shelf's length.
        while (_shelf1Cnt < foodShelf1.Length)
        {
            _shelf1Cnt++;

            foodShelf1[_shelf1Cnt - 1].GetComponent<MeshRenderer>().enabled = false;
        }

        // Shelves 2 and 3 likewise hide every slot left unused, including those shown above.
        while (_shelf2Cnt < foodShelf2.Length)
        {
            _shelf2Cnt++;

            foodShelf2[_shelf2Cnt - 1].GetComponent<MeshRenderer>().enabled = false;
        }

        while (_shelf3Cnt < foodShelf3.Length)
        {
            _shelf3Cnt++;

            foodShelf3[_shelf3Cnt - 1].GetComponent<MeshRenderer>().enabled = false;
        }
        
        // A shelf with exactly two hidden slots holds one item; on a three-slot shelf that item
        // sits in slot 0 and is moved to slot 1, the middle. For example one dessert on shelf 1
        // leaves slots 1 and 2 hidden, the count is 2, so its texture and Food move to slot 1 and
        // slot 0 is hidden.
        int emptyCnt = 0;

        for (int i = 0; i < foodShelf1.Length; i++)
        {
            if (foodShelf1[i].GetComponent<MeshRenderer>().enabled == false)
            {
                emptyCnt++;
            }
        }
        if (emptyCnt == 2)
        {
            foodShelf1[1].GetComponent<Renderer>().material.mainTexture = foodShelf1[0].GetComponent<Renderer>().material.mainTexture;
            // Slot 1 now refers to the same Food object as slot 0, which keeps it but stays
            // hidden.
            foodShelf1[1].GetComponent<BuyFood>().food = foodShelf1[0].GetComponent<BuyFood>().food;
            foodShelf1[0].GetComponent<MeshRenderer>().enabled = false;
            foodShelf1[1].GetComponent<MeshRenderer>().enabled = true;
        }

        emptyCnt = 0;

        for (int i = 0; i < foodShelf2.Length; i++)
        {
            if (foodShelf2[i].GetComponent<MeshRenderer>().enabled == false)
            {
                emptyCnt++;
            }
        }
        if (emptyCnt == 2)
        {
            foodShelf2[1].GetComponent<Renderer>().material.mainTexture = foodShelf2[0].GetComponent<Renderer>().material.mainTexture;
            foodShelf2[1].GetComponent<BuyFood>().food = foodShelf2[0].GetComponent<BuyFood>().food;
            foodShelf2[0].GetComponent<MeshRenderer>().enabled = false;
            foodShelf2[1].GetComponent<MeshRenderer>().enabled = true;
        }

        emptyCnt = 0;

        for (int i = 0; i < foodShelf3.Length; i++)
        {
            if (foodShelf3[i].GetComponent<MeshRenderer>().enabled == false)
            {
                emptyCnt++;
            }
        }
        if (emptyCnt == 2)
        {
            foodShelf3[1].GetComponent<Renderer>().material.mainTexture = foodShelf3[0].GetComponent<Renderer>().material.mainTexture;
            foodShelf3[1].GetComponent<BuyFood>().food = foodShelf3[0].GetComponent<BuyFood>().food;
            foodShelf3[0].GetComponent<MeshRenderer>().enabled = false;
            foodShelf3[1].GetComponent<MeshRenderer>().enabled = true;
        }

        // Empty shelves show 0 and +0% because the values were reset before filling; a restore
        // value of 20 shows as "+20%".
        shelf1Price.text =("" + _shelf1Price);
        shelf2Price.text = ("" + _shelf2Price);
        shelf3Price.text = ("" + _shelf3Price);

        shelf1Restors.text = ("+" + _shelf1Restors + "%");
        shelf2Restors.text = ("+" + _shelf2Restors + "%");
        shelf3Restors.text = ("+" + _shelf3Restors + "%");
    }

    /// <summary>
    /// Moves to the next category, wrapping from the last index back to 0, so with seven categories
    /// index 6 goes to 0. The counters are zeroed first because the previous AddFood left them at
    /// the shelf lengths.
    /// </summary>
    public void NextShelf()
    {
        _Global.clip = Click;
        _Global.Play();
        _Global.volume = 0.5f;
        _shelf1Cnt = 0;
        _shelf2Cnt = 0;
        _shelf3Cnt = 0;

        if (_foodTypeIndex < foodTypes.Length - 1)
        {
            _foodTypeIndex++;
        }
        else
        {
            _foodTypeIndex = 0;
        }

        AddFood(_foodTypeIndex);
    }

    /// <summary>
    /// Mirrors NextShelf, with index 0 wrapping to the last category.
    /// </summary>
    public void PreviousShelf()
    {
        _Global.clip = Click;
        _Global.Play();
        _Global.volume = 0.5f;
        _shelf1Cnt = 0;
        _shelf2Cnt = 0;
        _shelf3Cnt = 0;

        if (_foodTypeIndex > 0)
        {
            _foodTypeIndex--;
        }
        else
        {
            _foodTypeIndex = foodTypes.Length - 1;
        }

        AddFood(_foodTypeIndex);
    }

    /// <summary>
    /// Destroys each object in the cart and then empties the list so it keeps no references to
    /// destroyed objects; Unity removes them at the end of the frame.
    /// </summary>
    public void DestroyFoodFromCart()
    {
        for (int i = 0; i < foodInCart.Count; i++)
        {
            Destroy(foodInCart[i]);
        }
        foodInCart.Clear();
    }
}
