/*
 * While the character is awake and not in the bedroom, kitchen, WC, gym or wardrobe, a click sets
 * the animator's udariuglavu float to 1.5 when all four needs are zero and to 0 otherwise, then
 * plays Head Touch2; two seconds later it shows Grebe at a fixed spot if the living room is still
 * active.
 */
using System.Collections;
using UnityEngine;

public class HandTouch : MonoBehaviour {
    
    public GameObject Grebe;

    void OnStart()
    {

    }

    public void OnMouseDown()
    {
         if (Managers.Player.isAwake && !Managers.Room.BedRoom.activeInHierarchy && !Managers.Room.Kitchen.activeInHierarchy && !Managers.Room.WC.activeInHierarchy && !Managers.Room.Gym.activeInHierarchy && !Managers.Wardrobe.isActiveWarderobe)
        {
            if(Managers.Player.play.value == 0 && Managers.Player.eat.value == 0 && Managers.Player.wc.value == 0 && Managers.Player.sleep.value == 0)
            {
                Managers.Player.anim.SetFloat("udariuglavu", 1.5f);
            }
            else
            {
                Managers.Player.anim.SetFloat("udariuglavu", 0);
            }

            StartCoroutine(GrebeStart(2));

            Managers.Player.anim.Play("Head Touch2");
            print("test");
        }
    }

    IEnumerator GrebeStart(float time)
    {
        yield return new WaitForSeconds(time);
        // Rechecked after the wait, since the room may have changed during it.
        if (Managers.Room.livingRoom.activeInHierarchy)
        {
            Grebe.SetActive(true);
            Grebe.GetComponent<RectTransform>().localPosition = new Vector3(-170, -280, 0);
        }
        else
        {
            print("grebanjeneradi");
        }
    }
}
