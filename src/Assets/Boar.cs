using UnityEngine;

public class Boar : MonoBehaviour
{
    //Variaveis
    public Animator Anim;//Animator
    public Rigidbody2D Body;
    bool GroundA, GroundB;//Saber se está colidindo com solo ou bordas
    bool Walk;
    bool Attack;
    [HideInInspector]public bool Death;
    [HideInInspector]public int Life;
    GameObject Player;
    public GameObject Burst;
    bool PlayerPresence;
    public Transform FloorCheck;
    public Transform FloorCheck2;
    float TimeAttack;
    [HideInInspector]private int Velocity;
    public int Direction;
    public bool Frozed;
    float FrozedTime;
    [HideInInspector]public float MaxFrozedTime;
    public AudioClip SoundDeath;
    public AudioClip[] SoundHit;

    void Start()
    {
        MaxFrozedTime=2f;
        Velocity=3;
        Life=2;//Vida
        Player=GameObject.FindGameObjectWithTag("Player");//Achar o Player

        transform.GetChild(0).transform.localScale= new Vector2(-1,1);//Para ele comerçar olhando para a esquerda

        if(Direction==0)
        {
            Direction=1;
        }
        // The sprite's x scale is always the negative of Direction, so Direction 1 faces left. A
        // Direction of 0 becomes 1 first.
        transform.GetChild(0).transform.localScale= new Vector2(Direction*-1,1);//Para corrigir o possivel erro de direção no primeiro frame

    }

    void Update()
    {
        if(Frozed)//Efeito gelo
        {
            //Mudar o corpo - para não ser inimigo enquanto está congelado
            Anim.transform.Find("Body").gameObject.tag="Untagged";
            //Mudar a cor dele para fica congelado
            Anim.GetComponent<SpriteRenderer>().material.color = new Color (0, 0.72f, 1,1);
            //Parar ele completamente 
            Walk=false;
            Attack=false;
            Anim.speed=0;
            Body.velocity= new Vector2(0,0);



            FrozedTime+=Time.deltaTime;


            // With MaxFrozedTime at 2, the shake runs from 1 s to 2 s of freezing.
            if(FrozedTime>MaxFrozedTime-1f)//Efeito visual(Tremida por 1 segundo)
            {
                // Rounding to tenths and scaling by 10 gives a whole tenth count, so the boar
                // moves left on even tenths and right on odd ones. For example, 1.23 s becomes 12,
                // which is even, so it moves left.
                if(System.Math.Round(FrozedTime,1)*10%2==0)
                {
                    transform.position = new Vector3(transform.position.x - 0.05f, transform.position.y, transform.position.z);
                }
                else
                {
                    transform.position = new Vector3(transform.position.x + 0.05f, transform.position.y, transform.position.z);
                }
            }


            if(FrozedTime>MaxFrozedTime)//Voltar ao normal
            {
                FrozedTime=0;
                //Voltar a cor normal
                Anim.GetComponent<SpriteRenderer>().material.color = new Color (1, 1, 1,1);

                Anim.transform.Find("Body").gameObject.tag="EnemyAttack";

                // Without this reset, a freeze during an attack would leave TimeAttack nonzero,
                // and the boar could never attack again.
                TimeAttack=0;
                Anim.speed=1;
                Frozed=false;
            }
        }

        //Bordas
        if(Physics2D.Linecast(transform.position,FloorCheck.position, 1<<LayerMask.NameToLayer("Ground")) || Physics2D.Linecast(transform.position,FloorCheck.position, 1<<LayerMask.NameToLayer("EnemyWall")))
        {  
            GroundA=true;
        }
        else
        {
            GroundA=false; 
        }



        if(Physics2D.Linecast(transform.position,FloorCheck2.position, 1<<LayerMask.NameToLayer("Ground")) || Physics2D.Linecast(transform.position,FloorCheck2.position, 1<<LayerMask.NameToLayer("EnemyWall")))
        {  
            GroundB=true; 
        }
        else
        {
            GroundB=false; 
        }






        if(Death)
        {
            // This is true only on the first frame of death, because the lines below clear Walk,
            // Attack and Frozed. The rewards and sound therefore run once, even though the object
            // lives another 0.25 s.
            if(Walk ||Attack || Frozed)//Dar os pontos ao matar
            {
                if(Player.GetComponent<Player>().InBattleCounter)
                {
                }
                GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().Monster=null;//Anular monstro referenciado na barra de vida
                GameObject.Find("BarEnemy").transform.position = new Vector3(1000,1000,0);//Anular barra de vida
                Instantiate(Burst, transform.position, transform.rotation);//Criar particula de explosão


                GameObject temp = new GameObject();//Criar objeto para som
                temp.transform.position = transform.position;
                temp.AddComponent<AudioSource>();//Adicionar AudioSource no objeto
                //Sfx
                temp.GetComponent<AudioSource>().volume=PlayerPrefs.GetFloat("SFXVolume");

                temp.GetComponent<AudioSource>().PlayOneShot(SoundDeath);
                Destroy(temp,2);

                //Spawnar
                gameObject.GetComponent<LootSpawn>().Spawn();
                Frozed=false;
            }
            Walk=false;
            Attack=false; 
            Anim.SetLayerWeight(1, 0);
            Anim.SetInteger("Walk",0);
            Body.velocity= new Vector2(0,0);
            Destroy(gameObject,0.25f);//Destruir
        }


        if(!PlayerPresence && !Death && !Frozed)
        {
            Walk=true;
        }

        //WalkAttack
        if(PlayerPresence && TimeAttack==0 && !Death && !Frozed)
        {
            Walk=false;
            Anim.SetInteger("Attack",0);
            Attack=true;
            // Any nonzero value blocks a new attack from starting at 157. The timer returns to
            // zero only when an attack ends or when the boar thaws.
            TimeAttack=0.001f;
        }
    }


