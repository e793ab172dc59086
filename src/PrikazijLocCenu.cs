/*
 * Asks the Purchaser on the "Ads" object to refresh its prices, then copies five localized prices
 * from Purchaser's static fields into five UI texts. In the editor nothing runs, so the texts keep
 * whatever they hold in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrikazijLocCenu : MonoBehaviour
{
    public GameObject text1;
    public GameObject text2;
    public GameObject text3;
    public GameObject text4;
    public GameObject text5;

    // Start is called before the first frame update
    void Start()
    {
        if (!Application.isEditor)
        {
            Purchaser PurchaserScript = GameObject.Find("Ads").GetComponent<Purchaser>();
            PurchaserScript.OsveziCene();

            // The fields are read right after OsveziCene returns, so each text shows whatever its
            // field holds at that moment.
            text1.GetComponent<Text>().text = Purchaser.kProductIDNonConsumable_localPrice_1;
            text2.GetComponent<Text>().text = Purchaser.kProductIDNonConsumable_localPrice_2;
            text3.GetComponent<Text>().text = Purchaser.kProductIDNonConsumable_localPrice_3;
            text4.GetComponent<Text>().text = Purchaser.kProductIDNonConsumable_localPrice_4;
            text5.GetComponent<Text>().text = Purchaser.kProductIDNonConsumable_localPrice_5;
        }
    }
}
