/*
 * Moves the player between an outside area and a cave behind a fade to black, swapping which
 * background groups are active. While the player stands in the trigger, it registers itself as CE
 * on PlayerBtns and shows the cave prompt with a button image. Nothing in this class sets the
 * public Enter flag to true. Each Update with Enter set stops horizontal movement and fades
 * BlackFade in, calls RelocateItems once alpha passes 1, then fades out and clears Enter once
 * alpha drops below 0. RelocateItems swaps backgrounds, the camera child tint and, in fortress
 * scenes, the camera's child objects according to IsEntrance, then teleports the player to
 * PositionB.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CaveEntrance : MonoBehaviour
{
    public bool PlayerPresence, PlayerOnDoor;
    public bool Enter;
    float TimeFade;
    GameObject BlackFade;
    Player Player;
    public Transform PositionB;
    bool TeleportDone;
    public bool IsEntrance;
    GameObject Cam;
    /// <summary>
    /// Filled only in Level_C or BossC scenes. GetComponentsInChildren includes the camera's own
    /// transform at index 0, so the loops in RelocateItems start at 1 and leave the camera itself
    /// active.
    /// </summary>
    public Transform[] CamObject;

    public GameObject[] BackgroundsNormal, BackgroundsCave;
    GameObject Ballon;
    //Controle de configurações
    bool PC;
    int Gamepad;
    GameObject TutCave;
    public Sprite[] ImageButton;
    private void Start()
    {
        BackgroundsNormal = GameObject.FindGameObjectsWithTag("Background");
        BackgroundsCave = GameObject.FindGameObjectsWithTag("CaveBackground");
        // In a scene whose name matches none of these patterns, Cam is never assigned.
        if (SceneManager.GetActiveScene().name.Contains("Level_A") || SceneManager.GetActiveScene().name.Contains("BossA"))
        {
            Cam = GameObject.Find("Main Camera").gameObject;
        }
        if (SceneManager.GetActiveScene().name.Contains("Level_B") || SceneManager.GetActiveScene().name.Contains("BossB"))
        {
            Cam = GameObject.Find("Main CameraMountain").gameObject;
        }
        if(SceneManager.GetActiveScene().name.Contains("Level_C") || SceneManager.GetActiveScene().name.Contains("BossC"))
        {
            Cam = GameObject.Find("Main CameraFortress").gameObject;
            CamObject = Cam.GetComponentsInChildren<Transform>();
        }
        BlackFade = GameObject.Find("Canvas/BlackFade").gameObject;
        Player = GameObject.Find("Player").GetComponent<Player>();
        PC = GameObject.Find("VersionManager").GetComponent<VersionManager>().PC;
        TutCave = GameObject.Find("Canvas").GetComponent<ManagerUI>().TutorialCave;
    }
    private void Update()
    {
        if(Enter)
        {
            Player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, Player.GetComponent<Rigidbody2D>().velocity.y);
            Player.InMercant = true;
            BlackFade.SetActive(true);
            // TimeFade moves by 2 per second, so each half of the fade takes about 0.5 s. For
            // example, at 60 fps it rises about 0.033 per frame and passes 1 after roughly 30
            // frames.
            if (TimeFade <= 1 && TeleportDone == false)
            {
                TimeFade += Time.deltaTime * 2;
            }
            if (TimeFade >= 0 && TeleportDone == true)
            {
                TimeFade -= Time.deltaTime * 2;
            }
            // Alpha is written only strictly between 0 and 1, so the last in-range value stays
            // until the fade-out branch resets it to 0.
            if(TimeFade < 1 && TimeFade > 0)
                BlackFade.GetComponent<Image>().color = new Color(0, 0, 0, TimeFade);
            // The teleport happens on the frame alpha crosses 1. TeleportDone then turns the
            // counter around so it counts down.
            if (TimeFade > 1 && TeleportDone == false)
            {
                RelocateItems();
            }
            // Only this branch releases the player by clearing InMercant and ends the sequence by
            // clearing Enter.
            if (TimeFade < 0 && TeleportDone == true)
            {
                BlackFade.GetComponent<Image>().color = new Color(0, 0, 0, 0);
                BlackFade.SetActive(false);
                Player.InMercant = false;
                TeleportDone = false;
                Enter = false;
            }
        }
    }
    void RelocateItems()
    {
        //Mudar o BackGround
        if (IsEntrance)
        {
            for(int i = 0; i < BackgroundsNormal.Length; i++)
            {
                BackgroundsNormal[i].SetActive(false);
            }
            for (int i = 0; i < BackgroundsCave.Length; i++)
            {
                BackgroundsCave[i].SetActive(true);
            }
            GameObject.Find("Canvas").GetComponent<ManagerUI>().InCave = true;

            // The camera's first child is tinted black inside the cave and restored to white
            // outside.
            Cam.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 1);
            if (SceneManager.GetActiveScene().name.Contains("Level_C") || SceneManager.GetActiveScene().name.Contains("BossC"))
            {
                for(int i = 1; i < CamObject.Length; i++)
                {
                    CamObject[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < BackgroundsNormal.Length; i++)
            {
                BackgroundsNormal[i].SetActive(true);
            }
            for (int i = 0; i < BackgroundsCave.Length; i++)
            {
                BackgroundsCave[i].SetActive(false);
            }
            GameObject.Find("Canvas").GetComponent<ManagerUI>().InCave = false;
            Cam.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            if (SceneManager.GetActiveScene().name.Contains("Level_C") || SceneManager.GetActiveScene().name.Contains("BossC"))
            {
                for (int i = 1; i < CamObject.Length; i++)
                {
                    CamObject[i].gameObject.SetActive(true);
                }
            }
        }
        TutCave.SetActive(false);
        Player.gameObject.transform.position = PositionB.position;
        TeleportDone = true;
        // CE is cleared after the teleport. OnTriggerStay2D at an entrance sets it again while the
        // player remains inside one.
        GameObject.Find("Canvas").GetComponent<PlayerBtns>().CE = null;
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            GameObject.Find("Canvas").GetComponent<PlayerBtns>().CE = transform.GetComponent<CaveEntrance>();
            // The joystick name count is cached here and used in the stay handler on PC to index
            // ImageButton at Gamepad + 1. For example, one name gives index 2 and none gives index
            // 1. Index 0 is used only off PC.
            Gamepad = Input.GetJoystickNames().Length;
            if (PC)
            {
                TutCave.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 30, 0);
            }
            else
            {
                TutCave.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 80, 0);
            }
        }
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            GameObject.Find("Canvas").GetComponent<PlayerBtns>().CE = transform.GetComponent<CaveEntrance>();
            PlayerPresence = true;
            if(PC)
            {
                TutCave.transform.Find("Image").GetComponent<Image>().sprite = ImageButton[Gamepad + 1];
            }
            else
            {
                TutCave.transform.Find("Image").GetComponent<Image>().sprite = ImageButton[0];
            }
            TutCave.SetActive(true);
            // Resizes the image to the sprite just chosen, since the button sprites can differ in
            // size.
            TutCave.transform.Find("Image").GetComponent<Image>().SetNativeSize();
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            GameObject.Find("Canvas").GetComponent<PlayerBtns>().CE = null;
            TutCave.SetActive(false);
            PlayerPresence = false;
        }
    }
}
