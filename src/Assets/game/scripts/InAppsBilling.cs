/*
 * Grants in-app purchase rewards and refreshes the coin display. Each Buy method changes
 * SaveLoad's Temp values, then calls UpdateCoin. UpdateCoin saves and redraws through whichever of
 * MM (saving slot 0) or MUI (saving the slot stored in PlayerPrefs under SlotInUse) is set; with
 * both set, both run.
 */
using UnityEngine;

public class InAppsBilling : MonoBehaviour
{

    public ManagerUI MUI;
    public MainMenu MM;
    public SaveLoad SL;

    // Start is called before the first frame update
    void Start()
    {
         
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void UpdateCoin()
    {
        if (MM)
        {
            SL.SaveFile(0);
            MM.UpdateCoinsText();

            // The merchant coin panel is refreshed only while its panel is open.
            if (MM.PanelMercant.activeSelf)
            {
                MM.GetComponentInChildren<MercantCanvas>().AcessPannelCoins();
            }
        }

        if (MUI)
        {
            SL.SaveFile(PlayerPrefs.GetInt("SlotInUse"));
            MUI.CoinsText.text = SL.TempCoin.ToString();
            MUI.ConfigureUI();
            if (MUI.PannelMercant.activeSelf)
            {
                MUI.GetComponentInChildren<MercantCanvas>().AcessPannelCoins();
            }
        }
        
    }

    public void ShowRewarded()
    {


        // Relies on a scene object named AdsObj. The coin panels are refreshed right after this
        // call returns, whether or not a panel is open.
        GameObject.Find("AdsObj").GetComponent<AdmobScript>().ShowReward();
        
        
        if (MUI)
        {
            MUI.GetComponentInChildren<MercantCanvas>().AcessPannelCoins();
        }
        if (MM)
        {
            MM.GetComponentInChildren<MercantCanvas>().AcessPannelCoins();
        }



    }

    public void BuyRemoveAds()
    {
        SL.TempReAds = true;
        UpdateCoin();

       
       
    }

   


  

    public void BuyTwoThousandCoin()
    {
        // Every coin pack also sets TempReAds, as BuyRemoveAds does.
        SL.TempReAds = true;
       SL.TempCoin += 2000;
        UpdateCoin();
    }
    public void BuySixThousandCoin()
    {
        SL.TempReAds = true;
        SL.TempCoin += 6000;
        UpdateCoin();
    }
    public void BuyEighteenThousandCoin()
    {
        SL.TempReAds = true;
        SL.TempCoin += 18000;
        UpdateCoin();
    }
    public void BuyFiftyThousandCoin()
    {
        SL.TempReAds = true;
        // Adds 55000 coins; BuyHundredThousandCoin likewise adds 110000.
        SL.TempCoin += 55000;
        UpdateCoin();
    }
    public void BuyHundredThousandCoin()
    {
        SL.TempReAds = true;
        SL.TempCoin += 110000;
        UpdateCoin();
    }
    public void BuyFiveHundredThousandCoin()
    {
        SL.TempReAds = true;
        SL.TempCoin += 500000;
        UpdateCoin();
    }

   


    public void BuyPackLifeManaGolden()
    {
        SL.TempReAds = true;
        SL.TempCoin += 500;
        SL.TempLife = 1;
        SL.TempMana = 1;
        SL.TempGolden = 1;

        if (GameObject.FindGameObjectWithTag("Player"))
        {
            // Live player stats are set only when a Player-tagged object exists: Life 4, ManaIndex
            // 4 and Golden 2, while the saved Temp values are set to 1.
            GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Life = 4;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().ManaIndex = 4;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Golden = 2;

        }

        UpdateCoin();
        if (MUI)
        {
            // Lets the special-offer panel close after this purchase.
            MUI.PanelSpecialOffer.GetComponent<SpecialOfferManager>().CanCloseOffer = true;
        }
    }

}
