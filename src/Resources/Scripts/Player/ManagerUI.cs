using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class ManagerUI : MonoBehaviour {
    //Variáveis do efeito que passa nas molduras do ping e do hp quando a uma mudança nelas:
    public Image LifeMoldure;
    public Image ManaMoldure;
    public Image GoldenMoldure;
    public Image WeaponMoldure;
    public Image SpellMoldure;
    public Sprite WhiteMoldure;
    public Sprite NormalMoldure;
    public float TimeChangeWeapon;
    public float TimeChangeSpell;
    private int ChangeWeaponK;
    private int ChangeSpellK;
    [HideInInspector]
    public int NBlinkChange;
    //Icones:
    public Sprite[] SpellIcon;
    public Sprite[] WeaponIcon;
    public int AtualSpell;
    public int AtualWeapon;
    //Barras de vida:
    public Image LifeBar;
    public Image ManaBar;
    public GameObject[] Hearts;
    public Image ManaGroup;
    public Image[] Manas;
    public Image[] GoldenIcons;
    private int i;
    //Vars usadas para manter a comunicação entre a cena e o gerenciador de UI (ManagerUI.cs)
    [HideInInspector]
    public int Life;
    [HideInInspector]
    public Player P;
    [HideInInspector]
    public GameObject PannelVictory;
    //Pannel que mostra o mercador:
    public GameObject PannelMercant;
    //Pannel que mostra o pause:
    public GameObject PannelPause;
    //Mensagem que é mostrada quando uma chave é coletada:
    public GameObject Message;
    //Arrays que armazenam as ids de quais personagens foram salvos por cena:
    public GameObject[] Prisioners;
    public Sprite[] PrisionersSprites;
    public Sprite[] LifeMoldures;
    public Sprite[] ManaLines;
    public Sprite[] GoldenMoldures;

    public int PrisionerA;//Cenas 2 a 11;
    [HideInInspector]
    public int PrisionerB;//Cenas 12 a 21;
    [HideInInspector]
    public int PrisionerC;//Cenas 22 a 31;

    //Se o jogar tiver no baú de prêmio, ele pega para não poder pegar o prêmio, no caso de cair na cena novamente:
    [HideInInspector]
    public bool GetBau;
    public GameObject Bau;

    //Interface das moedas:
    [HideInInspector]
    public int Coins;
    [HideInInspector]
    public TextMeshProUGUI CoinsText;
    private TextMeshProUGUI CoinsFinal;
    private TextMeshProUGUI FinalTime;
    private TextMeshProUGUI KilledMonsters;

    //Array com as imagens dos botões para controller:
    public Sprite[] ImageBtnNext;
    public Sprite[] ImageBtnRestart;
    public Sprite[] ImageBtnMenu;

    //Var que guarda o botão de tiro para controle com touch em celulares:
    private GameObject ShootBtn;
    private GameObject GoldenBtn;
    //Var que guarda a imagem preta no início do jogo:
    private GameObject BlackFade;
    private float TimeFade;

    //Var para exibir a interface na caverna, para mostrar chaves necessárias para pegar os itens bônus:
    public bool InCave;
    //Var que mostra as chaves do mesmo personagem:
    public GameObject Keys;
    public int KeysNumber;
    public TextMeshProUGUI KeysText;
    public bool PCVersion;
    //Vars para mostrar quando um ité bonus foi coletado:
    private GameObject DisplaySpecialItems;
    public Image[] CollectedObjs;
    [HideInInspector]
    public int EvilSymbolCollecteds;
    [HideInInspector]
    public bool PersonRescued;
    private int TypeItemCollected;
    private float TimeSpecialItem;
    public Material WhiteMaterial;
    private float EffectTime;
    private Material NormalMaterial;

    //Var que mostra a interface de level completed:
    public bool LevelCompleted;
    public float TimeLevelCompleted;
    private float Tempo;
    public int NKilledMonster;
    private GameObject SpecialItemsVP;
    private VersionManager VM;
    public GameObject TutorialCave;

    //Var que mostra a barra de vida dos Bosses:
    public GameObject LifeBoss;

    //Sons:
    public AudioSource ASource;
    public AudioClip[] UISounds;

    public SaveLoad SL;

    public TextMeshProUGUI NArrowText;

    //Referencia do gameobject da oferta especial:
    public GameObject PanelSpecialOffer;
    public bool ShowPanelSpecialOffer;
    
    /// <summary>
    /// The save is loaded in Awake so SL's values are ready before any Start reads them, this one
    /// included.
    /// </summary>
    void Awake () {
        SL = GetComponent<SaveLoad> ();
        GetComponent<SaveLoad> ().LoadFile (GetComponent<PlayerPrefsManager> ().SlotInUse);
    }
    void Start () {
        Tempo = 0;
        // The inspector sprite of the weapon frame is the "normal" frame for both the weapon and
        // the spell blink. The toggles compare against it.
        NormalMoldure = WeaponMoldure.sprite;
        // Read from the inspector-assigned array before the loop below replaces its entries.
        // EvilSymbolCollecteds is used as the index here, so it must be a valid slot at this
        // point.
        NormalMaterial = CollectedObjs[EvilSymbolCollecteds].GetComponent<Image > ().material;
        //Pegando as referências dos objetos:
        Keys = transform.Find ("Keys").gameObject;
        KeysText = Keys.transform.GetChild (0).gameObject.GetComponent<TextMeshProUGUI> ();
        Keys.SetActive (false);
        //Buscando o texto das moedas:
        CoinsText = GameObject.Find ("Canvas/Coins").GetComponentInChildren<TextMeshProUGUI> ();
        CoinsFinal = GameObject.Find ("Canvas/PannelVictory/Background/Coins/CoinsFinal").GetComponentInChildren<TextMeshProUGUI> ();
        FinalTime = GameObject.Find ("Canvas/PannelVictory/Background/Time/FinalTime").GetComponentInChildren<TextMeshProUGUI> ();
        KilledMonsters = GameObject.Find ("Canvas/PannelVictory/Background/Monsters/KilledMonsters").GetComponentInChildren<TextMeshProUGUI> ();
        SpecialItemsVP = GameObject.Find ("Canvas/PannelVictory/SpecialItems");
        Message = transform.Find ("Message").gameObject;
        PannelVictory = gameObject.transform.Find ("PannelVictory").gameObject;
        PannelVictory.SetActive (false);

        // All three are reset to -1 on every scene start, whatever the inspector holds.
        PrisionerA = -1;
        PrisionerB = -1;
        PrisionerC = -1;
        VM = GameObject.Find ("VersionManager").GetComponentInChildren<VersionManager> ();
        TutorialCave.SetActive(false);

        //Tela preta no começo:
        BlackFade = transform.Find ("BlackFade").gameObject;
        //Colocar elementos de interface nas posições corretas:
        PannelVictory.GetComponent<RectTransform> ().localPosition = new Vector3 (0, 0, 0);
        PannelMercant.GetComponent<RectTransform> ().localPosition = new Vector3 (0, 0, 0);
        PannelPause.GetComponent<RectTransform> ().localPosition = new Vector3 (0, 0, 0);
        BlackFade.GetComponent<RectTransform> ().localPosition = new Vector3 (0, 0, 0);
        TutorialCave.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0, 80, 0);
        //Interface de caverna:
        DisplaySpecialItems = transform.Find ("SpecialItems").gameObject;
        // Needs SpecialItems to have at least four children and CollectedObjs to have at least
        // four slots: slot 0 is the person and slots 1 to 3 are the symbols.
        for (i = 0; i < 4; i++) {
            CollectedObjs[i] = DisplaySpecialItems.transform.GetChild (i).GetComponent<Image> ();
            CollectedObjs[i].gameObject.SetActive (false);
        }
        DisplaySpecialItems.GetComponent<RectTransform> ().localPosition = new Vector3 (0, 81.3f, 0);
        DisplaySpecialItems.SetActive (false);
        LifeMoldure = transform.Find ("LifeMoldure").GetComponent<Image> ();
        //Se estiver na cena final, fecha o pannel do mercador:
        if (!GameObject.Find ("Mercant")) {
            PannelMercant.SetActive (false);
        }

        // Fully opaque black; a TimeFade above 0 is what makes Update start the fade.
        BlackFade.GetComponent<Image> ().color = new Color (0, 0, 0, 1);
        TimeFade = 0.001f;

        CoinsText.text = SL.TempCoin.ToString();

        this.LifeBoss = transform.Find("LifeBoss").gameObject;

        this.LifeBoss.gameObject.SetActive(false);



        NArrowText = WeaponMoldure.transform.Find("NArrow").GetComponent<TextMeshProUGUI>();
        NArrowText.gameObject.SetActive(false);
        
        //Guarda a referência do script Player na variável P:
        P = GameObject.FindGameObjectWithTag ("Player").GetComponent<Player> ();
        //Configurar interface do jogador
        ConfigureUI ();
    }

    void LateUpdate()
    {
        //Caso tenha alcançado a fase 3 ou mais, mostra a oferta especial:
        if(this.ShowPanelSpecialOffer == false && SL.TemporaryLevelReached >= 3)
        {
            print("eita");
            this.ShowPanelSpecialOffer = true;
            BlackFade.SetActive(false);
            PanelSpecialOffer.SetActive(true);
            PanelSpecialOffer.GetComponent<SpecialOfferManager>().Config();
            PanelSpecialOffer.GetComponent<SpecialOfferManager>().ShowOffer(PanelSpecialOffer.GetComponent<SpecialOfferManager>().IDOfferToShow);
        }
    }
    
    void Update () {

      

        //Se não tiver completado o level conta o tempo:
        if (this.LevelCompleted == false) {
            Tempo += Time.deltaTime;
        }
        //Se o level tiver sido completado exibe o pannel de vitória:
        else {
            // Plays only on the first completed frame, so TimeLevelCompleted must be 0 when
            // LevelCompleted turns true.
            if (TimeLevelCompleted == 0) {
                //Tocar o som da vitória:
                PlaySound (3);
            }
            TimeLevelCompleted += Time.deltaTime;
            if (TimeLevelCompleted >= 1.5f) {
                // The activeSelf check makes ConfigureVictoryPannel, and the save it writes, run
                // only once per completion.
                if (!PannelVictory.activeSelf) {
                    PannelVictory.SetActive (true);
                    ConfigureVictoryPannel ();
                }
                //Se apertar Enter ou o botão 2 do joystick:
                if ((Input.GetKey (KeyCode.Return) || Input.GetButtonDown ("JoystickFire2"))) {
                    SceneManager.LoadScene ("LoadingScene");
                }
                //Se apertar D ou o botão 1 do joystick, reinicia a fase:
                if ((Input.GetKey (KeyCode.D) || Input.GetButtonDown ("JoystickFire1"))) {
                    //Passar o nome da próxima cena:
                    GameObject.Find ("LoadingObject").GetComponent<LoadingObject> ().NextLevel = SceneManager.GetActiveScene ().name;
                    SceneManager.LoadScene ("LoadingScene");
                }
                //Se apertar Esc ou o botão 3 do joystick, volta ao menu:
                if ((Input.GetKey (KeyCode.Escape) || Input.GetButtonDown ("JoystickFire3"))) {
                    GameObject.Find ("LoadingObject").GetComponent<LoadingObject> ().NextLevel = "Menu";
                    SceneManager.LoadScene ("LoadingScene");
                }
            }
        }

        if (this.TimeFade > 0) {
            FadeBlack ();
        }
        // The button shows only on mobile and only while P.Golden is above 0. The second check
        // hides it on any platform once the count drops below 1.
        if (P.Golden > 0 && this.PCVersion == false) {
            GoldenBtn.SetActive (true);
        }
        if (P.Golden < 1) {
            GoldenBtn.SetActive (false);
        }

        //Animação dos itens especiais:
        if (TimeSpecialItem > 0) {
            CollectSpecialItem (TypeItemCollected);
        }
        //Animação do blink que mostra que o player pegou uma spell diferente:
        if (this.TimeChangeSpell != 0) {
            AnimationChangeSpell (NBlinkChange);
        }
        //Animação do blink que mostra que o player pegou uma weapon diferente:
        if (this.TimeChangeWeapon != 0) {
            AnimationChangeWeapon (NBlinkChange);
        }

    }

    //Faz a animação da tela preta no início da fase
    void FadeBlack () {

        // At four times real time the alpha goes from 1 to 0 in about 0.25 s. Resetting to 0 stops
        // Update from calling this again.
        this.TimeFade += Time.deltaTime * 4;
        if (this.TimeFade <= 1) {
            BlackFade.GetComponent<Image> ().color = new Color (0, 0, 0, 1 - this.TimeFade);
        } else {
            BlackFade.GetComponent<Image> ().color = new Color (0, 0, 0, 0);
            BlackFade.SetActive (false);
            this.TimeFade = 0;
        }

    }

    //Anima a mudança de weapon:
    public void AnimationChangeWeapon (int NBlink) {

        // Update calls this every frame while the timer is nonzero. Only an outside start value of
        // exactly 0.0001f shows the white frame at once; the restarts below use 0.001f, which
        // keeps the timer nonzero without repeating this step.
        if (this.TimeChangeWeapon == 0.0001f) {
            this.WeaponMoldure.sprite = this.WhiteMoldure;
        }

        this.TimeChangeWeapon += Time.deltaTime;
        // Each toggle takes just over 0.1 s, so NBlink counts toggles rather than full blinks.
        // With NBlink 6 there are six swaps over about 0.6 s, and the frame is then forced back to
        // normal.
        if (this.TimeChangeWeapon > 0.1f) {
            //Alterar o sprite do aro:
            this.WeaponMoldure.transform.GetChild (0).GetComponent<Image> ().sprite = this.WeaponIcon[AtualWeapon];
            if (this.WeaponMoldure.sprite == this.NormalMoldure) {
                this.WeaponMoldure.sprite = this.WhiteMoldure;
            } else {
                this.WeaponMoldure.sprite = this.NormalMoldure;
            }
            this.TimeChangeWeapon = 0.001f;
            ChangeWeaponK++;

            if (ChangeWeaponK >= NBlink) {
                ChangeWeaponK = 0;
                this.TimeChangeWeapon = 0;
                this.WeaponMoldure.sprite = this.NormalMoldure;
            }
        }

    }

    //Anima a mudança de Spell
    public void AnimationChangeSpell (int NBlink) {
        // Same sentinel scheme as the weapon blink. Both animations read the shared NBlinkChange,
        // so they blink the same number of times.
        if (this.TimeChangeSpell == 0.0001f) {
            this.SpellMoldure.sprite = this.WhiteMoldure;
        }
        this.TimeChangeSpell += Time.deltaTime;
        if (this.TimeChangeSpell > 0.1f) {
            this.SpellMoldure.transform.GetChild (0).GetComponent<Image> ().sprite = this.SpellIcon[AtualSpell];
            if (this.SpellMoldure.sprite == this.NormalMoldure) {
                this.SpellMoldure.sprite = this.WhiteMoldure;
            } else {
                this.SpellMoldure.sprite = this.NormalMoldure;
            }
            this.TimeChangeSpell = 0.001f;
            ChangeSpellK++;
            if (ChangeSpellK >= NBlink) {
                ChangeSpellK = 0;
                this.SpellMoldure.sprite = this.NormalMoldure;
                this.TimeChangeSpell = 0;
            }
        }
    }

    //Muda a interface de acordo com quantos Goldens o Player tem.
    public void ConfigureGolden (int GoldenNumber) {
        if (this.GetComponent<SaveLoad> ().TempGolden == 1) {
            this.transform.Find ("GoldenMoldure").GetComponent<Image> ().sprite = this.GoldenMoldures[1];
        } else {
            this.transform.Find ("GoldenMoldure").GetComponent<Image> ().sprite = this.GoldenMoldures[0];
        }

        // Exactly three icons are reset. A GoldenNumber above 3 would index past the array, and 0
        // or less shows none.
        this.GoldenIcons[0].gameObject.SetActive (false);
        this.GoldenIcons[1].gameObject.SetActive (false);
        this.GoldenIcons[2].gameObject.SetActive (false);
        for (i = 0; i < GoldenNumber; i++) {
            this.GoldenIcons[i].gameObject.SetActive (true);
        }
    }

    //Atualiza a quantidade de mana:
    public void ConsumeMana (int AtualQuantity) {
        //Se o player não tiver spell, não faz nada:
        if (!P) {
            P = GameObject.FindGameObjectWithTag ("Player").GetComponent<Player> ();
        }
        if (P.SpellAquired > -1) {
            //Se não tiver a referência do botão de tiro, encontra-a:
            if (!this.ShootBtn) {
                this.ShootBtn = this.gameObject.transform.Find ("ShootBtn").gameObject;
            }
            if (this.GetComponent<SaveLoad> ().TempMana == 1) {
                this.transform.Find ("ManaMoldure").GetComponent<Image> ().sprite = this.ManaLines[1];
            } else {
                this.transform.Find ("ManaMoldure").GetComponent<Image> ().sprite = this.ManaLines[0];
            }
            if (AtualQuantity >= 0) {
                // A value of 3 fills the bar (scale 1). A value of 4, as set by UpgradeChar, gives
                // about 1.33. Negative values are ignored and leave the previous width.
                ManaBar.rectTransform.localScale = new Vector3 (0.333333f * AtualQuantity, 1, 1);
            }
            // The mobile shoot button is shown only while ManaIndex is 0 or more; on PC it is
            // always hidden.
            if (P.ManaIndex >= 0 && this.PCVersion == false) {
                ShootBtn.SetActive (true);
            }
            if (P.ManaIndex < 0 || this.PCVersion == true) {
                ShootBtn.SetActive (false);
            }

        }
        //Se não possuir spell:
        else {
            if (this.ShootBtn) {
                ShootBtn.SetActive (false);
            }
        }
    }

    //Função que configura a interface de acordo com a vida do jogar:
    public void ConfigureLife (float LifeNumber) {
        if (this.GetComponent<SaveLoad> ().TempLife == 1) {
            this.transform.Find ("LifeMoldure").GetComponent<Image> ().sprite = this.LifeMoldures[1];
        } else {
            this.transform.Find ("LifeMoldure").GetComponent<Image> ().sprite = this.LifeMoldures[0];
        }
        if (LifeNumber >= 0) {
            // Same scale as the mana bar: 3 life gives scale 1 and 4 gives about 1.33. A negative
            // value keeps the last width.
            this.LifeBar.rectTransform.localScale = new Vector3 (0.333333f * LifeNumber, 1, 1);
        }
    }

    //Função que mostra na tela os itens especiais coletados:
    //0 é pra mostrar a porcentagem de caça-niqueis e 1 a da pessoa:
    public void CollectSpecialItem (int TypeItem) {
        // Update keeps calling this with the stored type while TimeSpecialItem > 0. Only the first
        // call, at 0, counts an item; a call during the animation only changes which icon blinks.
        TypeItemCollected = TypeItem;
        //Iniciar animação que move a interface:
        if (TimeSpecialItem == 0) {
            this.DisplaySpecialItems.SetActive (true);
            if (TypeItem == 0) {
                // The count is raised before indexing, so symbols use slots 1 to 3 and slot 0
                // belongs to the rescued person. A fourth symbol would index past the four slots.
                this.EvilSymbolCollecteds++;
                this.CollectedObjs[this.EvilSymbolCollecteds].gameObject.SetActive (true);

            } else {
                this.PersonRescued = true;
                this.CollectedObjs[0].gameObject.SetActive (true);
            }
            TimeSpecialItem = 0.001f;
        }
        //Animar os itens:
        if (this.TimeSpecialItem > 0) {
            if (TypeItem == 0) {
                // The icon blinks with a 0.25 s period: normal material for the first 0.125 s,
                // then white.
                if (this.EffectTime < 0.125f) {
                    this.CollectedObjs[this.EvilSymbolCollecteds].GetComponent<Image> ().material = this.NormalMaterial;
                } else {
                    this.CollectedObjs[this.EvilSymbolCollecteds].GetComponent<Image> ().material = this.WhiteMaterial;
                }

                if (this.EffectTime > 0.250f) {
                    this.EffectTime = 0;
                }
            } else {
                if (this.EffectTime < 0.125f) {
                    this.CollectedObjs[0].GetComponent<Image> ().material = this.NormalMaterial;
                } else {
                    this.CollectedObjs[0].GetComponent<Image> ().material = this.WhiteMaterial;
                }

                if (this.EffectTime > 0.250f) {
                    this.EffectTime = 0;
                }
            }
            this.EffectTime += Time.deltaTime;
        }
        // Set after the blink code, so from 1 s on this wins every frame and the icons stay normal
        // until they are hidden at 2 s.
        if (this.TimeSpecialItem > 1.0f) {
            this.CollectedObjs[this.EvilSymbolCollecteds].GetComponent<Image> ().material = this.NormalMaterial;
            this.CollectedObjs[0].GetComponent<Image> ().material = this.NormalMaterial;
        }

        TimeSpecialItem += Time.deltaTime;
        if (this.TimeSpecialItem > 2.0f) {
            this.EffectTime = 0;
            this.TimeSpecialItem = 0;
            this.DisplaySpecialItems.SetActive (false);
        }

    }

    //Função que configura o que vai ser mostrado no pannel de vitória:
    public void ConfigureVictoryPannel () {
        //Zera o checkpoint:
        PlayerPrefs.SetInt ("CheckPoint", 0);

        // Reads the slot again, so the changes below, including the added time, are applied to the
        // stored data and then written back by SaveFile.
        GetComponent<SaveLoad> ().LoadFile (GetComponent<PlayerPrefsManager> ().SlotInUse);
        //Se for a primeira vez passando essa fase:
        if(GetComponent<SaveLoad> ().TemporaryLevelReached == SceneManager.GetActiveScene().buildIndex){
            GetComponent<SaveLoad> ().TemporaryLevelReached++;
        }
        // Build indices 1–10 map to TempSigA[0..9], 12–21 to TempSigB[0..9] and 23–33 to
        // TempSigC[0..10]. Indices 11 and 22 touch none of these arrays.
        if (SceneManager.GetActiveScene ().buildIndex < 11) {
            if(SceneManager.GetActiveScene().buildIndex <= 10)
            {
                // The symbol record only ever goes up. A replay with fewer symbols keeps the best
                // count.
                if (GetComponent<SaveLoad> ().TempSigA[SceneManager.GetActiveScene ().buildIndex - 1] < this.EvilSymbolCollecteds) {
                    GetComponent<SaveLoad> ().TempSigA[SceneManager.GetActiveScene ().buildIndex - 1] = this.EvilSymbolCollecteds;
                    //A porcentagem da cena se torna a qtdd de itens colecionada

                }
            }
                
            if (PersonRescued) {
                GetComponent<SaveLoad> ().TempPerA[SceneManager.GetActiveScene ().buildIndex - 1] = 1;
                //O semeado da cena é resgatado
            }
        }
        if (SceneManager.GetActiveScene ().buildIndex > 11) {
            if (SceneManager.GetActiveScene ().buildIndex < 22) {
                if (SceneManager.GetActiveScene ().buildIndex <= 21) {
                    if (GetComponent<SaveLoad> ().TempSigB[SceneManager.GetActiveScene ().buildIndex - 12] < this.EvilSymbolCollecteds) {
                        GetComponent<SaveLoad> ().TempSigB[SceneManager.GetActiveScene ().buildIndex - 12] = this.EvilSymbolCollecteds;
                    }
                }
                if (PersonRescued) {
                    GetComponent<SaveLoad> ().TempPerB[SceneManager.GetActiveScene ().buildIndex - 12] = 1;
                }
            }
        }
        if (SceneManager.GetActiveScene ().buildIndex > 22) {
            if(SceneManager.GetActiveScene().buildIndex <= 33)
            {
                if (GetComponent<SaveLoad> ().TempSigC[SceneManager.GetActiveScene ().buildIndex - 23] < this.EvilSymbolCollecteds) {
                    GetComponent<SaveLoad> ().TempSigC[SceneManager.GetActiveScene ().buildIndex - 23] = this.EvilSymbolCollecteds;
                }
            }
            
            if (PersonRescued) {
                GetComponent<SaveLoad> ().TempPerC[SceneManager.GetActiveScene ().buildIndex - 23] = 1;
            }
        }
        GetComponent<SaveLoad>().TemporaryTime += this.Tempo;
        GetComponent<SaveLoad>().SaveFile(GetComponent<PlayerPrefsManager>().SlotInUse);
        print("sauvou");
        //Se for a versão PC:
        if (this.VM.PC) {
            PannelVictory.transform.Find ("PC").gameObject.SetActive (true);
            PannelVictory.transform.Find ("Mobile").gameObject.SetActive (false);
            //Se tiver um joystick:
            if (Input.GetJoystickNames ().Length == 1) {
                PannelVictory.transform.Find ("PC/Black/Image").GetComponent<Image> ().sprite = this.ImageBtnMenu[0];
                PannelVictory.transform.Find ("PC/Black/ImageB").GetComponent<Image> ().sprite = this.ImageBtnRestart[0];
                PannelVictory.transform.Find ("PC/Black/ImageC").GetComponent<Image> ().sprite = this.ImageBtnNext[0];
            }
            //Se estiver no teclado
            else {
                PannelVictory.transform.Find ("PC/Black/Image").GetComponent<Image> ().sprite = this.ImageBtnMenu[1];
                PannelVictory.transform.Find ("PC/Black/ImageB").GetComponent<Image> ().sprite = this.ImageBtnRestart[1];
                PannelVictory.transform.Find ("PC/Black/ImageC").GetComponent<Image> ().sprite = this.ImageBtnNext[1];
            }
        }
        //Se for mobile:
        else {
            PannelVictory.transform.Find ("PC").gameObject.SetActive (false);
            PannelVictory.transform.Find ("Mobile").gameObject.SetActive (true);
        }

        KilledMonsters.text = this.NKilledMonster.ToString ();
        // Elapsed seconds with two decimals, for example 83.456 is shown as "83.46".
        FinalTime.text = this.Tempo.ToString ("F2");
        CoinsFinal.text = SL.TempCoin.ToString();

        //Configurar os itens coletados:
        for (i = 1; i <= this.EvilSymbolCollecteds; i++) {
            SpecialItemsVP.transform.GetChild (i).gameObject.SetActive (true);
        }
        if (this.PersonRescued) {
            SpecialItemsVP.transform.GetChild (0).gameObject.SetActive (true);
        }

    }

    //Função que faz a animação de upgrade do personagem:
    public void UpgradeChar (int Skill) {
        //Depende da skill:
        //Life:
        if (Skill == 0) {
            LifeMoldure.sprite = this.LifeMoldures[1];
            P.Life = 4;
            ConfigureLife (P.Life);
        }
        //Mana:
        if (Skill == 1) {
            ManaMoldure.sprite = this.ManaLines[1];
            P.ManaIndex = 4;
            ConsumeMana (P.ManaIndex);
        }
        //Healing
        if (Skill == 2) {
            LifeMoldure.sprite = this.LifeMoldures[1];
            P.Life = 4;
            ConfigureLife (P.Life);
        }
    }

    //Função que toca um som:
    public void PlaySound (int SoundID) {
        // PlayerPrefs.GetFloat returns 0 for a missing key, so without a stored SFXVolume the
        // sound is silent. ID 3 is the victory sound.
        ASource.volume = PlayerPrefs.GetFloat ("SFXVolume");
        ASource.PlayOneShot (this.UISounds[SoundID]);
    }
    //Configurar interface do jogador de acordo com o seu save
    public void ConfigureUI () {
        //Se não possuir as variáveis dos botões, encontra-as:
        if (!this.ShootBtn) {
            this.ShootBtn = this.gameObject.transform.Find ("ShootBtn").gameObject;
        }
        if (!this.GoldenBtn) {
            this.GoldenBtn = this.gameObject.transform.Find ("GoldenBtn").gameObject;
        }
        //Se não for PCVersion, mobile:
        if (this.PCVersion == false) {
            if (SL.TempSpell > -1) {
                ShootBtn.SetActive (true);
                SpellMoldure.gameObject.SetActive (true);
                //Colocar ele na esquerda, ao lado do da weapon:
                SpellMoldure.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-20, -210);
            } else {
                SpellMoldure.gameObject.SetActive (false);
                ShootBtn.SetActive (false);
            }
            //Move a moldura da weapon para essa posição:
            WeaponMoldure.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (20, -210);
        }

        //Se tiver weapon:
        if (SL.TempWeapon > 0) {
            WeaponMoldure.gameObject.SetActive (true);
        } else {
            WeaponMoldure.gameObject.SetActive (false);
        }

        //Se possuir o skill de vida:
        if (SL.TempLife >= 0) {
            LifeMoldure.gameObject.SetActive (true);
            // Only level 1 swaps in the upgraded frame. Level 0 keeps whatever sprite the frame
            // already has.
            if (SL.TempLife == 1) {
                LifeMoldure.sprite = this.LifeMoldures[1];
            }
            ConfigureLife (P.Life);
        }

        //Skill de mana:
        if (SL.TempMana >= 0) {
            ManaMoldure.gameObject.SetActive (true);
            if (SL.TempMana == 1) {
                ManaMoldure.sprite = this.ManaLines[1];
            }
            ConsumeMana (P.ManaIndex);
        } else {
            ManaMoldure.gameObject.SetActive (false);
        }
        //Se possuir o skill de golden:
        if(SL.TempGolden > -1){
            GoldenMoldure.gameObject.SetActive(true);
            if(SL.TempGolden == 0){
                GoldenMoldure.sprite = this.GoldenMoldures[0];
            }
            if(SL.TempGolden == 1){
                GoldenMoldure.sprite = this.GoldenMoldures[1];
            }
            ConfigureGolden (P.Golden);
        }
        else{
            this.GoldenMoldure.gameObject.SetActive(false);
        }

        CoinsText.text = SL.TempCoin.ToString();

    }

    //Configurar o número de flechas especiais disponíveis:
    public void ConfigureNArrow(int NArrow){
        this.NArrowText.text = NArrow.ToString();
    }
}
