/*
 * Scores the lane objects in ColorSwitch. An object entering a switch's trigger counts as a
 * contact when its sprite matches the switch state, and costs a life otherwise. The object is then
 * hidden for reuse, and reaching the level's contact threshold loads the next level. SwitchColor
 * flips the switch between the on and off sprites and keeps isOn in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchScript : MonoBehaviour
{

    public bool isOn;
    public AudioSource Klik;
    public AudioClip good;
    public AudioClip wrong;

    /// <summary>
    /// Static, so once the last level is passed, contacts no longer try to load levels.
    /// </summary>
    public static bool noMoreLevels = false;

    private Image img;
    private bool init = false;

    private void Init()
    {
        init = true;
        img = GetComponent<Image>();
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (isOn)
        {
            if (coll.GetComponent<Image>().sprite == ColorSwitch.Instance.carOnSprite)
            {
                ColorSwitch.numberOfContacts++;
                Klik.clip = good;
                Klik.volume = 1;
                Klik.Play();
            }
            else
            {
                ColorSwitch.Instance.RemoveOneLife();
                Klik.clip = wrong;
                Klik.volume = 1;
                Klik.Play();
            }
        }
        else
        {
            if (coll.GetComponent<Image>().sprite == ColorSwitch.Instance.carOffSprite)
            {
                ColorSwitch.numberOfContacts++;
                Klik.clip = good;
                Klik.volume = 1;
                Klik.Play();
            }
            else
            {
                ColorSwitch.Instance.RemoveOneLife();
                Klik.clip = wrong;
                Klik.volume = 1;
                Klik.Play();
            }
        }
        coll.gameObject.SetActive(false);
        // Contacts are a running total, so each threshold is measured from the start of the game,
        // not the level.
        if (ColorSwitch.numberOfContacts >= ColorSwitch.contactsRequired && noMoreLevels == false)
        {
            if (ColorSwitch.level < ColorSwitch.Instance.levels.Length - 1)
            {
                ColorSwitch.level++;
                ColorSwitch.Instance.LoadLevel(ColorSwitch.level);
            }
            else
            {
                noMoreLevels = true;
            }
        }
        ColorSwitch.Instance.scoreDisplay.text = ColorSwitch.numberOfContacts.ToString();
    }

    public void SwitchColor()
    {
        if (init == false)
        {
            Init();
        }

        // The sprite is the source of truth, and isOn just follows it.
        if (img.sprite == ColorSwitch.Instance.onSprite)
        {
            img.sprite = ColorSwitch.Instance.offSprite;
            isOn = false;
        }
        else
        {
            img.sprite = ColorSwitch.Instance.onSprite;
            isOn = true;
        }
    }
}
