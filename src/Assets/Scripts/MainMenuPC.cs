using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class MainMenuPC : MonoBehaviour
{
    //Declarações de variável
    public MenuMapManager MMM;
    public GameObject Logo;

    public PlayerPrefsManager PPM;
    public int SetLevelA;

    bool InMainMenu;
    //parte de navegação do MM
    public GameObject[] OptionMainMenu;
    int AtualOption;
    public GameObject OptionChooserObj;
    public GameObject MainMenuGroup;

    //parte do new game
    public GameObject NewGamePannel;
    public GameObject ShopGroup;
    public GameObject WorldsGroup;
    public GameObject[] LevelsGroup;
    public GameObject ChooseLevelsGroup;
    public GameObject[] SlotsNG;
    public TMP_InputField[] TMPinputField;
    int InputFieldInUse;
    public bool InsertingName;

    //parte do continue game
    public GameObject ContinueGamePannel;
    public bool ContinuingGame;
    public GameObject[] Slots;
    public GameObject[] LevelReached;
    int SlotAtualContinue;
    public Image ChooserSlotObj;


    public int[] SlotIsEmpty;
    public bool ChoosingSlotOver;
    public Image SlotChooser;
    public int NSlotChooser;
    bool InsertingTest;

    //parte da troca de LevelMap
    public GameObject MapPannel;
    public GameObject ChosedLevelObj;
    bool InMap;
    int AtualMap;
    public int Level;
    public IndexLevels IL;

    bool PressControl;
    //variavel para percorrer o programa de save
    public SaveLoad SL;

    //parte dos sons
    public AudioSource ASource;
    public AudioClip[] UISounds;
    // Start is called before the first frame update
    void Start()
    {
        //sao todas as variaveis receberem o valores que será abordado durante toda a jornada do player
        PlayerPrefs.SetInt("CheckPoint", 0);
        PlayerPrefs.SetInt("FirstPlay", 1);
        InMainMenu = true;

        // Replaces any SL set in the inspector, so a SaveLoad component must sit on this same
        // GameObject.
        SL = GetComponent<SaveLoad>();

        //a variavel optionschooser receberá o valor do primeiro option
        OptionChooserObj.GetComponent<RectTransform>().localPosition = OptionMainMenu[AtualOption].GetComponent<RectTransform>().localPosition;
    }

    // Preenche os slots do new game com o nome e o nivel de cada save.
    void FillSlotsNG()
    {
        // Each LoadFile overwrites SL's Temporary fields, so every slot is read right after its
        // own load. SL is left holding slot 2's data.
        SL.LoadFile(0);
        SlotsNG[0].transform.Find("NameSlot").GetComponent<TextMeshProUGUI>().text = SL.TemporaryName;
        SlotsNG[0].transform.Find("Level").GetComponent<TextMeshProUGUI>().text = SL.TemporaryLevelReached.ToString();

        SL.LoadFile(1);
        SlotsNG[1].transform.Find("NameSlot").GetComponent<TextMeshProUGUI>().text = SL.TemporaryName;
        SlotsNG[1].transform.Find("Level").GetComponent<TextMeshProUGUI>().text = SL.TemporaryLevelReached.ToString();

        SL.LoadFile(2);
        SlotsNG[2].transform.Find("NameSlot").GetComponent<TextMeshProUGUI>().text = SL.TemporaryName;
        SlotsNG[2].transform.Find("Level").GetComponent<TextMeshProUGUI>().text = SL.TemporaryLevelReached.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        //Método que abordara todo o procedimento de escolha do mapa selecionado
        PressControl = false;
        // PressControl is cleared at the start of every frame, so it only blocks the handlers
        // further down this same frame. It keeps one Return or Escape press from acting again in
        // the screen it just opened.
        if (InMap == true && PressControl == false)
        {
            // Level is 1-based and capped at 33 and at the slot's TemporaryLevelReached. SL must
            // still hold the active slot's data here. Maps hold 11 levels each, so 11→12 moves
            // AtualMap 0→1 and 22→23 moves it 1→2.
            if (Input.GetKeyDown(KeyCode.RightArrow) == true && Level < 33 && Level < SL.TemporaryLevelReached)
            {
                if (Level == 11 || Level == 22)
                {
                    // There are three maps (0–2), so map 2 has no next map.
                    if (AtualMap < 2)
                    {
                        Level++;
                        AtualMap++;
                        MMM.SetMap(AtualMap, Level);
                        PlaySound(0);
                    }
                }
                else
                {
                    Level++;
                    MMM.SetMap(AtualMap, Level);
                    PlaySound(0);
                }
            }

            if (Input.GetKeyDown(KeyCode.LeftArrow) == true && Level > 1)
            {
                // Levels 12 and 23 are the first of maps 1 and 2, so stepping left from them also
                // steps back one map.
                if (Level == 12 || Level == 23)
                {
                    if (AtualMap > 0)
                    {
                        AtualMap--;
                        Level--;
                        MMM.SetMap(AtualMap, Level);
                        PlaySound(0);
                    }
                }
                else
                {
                    Level--;
                    MMM.SetMap(AtualMap, Level);
                    PlaySound(0);
                }
            }
            if (Input.GetKeyDown(KeyCode.Return) == true)
            {
                PressControl = true;
                PPM.SeTSlotInUse(PPM.SlotInUse);
                // IL.GetLe takes a zero-based index, so Level 1 becomes index 0.
                GoToLevel(Level - 1);
            }

            if (Input.GetKeyDown(KeyCode.Escape) == true)
            {
                PressControl = true;
                BackToMainMenu();
            }
        }
        // Método que implementara toda a seção de continuar a gameplay
        if (ContinuingGame == true && InMainMenu == false && PressControl == false)
        {
            if (Input.GetKeyDown(KeyCode.Escape) == true)
            {
                BackToMainMenu();
            }
            if (Input.GetKeyDown(KeyCode.Return) && PressControl == false)
            {
                PressControl = true;
                if (SlotAtualContinue == 0)
                {
                    SL.LoadFile(0);
                    PPM.SlotInUse = 0;
                    // The ranges do not overlap, so only one ShowMap runs: 1–11 gives map 0, 12–22
                    // gives map 1, and 23 or more gives map 2. An empty slot (0) also lands on map
                    // 0.
                    if (SL.TemporaryLevelReached < 12)
                    {
                        AtualMap = 0;
                        ShowMap(0);
                    }
                    if (SL.TemporaryLevelReached > 11 && SL.TemporaryLevelReached < 23)
                    {
                        AtualMap = 1;
                        ShowMap(1);
                    }
                    if (SL.TemporaryLevelReached >= 23)
                    {
                        AtualMap = 2;
                        ShowMap(2);
                    }
                }
                if (SlotAtualContinue == 1)
                {
                    SL.LoadFile(1);
                    PPM.SlotInUse = 1;
                    if (SL.TemporaryLevelReached < 12)
                    {
                        AtualMap = 0;
                        ShowMap(0);
                    }
                    if (SL.TemporaryLevelReached > 11 && SL.TemporaryLevelReached < 23)
                    {
                        AtualMap = 1;
                        ShowMap(1);
                    }
                    if (SL.TemporaryLevelReached >= 23)
                    {
                        AtualMap = 2;
                        ShowMap(2);
                    }
                }
                if (SlotAtualContinue == 2)
                {
                    SL.LoadFile(2);
                    PPM.SlotInUse = 2;
                    if (SL.TemporaryLevelReached < 12)
                    {
                        AtualMap = 0;
                        ShowMap(0);
                    }
                    if (SL.TemporaryLevelReached > 11 && SL.TemporaryLevelReached < 23)
                    {
                        AtualMap = 1;
                        ShowMap(1);
                    }
                    if (SL.TemporaryLevelReached >= 23)
                    {
                        AtualMap = 2;
                        ShowMap(2);
                    }
                }
            }

            // Three save slots, indices 0–2.
            if (Input.GetKeyDown(KeyCode.DownArrow) == true && SlotAtualContinue < 2)
            {
                PlaySound(0);
                SlotAtualContinue++;
                ChooserSlotObj.rectTransform.localPosition = Slots[SlotAtualContinue].GetComponent<RectTransform>().localPosition;
            }

            if (Input.GetKeyDown(KeyCode.UpArrow) == true && SlotAtualContinue > 0)
            {
                PlaySound(0);
                SlotAtualContinue--;
                ChooserSlotObj.rectTransform.localPosition = Slots[SlotAtualContinue].GetComponent<RectTransform>().localPosition;
            }
        }

        //método implementado para controlar a parte dos save
        if (InsertingName == true && PressControl == false)
        {
            if (Input.GetKeyDown(KeyCode.Escape) == true)
            {
                BackToMainMenu();
            }
        }

        //método para implementar todos os procedimentos de volta apos escolher o new game
        if (InMainMenu == true && PressControl == false)
        {
            //cada movimentação do slot vai ao longo de verificar qual o slot está selecionado.
            if (Input.GetKeyDown(KeyCode.DownArrow) == true && AtualOption < 1)
            {
                PlaySound(0);
                AtualOption++;
                OptionChooserObj.GetComponent<RectTransform>().localPosition = OptionMainMenu[AtualOption].GetComponent<RectTransform>().localPosition;
            }
            if (Input.GetKeyDown(KeyCode.UpArrow) == true && AtualOption > 0)
            {
                PlaySound(0);
                AtualOption--;
                OptionChooserObj.GetComponent<RectTransform>().localPosition = OptionMainMenu[AtualOption].GetComponent<RectTransform>().localPosition;
            }


            //caso o enter seja acionado e a opção seja 0 receberá o valor próximo método chamado Enter new game
            if (Input.GetKeyDown(KeyCode.Return) == true && AtualOption == 0)
            {
                // Set before EnterNewGame because that method calls ChooseSlotToOverwrite right
                // away, and the check at 282 calls it again this frame. Without it the same Return
                // would open a slot's name field at once.
                PressControl = true;
                EnterNewGame();
            }
            //caso o enter seja acionado e a option seja 1...
            if (Input.GetKeyDown(KeyCode.Return) == true && AtualOption == 1)
            {
                //vai ser chamado o método de ContinueGame
                ContinueGame();
            }

        }

        if (ChoosingSlotOver == true)
        {
            ChooseSlotToOverwrite();
        }

    }

    
    public void GoToLevel(int LevelInt)
    {
        // Needs an active GameObject named "LoadingObject" with a LoadingObject component.
        // GameObject.Find returns null when none exists, and this line then throws.
        GameObject.Find("LoadingObject").GetComponent<LoadingObject>().NextLevel = IL.GetLe(LevelInt);
        SceneManager.LoadScene("LoadingScene");
    }


    //método para voltar a tela do main menu
    public void BackToMainMenu()
    {
        PlaySound(2);
        Logo.SetActive(true);
        // Every return to the main menu puts the chooser back on the first option.
        AtualOption = 0;
        OptionChooserObj.GetComponent<RectTransform>().localPosition = OptionMainMenu[AtualOption].GetComponent<RectTransform>().localPosition;
        ContinueGamePannel.SetActive(false);
        NewGamePannel.SetActive(false);
        MapPannel.SetActive(false);
        InsertingName = false;
        ContinuingGame = false;
        InMap = false;
        InMainMenu = true;
        MainMenuGroup.SetActive(true);
    }

    public void EnterNewGame()
    {
        PlaySound(1);
        Logo.SetActive(false);
        FillSlotsNG();
        InMainMenu = false;
        NewGamePannel.SetActive(true);
        MainMenuGroup.SetActive(false);
        InsertingName = true;

        //esse loop for verificará qual dos 3 slots estão nulos
        for (int i = 0; i < 3; i++)
        {
            SL.LoadFile(i);
            //caso o save seja vazio e i observando o numero 0
            //o primeiro nameslot ficará ativo e também e o inputfield será dado como ativo... o break restringirá o não aparecimento dos campos restantes
            if (SL.TemporaryLevelReached == 0 && i == 0)
            {
                TMPinputField[i].gameObject.SetActive(true);
                TMPinputField[i].ActivateInputField();
                break;
            }
            //caso o save seja vazio e i observando o numero 1
            //o segundo nameslot ficará ativo e também e o inputfield será dado como ativo... o break restringirá o não aparecimento dos campos restantes
            if (SL.TemporaryLevelReached == 0 && i == 1)
            {
                TMPinputField[i].gameObject.SetActive(true);
                TMPinputField[i].ActivateInputField();
                break;
            }
            //caso o save seja vazio e i observando o numero 2
            //o terceiro nameslot ficará ativo e também e o inputfield será dado como ativo... o break restringirá o não aparecimento dos campos restantes
            if (SL.TemporaryLevelReached == 0 && i == 2)
            {
                TMPinputField[i].gameObject.SetActive(true);
                TMPinputField[i].ActivateInputField();
                break;
            }
        }

        //aqui o inputfieldNumero vai receber seu valor igual a 0.
        InputFieldInUse = 0;
        ChooseSlotToOverwrite();
    }

    public void ChooseSlotToOverwrite()
    {
        // Clears the InsertingName flag that EnterNewGame just set, so Escape while picking a slot
        // is handled only at 377.
        InsertingName = false;
        ChoosingSlotOver = true;
        SlotChooser.gameObject.SetActive(true);
        // While a name is being typed (InsertingTest), the arrows are locked so NSlotChooser stays
        // on the slot whose input field is open.
        if (Input.GetKeyDown(KeyCode.DownArrow) == true && NSlotChooser < 2 && InsertingTest == false)
        {
            PlaySound(0);
            NSlotChooser++;
            // Only the slot's y is copied; the chooser's x and z stay at 0.
            SlotChooser.GetComponent<RectTransform>().localPosition = new Vector3(0, SlotsNG[NSlotChooser].GetComponent<RectTransform>().localPosition.y, 0);
        }
        if (Input.GetKeyDown(KeyCode.UpArrow) == true && NSlotChooser > 0 && InsertingTest == false)
        {
            PlaySound(0);
            NSlotChooser--;
            SlotChooser.GetComponent<RectTransform>().localPosition = new Vector3(0, SlotsNG[NSlotChooser].GetComponent<RectTransform>().localPosition.y, 0);
        }

        if (Input.GetKeyDown(KeyCode.Escape) == true && PressControl == false)
        {
            PressControl = true;
            TMPinputField[NSlotChooser].gameObject.SetActive(false);
            SlotChooser.gameObject.SetActive(false);
            ChoosingSlotOver = false;
            InsertingTest = false;
            BackToMainMenu();
        }

        else if (Input.GetKeyDown(KeyCode.Return) == true && InsertingTest == true && PressControl == false)
        {
            PressControl = true;
            SL.DeleteSpecificSlot(NSlotChooser);
            SL.CreateDefaultSave(NSlotChooser);
            // The name and level are set after ErazeTemps so they are not wiped before SaveFile
            // writes the slot. Level 1 makes ShowMap open map 0 with the cursor on level 1.
            SL.ErazeTemps();
            SL.TemporaryName = TMPinputField[NSlotChooser].text;
            SL.TemporaryLevelReached = 1;
            SL.SaveFile(NSlotChooser);
            TMPinputField[NSlotChooser].gameObject.SetActive(false);
            SlotChooser.gameObject.SetActive(false);
            ChoosingSlotOver = false;
            InsertingTest = false;
            PPM.SlotInUse = NSlotChooser;
            InputFieldInUse = 0;
            AtualMap = 0;
            ShowMap(AtualMap);
        }

        else if (Input.GetKeyDown(KeyCode.Return) == true && InsertingTest == false && PressControl == false)
        {
            PlaySound(1);
            PressControl = true;
            InsertingTest = true;
            TMPinputField[NSlotChooser].gameObject.SetActive(true);
            TMPinputField[NSlotChooser].ActivateInputField();
            SlotChooser.gameObject.SetActive(false);
        }
    }

    public void ContinueGame()
    {
        PlaySound(1);
        Logo.SetActive(false);
        SL.LoadFile(0);
        Slots[0].transform.Find("NameSlotA").GetComponent<TextMeshProUGUI>().text = SL.TemporaryName;
        Slots[0].transform.Find("Level").GetComponent<TextMeshProUGUI>().text = SL.TemporaryLevelReached.ToString();
        SL.LoadFile(1);
        Slots[1].transform.Find("NameSlotB").GetComponent<TextMeshProUGUI>().text = SL.TemporaryName;
        Slots[1].transform.Find("Level").GetComponent<TextMeshProUGUI>().text = SL.TemporaryLevelReached.ToString();
        SL.LoadFile(2);
        Slots[2].transform.Find("NameSlotC").GetComponent<TextMeshProUGUI>().text = SL.TemporaryName;
        Slots[2].transform.Find("Level").GetComponent<TextMeshProUGUI>().text = SL.TemporaryLevelReached.ToString();

        InMainMenu = false;
        ContinuingGame = true;
        // SlotAtualContinue is never reset, so the cursor reopens on the last slot picked.
        ChooserSlotObj.rectTransform.localPosition = Slots[SlotAtualContinue].GetComponent<RectTransform>().localPosition;
       MainMenuGroup.SetActive(false);
        ContinueGamePannel.SetActive(true);
    }
    
    void ShowMap(int MapID)
    {
        PlaySound(1);
        InMap = true;
        ContinuingGame = false;
        InsertingName = false;
        MapPannel.SetActive(true);
        NewGamePannel.SetActive(false);
        ContinueGamePannel.SetActive(false);
        // The map cursor always starts at the highest level reached on the loaded slot.
        Level = SL.TemporaryLevelReached;
        MMM.SetMap(MapID, Level);
    }

    void PlaySound(int SoundID)
    {
        // The volume is read on every play, so changes to SFXVolume apply at once.
        // PlayerPrefs.GetFloat returns 0 when the key is missing, which makes the UI silent.
        ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
        // Sound indices as used here: 0 on cursor moves, 1 on entering a screen, 2 in
        // BackToMainMenu.
        ASource.PlayOneShot(UISounds[SoundID]);

    }
}
