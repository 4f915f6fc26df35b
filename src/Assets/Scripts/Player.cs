using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
/// <summary>
/// Player controller driven by per-frame timers. Most timers (TimeAttack, TimeDamage, TimeFireball,
/// TimeJump, TempoDisable, IceBurstTime, TimeShockSpell) use 0 for idle. They start when given a
/// tiny positive value. Any nonzero value means the timer is running, and the code that owns it
/// sets it back to 0 when it ends.
/// </summary>
public class Player : MonoBehaviour
{
    [HideInInspector]
    public bool Win;
    [HideInInspector]
    public float WinTime;
    public bool Delete;
    public float Life;                       
    [HideInInspector]
    public int Velocity;                      //| Variaveis gerais
    [HideInInspector]
    public float JumpForce;
    [HideInInspector]
    public int JumpNumber;                    //| Variaveis de jump
    [HideInInspector]
    public bool CameraLimit;
    [HideInInspector]
    public bool IsDead;
    private float DeathTime;
    private bool GroundA;
    private bool GroundB;                     //| Variavel de chao
    [HideInInspector]
    public bool DoubleJump;
    [HideInInspector]
    public bool CanDoubleJump;                //| Variavel de pulo duplo
    public Transform FloorCheck;              
    public Transform FloorCheck2;             //| Transorm do fundo
    public Rigidbody2D Body;
    private bool Move;                        //| Variavel de movimento
    [HideInInspector]
    public bool Jump;                         //| Pulo
    public Animator Anim;                     //| Animator
    public int BasicAttackAnim;
    private float TimeAttack;                 //| Variaveis de ataque
    private float MaxTimeAttack;
    private GameObject ColliderAttack;
    private PolygonCollider2D ColliderPrincipal;
    private float TimeJump;
    [HideInInspector]
    public float TimePressedJump;             //| Variaveis de tempo de pulo
    [HideInInspector]
    public float TimeDamage;
    private int NFlickDamage;                 //| Variaveis de tempo de dano e frequencia de piscada
    public int MaxFlickDamage;
    public GameObject FireBall;               //| Prefab da FireBall
    [HideInInspector]
    public bool TouchRight;
    [HideInInspector]
    public bool TouchLeft;                    //| Variavel do botao pra mover
    [HideInInspector]
    public bool TouchJump;                    //| Variavel dos botoes de pulo,ataque e tiro
    [HideInInspector]
    public bool TouchAttack;
    [HideInInspector]
    public bool ShootFireBall;
    private bool AirAttacking;
    [HideInInspector]
    public ManagerUI MUI;
    public bool InPlatform;
    public GameObject Platform;
    public int ManaIndex;
    public Material NormalMaterial;
    public Material WhiteMaterial;
    public int Golden;
    public bool IsGoldenForm;
    private float TimeBlink;
    public int BlinkN;
    [HideInInspector]
    public bool TransformingGold;
    private float TimeGolden;
    public float MaxTimeGolden;
    private float TimeUnGold;
    public GameObject TransformEffect;
    public float TimeTransform;
    private float TempoDisable;
    public GameObject Boom;
    public GameObject Brilho;
    private float TimeBrilho;
    private float TimeFireball;
    private int TransformStage;
    [HideInInspector]
    public bool SwipeDown;
    [HideInInspector]
    public int Damage;
    [HideInInspector]
    public int KeysNumber;                     //|Variaveis das keys/merchant
    [HideInInspector]
    public bool InMercant;
    [HideInInspector]
    public FalsePlataform FP;
    public bool InBattleCounter;
    public bool Talking;
    public KillCounter KCounter;               //|Variaveis do contador para lutar
    public PlayerSoundManager PSM;
    public int AttackID;
    public int NArrow;
    public int SpellID;
    private float IceBurstTime;
    public GameObject IceBurst;
    public bool InWater;
    // variaveis das waters
    public bool Freezed;
    private float FreezedTime;
    private float MaxFreezedTime;
    public BubbleEmiter BE;
    public GameObject Splash;
    public float Oxigen;
    private GameObject OxigenMoldure;          //| variaveis da oxigenação na water
    public GameObject OxigenBar;
    public GameObject OxigenCollider;
    // Variavel da rolling stone
    public bool InRollingStone;
    public RollingStone RS;
    public GameObject Arrow;
    public int ShooterArrow;
    public int WeaponAquired;
    public int SpellAquired;
    public int GoldenAquired;

    //variaveis do shockSpell
    public GameObject ShockEffect;
    [HideInInspector]
    public GameObject[] Shocks;
    [HideInInspector]
    public float TimeShockSpell;
    [HideInInspector]
    public Vector3 ShockPosition;
    [HideInInspector]
    public float MaxTimeFreezeMonster;

