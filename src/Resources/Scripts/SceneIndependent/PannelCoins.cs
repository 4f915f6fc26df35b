/*
 * Shop buttons call the public methods, which add a fixed number of coins to the saved "Coins"
 * value in PlayerPrefs and then rewrite the coin label on the Canvas's ManagerUI. When
 * VersionManager reports PC, the panel hides itself at start.
 */
using UnityEngine;

public class PannelCoins : MonoBehaviour {
    // Use this for initialization
    void Start () {
        if (GameObject.Find ("VersionManager").GetComponent<VersionManager> ().PC) {
            this.gameObject.SetActive (false);
        }
    }

    // Update is called once per frame
    void Update () {

    }

    //Funções que são chamadas pelos botões da loja:
    //Cada uma dá + moedas para o jogador:
    public void BuyThousandCoins () {
        // GetInt returns 0 when "Coins" was never saved, so a first purchase stores exactly 1000.
        PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + 1000);
        // Saving does not touch the label, so each purchase refreshes it right after writing.
        AtualizeCoinsUI();
    }

    public void BuyFiveThousandCoins () {
        PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + 5000);
        AtualizeCoinsUI();
    }

    public void BuyFiveteenThousandCoins () {
        PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + 15000);
        AtualizeCoinsUI();
    }

    public void BuyFourtyThousandCoins () {
        PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + 40000);
        AtualizeCoinsUI();
    }

    public void BuyHundredThousandCoins () {
        PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + 100000);
        AtualizeCoinsUI();
    }

    public void BuyFiveHundredThousandCoins () {
        PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + 500000);
        AtualizeCoinsUI();
    }

    public void AtualizeCoinsUI()
    {
        // Reads the saved value back instead of taking one, so it shows whatever was last stored.
        GameObject.Find("Canvas").GetComponent<ManagerUI>().CoinsText.text = PlayerPrefs.GetInt("Coins").ToString();
    }

}
