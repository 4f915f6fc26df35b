/*
 * Runs a card shop screen. ChooseCard records a card number and opens the confirmation panel.
 * BuyCard spends 1500 saved coins on card 1, 2 or 5, stores a flag in PlayerPrefs, then starts a
 * flip of the principal card. While AnimatingCard is set, Update keeps calling AnimateCard, which
 * shrinks the x scale from 0.3 to -0.3, swaps in the front sprite once the scale turns negative,
 * and finally reveals the item for the chosen card. BackToCardsMenu undoes the flip and the
 * reveal.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class CardsMenu : MonoBehaviour
{
    public GameObject[] ArrayCards;
    public GameObject[] Items;
    public GameObject PrincipalCard;
    public GameObject ConfirmPannel;
    public GameObject Cost;
    public GameObject BuyBtn;
    bool AnimatingCard;
    /// <summary>
    /// One-based card number set by ChooseCard; Items and ArrayCards are indexed with it minus one.
    /// </summary>
    int CardChosed;
    public Sprite FrontCard;
    public Sprite BackCard;
    int HeartIncrease;
    int ManaIncrease;
    int Coins;
    public TextMeshProUGUI CoinsText;
    void Start()
    {
        HeartIncrease = PlayerPrefs.GetInt("HeartIncrease");
        ManaIncrease = PlayerPrefs.GetInt("ManaIncrease");
        Coins = PlayerPrefs.GetInt("Coins");
        CoinsText.text = Coins.ToString();
        ConfirmPannel.SetActive(false);
    }

    void Update()
    {
        if(AnimatingCard == true)
        {
            AnimateCard();
        }
    }

    public void ChooseCard(int C)
    {
        CardChosed = C;
        ConfirmCard();
    }

    public void ConfirmCard()
    {
        ConfirmPannel.SetActive(true);
    }

    public void BuyCard()
    {
        Cost.SetActive(false);
        BuyBtn.SetActive(false);
        // Each purchase needs at least 1500 coins, so 1600 leaves 100, and the new total is saved
        // to Coins at once. Any other card number, or too few coins, spends nothing.
        if(CardChosed == 1 && Coins >= 1500)
        {
            PlayerPrefs.SetInt("HeartIncrease", 1);
            Coins = Coins - 1500;
            CoinsText.text = Coins.ToString();
            PlayerPrefs.SetInt("Coins", Coins);
        }
        if(CardChosed == 2 && Coins >= 1500)
        {
            PlayerPrefs.SetInt("ManaIncrease", 1);
            Coins = Coins - 1500;
            CoinsText.text = Coins.ToString();
            PlayerPrefs.SetInt("Coins", Coins);
        }
        if(CardChosed == 5 && Coins >= 1500)
        {
            PlayerPrefs.SetInt("GoldenTimeIncrease", 1);
            Coins = Coins - 1500;
            CoinsText.text = Coins.ToString();
            PlayerPrefs.SetInt("Coins", Coins);
        }
        // The flip starts whether or not a purchase went through.
        AnimateCard();
    }

    public void RevelItem(int Item)
    {
        if(Item == 1)
        {
            Items[Item - 1].SetActive(true);
        }
        if(Item == 2)
        {
            Items[Item - 1].SetActive(true);
        }
        if(Item == 5)
        {
            Items[Item - 1].SetActive(true);
        }
    }

    public void AnimateCard()
    {
        AnimatingCard = true;
        // At 5 units per second the flip covers 0.6 units in about 0.12 seconds. The sprite swaps
        // after about 0.06 seconds, when x passes zero.
        if(PrincipalCard.transform.localScale.x > -0.3f)
        {
            PrincipalCard.transform.localScale = new Vector3(PrincipalCard.transform.localScale.x - 5 * Time.deltaTime, 0.3f, 1);
        }
        else
        {
            RevelItem(CardChosed);
            PrincipalCard.transform.localScale = new Vector3(-0.3f, 0.3f, 1);
            AnimatingCard = false;
        }
        if(PrincipalCard.transform.localScale.x < 0)
        {
            PrincipalCard.GetComponent<Image>().sprite = FrontCard;
        }
    }

    public void BackToCardsMenu()
    {
        BuyBtn.SetActive(true);
        ConfirmPannel.SetActive(false);
        ArrayCards[0].GetComponent<Card>().Start();
        ArrayCards[1].GetComponent<Card>().Start();
        ArrayCards[4].GetComponent<Card>().Start();
        PrincipalCard.transform.localScale = new Vector3(0.3f, 0.3f, 1);
        PrincipalCard.GetComponent<Image>().sprite = BackCard;
        // CardChosed must be 1 or more here, since it is turned into an index.
        Items[CardChosed - 1].SetActive(false);
    }
}