    // Use this for initialization
    void Start() {
        MaxTimeFreezeMonster = 3f;
        ShockEffect = transform.Find("ShockSpell").gameObject;
        // The next three lines need ShockSpell to have at least three children; GetChild throws
        // otherwise.
        Shocks = new GameObject[ShockEffect.transform.childCount];
        Shocks[0] = ShockEffect.transform.GetChild(0).gameObject;
        Shocks[1] = ShockEffect.transform.GetChild(1).gameObject;
        Shocks[2] = ShockEffect.transform.GetChild(2).gameObject;
        ShockEffect.SetActive(false);

        // Oxigen runs from 1 (full) down to 0 and is written straight into the bar's x scale.
        Oxigen = 1;
        OxigenMoldure = transform.Find("Oxigen").gameObject;
        OxigenMoldure.SetActive(false);
        BE.gameObject.SetActive(false);
        IceBurst.SetActive(false);
        // The Idle sprite's starting material is kept so blinks, transformations and death can
        // restore it after WhiteMaterial.
        NormalMaterial = transform.Find("Idle").GetComponent<SpriteRenderer>().material;
        PSM = GetComponent<PlayerSoundManager>(); // get do player sound do character
        // DeleteAll removes every PlayerPrefs key of the application, not only the player's.
        if (Delete) { PlayerPrefs.DeleteAll(); } // deleta o save
        Damage = 1; // seta o dano inicial
        MUI = GameObject.Find("Canvas").GetComponent<ManagerUI>(); // coleta o script do UI Manager
        // With TempGoldenTLimit 0 the duration is fixed at 7.5 s. With 1 the inspector value of
        // MaxTimeGolden is scaled by 1.5, so 7.5 becomes 11.25. Any other value keeps the
        // inspector value.
        if (MUI.GetComponent<SaveLoad>().TempGoldenTLimit == 0)
        {
            MaxTimeGolden = 7.5f; //seta o tempo maximo da transformação para 7.5 se false
        }
        if (MUI.GetComponent<SaveLoad>().TempGoldenTLimit == 1)
        {
            MaxTimeGolden = MaxTimeGolden + MaxTimeGolden / 2; // aumenta 50% com o item
        }
        // The attack hitbox starts disabled; attacks enable it only during their active window.
        ColliderAttack = gameObject.transform.Find("Idle/ColliderAttack").gameObject; //Coleta a parte que irá causar o dano
        ColliderAttack.SetActive(false);
        CanDoubleJump = false;
        MUI.ConfigureLife(Life);
        Velocity = 10;
        JumpForce = 1f; // seta as propriedades
        FP = GameObject.FindGameObjectWithTag("Scenery").GetComponentInChildren<FalsePlataform>();
        ColliderPrincipal = gameObject.GetComponent<PolygonCollider2D>();

        // Starting life is 4 with the life upgrade, else 3, overriding the inspector Life.
        if (MUI.GetComponent<SaveLoad>().TempLife == 1)
        {
            Life = 4; // se a vida for aumentada seta para 4
        }
        else
            Life = 3; // se nao seta para 3

        // ManaIndex -1 means no spell is owned, and casting needs ManaIndex > 0. It is 4 with the
        // mana upgrade and 3 otherwise.
        if (MUI.GetComponent<SaveLoad>().TempSpell == -1)
        {
            ManaIndex = -1; //Define o tipo e o valor da mana baseado em o que foi comprado e se foi aumentado a mana através de do item
        }
        else if (MUI.GetComponent<SaveLoad>().TempMana == 1)
        {
            ManaIndex = 4;
        }
        else
        {
            ManaIndex = 3;
        }

        GoldenAquired = MUI.GetComponent<SaveLoad>().TempGolden;
        WeaponAquired = MUI.GetComponent<SaveLoad>().TempWeapon; // variaveis de item pra permissão de compra
        SpellAquired = MUI.GetComponent<SaveLoad>().TempSpell;


        // Invincibility is counted in 0.2 s flicker cycles: 10 cycles is about 2 s, 20 about 4 s.
        // Any other TempInvTime keeps the inspector value.
        if (MUI.GetComponent<SaveLoad>().TempInvTime == 0)
        {
            MaxFlickDamage = 10; // determina o tempo de invencibilidade do personagem
        }

        if (MUI.GetComponent<SaveLoad>().TempInvTime == 1)
        {
            MaxFlickDamage = 20;
        }

        // GoldenAquired -1 leaves the inspector Golden; 0 gives one golden charge and 1 gives two.
        if (GoldenAquired > -1) // se for maior que menos 1
        {
            if (GoldenAquired == 0)
            {
                Golden = 1; // seta o tipo de golden baseado o que foi comprado
            }
            if (GoldenAquired == 1)
            {
                Golden = 2;
            }
        }

        // This HUD refresh comes after all save-derived values are set, so it shows life, golden
        // charges and mana as they will be used.
        MUI.ConfigureGolden(Golden);
        MUI.ConfigureLife(Life);
        MUI.ConsumeMana(ManaIndex); // reconfigura os valores da HUD
        MaxFreezedTime = 2;
        NArrow = 10; // seta a quantidade de flecha no mapeamento
        OxigenCollider.SetActive(false); // estava desabilitado pra nao inserir valores errados inicialmente
    }

    // Update is called once per frame
    void Update()
    {
        if (IsDead)
        {
            // Clearing Freezed stops the freeze block below from running during the death
            // sequence.
            Freezed = false;                 // desabilita a deatvTime for true
            DeathAnim();                     // if morto
        }

        if (Freezed) // quando está congelado
        {
            // The freeze re-zeroes velocity every frame so outside forces cannot move the body
            // while frozen.
            Anim.speed = 0;
            Body.gravityScale = 0;
            FreezedTime = FreezedTime + Time.deltaTime;
            Body.velocity = new Vector2(0, 0); //seta velocidade 0
            // This tints the material colour, not SpriteRenderer.color, so it stays separate from
            // the red and alpha flashes that damage and death write to SpriteRenderer.color.
            Anim.GetComponent<SpriteRenderer>().material.color = new Color(0, 0, 1, 1); // muda a cor para azul
            if (FreezedTime > MaxFreezedTime) // se o tempo de congelamente for alcançado
            {
                Anim.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1); // muda a cor do personagem para normal
                FreezedTime = 0; // reseta os valores
                Freezed = false;
                // 10 is the same gravity scale restored when leaving water.
                Body.gravityScale = 10;
                Anim.speed = 1;
            }
        }

        // Continues a shock spell already started. It is paused, not cancelled, while talking, in
        // the merchant or frozen.
        if (TimeShockSpell != 0 && !Talking && !InMercant && !Freezed) // verifica se a magia de choque foi ativada
        {
            ActiveShockSpell();
        }

