/*
 * Runs a captive character through stuck, freed, talking and escaping stages. A player-attack
 * trigger frees it once, records its ID in the UI slot chosen by Posicao, stops the player and
 * aims the camera. Update then shows the talk balloon and keeps the player in Talking until
 * EndDialogue becomes true. After that the door opens, the prisoner runs out through it, the door
 * closes and the player is released. Version 1 swaps each animation for its V02 clip.
 */
using UnityEngine;

public class Prisioner : MonoBehaviour
{
    public int Version;
    public int ID;
    /// <summary>
    /// 1, 2 or 3 picks ManagerUI.PrisionerA, B or C to receive ID; any other value records nothing.
    /// </summary>
    public int Posicao;
    public Sprite Free;
    public GameObject Door;
    public bool free;
    private Player P;
    float Tempo;
    /// <summary>
    /// +1 when the door lies left of the prisoner, -1 otherwise; it sets both the run direction and
    /// the facing.
    /// </summary>
    private int Direction;
    public bool EndDialogue;
    public GameObject BallonHelpPrefab;
    private GameObject BallonHelp;
    private float TimeBallonHelp;
    public GameObject BallonPrefab;
    private GameObject BallonObj;
    public int IDTalk;
    private GameObject Cam;
    Animator Anim;
    public Transform PosToSetCamera;
    ManagerUI MUI;

