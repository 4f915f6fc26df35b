/*
 * A menu card that, in Start, takes the CardsMenu from its parent object. If the PlayerPrefs flag
 * that matches its CardValue (1, 2 or 5) equals 1, the card disables its button, shows the
 * parent's FrontCard sprite and reveals Symbol. ChooseIt hands CardValue to CardsMenu.ChooseCard.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Card : MonoBehaviour
{
	#region Variables

	//PUBLIC VARIABLES
	private CardsMenu CM;
	public int CardValue;
	#endregion
	public GameObject Symbol;
    #region BuiltIn Methods
    /// <summary>
    /// Start is called just once before the first Update frame
    /// </summary>
    public void Start()
	{
        // The parent must carry a CardsMenu; ChooseIt uses this same reference, so CM is still
        // null if ChooseIt runs before Start.
        CM =transform.parent.GetComponent<CardsMenu>();
		if (CardValue==1 && PlayerPrefs.GetInt("HeartIncrease") ==1)
        {
			GetComponent<Button>().enabled = false;
			GetComponent<Image>().sprite = CM.FrontCard;
			Symbol.SetActive(true);
		}
		if (CardValue == 2 && PlayerPrefs.GetInt("ManaIncrease") == 1)
		{
			GetComponent<Button>().enabled = false;
			GetComponent<Image>().sprite = CM.FrontCard;
			Symbol.SetActive(true);
		}
		if (CardValue == 5 && PlayerPrefs.GetInt("GoldenTimeIncrease") == 1)
		{
			GetComponent<Button>().enabled = false;
			GetComponent<Image>().sprite = CM.FrontCard;
			Symbol.SetActive(true);
		}
	}

	public void ChooseIt()
    {
		CM.ChooseCard(CardValue);
    }
	#endregion
}