        if (InWater && !Talking && !InMercant && !Freezed) // verifica se esta na agua
        {
            if (Oxigen > 0) // se o valor do gauge for maior que 0 o valor diminui em tempo real
            {
                // Drains at 1/20 per second, so a full gauge lasts 20 s underwater.
                Oxigen = Oxigen - Time.deltaTime / 20;
            }
            Anim.speed = .5f; // diminui a animação
            OxigenMoldure.SetActive(true); // habilita a hud do gauge
            OxigenBar.transform.parent.localScale = new Vector3(Oxigen, 1, 1); // modifica a scala da barra
            // Requiring TimeDamage == 0 ties the drowning hit to the invincibility cycle. The
            // player loses one life per cycle, about every 2 s with MaxFlickDamage 10.
            if (Oxigen <= 0 && TimeDamage == 0) // se o valor zerar o player toma dano de estar fora do ar e vai perdendo o valor de dano a cada dois segundo enquanto estiver vivo
            {
                Life = Life - 1;
                // .001f is the start value TackingDamage tests to play the hurt sound on its first
                // frame.
                TimeDamage = .001f;
                MUI.ConfigureLife(Life);       // configura a life
            }
        }
        // Excluding Freezed keeps the frozen animator at speed 0.
        if (!InWater && !Freezed) // quando estiver fora dos valores das agua a animação volta ao normal
        {
            Anim.speed = 1;
        }
        if (Win) // verifica se foi vitorioso e chama a animação de vitoria
        {
            WinTime = WinTime + Time.deltaTime;
            if (WinTime > .32f)                // Win System
            {
                Anim.SetInteger("Winning", 2); // executa a animação da queda
            }
        }
        if (InMercant && !Freezed) // quando estiver no merchant
        {
            // Layer weights are cleared every frame in the merchant so no attack, jump or golden
            // layer stays visible.
            Anim.SetLayerWeight(1, 0); // zera todos os layers
            Anim.SetLayerWeight(2, 0);
            Anim.SetLayerWeight(3, 0);
            Anim.SetLayerWeight(4, 0);
            Anim.SetLayerWeight(5, 0);
            Anim.SetInteger("Walk", 0);
        }
        if (SwipeDown && !InMercant && !Freezed)
        {
            // SwipeDown lets the player drop through. The current platform, and FP's object when
            // FP.Near is set, move to layer 14 for a short window.
            if (Platform)
                Platform.layer = 14;
            TempoDisable = .001f;
            SwipeDown = false;
            if (FP.Near && !InMercant)
            {
                FP.gameObject.layer = 14;
            }
        }
        if (TempoDisable != 0) // desabilita layer em que o player não pode passar, de forma que ele passe apenas se descendo (botão DOWN)
        {
            TempoDisable = TempoDisable + Time.deltaTime;
            // && binds tighter than ||, so this reads (on land and at least 0.3 s) or (in water
            // and at least 0.8 s).
            if (!InWater && TempoDisable >= .3f || InWater && TempoDisable >= .8f)
            {
                if (Platform)
                    Platform.layer = 8;
                FP.gameObject.layer = 8;
                TempoDisable = 0;
            }
        }
        if (TransformingGold)
        {
            TransformGold(); //transformação em personagem dourado
        }
        // Golden effects only apply once TransformGold has reached stage 3, not while the
        // transformation is still playing.
        if (IsGoldenForm && TransformStage == 3)
        {
            Damage = 3; // seta o dano no personagem dourado x3
            TimeBrilho = TimeBrilho + Time.deltaTime;
            // A sparkle appears every 0.1 to 0.2 s. Random.Range with int arguments excludes the
            // max, so the offsets are -1..1 in x and -2..2 in y.
            if (TimeBrilho > 0.1f + Random.Range(0, 0.1f)) // spawna pequenas estrelas sobre o player de acordo com o tempo de ativação do spell 
            {
                GameObject a = Instantiate(Brilho, new Vector3(transform.position.x + Random.Range(-1, 2), transform.position.y + Random.Range(-2, 3), transform.position.z), transform.rotation);
                Destroy(a, .2f);
                TimeBrilho = 0;
            }
            TimeGolden = TimeGolden + Time.deltaTime;
            // UnGold blinks for the last 2 s: with MaxTimeGolden 7.5 the blink starts at 5.5 s and
            // the form ends at 7.5 s. On the final frame both checks pass, so the reset below also
            // clears UnGold's timer.
            if (TimeGolden > MaxTimeGolden - 2) // transforma o personagem em normal antes de terminar o tempo
            {
                UnGold();
            }
            if (TimeGolden > MaxTimeGolden) // depois de todo o tempo do gold volta ao normal e zera as variaveis
            {
                GetComponentInChildren<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                TimeGolden = 0;
                TimeUnGold = 0;
                Anim.SetLayerWeight(5, 0);
                Anim.SetLayerWeight(4, 0);
                Anim.SetLayerWeight(3, 0);
                TransformStage = 0;
                TimeBrilho = 0;
                Damage = 1;
                IsGoldenForm = false;
            }
        }
        // IsDead is set at the end of this block, so it runs only once when life reaches zero.
        if (Life <= 0 && !IsDead)
        { // se o player morrer e tiver os continues acaba o game
            if (!MUI.SL.TempReAds)
            {
                // The ad object is created only if none exists yet, so later calls reuse it.
                if (!GameObject.Find("AdsObj"))
                {
                    GameObject a = new GameObject(); 
                    a.transform.position = transform.position;
                    a.name = "AdsObj";
                    a.AddComponent<AdmobScript>(); 
                }
                GameObject.Find("AdsObj").GetComponent<AdmobScript>().RequestInterstitial();
            }
            // The camera may carry any of three names; whichever exists is told the player died.
            if (GameObject.Find("Main Camera"))
            {
                GameObject.Find("Main Camera").GetComponent<CameraPos>().IsDead = true;
            }
            if (GameObject.Find("Main CameraMountain"))
            {
                GameObject.Find("Main CameraMountain").GetComponent<CameraPos>().IsDead = true; // desativa a camera
            }
            if (GameObject.Find("Main CameraFortress"))
            {
                GameObject.Find("Main CameraFortress").GetComponent<CameraPos>().IsDead = true;
            }
            IsDead = true;
            // The 2 s delay leaves time for DeathAnim to play.
            Destroy(this.gameObject, 2f); // destroi o player da cena depois de 2 segundos
        }
        // 1 << layer turns the layer index into a one-bit mask. There are two probes, and checks
        // that use || count the player as grounded when either one hits.
        GroundA = Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("Ground")); // verifica se esta no chao e devolve false ou true nas variaveis
        GroundB = Physics2D.Linecast(transform.position, FloorCheck2.position, 1 << LayerMask.NameToLayer("Ground")); // ainda divididas para efeitos onde em um momento estara satisfizto em outro não
        if (!GroundA)
        {
            // Objects on the Arrow layer also count as ground when the Ground probe misses.
            GroundA = Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("Arrow")); // Ground Check para inimigos baleados
        }
        if (!GroundB)
        {
            GroundB = Physics2D.Linecast(transform.position, FloorCheck2.position, 1 << LayerMask.NameToLayer("Arrow")); // Ground Check para inimigos baleados
        }
        if (Anim.GetInteger("Jump") != 0)
        {
            if (GroundA || GroundB)
            {
                PSM.PlaySFX(3); // play nos efeitos sonoros de aterrisagem
            }
        }
        if (TimeDamage > 0 && !IsDead) // verifica se tomou dano e toma dano
        {
            TackingDamage();
        }
        if (GroundA || GroundB) // verifica se esta no chao e desativa as animações de queda e pulo
        {
            // Jump state resets only while not rising, so probes touching ground on the takeoff
            // frame do not cancel a jump that just began.
            if (Body.velocity.y <= 0)
            {
                JumpNumber = 0;
                CanDoubleJump = false;
                DoubleJump = false;
                TimeJump = 0;
                Jump = false;
                // Skipped while the spell pose is timing, so landing does not overwrite the cast
                // layers.
                if (TimeFireball == 0)
                {
                    if (IsGoldenForm)
                    {
                        Anim.SetLayerWeight(3, 1);
                    }
                    Anim.SetLayerWeight(2, 0);
                    Anim.SetLayerWeight(5, 0); 
                    Anim.SetInteger("Jump", 0);
                }
            }
        }
        if (!InMercant && !Freezed) // coleta informações dos botoes de controle
        {
            if (IceBurstTime != 0) // controle de tempo de animação do item da gelo
            {
                IceBurstTime = IceBurstTime + Time.deltaTime;
                // After 0.3 s the ice burst is hidden and re-attached under the sprite at its rest
                // offset and scale. It is detached at cast so it stays where it was cast while the
                // player moves.
                if (IceBurstTime > .3f)
                {
                    IceBurstTime = 0;
                    IceBurst.SetActive(false);
                    IceBurst.transform.parent = Anim.transform;
                    IceBurst.transform.localPosition = new Vector3(1.85f,-1.4f,0.05f);
                    IceBurst.transform.localScale = new Vector3(1, 1, 1);
                }
            }

            // TimeFireball == 0 blocks a new cast during the 0.25 s spell pose. ManaIndex > 0 also
            // blocks casting when no spell is owned (-1).
            if (ShootFireBall && ManaIndex > 0 && TimeFireball == 0) // seta para ativação do spell
            {
                Anim.SetInteger("Attack", 2); // inicia a animação de spell
                TimeFireball = .0001f;
                Anim.SetLayerWeight(1, 1);
                Anim.SetLayerWeight(2, 0);
                Anim.SetLayerWeight(5, 0);
                // Mana is spent before the spell type is checked, so any SpellID costs one charge.
                ManaIndex--;
                MUI.ConsumeMana(ManaIndex); // consome a mana
                if (SpellID == 0) // verifica se a id do spell é a do fire
                {
                    PSM.PlaySFX(2); // efeito sonoro 
                    Instantiate(FireBall, transform.position, transform.rotation); // instancia a fireball
                }

                if (SpellID == 1) // verifica se a id do spell é a do ice
                {
                    PSM.PlaySFX(5);
                    IceBurst.transform.parent = null;
                    IceBurstTime = .0001f;
                    IceBurst.SetActive(true);
                    IceBurst.GetComponentInChildren<Animator>().Play("IceBurst", 0, 0); // instancia a iceBurst
                }
                if (SpellID == 2) // verifica se a id do spell é a do shock
                {
                    // This starts the shock; Update keeps calling it every frame while
                    // TimeShockSpell is nonzero.
                    ActiveShockSpell(); // instancia a shockSpell
                    PSM.PlaySFX(4);
                }


                ShootFireBall = false; // se desativa o tiro
            }
            if (TimeFireball != 0) // se o tempo da fireball for diferente de zero, significa que ele atingiu das condições de tempo e a animação esta na hora do tiro
            {
                TimeFireball = TimeFireball + Time.deltaTime;
                if (TimeFireball > 0.25f)
                {
                    TimeFireball = 0;
                    Anim.SetInteger("Attack", 0);
                    Anim.SetLayerWeight(1, 0);

                }
            }
            if (TouchLeft || TouchRight)
            {
                Move = true;
            }
            else // caso o player nao ande, as animações voltam ao normal no caso do andar como sempre é via botão
            {
                Anim.SetInteger("Walk", 0);
                Move = false;
            }
            if (TouchAttack) // caso ele toque no botão de ataque e não esteja atacando
            {
                // A new attack needs the previous one to be finished, except that an air attack
                // can be replaced once the player lands.
                if ((TimeAttack == 0 || AirAttacking && GroundA))
                {
                    if (AttackID == 2)
                    {
                        // The arrow is counted when the attack starts; the arrow object itself
                        // spawns later in the swing.
                        NArrow--;
                        MUI.ConfigureNArrow(NArrow);
                    }
                    AirAttacking = false;
                    TouchAttack = false; // desativa as variaveis
                    // .00001f is the exact value AttackFunction and AirAttack compare against to
                    // run their first-frame setup, so the two must match.
                    TimeAttack = .00001f;
                    Anim.SetInteger("Attack", 0);
                    if (IsGoldenForm)
                    {
                        Anim.SetLayerWeight(4, 1);
                    }
                    else
                    {
                        Anim.SetLayerWeight(1, 1);
                    }
                }
            }
            if (TimeAttack != 0) // verifica se esta no ar e chama a funcção referente
            {
                // Air and ground attacks share TimeAttack. If the player lands mid-swing the
                // ground handler takes over, and its first-frame block is skipped because the
                // timer has already moved on.
                if (!GroundA && !GroundB)
                {
                    AirAttack();
                }
                else
                {
                    AttackFunction(); // se não, chama a função do ataque no chão
                }
            }

            if (TouchJump && CanDoubleJump && JumpNumber >= 1) // verifica se as condições de pulo duplo estão certas e ativa
            {
                JumpNumber++;
                DoubleJump = true;
            }

            if (TouchJump && !Jump && JumpNumber == 0 && !Input.GetKey(KeyCode.DownArrow)) // verifica se o botao de pulo foi tocado, se o pulo esta desativado e se o jumpNumber é 0 - previnido de o jogador apertar para cima e o pulo acontecer
            {
                // TimeJump and the jump layer start only on a fresh press, before FixedUpdate has
                // advanced TimePressedJump.
                if (TimePressedJump == 0)
                {
                    TimeJump = .001f;
                }
                if(TimePressedJump == 0)
                {
                    if (IsGoldenForm && TimeGolden > 0)
                    {
                        Anim.SetLayerWeight(5, 1);
                    }
                    else
                    {
                        Anim.SetLayerWeight(2, 1);
                    }
                }
                Jump = true; // seta o pulo como ativado
            }
            if (Input.GetKeyUp(KeyCode.UpArrow))
            {
            }
        }
        if (TimeJump > 0) // verifica se o player segurou o botão por 150 milisegundos, de forma que caso a animação de alto pulo não se execute, outra se execute
        {
            TimeJump = TimeJump + Time.deltaTime;
            if (TimeJump >= .15f)
            {
                TimeJump = 0;
            }
        }
    }
    /// <summary>
    /// Invincibility flicker. The sprite is red for the first 0.1 s and transparent until 0.2 s,
    /// then the cycle restarts and NFlickDamage counts it. After MaxFlickDamage cycles the colour
    /// is reset and TimeDamage returns to 0, which ends the invincible period.
    /// </summary>
    void TackingDamage() // frame counter do dano na invencibilidade, utilizando o sistema de contar e verificar se é multiplo de 2 ou 5
    {
        // Only the first start value .001f matches here. Later cycles restart at .0001f, so the
        // hurt sound plays once per hit and not once per flicker. The test must stay before the
        // increment below.
        if (TimeDamage == .001f)
        {
            PSM.PlaySFX(6);
        }
        TimeDamage = TimeDamage + Time.deltaTime;
        if (TimeDamage < .1f)
        {
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1); // inicia dando dano fazendo o sprite brilhar
        }
        if (TimeDamage >= .1f)
        {
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 0); // defeito fazendo o sprite desligar
        }
        if (TimeDamage >= .2f)
        {
            NFlickDamage++; // conta dentro de um range x de tempo a quantidade de piscadas do frame counter, caso erreo, adicionando elemento que acoplado com o tempo
            TimeDamage = .0001f;// da um ajeite no erro de sincronia e alcança o valor correto
        }

        if (NFlickDamage >= MaxFlickDamage) // chega na quantidade desejada de piscadas e no caso de invencibilidade termina ela
        {
            NFlickDamage = 0;
            TimeDamage = 0;
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        }
    }
    void FixedUpdate()
    {
        // Detaches from a platform more than 3 units away, even without a collision exit.
        if (InPlatform)
        {
            if (Vector3.Distance(gameObject.transform.position, Platform.transform.position) > 3)
            {
                InPlatform = false;
                gameObject.transform.parent = null;
                Platform = null;
            }
        }
        if (Move || TouchRight || TouchLeft) // caso o botao de mover seja pressionado instancia o movimento e as animações necessárias
        {

            // Movement is locked while an attack is timing, in the merchant or frozen.
            if (TimeAttack == 0 && !InMercant && !Freezed)
            {
                // playerWalk
                if (InPlatform)
                {
                    // On a platform the player is its child, so moving right shifts the transform
                    // directly: 10 units/s, or 5 in water.
                    if (Input.GetKey(KeyCode.RightArrow) || TouchRight)
                    {
                        Anim.gameObject.transform.localScale = new Vector2(1, 1);
                        if (InWater)
                        {
                            gameObject.transform.position = new Vector3(gameObject.transform.position.x + 5 * Time.deltaTime, transform.position.y, transform.position.z);
                        }
                        else
                        {
                            gameObject.transform.position = new Vector3(gameObject.transform.position.x + 10 * Time.deltaTime, transform.position.y, transform.position.z);
                        }
                    }
                    if (Input.GetKey(KeyCode.LeftArrow) || TouchLeft)
                    {
                        if (InRollingStone)
                        {
                            gameObject.transform.position = new Vector3(gameObject.transform.position.x + 5 * Time.deltaTime, transform.position.y, transform.position.z);
                        }
                        if (InWater)
                        {
                            gameObject.transform.position = new Vector3(gameObject.transform.position.x - 5 * Time.deltaTime, transform.position.y, transform.position.z);
                        }
                        if (!InRollingStone && !InWater)
                        {
                            Body.velocity = new Vector2(-Velocity, Body.velocity.y);
                        }
                        Anim.gameObject.transform.localScale = new Vector2(-1, 1);
                    }
                }
                else
                {
                    if (TouchRight)
                    {
                        Anim.gameObject.transform.localScale = new Vector2(1, 1);
                        if (InRollingStone)
                        {
                            // Moving against the stone's motion takes on the stone's horizontal
                            // velocity, so the player is carried with it.
                            if (RS && RS.Velocity < 0)
                            {
                                Body.velocity = new Vector2(RS.GetComponent<Rigidbody2D>().velocity.x, Body.velocity.y);
                            }
                            Anim.SetInteger("Walk", 1);
                        }
                        else
                        {
                            Body.velocity = new Vector2(Velocity, Body.velocity.y);
                        }
                    }
                    if (TouchLeft)
                    {
                        Anim.gameObject.transform.localScale = new Vector2(-1, 1);
                        if (InRollingStone)
                        {
                            if (RS && RS.Velocity > 0)
                            {
                                Body.velocity = new Vector2(RS.GetComponent<Rigidbody2D>().velocity.x, Body.velocity.y);
                            }
                            Anim.SetInteger("Walk", 1);
                        }
                        else
                        {
                            Body.velocity = new Vector2(-Velocity, Body.velocity.y);
                        }
                    }
                }
                // The run animation needs both probes on the ground; otherwise the jump or fall
                // layer is shown.
                if (GroundA && GroundB) // verifica se esta no chao para realizar a animação de run
                {
                    Anim.SetInteger("Walk", 1);
                }
                else if (IsGoldenForm) // se estiver com poder transformado exibe a animação da forma transformada
                {
                    Anim.SetLayerWeight(5, 1);
                }
                else // caso a animação de run normal
                {
                    Anim.SetLayerWeight(2, 1); // inicia o layer de idle com correr
                }

            }
        }
        if (!Jump) // se não estiver ativando o pulo ele que sua velocidade é atualizada constantemente, dando a característica de correr caso esteja em velocidade constante
        {
            Body.velocity = new Vector2(Body.velocity.x, Body.velocity.y);
        }
        if (Jump) // funções referentes ao pulo
        {
            Anim.SetInteger("Jump", 0);
            if (TimePressedJump == 0) // caso a maquina identifique que o botão acabou de ser apertado, ele da uma boost de pulo
            {
                PSM.PlaySFX(1);
                // && binds tighter than ||, so the jump fires when grounded, or when airborne and
                // not rising, such as at the apex or after walking off a ledge.
                if (GroundA || GroundB || Body.velocity.y <= 0 && !GroundA && !GroundB) // caso ele esteja no chao sua velocidade y recebe a força do pulo somado diretamente
                {
                    if (InWater)
                    {
                        Body.velocity = new Vector2(Body.velocity.x, 7.5f);
                    }
                    else
                    {
                        // Upward speed is set, not added: 33 on land and 7.5 in water, discarding
                        // any fall speed.
                        Body.velocity = new Vector2(Body.velocity.x, 33f);

                    }
                }
            }
            // Holding for up to 0.2 s adds JumpForce each physics step. At the default 0.02 s
            // fixed step that is about 10 steps, or roughly +10 upward speed with JumpForce 1.
            if (!GroundA && !GroundB && TimePressedJump < 0.2f) // caso a maquina identique que o player apertou o botão por mais de 200 milisegundos (variavel de tempo de pulo) a maquina verifica se esta no ar e adiciona um pouco menos força que o pulo inicial e encerra a operação
            {
                Body.velocity = new Vector2(Body.velocity.x, Body.velocity.y + 1 * JumpForce); // verifica se esta no ar e adiciona um pouco menos de força que o boost anterior
            }

            TimePressedJump = TimePressedJump + Time.deltaTime;
            // Double jump becomes available only after a first jump has run here.
            CanDoubleJump = true; // ativa a variavel de doubleJump
        }
        if (DoubleJump && CanDoubleJump) // verifica se o personagem esta com o doublejump ativado e as condições iniciais foram preenchida
        {
            if (TimePressedJump == 0)
            {
                PSM.PlaySFX(1);
                Body.velocity = new Vector2(Body.velocity.x, 0); // caso nao seja pressionado por tempo suficiente da um boost como o do pulo, mas com controle de velocidade fazendo se manter a mesma altura nos dois pulos sem a velocidade atingir a gravidade
            }
            Anim.SetInteger("Jump", 0); // remove a animação de queda caso esteja acontecendo caso ela aconteça
            // Vertical speed is zeroed before the impulse, so the second jump reaches the same
            // height whatever the current fall speed.
            if (Body.velocity.y <= 0 && TimePressedJump == 0) // caso o boost ative uma segunda vez pega o controle da velocidade descrito anteriormente
            {
                Body.velocity = new Vector2(Body.velocity.x, 0); // segurança da velocidade remover qualquer valor anterior já existente
                if (InWater)
                {
                    Body.velocity = new Vector2(Body.velocity.x, 7.5f); // define a força do boost
                }
                else
                {
                    Body.velocity = new Vector2(Body.velocity.x, 33f); // define a força do boost

                }
            }
            TimePressedJump = TimePressedJump + Time.deltaTime;
        }
        if (Body.velocity.y < -0.2f && TimeFireball == 0) // inicia a animação de queda caso a velocidade ultrapasse -0.2 (totalmente em queda)
        {
            // The fall clip restarts only while the Jump parameter is still 0, that is on the
            // first falling step, not on every step.
            if (Anim.GetInteger("Jump") == 0) // garante que sempre que ativado inicializa a animação desde o começo pegando o exato ponto inicial e reiniciando também a mensagem no guardião de animações
            {
                if (IsGoldenForm)
                {
                    Anim.Play("Golden_Falling",5,0);
                }
                else
                {
                    Anim.Play("Falling",2,0);
                }
            }
            if (IsGoldenForm && TimeGolden > 0)
            {
                Anim.SetLayerWeight(5, 1);
            }
            else
            {
                Anim.SetLayerWeight(2, 1);
            }
            Anim.SetInteger("Jump", 1); // inicia a animação de Falling
        }
        if (!Move && !TouchRight && !TouchLeft) // caso tudo acabe e o botão de mover não esteja sendo tocado e verificado, ele para caso ele saia do movimento o personagem der um run sem parar, de forma que a velocidade seja nula descontando qualquer outra variavel, e colocando em zero exato
        {
            // With no move input horizontal speed is zeroed so the player stops at once. On a
            // rolling stone the stone's motion is kept instead.
            if (!InRollingStone)
            {
                Body.velocity = new Vector2(0, Body.velocity.y);
            }
            else
            {
                Body.velocity = new Vector2(Body.velocity.x, Body.velocity.y);
            }
        }
    }
    /// <summary>
    /// Ground attack, run every frame. The first frame, with TimeAttack still at its start value,
    /// picks damage, duration and clip from AttackID. Water doubles the duration of attacks 0 and
    /// 1.
    /// </summary>
    void AttackFunction() // funções continidas no ataque dentro do chão
    {
        if (TimeAttack == .00001f)
        {
            PSM.PlaySFX(0);
            if (AttackID == 0)
            {
                ColliderAttack.SetActive(true);
                Damage = 1;
                if (InWater)
                {
                    MaxTimeAttack = .54f;
                }
                else
                {
                    MaxTimeAttack = .27f;
                }
                if (BasicAttackAnim == 0)
                {
                    Anim.Play("Attack", 1, 0);
                }
                if (BasicAttackAnim == 1)
                {
                    Anim.Play("AttackB", 1, 0);
                }
                // Alternates the two basic clips on successive ground attacks.
                if (BasicAttackAnim == 0) // varia as animações de ataque para usar apenas uma linha de animação
                {
                    BasicAttackAnim = 1;
                }
                else
                {
                    BasicAttackAnim = 0;
                }
                Anim.SetInteger("Attack", 1); // define a integer Attack para 1 para a animação de ataques em solo
            }
            if (AttackID == 1)
            {
                Damage = 2;
                if (InWater)
                {
                    MaxTimeAttack = 1.5f;
                }
                else
                {
                    MaxTimeAttack = .75f;
                }
                Anim.Play("AttackAx", 1, 0);
                Anim.SetInteger("Attack", 3);
            }
            if (AttackID == 2)
            {
                Damage = 1;
                MaxTimeAttack = .27f;
                Anim.Play("AttackArrow", 1, 0);
                Anim.SetInteger("Attack", 3);
            }

        }
        // Zeroing horizontal speed each frame keeps the player from sliding during a ground swing.
        Body.velocity = new Vector2(0, Body.velocity.y); // zera a velocidade durante o ataque para não acontecer o efeito do personagem arrastar
        TimeAttack = TimeAttack + Time.deltaTime; // controle de variavel de tempo do ataque e sincronia do collider ativa e desativado de acordo com o frame da sprite sheet
        // Attack 1 turns on its hitbox only from 0.15 s, and every hitbox goes off at 0.27 s. So
        // attack 1 hits between 0.15 and 0.27 s of its 0.75 s, or 1.5 s in water.
        if (TimeAttack >= .15f && AttackID == 1)
        {
            ColliderAttack.SetActive(true);
        }
        if (TimeAttack >= .27f)
        {
            ColliderAttack.SetActive(false);
        }
        // ShooterArrow latches so one arrow spawns per attack; it is cleared when the attack ends.
        // Copying the sprite scale makes the arrow face the way the player faces.
        if (AttackID == 2 && TimeAttack >= .15f && ShooterArrow == 0)
        {
            ShooterArrow = 1;
            GameObject a; 
            a = Instantiate(Arrow, transform.position, transform.rotation);
            a.transform.localScale = Anim.transform.localScale;
        }
        if (TimeAttack >= MaxTimeAttack) // desativa o layer da animação
        {
            ShooterArrow = 0;
            ColliderAttack.SetActive(false);
            Anim.SetInteger("Attack", 0);
            TimeAttack = 0;
            Anim.SetLayerWeight(1, 0);
            Anim.SetLayerWeight(4, 0);
        }

    }
    /// <summary>
    /// Air version of the attack. The hitbox is on from the first frame, the arrow leaves at 0.1 s,
    /// the basic air swing lasts 0.54 s in and out of water, and horizontal speed is not zeroed.
    /// </summary>
    void AirAttack() // funções para o ataque no ar
    {

        if (TimeAttack == .00001f)
        {
            AirAttacking = true;
            PSM.PlaySFX(0);
            ColliderAttack.SetActive(true);
            Anim.SetInteger("Attack", 1);
            if (AttackID == 0)
            {
                ColliderAttack.SetActive(true);
                Damage = 1;
                if (InWater)
                {
                    MaxTimeAttack = .54f;
                }
                else
                {
                    MaxTimeAttack = .54f;
                }
                Anim.Play("AttackAir", 1, 0);
            }
            if (AttackID == 1)
            {
                Damage = 2;
                if (InWater)
                {
                    MaxTimeAttack = 1.5f;
                }
                else
                {
                    MaxTimeAttack = .75f;
                }
                Anim.Play("AttackAx", 1, 0);
            }
            if (AttackID == 2)
            {
                Damage = 1;
                MaxTimeAttack = .27f;
                Anim.Play("AttackArrow", 1, 0);
                Anim.SetInteger("Attack", 3);
            }
        }
        if (AttackID == 2 && TimeAttack >= .1f && ShooterArrow == 0)
        {
            ShooterArrow = 1;
            GameObject a;
            a = Instantiate(Arrow, transform.position, transform.rotation);
            a.transform.localScale = Anim.transform.localScale;
        }
        if (TimeAttack >= .27f)
        {
            ColliderAttack.SetActive(false);

        }
        // The increment comes after the first-frame check, so the .00001f comparison still sees
        // the start value.
        TimeAttack = TimeAttack + Time.deltaTime;
        Anim.SetLayerWeight(5, 0);
        Anim.SetLayerWeight(2, 0);
        if (TimeAttack >= MaxTimeAttack)
        {
            AirAttacking = false;
            ShooterArrow = 0;
            ColliderAttack.SetActive(false);
            Anim.SetInteger("Attack", 0);
            TimeAttack = 0;
            Anim.SetLayerWeight(1, 0);
            Anim.SetLayerWeight(4, 0);
            // The airborne layer is restored after the swing, since the player is usually still in
            // the air.
            if (IsGoldenForm)
            {
                Anim.SetLayerWeight(5, 1);
            }
            else
            {
                Anim.SetLayerWeight(2, 1);
            }

        }

    }
    void OnCollisionEnter2D(Collision2D coll) // seta propriedades para logica da plataforma
                                              //<----------------------------Plataforms---------------------------->
    {
        // Parenting to the platform makes the player ride it. Both ground flags are forced true so
        // the jump code treats platform contact as ground.
        if (coll.gameObject.tag == "Platform")
        {
            GroundA = true;
            GroundB = true;
            gameObject.transform.parent = coll.gameObject.transform;
            InPlatform = true;
            Platform = gameObject.transform.parent.gameObject;
        }
    }
    /// <summary>
    /// Same as the enter handler, repeated each contact frame so the link is restored if something
    /// cleared it, such as the distance check.
    /// </summary>
    void OnCollisionStay2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Platform")
        {
            GroundA = true;
            GroundB = true;
            gameObject.transform.parent = coll.gameObject.transform;
            InPlatform = true;
            Platform = gameObject.transform.parent.gameObject;
        }
    }
    void OnCollisionExit2D(Collision2D other)
    {
        if (other.gameObject.tag == "Platform")
        {
            // Clears any rotation taken on from the platform parent.
            gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
            InPlatform = false;
            gameObject.transform.parent = null;
        }
    }
    //<--------------------------END PLATFORM------------------------->

    void OnTriggerEnter2D(Collider2D coll) // a partir daqui são fenomenos no trigger do player condições em geral
    {
        if (coll.gameObject.tag == "RollingStone")
        {
            InRollingStone = true;
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "RollingStone")
        {
            InRollingStone = false;
            // Leaving the stone also detaches the player from any parent.
            transform.parent = null;
        }
        // Leaving water restores land values: speed 10, jump force 1, gravity 10 and full oxygen.
        // An upward speed of 30 makes the player hop out.
        if (coll.gameObject.tag == "Water")
        {
            print("saiu agua");
            OxigenMoldure.SetActive(false);
            Oxigen = 1;
            Velocity = 10;
            JumpForce = 1;
            BE.gameObject.SetActive(false);
            InWater = false;
            Body.gravityScale = 10;
            Body.velocity = new Vector2(Body.velocity.x, 30);
        }
    }
    /// <summary>
    /// Death sequence. The sprite flashes red and white alpha every 0.1 s for 0.4 s, then turns
    /// opaque. Touching ground between 0.5 and 1 s switches to the ground clip.
    /// </summary>
    void DeathAnim() // função da animação da morte do player acessada pelo IsDead
    {

        if (DeathTime >= 00f && DeathTime < .1f)
        {
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 0);
        }
        if (DeathTime >= .1f && DeathTime < .2f)
        {
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);
        }
        if (DeathTime >= .2f && DeathTime < .3f)
        {
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        }
        if (DeathTime >= .3f && DeathTime < .4f)
        {
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        }
        Anim.SetLayerWeight(7, 1);
        // First-call setup clears input and the damage flicker, and restores the normal material
        // in case a blink left the white one on.
        if (DeathTime == 0)
        {
            PSM.PlaySFX(6);
            TouchLeft = false;
            TouchRight = false;
            TimeDamage = 0;
            BlinkN = 0;
            TimeBlink = 0;
            Anim.transform.GetComponent<SpriteRenderer>().material = NormalMaterial;
            Anim.Play("PlayerDeathAir", 7, 0);
        }
        DeathTime = DeathTime + Time.deltaTime;
        if (DeathTime >= .5f && DeathTime < 1f)
        {
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            if (GroundA || GroundB)
            {
                // Setting DeathTime to 10 puts it past every window, so the ground clip plays once
                // and the colour no longer changes.
                DeathTime = 10f;
                Anim.Play("PlayerDeath", 7, 0);
            }
        }
    }

    /// <summary>
    /// Runs at double speed: half alpha for 0.125 s, then full alpha for 0.125 s, so the sprite
    /// blinks four times a second.
    /// </summary>
    void UnGold() //função de tranformação voltando ao normal
    {
        TimeUnGold = TimeUnGold + Time.deltaTime * 2;
        if (TimeUnGold > 0 && TimeUnGold < .25f)
        {
            GetComponentInChildren<SpriteRenderer>().color = new Color(1f, 1f, 1f, .5f);
        }
        if (TimeUnGold > .25f)
        {
            GetComponentInChildren<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            if (TimeUnGold > .5f)
            {
                TimeUnGold = 0;
            }
        }
    }
    /// <summary>
    /// The transformation runs on unscaled time so it still advances when Time.timeScale is
    /// lowered; the end restores timeScale to 1. Stage 0 lasts until 0.5 s, with clip 1 and frozen
    /// position from 0.25 s. Stage 1 lasts until 1 s, and stage 2 follows the boom. After 1.5 s it
    /// reaches stage 3, which is what turns on the golden effects in Update.
    /// </summary>
    void TransformGold() // função de transformação no personagem
    {
        if (TouchRight) // desliga todas os botões de comando
        {
            TouchRight = false;
        }
        if (TouchLeft)
        {
            TouchLeft = false;
        }
        Talking = true; // ativa o talking de tal forma que desabilita os movimentos
        // Only the first call sees TimeTransform at 0, because the increment comes after every
        // check in this method.
        if (TimeTransform == 0) // reinicia todos os valores que poderiam estar habilitados para pegar os exatos do game sem algum tipo de possibilidade de erro
        {
            AttackID = 0;
            MUI.AtualWeapon = 0;
            MUI.NBlinkChange = 4;
            MUI.TimeChangeWeapon = .0001f;
            PSM.PlaySFX(7); // efeito sonoro
            Anim.SetLayerWeight(7, 1);
            Anim.SetInteger("Transforming", 0);
            // Sets TouchJump for one frame so Update starts a jump; later frames clear it.
            TouchJump = true; // ativa o boost
            if (!TransformEffect.activeSelf && TransformStage == 0) // se o efeito de transformação já não existe inicia e dá as estruturas necessária para o efeito ser gerado na tela -SMOOK SMOOK-
            {
                TransformEffect.SetActive(true);
                TransformEffect.transform.GetChild(1).localScale = new Vector3(2, 2, 1);
                TransformEffect.transform.GetChild(0).localScale = new Vector3(4, 4, 1);
            }
            TransformStage = 0; // zera o efeito de separador do explode e desactiva o efeito da fumaça na troca de animação
        }
        else
        {
            Anim.SetLayerWeight(7, 1);
            // Keeps TimePressedJump at 0 and the jump inputs off during the transformation.
            // JumpNumber grows every frame, so double jump is off from the second frame on.
            TimePressedJump = 0;
            JumpNumber++;
            TouchJump = false;
            Jump = false;
            if (JumpNumber > 1)
            {
                CanDoubleJump = false;
            }
        }
        if (TimeTransform > .25f && TransformStage == 0) // quando completar o tempo da animação vai para a segunda forma da iteração da animação
        {
            Anim.SetInteger("Transforming", 1);
            // Freezing position holds the player in place from 0.25 s until the end of the
            // transformation.
            Body.constraints = RigidbodyConstraints2D.FreezePosition;
        }
        if (TimeTransform > .5f && TimeTransform < 1.5f)
        {
            if (TransformStage == 0)
            {
                TransformStage = TransformStage + 1;
            }
            if (TimeTransform > 1 && TransformStage == 1) // funções de terminio da animação da troca de poder
            {
                Anim.SetInteger("Transforming", 2);
                PSM.PlaySFX(8);
                GameObject a = Instantiate(Boom, transform.position, transform.rotation); // boom no chão
                Destroy(a, .23f); // destroi no ar
                TransformEffect.transform.GetChild(0).localScale = new Vector3(1, 1, 1); // faz a fumaça ficar normal
                TransformStage = TransformStage + 1;
                Anim.transform.GetComponent<SpriteRenderer>().material = NormalMaterial; // muda o material para resetar os valores do damage flash
            }
            Anim.SetInteger("Jump", 0); // desativa a animação para não causar erros
        }
        if (TimeTransform > .25f && TimeTransform < 1) // chama o blink com a variação
        {
            BlinkSprite();
        }
        TimeTransform = TimeTransform + Time.unscaledDeltaTime;
        if (TimeTransform > 1.5f && TransformStage == 2) // finaliza bolado a animação e da boost no player
        {
            Anim.SetInteger("Transforming", 0);
            Anim.SetLayerWeight(7, 0);
            // Assigning constraints replaces them, so the final state freezes rotation only.
            Body.constraints = RigidbodyConstraints2D.None;
            Body.constraints = RigidbodyConstraints2D.FreezeRotation;
            TransformEffect.transform.GetChild(0).localScale = new Vector3(4, 4, 1);
            TransformEffect.SetActive(false);
            TimeTransform = 0;
            TransformStage = TransformStage + 1;
            IsGoldenForm = true;
            TransformingGold = false;
            // One golden charge is used per completed transformation.
            Golden--;
            MUI.ConfigureGolden(Golden); // configura uma nova moeda dourada na HUD
            IsGoldenForm = true;
            Body.velocity = new Vector2(0, 0);
            Talking = false;
            Time.timeScale = 1;
        }
    }
    /// <summary>
    /// Shock spell. It is called once to start and then each frame from Update while TimeShockSpell
    /// is nonzero. It lasts 2 s, pins the player after 0.09 s and blinks the sprite throughout.
    /// </summary>
    public void ActiveShockSpell() // função da Spell shock
    {
        BlinkSprite(); // chama o blink sprite
        if (TouchRight) // desativa os botoes de mover
        {
            TouchRight = false;
        }
        if (TouchLeft)
        {
            TouchLeft = false;
        }
        // Rounding to tenths and multiplying by 10 gives the tenth count. For example, t = 0.23
        // gives 2 (even, random angle) and t = 0.31 gives 3 (odd, angle reset). The angle is set
        // only when it is 0, so one angle holds for the whole even tenth and the effect snaps
        // every 0.1 s.
        if (System.Math.Round(TimeShockSpell, 1) * 10 % 2 == 0) // caso ele seja multipo de 2 deve girar o efeito
        {
            if (Shocks[0].transform.localEulerAngles.z == 0)
            {
                Shocks[0].transform.localEulerAngles = new Vector3(0, 0, Random.value * 90);
            }

        }
        if (System.Math.Round(TimeShockSpell, 1) * 10 % 2 != 0) // remove só caso não ( contador baseados em unidades em vez de segundos para ter maior precisão )
        {
            if (Shocks[0].transform.localEulerAngles.z != 0)
            {
                Shocks[0].transform.localEulerAngles = new Vector3(0, 0, 0);
            }
        }
        if (TimeShockSpell == 0) // inicia a animação e desativa os efeitos anteriores
        {
            Anim.SetLayerWeight(7, 1);
            Anim.SetInteger("Transforming", 1);
            // All shocks are turned off first so the activation below restarts the animation from
            // frame 0.
            for (int i = 0; i < Shocks.Length; i++)
            {
                Shocks[i].SetActive(false);
            }
        }
        TimeShockSpell = TimeShockSpell + Time.deltaTime; // utiliza a um contador baseado em unidades e o found para ser mais preciso em saber exatamente o porque do aconteciento oco
        if (!Shocks[0].activeSelf)
        {
            Shocks[0].SetActive(true); // ativa todos as possibilidades de malevolência do efeito
            Shocks[0].GetComponent<Animator>().Play("ShockSpell", 0, 0);
            Shocks[0].SetActive(true);
            ShockEffect.SetActive(true);
            Body.velocity = new Vector2(0, 0); // zera a velocidade do player
            // The pin position is recorded on the activation frame.
            ShockPosition = transform.position;
        }
        if (TimeShockSpell > .09f)
        {
            transform.position = ShockPosition;
        }
        if (TimeShockSpell > 1.8f) // faz o desativamento do som
        {
            // Halves the volume every frame after 1.8 s; at 60 fps that is about 12 halvings
            // before the sound stops at 2 s.
            GetComponent<AudioSource>().volume = GetComponent<AudioSource>().volume / 2;
        }
        if (TimeShockSpell > 2f) // desativa todos os efeitos que causam algum tipo de desastre e dano
        {
            for (int i = 0; i < Shocks.Length; i++)
            {
                Shocks[i].SetActive(false);
                GetComponent<AudioSource>().Stop(); // tira o som
            }
            ShockEffect.SetActive(false);
            Anim.SetLayerWeight(7, 0);
            Anim.SetInteger("Transforming", 0);
            Talking = false;
            Anim.transform.GetComponent<SpriteRenderer>().material = NormalMaterial;
            TimeShockSpell = 0;
        }

    }
	// função do Blink, blinkando a sprite como o do item VitalityCoin
    void BlinkSprite()
    {
        // Unscaled time keeps the blink running when the game is slowed. The material swaps every
        // 0.05 s, 10 swaps a second.
        TimeBlink = TimeBlink + Time.unscaledDeltaTime;
        if (TimeBlink >= .05f && BlinkN == 0)
        {
            BlinkN = 1;
            TimeBlink = 0;
            Anim.transform.GetComponent<SpriteRenderer>().material = WhiteMaterial;

        }
        if (TimeBlink >= .05f && BlinkN == 1)
        {
            BlinkN = 0;
            TimeBlink = 0;
            Anim.transform.GetComponent<SpriteRenderer>().material = NormalMaterial;
        }
    }
}
