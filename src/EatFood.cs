/*
 * Handles touches and feeding for the character. Clicks play HeadTouch and count hits; after three
 * hits the next click plays Fall, and every click starts a four-second lockout. While a collider
 * tagged "food" stays in the trigger, its texture name serves as an ID: ordinary foods add their
 * Restors from the food database to the eat need, potions fill needs to 100, and drinks start the
 * eating effect. Each accepted item is shrunk and hidden by cekajanim, and feeding is gated by the
 * shared DragFood._canEat flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EatFood : MonoBehaviour
{
    private List<Food> _food;
    private string _eatFoodID;
    /// <summary>
    /// Counts HeadTouch plays since the last Fall; the click after it reaches 3 plays Fall and
    /// resets it to 0.
    /// </summary>
    private int _hitCNT = 0;
    private Coroutine _canBeHitCorutine;
    private Animator _anim;
    private MeshRenderer hranamesh;
    private Animator hranaanim;

    /// <summary>
    /// Cleared by every click and restored by ToogleCanBeHit four seconds later.
    /// </summary>
    bool _canBeHit = true;

    public CharacterSoundPlayer status { get; private set; }

    public void Start()
    {
        _anim = Managers.Player.anim;
       
    }

    public void OnMouseDown()
    {
        


        if (_canBeHit)
        {
            // Example: three clicks four or more seconds apart raise the count to 3; the fourth
            // plays Fall unless HeadTouch is still playing, in which case the count stays at 3.
            if (_hitCNT == 3)
            {
                if (!Managers.Player.anim.GetCurrentAnimatorStateInfo(0).IsName("HeadTouch"))
                {
                    Managers.Player.anim.Play("Fall");
                    _hitCNT = 0;
                    Debug.Log(_eatFoodID);
                }
            }
            else if (!Managers.Player.anim.GetCurrentAnimatorStateInfo(0).IsName("Fall"))
            {
                _hitCNT++;
                Managers.Player.anim.Play("HeadTouch");
            }
            
        }
        
        // Runs even for ignored clicks, and every click schedules another ToogleCanBeHit four
        // seconds later.
        _canBeHit = false;
        Invoke("ToogleCanBeHit", 4f);
        
    }


    public void ToogleCanBeHit()
    {
        _canBeHit = true;
    }

    /// <summary>
    /// Called each physics step while another collider stays inside. DragFood._canEat, cleared once
    /// a food has fed, and the need thresholds below are what limit repeats.
    /// </summary>
    public void OnTriggerStay(Collider other)
    {
        // Taken before the tag check from whichever collider is inside; cekajanim later animates
        // and hides these.
        hranamesh = other.GetComponent<MeshRenderer>();
        hranaanim = other.GetComponent<Animator>();


        if (other.tag == "food")
        {
            // Without the firstLaunch key, the animator's Spavaj and Food integers are set on
            // every step a food is inside.
            if (!PlayerPrefs.HasKey("firstLaunch") )
            {
                Managers.Player.anim.SetInteger("Spavaj", 1);
                Managers.Player.anim.SetInteger("Food", 0);
              }

				Debug.Log("Eat1");
				            Debug.Log(DragFood._canEat + "StaJe");

            // The food's ID is its main texture name, the same key BuyFood adds to the inventory.
            _eatFoodID = other.gameObject.GetComponent<Renderer>().material.mainTexture.name;

            // The flag is tested only once here, so clearing it in the loop below does not stop
            // the potion and drink checks later in this same call.
            if (DragFood._canEat)
            {
							Debug.Log("Eat2");
                // Potions are excluded here and handled below; other food is accepted only while
                // eat is under 95.
                if (_eatFoodID != "food-potions-3-Max-Potion" && _eatFoodID != "food-potions-1-Energy-Potion" && _eatFoodID != "food-potions-2-Hungry-Potion" && _eatFoodID != "food-potions-4-Sleep-Potion" && Managers.Player.eat.value < 95)
                {
                    _food = Managers.Database.allFoodList;
                    // The loop does not stop at a match, so every entry with this ID adds its
                    // Restors.
                    for (int i = 0; i < _food.Count; i++)
                    {
                        if (_food[i].ID == _eatFoodID)
                        {
                            Managers.Player.eat.IncEatValue(_food[i].Restors);
                            // One drop feeds once, though the food stays on the mouth for more steps.
                            DragFood._canEat = false;
							StartCoroutine("cekajanim");

                            // Drinks get the restore and the shrink but not the Eat Second
                            // animation here.
                            if (_eatFoodID != "food-drinks-1-Coffee" && _eatFoodID != "food-drinks-2-Ice-Tea" && _eatFoodID != "food-drinks-3-Milk" && _eatFoodID != "food-drinks-5-Orange-Juice" && _eatFoodID != "food-drinks-4-Milkshake" && _eatFoodID != "food-drinks-6-Orangeade" && _eatFoodID != "food-potions-7-Strawberry-Juice" && _eatFoodID != "food-drinks-7-Strawberry-Juice")
                            {
                                _anim.Play("Eat Second");
                            }
                        }
                    }
                }

                // Each potion branch runs only while its need is under the threshold; raising the
                // need to 100 keeps the branch from repeating on later steps even though _canEat
                // is not cleared.
                if (_eatFoodID == "food-potions-4-Sleep-Potion" && Managers.Player.sleep.value < 100)
                {
                    Managers.Player.sleep.value = 100f;
                    Managers.Player.sleep.slid.value = Managers.Player.sleep.value;

                    Managers.Player.sleep.SetPercentageText();
                    StartCoroutine("cekajanim");
                    _anim.Play("Eat Second");

                }

                if (_eatFoodID == "food-potions-3-Max-Potion")
                {


                    // Fires if any of the four needs is short: with eat 100 and sleep 60, all four
                    // are still set to 100.
                    if (Managers.Player.eat.value < 100 || Managers.Player.wc.value < 100 || Managers.Player.play.value < 100 ||  Managers.Player.sleep.value < 100 )
                    {
                        Managers.Player.eat.value = 100f;
                        Managers.Player.eat.slid.value = Managers.Player.eat.value;
                        Managers.Player.eat.SetPercentageText();

                        Managers.Player.sleep.value = 100f;
                        Managers.Player.sleep.slid.value = Managers.Player.sleep.value;
                        Managers.Player.sleep.SetPercentageText();

                        Managers.Player.wc.value = 100f;
                        Managers.Player.wc.slid.value = Managers.Player.sleep.value;
                        Managers.Player.wc.SetPercentageText();

                        Managers.Player.play.value = 100f;
                        Managers.Player.play.slid.value = Managers.Player.play.value;
                        Managers.Player.play.SetPercentageText();
                        StartCoroutine("cekajanim");
                        _anim.Play("Eat Second");
                    }
                }
    
                if (_eatFoodID == "food-potions-1-Energy-Potion" && Managers.Player.play.value < 100)
                {

                    Managers.Player.play.value = 100f;
                    Managers.Player.play.slid.value = Managers.Player.play.value;
                    Managers.Player.play.SetPercentageText();
                    StartCoroutine("cekajanim");
                    _anim.Play("Eat Second");

                    print(Managers.Player.play.value);

                }
                if (_eatFoodID == "food-potions-2-Hungry-Potion" && Managers.Player.eat.value < 95)
                {


                    Managers.Player.eat.value = 100f;
                    Managers.Player.eat.slid.value = Managers.Player.eat.value;
                    Managers.Player.eat.SetPercentageText();
                    StartCoroutine("cekajanim");
                    _anim.Play("Eat Second");
                    print(Managers.Player.sleep.value);



                }


                // The drink branches below play the effect while sleep is under 95 but change no
                // need value in this method.
                if (_eatFoodID == "food-drinks-1-Coffee" && Managers.Player.sleep.value < 95)
                {
                    StartCoroutine("cekajanim");
                    Managers.Player.AutoSavePlayerPrefs();
                    _anim.Play("Eat Second");
                }

                if (_eatFoodID == "food-drinks-2-Ice-Tea" && Managers.Player.sleep.value < 95)
                {
                    StartCoroutine("cekajanim");
                    _anim.Play("Eat Second");
                }

                if (_eatFoodID == "food-drinks-3-Milk" && Managers.Player.sleep.value < 95)
                {
                    StartCoroutine("cekajanim");
                    _anim.Play("Eat Second");
                }

                if (_eatFoodID == "food-drinks-4-Milkshake" && Managers.Player.sleep.value < 95)
                {
                    Managers.Player.sleep.slid.value = Managers.Player.sleep.value;
                    Managers.Player.sleep.SetPercentageText();
                    StartCoroutine("cekajanim");
                    _anim.Play("Eat Second");
                }

                if (_eatFoodID == "food-drinks-5-Orange-Juice" && Managers.Player.sleep.value < 95)
                {
                    StartCoroutine("cekajanim");
                    _anim.Play("Eat Second");
                }

                if (_eatFoodID == "food-drinks-6-Orangeade" && Managers.Player.sleep.value < 95)
                {
                    StartCoroutine("cekajanim");
                    _anim.Play("Eat Second");
                }

                if (_eatFoodID == "food-potions-7-Strawberry-Juice" && Managers.Player.sleep.value < 95)
                {
                    StartCoroutine("cekajanim");
                    PlayerPrefs.Save();
                    _anim.Play("Eat Second");
                }

            }


        }
    }

    /// <summary>
    /// Starts the food's "smanji" animation, then after 0.2 s hides its mesh and sets the room's
    /// perizube flag; the mesh field is read after the wait, so it holds whatever collider the
    /// latest OnTriggerStay stored.
    /// </summary>
    private IEnumerator cekajanim()
	{
		hranaanim.Play("smanji");
		yield return new WaitForSeconds(.2f);
		hranamesh.enabled = false;
		Managers.Room.perizube = true;
	}

}
