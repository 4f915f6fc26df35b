/*
 * Runs a coin shop panel that sells life, mana and golden refills plus permanent upgrades, in
 * either a gameplay scene or the scene named "Menu". Start checks the scene name once and wires
 * itself either to the Player, ManagerUI and save slot in use, or to MainMenu and save slot 0;
 * later methods branch on InMenuScene or the scene name to pick the same pair. Each purchase
 * checks the coin balance held by SaveLoad, changes Player values or SaveLoad upgrade counters,
 * deducts coins, saves to the chosen slot and refreshes the UI text. On PC builds, arrow keys move
 * a selector over ItemsList and Return buys the selected entry by index; tab buttons switch
 * between the items, upgrades, skins and coins panels. The coins panel keeps its watch-video
 * button disabled until five minutes have passed since the last reward date stored in SaveLoad.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MercantCanvas : MonoBehaviour
{
    /// <summary>
    /// Found by name only in gameplay scenes and left unset in the menu scene, so only the gameplay
    /// paths use it.
    /// </summary>
    Player P;
    /// <summary>
    /// Set by OpenMercantCanvas on PC builds in gameplay scenes and cleared by ClosePannel; while
    /// true, Update reads the arrow keys and Return for the items list.
    /// </summary>
    public bool InItemsPC;
    public GameObject PCPanel, MobilePanel, SelectItemObj;
    public GameObject[] ItemsList;
    /// <summary>
    /// Index into ItemsList of the entry under the PC selector; Update keeps it within 0 to
    /// ItemsList.Length - 1, and Return maps 0 to 5 onto the six buy methods.
    /// </summary>
    public int AtualItem;
    public GameObject PannelItens, PannelUpgrades, PannelCoins, PannelSkins;
    public GameObject ItemsBTN, UpgradeBTN, CoinsBTN, SkinsBTN;
    public bool VersionPC;
    public ManagerUI MUI;
    /// <summary>
    /// Set when Down, Up or Return is handled, so only one of them acts in a frame; Update clears
    /// it at the start of the next frame.
    /// </summary>
    bool PressControl;
    public SaveLoad SL;
    public MainMenu MM;
    /// <summary>
    /// Set only when Start runs in the "Menu" scene; the upgrade, coin and close paths use it to
    /// choose save slot 0 and MainMenu instead of the slot in use and ManagerUI.
    /// </summary>
    public bool InMenuScene;
    //Preços
    public int[] UpgradePrices;
    /// <summary>
    /// Filled by ConfigStringPrices; index i matches ItemsBtns[i] and the PC selector index i, with
    /// even entries for a single refill and odd entries for a full refill.
    /// </summary>
    public int[] ItemsPrices;//vida, mana
    /// <summary>
    /// UpgradeBtns[i] shows UpgradePrices[i], so this array must not be longer than UpgradePrices,
    /// which holds eight entries.
    /// </summary>
    public Button[] UpgradeBtns;
    public Button[] ItemsBtns;
    /// <summary>
    /// CoinBtns[0] is the timed watch-video button; CoinBtns[1] is disabled when the save's
    /// TempReAds flag is set.
    /// </summary>
    public Button[] CoinBtns;

    /// <summary>
    /// Shows the time left before the watch-video button opens again.
    /// </summary>
    public Text TimeWatch;
    /// <summary>
    /// Reads the build flavor and hides the skins tab. In a gameplay scene it takes Player,
    /// ManagerUI and SaveLoad from the objects named "Player" and "Canvas", shows the coins tab
    /// only on mobile, and opens the items panel. In the menu scene it hides the items tab and
    /// takes MainMenu and SaveLoad from "MenuCanvas".
    /// </summary>
    void Start()
    {
        // Runs before SL is assigned below, so in gameplay scenes ConfigStringPrices looks up
        // SaveLoad on its own.
        ConfigStringPrices();

        VersionPC = GameObject.Find("VersionManager").GetComponent<VersionManager>().PC;
        SkinsBTN.SetActive(false);
        if(SceneManager.GetActiveScene().name != "Menu")
        {
            P = GameObject.Find("Player").GetComponent<Player>();
            MUI = GameObject.Find("Canvas").GetComponent<ManagerUI>();
            SL = MUI.GetComponent<SaveLoad>();
            if(VersionPC)
            {
                CoinsBTN.SetActive(false);
            }
            if(!VersionPC)
            {
                CoinsBTN.SetActive(true);
            }
            // AcessPannelItens acts only on mobile, so on PC no panel is opened here.
            AcessPannelItens();
        }
        else
        {
            InMenuScene = true;
            MM = GameObject.Find("MenuCanvas").GetComponent<MainMenu>();
            ItemsBTN.SetActive(false);
            SL = GameObject.Find("MenuCanvas").GetComponent<SaveLoad>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Clearing the flag first means it blocks other keys only during the frame in which it was
        // set.
        if(PressControl)
        {
            PressControl = false;
        }

        // Escape closes the shop on both builds; this check covers mobile, and the PC block below
        // checks Escape separately.
        if(Input.GetKeyDown(KeyCode.Escape) && !VersionPC)
        {
            ClosePannel();
        }

        //Controles
        if(VersionPC)
        {
            if(Input.GetKeyDown(KeyCode.Escape))
            {
                ClosePannel();
            }

            if(InItemsPC)
            {
                if(Input.GetKeyDown(KeyCode.DownArrow) && !PressControl)
                {
                    // The bounds check stops AtualItem at the last entry. The selector then moves
                    // to the local y of the chosen entry, with x and z set to zero.
                    if(AtualItem < ItemsList.Length - 1)
                    {
                        PressControl = true;
                        AtualItem++;
                        SelectItemObj.transform.localPosition = new Vector3(0, ItemsList[AtualItem].transform.localPosition.y, 0);
                    }
                }

                if(Input.GetKeyDown(KeyCode.UpArrow) && !PressControl)
                {
                    if(AtualItem > 0)
                    {
                        PressControl = true;
                        AtualItem--;
                        SelectItemObj.transform.localPosition = new Vector3(0, ItemsList[AtualItem].transform.localPosition.y, 0);
                    }
                }

                // Return buys by index: 0 and 1 are single and full life, 2 and 3 are single and
                // full mana, 4 and 5 are single and full golden. Any other index does nothing.
                if(Input.GetKeyDown(KeyCode.Return) && !PressControl)
                {
                    PressControl = true;
                    if(AtualItem == 0)
                    {
                        BuyOneLife();
                    }
                    if(AtualItem == 1)
                    {
                        BuyAllLife();
                    }
                    if(AtualItem == 2)
                    {
                        BuyOneMana();
                    }
                    if(AtualItem == 3)
                    {
                        BuyAllMana();
                    }
                    if(AtualItem == 4)
                    {
                        BuyOneGolden();
                    }
                    if(AtualItem == 5)
                    {
                        BuyAllGolden();
                    }
                }
            }
        }
        //Control Watch Video
        if(PannelCoins.activeSelf && TimeWatch != null)
        {
            // While the button is disabled, the wait is measured from the saved last-reward time.
            // Example: last reward at 10:00:00 and now 10:02:30 gives AddedDate 10:05:00, so the
            // label shows "2:30". After 10:05:00 the button is made interactable again.
            if(CoinBtns[0].interactable == false)
            {
                System.DateTime OldDateLast = SL.TempDateLastReward;
                System.TimeSpan TempWaitVideo = new System.TimeSpan(0, 5, 0);
                System.DateTime AddedDate = OldDateLast.Add(TempWaitVideo);
                if(System.DateTime.Now > AddedDate)
                {

                    CoinBtns[0].interactable = true;
                }
                else
                {
                    System.TimeSpan TempTime = AddedDate.Subtract(System.DateTime.Now);
                    TimeWatch.text = TempTime.Minutes.ToString() + ":" + TempTime.Seconds.ToString();
                }
            }
            else
            {
                if(TimeWatch == null)
                {
                    TimeWatch = CoinBtns[0].transform.Find("Price").GetComponent<Text>();
                }
                TimeWatch.text = "Watch Video    FREE!";
            }
        }
    }


    /// <summary>
    /// Rebuilds both price arrays on every call, so any prices set in the inspector are replaced.
    /// In a gameplay scene it also fills SL from "Canvas" if it is still unset.
    /// </summary>
    public void ConfigStringPrices()
    {
        if(SL == null)
        {
            if(SceneManager.GetActiveScene().name != "Menu")//Se estiver em fase
            {
               SL = GameObject.Find("Canvas").GetComponent<SaveLoad>();
            }    
        }
        //Sempre de 2 em 2 itens
       ItemsPrices = new int[]{100, 150, 100, 150, 100, 150};
       UpgradePrices = new int[]{2000, 2000, 2000, 2000, 2000, 2000, 2000, 2000};
    }

    //Chamado no botão
    public void OpenMercantCanvas()
    {
        // Creates the ad host on demand so RequestRewarded always has an AdmobScript to call;
        // later calls reuse the object found by name.
        if(GameObject.Find("AdsObj") == null)
        {
            GameObject NewAdsObj = new GameObject();
            NewAdsObj.transform.position = transform.position;
            NewAdsObj.transform.rotation = transform.rotation;
            NewAdsObj.name = "AdsObj";
            NewAdsObj.AddComponent<AdmobScript>();
        }
        GameObject.Find("AdsObj").GetComponent<AdmobScript>().RequestRewarded();
        ConfigStringPrices();

        VersionPC = GameObject.Find("VersionManager").GetComponent<VersionManager>().PC;
        if(SceneManager.GetActiveScene().name != "Menu")
        {
            MUI = GameObject.Find("Canvas").GetComponent<ManagerUI>();
            // Reloads the slot in use so the coin and upgrade values match the latest save before
            // anything is bought.
            MUI.gameObject.GetComponent<SaveLoad>().LoadFile(MUI.gameObject.GetComponent<PlayerPrefsManager>().SlotInUse);

            if(VersionPC == true)
            {
                // On PC the selector always restarts on the first entry when the shop opens.
                InItemsPC = true;
                AtualItem = 0;
                SelectItemObj.transform.localPosition = new Vector3(0, ItemsList[AtualItem].transform.localPosition.y, 0);
            }
        }
        else
        {
            // The menu scene always reads and writes save slot 0.
            SL.LoadFile(0);
            InItemsPC = false;
            AtualItem = 0;
            SelectItemObj.transform.localPosition = new Vector3(0, ItemsList[AtualItem].transform.localPosition.y, 0);
        }
    }

    /// <summary>
    /// Does nothing on PC builds. On mobile it marks the current tab's button non-interactable and
    /// the others interactable, shows only the items panel, and refreshes its price labels.
    /// </summary>
    public void AcessPannelItens()
    {
        if(!VersionPC)
        {
            ItemsBTN.GetComponent<Button>().interactable = false;
            CoinsBTN.GetComponent<Button>().interactable = true;
            UpgradeBTN.GetComponent<Button>().interactable = true;
        
            MUI.PlaySound(0);

            MobilePanel.SetActive(true);
            PCPanel.SetActive(false);

            PannelItens.SetActive(true);
            PannelUpgrades.SetActive(false);
            PannelSkins.SetActive(false);
            PannelCoins.SetActive(false);
            ConfigureItemsPrices();
        }
    
    }

    /// <summary>
    /// Plays the tab sound through ManagerUI in gameplay or MainMenu in the menu, looking either
    /// one up if it is unset, then shows only the upgrades panel and refreshes its buttons.
    /// </summary>
    public void AcessPannelUpgrades()
    {
        if(SceneManager.GetActiveScene().name != "Menu")
        {
            if(MUI == null)
            {
                MUI = GameObject.Find("Canvas").GetComponent<ManagerUI>();
            }
            MUI.PlaySound(0);  
        }
        else
        {
            if(SL == null)
            {
                SL = GameObject.Find("MenuCanvas").GetComponent<SaveLoad>();
            }
            if(MM == null)
            {
                MM = GameObject.Find("MenuCanvas").GetComponent<MainMenu>(); 
                    
            }
            MM.PlaySound(0);  
        }
        
        UpgradeBTN.GetComponent<Button>().interactable = false;
        CoinsBTN.GetComponent<Button>().interactable = true;
        ItemsBTN.GetComponent<Button>().interactable = true;
        PannelItens.SetActive(false);
        PannelUpgrades.SetActive(true);
        PannelSkins.SetActive(false);
        PannelCoins.SetActive(false);

        ConfigureUpgradePrices();
    }

    /// <summary>
    /// Unlike the other tabs, this leaves the tab buttons' interactable states unchanged, and it
    /// expects MUI or MM to be assigned already.
    /// </summary>
    public void AcessPannelSkins()
    {
        if(SceneManager.GetActiveScene().name != "Menu")
        {
            MUI.PlaySound(0);
        }
        else
        {
            MM.PlaySound(0);
        }
        
        PannelItens.SetActive(false);
        PannelUpgrades.SetActive(false);
        PannelSkins.SetActive(true);
        PannelCoins.SetActive(false);

    }

    public void AcessPannelCoins()
    {
        // Reloads the save from slot 0 in the menu or from the slot in use, so the reward date and
        // TempReAds are current before the buttons are set.
        SL.LoadFile(InMenuScene ? 0 : MUI.GetComponent<PlayerPrefsManager>().SlotInUse);
        System.DateTime OldDateLast = SL.TempDateLastReward;
        CoinsBTN.GetComponent<Button>().interactable = false;
        UpgradeBTN.GetComponent<Button>().interactable = true;
        ItemsBTN.GetComponent<Button>().interactable = true;
        if(SL.TempReAds == true)
        {
            CoinBtns[1].GetComponent<Button>().interactable = false;
        }

        if(SceneManager.GetActiveScene().name != "Menu")
        {
            MUI.PlaySound(0);
        }
        else
        {
            MM.PlaySound(0);
        }

        //Disable Watch video
        System.TimeSpan TempWaitVideo = new System.TimeSpan(0, 5, 0);
        System.DateTime AddedDate = OldDateLast.Add(TempWaitVideo);
        // Disables the video button while less than five minutes have passed since the last
        // reward; Update re-enables it once the wait is over.
        if(System.DateTime.Now < AddedDate)
        {
            print("desativou");
            CoinBtns[0].GetComponent<Button>().interactable = false;
        }
        
        
        PannelItens.SetActive(false);
        PannelUpgrades.SetActive(false);
        PannelSkins.SetActive(false);
        PannelCoins.SetActive(true);
    }

   /// <summary>
   /// Adds one life up to a cap that depends on the life upgrade count: TempLife 0 caps at 3 and
   /// TempLife 1 caps at 4. Example: with TempLife 0 and Life 2, Life becomes 3 and 100 coins are
   /// charged. At the cap, or with any other TempLife value, it returns without charging, after the
   /// purchase sound has already played.
   /// </summary>
   public void BuyOneLife()
    {
        if(MUI.GetComponent<SaveLoad>().TempCoin >= ItemsPrices[0])
        {
            MUI.PlaySound(1);
            if(MUI.GetComponent<SaveLoad>().TempLife == 0 && P.Life < 3)
            {
                P.Life += 1;
            }
            else if(MUI.GetComponent<SaveLoad>().TempLife == 1 && P.Life < 4)
            {
                P.Life += 1;
            }
            else
            {
                return;
            }
            
            // Coins are deducted and saved only when life was actually raised.
            MUI.GetComponent<SaveLoad>().TempCoin -= ItemsPrices[0];
            MUI.GetComponent<SaveLoad>().SaveFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);

            // Refreshes the life display and the coin counter on the gameplay canvas.
            GameObject.Find("Canvas").GetComponent<ManagerUI>().ConfigureLife(P.Life);
            GameObject.Find("Canvas").GetComponent<ManagerUI>().CoinsText.text = SL.TempCoin.ToString();
        }
    }

    /// <summary>
    /// Sets life straight to the cap (3 without the upgrade, 4 with it) and charges the full-refill
    /// price whatever the current value is.
    /// </summary>
    public void BuyAllLife()
    {
        if(SL.TempCoin >= ItemsPrices[1])
        {
            if(SceneManager.GetActiveScene().name != "Menu")
            {
                MUI.PlaySound(1);
            }
            else
            {
                MM.PlaySound(1);
            }
            if(SL.TempLife == 0)
            {
                P.Life = 3;
            }
            else
            {
                P.Life = 4;
            }
            
            SL.TempCoin -= ItemsPrices[1];
            SL.SaveFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);

            GameObject.Find("Canvas").GetComponent<ManagerUI>().ConfigureLife(P.Life);
            GameObject.Find("Canvas").GetComponent<ManagerUI>().CoinsText.text = SL.TempCoin.ToString();
        }
    }

    /// <summary>
    /// Works like BuyOneLife but on ManaIndex, with caps of 3 or 4 depending on the TempMana
    /// upgrade count.
    /// </summary>
    public void BuyOneMana()
    {
        if(SL.TempCoin >= ItemsPrices[2])
        {
            if(SceneManager.GetActiveScene().name != "Menu")
            {
                MUI.PlaySound(1);
            }
            else
            {
                MM.PlaySound(1);
            }
            // With TempMana 0 and ManaIndex 3, or TempMana 1 and ManaIndex 4, it falls to the
            // return and nothing is charged.
            if(SL.TempMana == 0 && P.ManaIndex < 3)
            {
                P.ManaIndex += 1;
            }
            else if(SL.TempMana == 1 && P.ManaIndex < 4)
            {
                P.ManaIndex += 1;
            }
            else
            {
                return;
            }

            SL.TempCoin -= ItemsPrices[2];
            SL.SaveFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);

            GameObject.Find("Canvas").GetComponent<ManagerUI>().ConsumeMana(P.ManaIndex);
            GameObject.Find("Canvas").GetComponent<ManagerUI>().CoinsText.text = SL.TempCoin.ToString();
        }
    }

    /// <summary>
    /// Sets ManaIndex to 3, or to 4 when TempMana is not 0, and always charges the full-refill
    /// price.
    /// </summary>
    public void BuyAllMana()
    {
        if(SL.TempCoin >= ItemsPrices[3])
        {
            MUI.PlaySound(1);
            if(SL.TempMana == 0)
            {
                P.ManaIndex = 3;
            }
            else
            {
                P.ManaIndex = 4;
            }
            
            SL.TempCoin -= ItemsPrices[3];
            SL.SaveFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);

            GameObject.Find("Canvas").GetComponent<ManagerUI>().ConsumeMana(P.ManaIndex);
            GameObject.Find("Canvas").GetComponent<ManagerUI>().CoinsText.text = SL.TempCoin.ToString();
        }
    }

    /// <summary>
    /// Adds one golden charge up to a cap of 2, or 3 with TempGolden 1; otherwise it returns
    /// without charging.
    /// </summary>
    public void BuyOneGolden()
    {
        if(SL.TempCoin >= ItemsPrices[4])
        {
            if(SceneManager.GetActiveScene().name != "Menu")
            {
                MUI.PlaySound(1);
            }
            else
            {
                MM.PlaySound(1);
            }
            if(SL.TempGolden == 0 && P.Golden < 2)
            {
                P.Golden += 1;
            }
            else if(SL.TempGolden == 1 && P.Golden < 3)
            {
                P.Golden += 1;
            }
            else
            {
                return;
            }

            SL.TempCoin -= ItemsPrices[4];
            SL.SaveFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);

            GameObject.Find("Canvas").GetComponent<ManagerUI>().ConfigureGolden(P.Golden);
            GameObject.Find("Canvas").GetComponent<ManagerUI>().CoinsText.text = SL.TempCoin.ToString();
        }
    }
    /// <summary>
    /// Reloads the slot in use first, so the balance check uses the saved coin count. It then sets
    /// Golden to 2, or to 3 when TempGolden is not 0.
    /// </summary>
    public void BuyAllGolden()
    {
        SL.LoadFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);
        if(SL.TempCoin >= ItemsPrices[5])
        {
            if(SceneManager.GetActiveScene().name != "Menu")
            {
                MUI.PlaySound(1);
            }
            else
            {
                MM.PlaySound(1);
            }
            if(SL.TempGolden == 0)
            {
                P.Golden = 2;
            }
            else
            {
                P.Golden = 3;
            }
            
            SL.TempCoin -= ItemsPrices[5];
            SL.SaveFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);

            GameObject.Find("Canvas").GetComponent<ManagerUI>().ConfigureGolden(P.Golden);
            GameObject.Find("Canvas").GetComponent<ManagerUI>().CoinsText.text = SL.TempCoin.ToString();
        }
    }

    //Upgrades
    public void UpgradeLifeLimit()
    {
        // In gameplay it fills life to the new cap of 4 at once and refreshes the HUD. In the menu
        // it only records the upgrade in save slot 0.
        if(InMenuScene == false)
        {
            SL.LoadFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);

            if(SL.TempCoin >= UpgradePrices[0])
            {
                MUI.PlaySound(1);
                P.Life = 4;

                MUI.ConfigureLife(4);
                // ConsumeCoin deducts and saves, and SaveFile runs again after the counter
                // increment so the upgrade is stored as well.
                ConsumeCoin(UpgradePrices[0]);
                SL.TempLife += 1;
                SL.SaveFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);

                MUI.ConfigureUI();
                ConfigureUpgradePrices();
            }    
        }
        if(InMenuScene == true)
        {
            SL.LoadFile(0);

            if(SL.TempCoin >= UpgradePrices[0])
            {
                MM.PlaySound(1);
                
                ConsumeCoin(UpgradePrices[0]);
                SL.TempLife += 1;
                SL.SaveFile(0);

                MM.CoinsText.text = SL.TempCoin.ToString();
                ConfigureUpgradePrices();
            }   
        }
    }

    /// <summary>
    /// Same flow as UpgradeLifeLimit, for the mana limit; in gameplay it fills mana to 4 at once.
    /// </summary>
    public void UpgradeManaLimit()
    {
        if(InMenuScene == false)
        {
            SL.LoadFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);

            if(SL.TempCoin >= UpgradePrices[1])
            {
                MUI.PlaySound(1);
                P.ManaIndex = 4;

                MUI.ConsumeMana(P.ManaIndex);
                ConsumeCoin(UpgradePrices[1]);
                SL.TempMana += 1;
                SL.SaveFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);


                MUI.ConfigureUI();
                ConfigureUpgradePrices();
            } 
        }
        if(InMenuScene == true)
        {
            SL.LoadFile(0);

            if(SL.TempCoin >= UpgradePrices[1])
            {
                MM.PlaySound(1);
                
                ConsumeCoin(UpgradePrices[1]);
                SL.TempMana += 1;
                SL.SaveFile(0);

                MM.CoinsText.text = SL.TempCoin.ToString();
                ConfigureUpgradePrices();
            }   
        }    
    }

    /// <summary>
    /// Same flow for the golden limit; in gameplay Golden is set to 2 and the display is updated.
    /// </summary>
    public void UpgradeGoldenLimit()
    {
        if(InMenuScene == false)
        {
            SL.LoadFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);

            if(SL.TempCoin >= UpgradePrices[2])
            {
                if(SceneManager.GetActiveScene().name != "Menu")
                {
                    MUI.PlaySound(1);
                }
                else
                {
                    MM.PlaySound(1);
                }
                P.Golden = 2;

                MUI.ConfigureGolden(2);
                ConsumeCoin(UpgradePrices[2]);
                SL.TempGolden += 1;
                SL.SaveFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);

                MUI.ConfigureUI();
                ConfigureUpgradePrices();
            }    
        }
        if(InMenuScene == true)
        {
            SL.LoadFile(0);

            if(SL.TempCoin >= UpgradePrices[2])
            {
                MM.PlaySound(1);
                
                ConsumeCoin(UpgradePrices[2]);
                SL.TempGolden += 1;
                SL.SaveFile(0);

                MM.CoinsText.text = SL.TempCoin.ToString();
                ConfigureUpgradePrices();
            }   
        }
    }

    /// <summary>
    /// Records one golden time upgrade. In gameplay it also raises the player's maximum golden time
    /// by half its current value.
    /// </summary>
    public void UpgradeTimeGolden()
    {
        if(InMenuScene == false)
        {
            SL.LoadFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);

            if(SL.TempCoin >= UpgradePrices[3])
            {
                MUI.PlaySound(1);
                // Example: a MaxTimeGolden of 10 becomes 10 + 10 / 2 = 15.
                P.MaxTimeGolden = P.MaxTimeGolden + P.MaxTimeGolden / 2;

                ConsumeCoin(UpgradePrices[3]);
                SL.TempGoldenTLimit += 1;
                SL.SaveFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);

                MUI.ConfigureUI();
                ConfigureUpgradePrices();
            }    
        }
        if(InMenuScene == true)
        {
            SL.LoadFile(0);

            if(SL.TempCoin >= UpgradePrices[3])
            {
                MM.PlaySound(1);
                
                ConsumeCoin(UpgradePrices[3]);
                SL.TempGoldenTLimit += 1;
                SL.SaveFile(0);

                MM.CoinsText.text = SL.TempCoin.ToString();
                ConfigureUpgradePrices();
            }   
        }
    }

    /// <summary>
    /// Increments the coin drop upgrade counter and charges for it; gameplay also refreshes the
    /// HUD.
    /// </summary>
    public void UpgradeCoinDrop()
    {
        if(InMenuScene == false)
        {
            SL.LoadFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);

            if(SL.TempCoin >= UpgradePrices[4])
            {
                SL.TempCoinDrop += 1;
                MUI.PlaySound(1);
                ConsumeCoin(UpgradePrices[4]);
                SL.SaveFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);

                MUI.ConfigureUI();
                ConfigureUpgradePrices();
            }  
        } 
        if(InMenuScene == true)
        {
            SL.LoadFile(0);

            if(SL.TempCoin >= UpgradePrices[4])
            {
                MM.PlaySound(1);
                ConsumeCoin(UpgradePrices[4]);
                SL.TempCoinDrop += 1;
                SL.SaveFile(0);

                MM.CoinsText.text = SL.TempCoin.ToString();
                ConfigureUpgradePrices();
            }   
        } 
    }

    /// <summary>
    /// TempInvTime is set to 1 rather than incremented, so buying again leaves it at 1. Gameplay
    /// also sets MaxFlickDamage to 20 right away.
    /// </summary>
    public void UpgradeInvencibleTime()
    {
        if(InMenuScene == false)
        {
            SL.LoadFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);

            if(SL.TempCoin >= UpgradePrices[5])
            {
                MUI.PlaySound(1);
                ConsumeCoin(UpgradePrices[5]);
                SL.TempInvTime = 1;
                P.MaxFlickDamage = 20;
                SL.SaveFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);
                ConfigureUpgradePrices();

                MUI.ConfigureUI();
            } 
        }
        if(InMenuScene == true)
        {
            SL.LoadFile(0);

            if(SL.TempCoin >= UpgradePrices[5])
            {
                MM.PlaySound(1);
          
                ConsumeCoin(UpgradePrices[5]);
                SL.TempInvTime = 1;
                SL.SaveFile(0);

                MM.CoinsText.text = SL.TempCoin.ToString();
                ConfigureUpgradePrices();
            }   
        } 
    }

    /// <summary>
    /// In gameplay the counter is saved before ConsumeCoin, which saves again after deducting.
    /// </summary>
    public void UpgradeItemDrop()
    {
        if(InMenuScene == false)
        {
            SL.LoadFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);

            if(SL.TempCoin >= UpgradePrices[6])
            {
                MUI.PlaySound(1);
                SL.TempItemDrop += 1;
                SL.SaveFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);
                ConsumeCoin(UpgradePrices[6]);
                ConfigureUpgradePrices();
                MUI.ConfigureUI();
            }   
        }
        if(InMenuScene == true)
        {
            SL.LoadFile(0);

            if(SL.TempCoin >= UpgradePrices[6])
            {
                MM.PlaySound(1);
                ConsumeCoin(UpgradePrices[6]);
                SL.TempItemDrop += 1;
                SL.SaveFile(0);

                MM.CoinsText.text = SL.TempCoin.ToString();
                ConfigureUpgradePrices();
            }   
        }     
    }

    /// <summary>
    /// The balance is read from the PlayerPrefs key "Coins", while the charge goes through
    /// ConsumeCoin against SaveLoad's balance.
    /// </summary>
    public void ExtremeForm()
    {
        if(PlayerPrefs.GetInt("Coins") >= 1500f)
        {
            PlayerPrefs.SetInt("ExtremeForm", 1);
            ConsumeCoin(1500);
        }
    }

    /// <summary>
    /// Does not check the balance, so every caller checks first. It subtracts, saves to slot 0 or
    /// the slot in use, and in gameplay updates the coin text.
    /// </summary>
    void ConsumeCoin(int Value)
    {
        SL.TempCoin -= Value;
        if(InMenuScene == true)
        {
            SL.SaveFile(0);
        }
        else
        {
            SL.SaveFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);
            GameObject.Find("Canvas").GetComponent<ManagerUI>().CoinsText.text = SL.TempCoin.ToString();
        }
    }

    /// <summary>
    /// Plays the close sound, resets the PC selector state, clears the player's InMercant flag in
    /// gameplay, and deactivates this object. Opening the shop again goes through
    /// OpenMercantCanvas.
    /// </summary>
    public void ClosePannel()
    {
        if(InMenuScene == false)
        {
            MUI.PlaySound(2);
        }
        else
        {
            MM.PlaySound(2);
        }
        if(InMenuScene == false)
        {
            AtualItem = 0;
            InItemsPC = false;
            GameObject.Find("Player").GetComponent<Player>().InMercant = false;
            this.gameObject.SetActive(false);
        }
        else
        {
            AtualItem = 0;
            InItemsPC = false;
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Writes each upgrade price into child 0 of the button's "Price" child. A button is disabled
    /// when its counter equals exactly 1, and nothing here re-enables one. UpgradePrices[7] has no
    /// matching disable rule.
    /// </summary>
    public void ConfigureUpgradePrices()
    {
        ConfigStringPrices();
        for(int i = 0; i < UpgradeBtns.Length; i++)
        {

            UpgradeBtns[i].transform.Find("Price").GetChild(0).GetComponent<TextMeshProUGUI>().text = UpgradePrices[i].ToString();

            if(i == 0 && SL.TempLife == 1)
            {
                UpgradeBtns[i].interactable = false;
            }
            if(i == 1 && SL.TempMana == 1)
            {
                UpgradeBtns[i].interactable = false;
            }
            if(i == 2 && SL.TempGolden == 1)
            {
                UpgradeBtns[i].interactable = false;
            }
            if(i == 3 && SL.TempGoldenTLimit == 1)
            {
                UpgradeBtns[i].interactable = false;
            }
            if(i == 4 && SL.TempCoinDrop == 1)
            {
                UpgradeBtns[i].interactable = false;
            }
            if(i == 5 && SL.TempInvTime == 1)
            {
                UpgradeBtns[i].interactable = false;
            }
            if(i == 6 && SL.TempItemDrop == 1)
            {
                UpgradeBtns[i].interactable = false;
            }
        }
    }

    /// <summary>
    /// Writes ItemsPrices[i] into the "Price" label of each item button, so ItemsBtns must not be
    /// longer than six.
    /// </summary>
    public void ConfigureItemsPrices()
    {
        ConfigStringPrices();
        for(int i = 0; i < ItemsBtns.Length; i++)
        {
            ItemsBtns[i].transform.Find("Price").GetComponent<TextMeshProUGUI>().text = ItemsPrices[i].ToString(); 
        }
    }
}