    // Start is called before the first frame update
    void Start()
    {
        MUI = GameObject.Find("Canvas").GetComponent<ManagerUI>();
        Anim = GetComponent<Animator>();
        // On Version 1 the next Play replaces this one in the same frame.
        Anim.Play("Stuck", 0, 0);
        if (Version == 1)
        {
            Anim.Play("StuckV02", 0, 0);
        }
        Cam = GameObject.FindGameObjectWithTag("MainCamera").gameObject;
        P = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        if (Door)
        {
            if (Door.transform.position.x < transform.position.x)
            {
                Direction = 1;
            }
            else
            {
                Direction = -1;
            }
        }

        // When a checkpoint flame exists and a checkpoint is saved, this prisoner is registered
        // with that flame.
        if (GameObject.Find("GreenFlame(Clone)") && PlayerPrefs.GetInt("CheckPoint") != 0)
        {
            GameObject.Find("GreenFlame(Clone)").GetComponent<CheckPoint>().Person = gameObject;
            GameObject.Find("GreenFlame(Clone)").GetComponent<CheckPoint>().ConfigurePerson(gameObject);
        }

        // Balloons are created only for a prisoner that starts captive. EnableBallon and the
        // freeing code both use BallonObj.
        if (!free)
        {
            BallonObj = Instantiate(BallonPrefab, new Vector3(transform.position.x, transform.position.y + 4.0f, 0), transform.rotation);
            BallonHelp = Instantiate(BallonHelpPrefab, new Vector3(transform.position.x, transform.position.y + 1.0f, 0), transform.rotation);

            BallonObj.GetComponent<CharTalkA>().TalkCharID = IDTalk;
            BallonObj.GetComponent<BallonTalk>().TalkingPrisioner = gameObject.GetComponent<Prisioner>();
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (BallonHelp && !free)
        {
            TimeBallonHelp += Time.deltaTime;
            // The timer climbs to 1 and is then reset to -1. The balloon sinks one unit per second
            // while the timer is negative and rises while it is positive, giving a two-second
            // loop; at exactly zero it holds still.
            if (TimeBallonHelp > 0)
            {
                BallonHelp.transform.position = new Vector3(BallonHelp.transform.position.x, BallonHelp.transform.position.y + Time.deltaTime, BallonHelp.transform.position.z);
            }
            if (TimeBallonHelp < 0)
            {
                BallonHelp.transform.position = new Vector3(BallonHelp.transform.position.x, BallonHelp.transform.position.y - Time.deltaTime, BallonHelp.transform.position.z);
            }
            if (TimeBallonHelp > 1)
            {
                TimeBallonHelp = -1;

            }
        }

        if (free && !EndDialogue)
        {
            // This block runs every frame from freeing until the dialogue ends. The Talking check
            // lets EnableBallon fire while the player is not yet talking, and setting Talking just
            // after blocks repeat calls.
            MUI.PersonRescued = true;

            BallonHelp.SetActive(false);
            if (!P.Talking)
            {
                EnableBallon(P.transform.position.x);
            }
            P.Talking = true;
        }

        if (EndDialogue)
        {
            if (PosToSetCamera)
            {
                Cam.GetComponent<CameraPos>().FixedCamera = true;
                Cam.transform.position = PosToSetCamera.position;
            }
            else
            {
                Cam.GetComponent<CameraPos>().FixedCamera = false;
            }
            Tempo += Time.deltaTime;
            // During the first second the door is told to open on every frame.
            if (Tempo < 1 && Door)
            {
                Door.GetComponent<MetalDoor>().OpedDoor();
            }
            if (Door && Tempo > 1)
            {
                // On the first frame past one second the run clip starts and Tempo jumps to 10, so
                // later frames skip this restart. Tempo keeps counting from 10.
                if (Tempo < 10)
                {
                    Anim.Play("Run", 0, 0);
                    if (Version == 1)
                    {
                        Anim.Play("RunV02", 0, 0);
                    }
                    Tempo = 10;
                }
                // Moves 0.25 local units per frame toward the door. For example, with the door on
                // the left, Direction is 1 and x falls.
                gameObject.transform.localPosition = new Vector3(transform.localPosition.x - (0.25f * Direction), transform.localPosition.y, transform.localPosition.z);
                gameObject.transform.localScale = new Vector3(Direction, transform.localScale.y, transform.localScale.z);
                Destroy(gameObject, 2.0f);
                // This is true once the prisoner has passed the door by more than one unit in the
                // running direction. For example, with Direction 1 and the door at x 5, x must
                // drop below 4.
                if ((transform.position.x < Door.transform.position.x - 1 && Direction == 1) || (transform.position.x > Door.transform.position.x + 1 && Direction == -1))
                {
                    Door.GetComponent<MetalDoor>().CloseDoor();
                    // The player is released only after half a second of running, when Tempo
                    // exceeds 10.5.
                    if (Tempo > 10.5f)
                    {
                        P.Talking = false;
                    }

                }

            }
        }
    }

    /// <summary>
    /// Shows the talk balloon created in Start.
    /// </summary>
    public void EnableBallon(float PositionPlayerX)
    {
        print("cara");
        BallonObj.SetActive(true);

    }
    private void OnTriggerStay2D(Collider2D other)
    {
        // The sprite test means this body runs once, because it ends by setting the sprite to
        // Free.
        if (other.gameObject.tag == "PlayerAttack" && this.gameObject.GetComponent<SpriteRenderer>().sprite != Free)
        {
            Anim.Play("Free", 0, 0);
            if (Version == 1)
            {
                Anim.Play("FreeV02", 0, 0);
            }
            Cam.GetComponent<CameraPos>().FixedCamera = true;
            Cam.transform.position = new Vector3(transform.position.x, transform.position.y + 3.0f, Cam.transform.position.z);
            if (!free)
            {
                // The burst appears only if the prisoner was not already marked free.
                Instantiate(Resources.Load("burst") as GameObject, transform.position, transform.rotation);
            }
            free = true;
            // The x scale of child 0 gives the player's facing. Releasing the held direction and
            // zeroing horizontal speed stop the player at the cell.
            if (P.transform.GetChild(0).localScale.x < 0)
            {
                GameObject.Find("Canvas").GetComponent<PlayerBtns>().LeftArrowUP();
                P.TouchLeft = false;
            }
            else
            {
                P.TouchRight = false;
            }
            P.Body.velocity = new Vector2(0, P.Body.velocity.y);
            this.gameObject.GetComponent<SpriteRenderer>().sprite = Free;
            if (Posicao == 1)
            {
                GameObject.Find("Canvas").GetComponent<ManagerUI>().PrisionerA = ID;

            }
            if (Posicao == 2)
            {
                GameObject.Find("Canvas").GetComponent<ManagerUI>().PrisionerB = ID;

            }
            if (Posicao == 3)
            {
                GameObject.Find("Canvas").GetComponent<ManagerUI>().PrisionerC = ID;

            }
            GameObject.Find("Canvas").GetComponent<ManagerUI>().CollectSpecialItem(1);
            GameObject.Find("Canvas").GetComponent<PlayerBtns>().ObjectToInteract = BallonObj;
            // The balloon becomes the object the interact button targets.
            GameObject.Find("Canvas").GetComponent<PlayerBtns>().ObjectToInteractID = 1;
        }

    }
}
