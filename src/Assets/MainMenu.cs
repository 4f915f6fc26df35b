/*
 * Runs the main menu by switching which panel group is active: the main menu, cards, world select
 * and per-world level select. Progress comes from the SaveLoad component on the same object.
 * LoadFile(0) refreshes its temporary fields, and TemporaryLevelReached decides which world and
 * level buttons can be pressed. On the first run, Start stores default volumes and switches to a
 * cinematic scene. Level loads go through a scene object named LoadingObject, whose NextLevel is
 * set before the loading scene opens.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class MainMenu : MonoBehaviour
{
    public GameObject DeleteAllBtn;

    public GameObject MainMenuGroup;
    public GameObject CardsGroup;
    public GameObject WorldsGroup;
    public GameObject[] LevelsGroup;
    public GameObject ChooseLevelsGroup;
    public GameObject[] LevelBtnsA;
    public GameObject[] LevelBtnsB;
    public GameObject[] LevelBtnsC;
    
    public GameObject[] WorldsBtns;
    public Sprite GoldLevelBtn;

    public LevelsPlayerPrefs LPP;
    public SaveLoad SL;
    public AudioSource ASource;
    public AudioClip[] UISounds;

    public TextMeshProUGUI CoinsText;
    public GameObject BlackScreen;

    public GameObject PanelMercant;

    // Start is called before the first frame update
    void Start()
    {
        DeleteAllBtn.SetActive(false);
        // Places the black screen at its anchor. It is hidden at once unless the first-run branch
        // below is taken, so it shows only while the scene switches to the cinematic.
        BlackScreen.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);

        // GetInt returns 0 for a missing key, so this branch runs on a fresh install and again
        // after ResetAll wipes every key.
        if (PlayerPrefs.GetInt("FirstPlay") == 0)
        {
            PlayerPrefs.SetFloat("SFXVolume", 0.6f);
            PlayerPrefs.SetFloat("MusicVolume", 0.5f);

            if (GameObject.Find("LoadingObject")) { Destroy(GameObject.Find("LoadingObject")); }
            PlayerPrefs.SetInt("FirstPlay", 1);
            // LoadScene does not end Start, so the lines below still run in this frame before the
            // cinematic scene replaces this one.
            SceneManager.LoadScene("CinematicScene");
        }
        else
        {
            BlackScreen.SetActive(false);
        }

     
        ASource = GetComponent<AudioSource>();

        PlayerPrefs.SetInt("CheckPoint", 0);

        CardsGroup.SetActive(false);
        WorldsGroup.SetActive(false);
        LevelsGroup[0].SetActive(false);
        LevelsGroup[1].SetActive(false);
        LevelsGroup[2].SetActive(false);
        ChooseLevelsGroup.SetActive(false);

        SL = GetComponent<SaveLoad>();

        // Replaces any inspector-assigned CoinsText with the child named "Coins". It must come
        // before UpdateCoinsText, which writes to it.
        CoinsText = transform.Find("Coins").GetComponent<TextMeshProUGUI>();
        // UpdateCoinsText also calls LoadFile(0), so SL holds loaded progress before StartGame
        // reads TemporaryLevelReached without reloading.
        UpdateCoinsText();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void StartGame()
    {
        MainMenuGroup.SetActive(false);
        WorldsGroup.SetActive(true);

        // All three world buttons are disabled first, so the checks below only need to enable
        // buttons, never disable them.
        for (int i = 0; i < 3; i++)
        {
            WorldsBtns[i].GetComponent<Button>().interactable = false;
        }

        // The three ranges do not overlap. Below 12 unlocks world 0 only, 12 to 22 unlocks worlds
        // 0 and 1, and 23 or more unlocks all three. For example, a value of 15 enables the first
        // two buttons.
        if (SL.TemporaryLevelReached < 12)
        {
            WorldsBtns[0].GetComponent<Button>().interactable = true;
        }
        if (SL.TemporaryLevelReached >= 12 && SL.TemporaryLevelReached < 23)
        {
            WorldsBtns[0].GetComponent<Button>().interactable = true;
            WorldsBtns[1].GetComponent<Button>().interactable = true;
        }
        if (SL.TemporaryLevelReached >= 23)
        {
            WorldsBtns[0].GetComponent<Button>().interactable = true;
            WorldsBtns[1].GetComponent<Button>().interactable = true;
            WorldsBtns[2].GetComponent<Button>().interactable = true;
        }

    }

    public void MMenu()
    {
        LevelsGroup[0].SetActive(false);
        LevelsGroup[1].SetActive(false);
        LevelsGroup[2].SetActive(false);

        MainMenuGroup.SetActive(true);
        CardsGroup.SetActive(false);
        WorldsGroup.SetActive(false);
        LevelsGroup[0].SetActive(false);
        ChooseLevelsGroup.SetActive(false);
    }

    public void BackToChooseWorld()
    {
        MainMenuGroup.SetActive(false);
        CardsGroup.SetActive(false);
        LevelsGroup[0].SetActive(false);
        LevelsGroup[1].SetActive(false);
        LevelsGroup[2].SetActive(false);
        WorldsGroup.SetActive(true);

        // This repeats the unlock thresholds in StartGame, so a change to one copy must be made in
        // both.
        for (int i = 0; i < 3; i++)
        {
            WorldsBtns[i].GetComponent<Button>().interactable = false;
        }

        if (SL.TemporaryLevelReached < 12)
        {
            WorldsBtns[0].GetComponent<Button>().interactable = true;
        }
        if (SL.TemporaryLevelReached >= 12 && SL.TemporaryLevelReached < 23)
        {
            WorldsBtns[0].GetComponent<Button>().interactable = true;
            WorldsBtns[1].GetComponent<Button>().interactable = true;
        }
        if (SL.TemporaryLevelReached >= 23)
        {
            WorldsBtns[0].GetComponent<Button>().interactable = true;
            WorldsBtns[1].GetComponent<Button>().interactable = true;
            WorldsBtns[2].GetComponent<Button>().interactable = true;
        }

        LevelsGroup[0].SetActive(false);
        ChooseLevelsGroup.SetActive(false);
    }

    public void Cards()
    {
        MainMenuGroup.SetActive(false);
        CardsGroup.SetActive(true);
    }

    public void ChooseWorldA()
    {
        WorldsGroup.SetActive(false);
        LevelsGroup[0].SetActive(true);
        ConfigureLevelABtns();
        ChooseLevelsGroup.SetActive(true);
    }

    public void ChooseWorldB()
    {
        WorldsGroup.SetActive(false);
        LevelsGroup[1].SetActive(true);
        ConfigureLevelBBtns();
        ChooseLevelsGroup.SetActive(true);
    }

    public void ChooseWorldC()
    {
        WorldsGroup.SetActive(false);
        LevelsGroup[2].SetActive(true);
        ConfigureLevelCBtns();
        ChooseLevelsGroup.SetActive(true);
    }

    public void GoToLevel(string LevelName)
    {
        // Requires an object named LoadingObject with a LoadingObject component in the current
        // scene. The loading scene then reads NextLevel to decide what to open.
        GameObject.Find("LoadingObject").GetComponent<LoadingObject>().NextLevel = LevelName;

        SceneManager.LoadScene("LoadingScene");
    }

    public void ResetAll()
    {
        PlayerPrefs.DeleteAll();
        // Reloads the current scene through the loading scene. With every PlayerPrefs key deleted,
        // Start in the reloaded menu takes the first-run branch again.
        GameObject.Find("LoadingObject").GetComponent<LoadingObject>().NextLevel = SceneManager.GetActiveScene().name;
        SceneManager.LoadScene("LoadingScene");
    }

    private void ConfigureLevelABtns()
    {
        // Reloads saved data so the button states match the file, not values left over from an
        // earlier load.
        SL.LoadFile(0);
        for (int i = 0; i < 11; i++)
        {
            LevelBtnsA[i].GetComponent<Button>().interactable = false;
            // Button i unlocks when i is below TemporaryLevelReached. For example, a value of 3
            // enables buttons 0, 1 and 2.
            if (i < SL.TemporaryLevelReached)
            {
                LevelBtnsA[i].GetComponent<Button>().interactable = true;
            }
            // Only the first ten buttons have the child indicators. Button 10 gets only the
            // interactable state.
            if (i < 10)
            {
                for (int s = 0; s < 4; s++)
                {
                    LevelBtnsA[i].transform.GetChild(s).gameObject.SetActive(false);
                }
                // All four children are hidden first, then the first TempSigA[i] of them are
                // shown. For example, 2 shows children 0 and 1.
                for (int s = 0; s < SL.TempSigA[i]; s++)
                {
                    LevelBtnsA[i].transform.GetChild(s).gameObject.SetActive(true);
                }
                // Child 3 is driven by the TempPerA flag, apart from the count above.
                if (SL.TempPerA[i] == 1)
                {
                    LevelBtnsA[i].transform.GetChild(3).gameObject.SetActive(true);
                }
                // The gold sprite needs both the flag set and a count of exactly 3.
                if (SL.TempPerA[i] == 1 && SL.TempSigA[i] == 3)
                {
                    LevelBtnsA[i].GetComponent<Image>().sprite = GoldLevelBtn;
                }
            }
        }
    }

    private void ConfigureLevelBBtns()
    {
        SL.LoadFile(0);
        for (int i = 0; i < 11; i++)
        {
            LevelBtnsB[i].GetComponent<Button>().interactable = false;
            // World B's buttons are offset by 11. For example, a reached value of 12 (the world B
            // unlock) enables only button 0, and a value of 15 enables buttons 0 to 3.
            if (i < SL.TemporaryLevelReached - 11)
            {
                LevelBtnsB[i].GetComponent<Button>().interactable = true;
            }
            if (i < 10)
            {
                for (int s = 0; s < 4; s++)
                {
                    LevelBtnsB[i].transform.GetChild(s).gameObject.SetActive(false);
                }
                for (int s = 0; s < SL.TempSigB[i]; s++)
                {
                    LevelBtnsB[i].transform.GetChild(s).gameObject.SetActive(true);
                }
                if (SL.TempPerB[i] == 1)
                {
                    LevelBtnsB[i].transform.GetChild(3).gameObject.SetActive(true);
                }
                if (SL.TempPerB[i] == 1 && SL.TempSigB[i] == 3)
                {
                    LevelBtnsB[i].GetComponent<Image>().sprite = GoldLevelBtn;
                }
            }
        }
    }

    private void ConfigureLevelCBtns()
    {
        SL.LoadFile(0);
        for (int i = 0; i < 11; i++)
        {
            LevelBtnsC[i].GetComponent<Button>().interactable = false;
            // World C's offset is 22. A reached value of 23 (the world C unlock) enables button 0
            // only.
            if (i < SL.TemporaryLevelReached - 22)
            {
                LevelBtnsC[i].GetComponent<Button>().interactable = true;
            }
            if (i < 10)
            {
                for (int s = 0; s < 4; s++)
                {
                    LevelBtnsC[i].transform.GetChild(s).gameObject.SetActive(false);
                }
                for (int s = 0; s < SL.TempSigC[i]; s++)
                {
                    LevelBtnsC[i].transform.GetChild(s).gameObject.SetActive(true);
                }
                if (SL.TempPerC[i] == 1)
                {
                    LevelBtnsC[i].transform.GetChild(3).gameObject.SetActive(true);
                }
                if (SL.TempPerC[i] == 1 && SL.TempSigC[i] == 3)
                {
                    LevelBtnsC[i].GetComponent<Image>().sprite = GoldLevelBtn;
                }
            }
        }
    }
    public void PlaySound(int SoundID)
    {
        // The volume is read from PlayerPrefs on every call, so a changed SFX setting applies to
        // the next sound. SoundID indexes UISounds.
        ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
        ASource.PlayOneShot(UISounds[SoundID]);
    }

    public void UpdateCoinsText()
    {
        // Reloads the file first, so the text shows the saved coin total rather than a cached one.
        SL.LoadFile(0);
        CoinsText.text = SL.TempCoin.ToString();
    }
}