    void FixedUpdate()
    {
        if(GroundA)//Chegar na borda A
        {
            transform.GetChild(0).transform.localScale= new Vector2(-1,1);//Virar o sprite
            Direction=1;
        }
        // If both checks hit in the same step, this block runs last and its direction wins.
        if(GroundB)//Chegar na borda B
        {
            Direction=-1;
            transform.GetChild(0).transform.localScale= new Vector2(1,1);//Virara o sprite
        }

        if(Walk)//Caminhar
        {
            // The y velocity is kept so that gravity still applies while walking.
            Body.velocity = new Vector2(Velocity*Direction, Body.velocity.y); 
            Anim.SetLayerWeight(1, 0);
        }

        if(Attack)//Atacar
        {

            // Inside FixedUpdate, this is the fixed step.
            TimeAttack+=Time.deltaTime;
            Anim.SetLayerWeight(1, 1);

            if(TimeAttack<=0.5f)//Segurar 0,5 segundos com as mãos no ar
            {
                Body.velocity= new Vector2(0,0);
                Anim.SetInteger("Attack",0);
            }
            else//Atacar levantando a arma
            {
                Body.velocity = new Vector2(0, Body.velocity.y); 
                Anim.SetInteger("Attack",1);
                Anim.SetLayerWeight(1, 1);

                Body.velocity = new Vector2(8*Direction, Body.velocity.y); //Correr rapidamente
            }

            // An attack lasts 3 s, made of a 0.5 s wind-up and a 2.5 s charge. PlayerPresence is
            // cleared, so the trigger must detect the player again before the next attack.
            if(TimeAttack>=3)//Parar
            {
                Attack=false;
                Anim.SetInteger("Attack",0);
                TimeAttack=0;
                PlayerPresence=false;
            }
        }


    }

    void OnTriggerStay2D(Collider2D other)//Detector de player
    {
        if(other.gameObject.tag=="Player")
        {
            PlayerPresence=true;
        }
    }
}
