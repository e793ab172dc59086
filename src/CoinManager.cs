/*
 * Keeps the coin balance, saved in PlayerPrefs under "coins" with 50 as the first-run default;
 * Startup loads it and shows it on both displays, and every add or remove saves the new value.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CoinManager : MonoBehaviour, IGameManager
{
    public UnityEngine.UI.Text coinDisplay;
    public UnityEngine.TextMesh coinDisplaySupermarket;


    public int value;

    public ManagerStatus status { get; private set; }

    public void Startup()
    {

        value = PlayerPrefs.GetInt("coins", 50);
       


        coinDisplay.text = value.ToString();
        coinDisplaySupermarket.text = value.ToString();
        status = ManagerStatus.Started;

        StartCoroutine(JustWaithASec(1f));
    }

    public void Update()
    {
        // Adding then removing one coin leaves the balance unchanged but rewrites the saved key
        // each frame.
        AddCoins(1);
        RemoveCoins(1);
    }

    public void AddCoins(int amount)
    {
        value += amount;

        PlayerPrefs.SetInt("coins", value);


        // Only level 0 refreshes the displays here, while RemoveCoins refreshes them in any level.
        if (Application.loadedLevel == 0)
        {
            coinDisplay.text = value.ToString();
            coinDisplaySupermarket.text = value.ToString();
        }
        else
        {
            

        }
    }

    public void RemoveCoins(int amount)
    {
        value -= amount;

        PlayerPrefs.SetInt("coins", value);

        coinDisplay.text = value.ToString();
        coinDisplaySupermarket.text = value.ToString();
    }

    IEnumerator JustWaithASec(float Time)
    {
        yield return new WaitForSeconds(Time);
    }

}
