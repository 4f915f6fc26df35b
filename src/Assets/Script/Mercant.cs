/*
 * A merchant NPC that opens the shop panel. Awake finds PannelMercant under MenuCanvas in the Menu
 * scene and under Canvas elsewhere. Start hides the panel and takes the first child as a speech
 * balloon that bobs up and down. In game scenes, a player attack collider named ColliderAttack
 * flags the player as InMercant and plays the open animation, and Update opens the panel one
 * second later. In the Menu scene a click opens it directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Mercant : MonoBehaviour
{
    public GameObject Pannel;
    Animator Anim;
    bool Open;
    float TimeOpen;
    public GameObject BallonShop;
    float TimeBallon;
    private void Awake()
    {
        if (SceneManager.GetActiveScene().name != "Menu")
        {
            Pannel = GameObject.Find("Canvas/PannelMercant");
        }
        else
        {
            Pannel = GameObject.Find("MenuCanvas/PannelMercant");
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        Anim = GetComponent<Animator>();
        Pannel.SetActive(false);
        BallonShop = transform.GetChild(0).gameObject;
        // A mirrored merchant with a negative x scale gets its balloon flipped back, so the
        // balloon's world scale is positive again.
        if (transform.localScale.x < 0)
        {
            BallonShop.transform.localScale = new Vector3(-1, 1, 1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // TimeBallon runs from -1 to 1 and wraps. The balloon moves up one unit per second while
        // the value is positive and down while it is negative, so it rises for about 1 s and falls
        // for about 1 s.
        TimeBallon += Time.deltaTime;
        if (TimeBallon > 1)
        {
            TimeBallon = -1;
        }
        if (TimeBallon>0)
        {
            BallonShop.transform.localPosition=new Vector3(0,BallonShop.transform.localPosition.y+Time.deltaTime,0);
        }
        else
        {
            BallonShop.transform.localPosition=new Vector3(0,BallonShop.transform.localPosition.y-Time.deltaTime,0);
        }
        if (Open)
        {
            TimeOpen += Time.deltaTime;
            // After 1 s the panel opens and the animation returns to state 0. Clearing Open means
            // each hit opens the panel once.
            if (TimeOpen>1)
            {
                TimeOpen=0;
                Open=false;
                ActivePannel();
                Anim.SetInteger("Animation",0);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag=="PlayerAttack"&&other.gameObject.name.Contains("ColliderAttack"))
        {
            GameObject.Find("Player").GetComponent<Player>().InMercant=true;
            Open=true;
            Anim.SetInteger("Animation",1);
        }
    }

    public void ActivePannel()
    {
        print("erererere");
        Pannel.SetActive(true);
        Pannel.GetComponent<MercantCanvas>().AcessPannelUpgrades();
        Pannel.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);
        Pannel.GetComponent<MercantCanvas>().OpenMercantCanvas();

    }

    public void OnMouseDown ()
    {
        // Clicks do nothing while the panel is already open, and nothing outside the Menu scene.
        if (!Pannel.activeSelf)
        {
            if (SceneManager.GetActiveScene().name == "Menu")
            {
                print("erererere");
                Pannel.SetActive(true);
                Pannel.GetComponent<MercantCanvas>().AcessPannelUpgrades();
                Pannel.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);
                Pannel.GetComponent<MercantCanvas>().OpenMercantCanvas();
            }
        }
    }
}
