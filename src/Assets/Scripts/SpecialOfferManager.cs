/*
 * Decides which of four offer panels to present and handles the pause around it. Only offer 3 is
 * ever made visible; any other ID pauses and then undoes that pause one frame later.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialOfferManager : MonoBehaviour {
    public ManagerUI MUI;
    public GameObject[] Offers;
    public float[] OfferPrice;
    public Button BuyButton;
    public int IDOfferToShow;
    public SaveLoad SL;
    public bool CanCloseOffer;

    void Start(){
    }

    void LateUpdate(){
        //Ao descoberta de um bug, é chamado no menu.
        if (CanCloseOffer == true){
            CanCloseOffer = false;
            MUI.GetComponent<PauseManager>().Return();
            gameObject.SetActive(false);
        }
    }

    public void Config(){
        // Offer 3 is chosen only when all three SL temporary counts are zero. Otherwise the
        // integer Random.Range yields 0, 1 or 2, never 3.
        if (SL.TempLife == 0 && SL.TempMana == 0 && SL.TempGolden == 0){
            IDOfferToShow = 3;
        }
        else IDOfferToShow = Random.Range(0, 3);
        GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
    }

    public void ShowOffer(int IDOffer){
        MUI.GetComponent<PauseManager>().AcessMenu();
        Offers[0].SetActive(false);
        Offers[1].SetActive(false);
        Offers[2].SetActive(false);
        Offers[3].SetActive(false);
        // Any other ID leaves every panel hidden and sets CanCloseOffer, so LateUpdate resumes the
        // game and deactivates this object on the same frame.
        if (IDOffer == 3) Offers[3].SetActive(true);
        else CanCloseOffer = true;
    }

    public void BuyOffer(){
        CloseOffer();
    }
    public void CloseOffer(){
        MUI.GetComponent<PauseManager>().Return();
        gameObject.SetActive(false);
    }

    void Update(){
    }
}
