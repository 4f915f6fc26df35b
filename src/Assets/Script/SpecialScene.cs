/*
 * Runs a winning sequence when the player enters this trigger. First contact stores a camera
 * target and fixes the main camera. While the player stays, it hides the HUD frames, releases the
 * right-arrow button, disables PlayerBtns and sets the player's Winning animation. Update then
 * drifts the camera upward with a speed that starts at 5 and decays to 0. It shows the LOGO canvas
 * after 2 s and, from 2.1 s, restores the logo's normal material and slides the Brilho image
 * right.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialScene : MonoBehaviour
{
    public Transform CameraPos;
    float VeloY;
    public float Tempo;
    public GameObject Cam;
    public Canvas LOGO;
    public Image LOGOImage;
    public Image Brilho;
    public Material WhiteMaterial;
    public Material NormalMaterial;
    int NAnim;
    float TempoAnim;
    // Start is called before the first frame update
    void Start()
    {
        VeloY=5;
        Cam=GameObject.Find("Main Camera");
        LOGO = GameObject.Find("LOGO").GetComponent<Canvas>();
        // The logo starts hidden and in WhiteMaterial. Its own material is kept in NormalMaterial
        // so it can be restored at 2.1 s.
        NormalMaterial = LOGOImage.GetComponent<Image>().material;
        LOGOImage.GetComponent<Image>().material = WhiteMaterial;
        LOGO.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // CameraPos is unset until the player first touches the trigger, so the sequence and its
        // timer do not start before then.
        if (CameraPos)
        {
            // VeloY drops by 1.3 per second, so the climb lasts about 3.8 s (5 / 1.3) and then
            // stays at 0. The camera's z is held at -10.
            if (VeloY>0)
            {
                VeloY-=Time.deltaTime*1.3f;
            }
            else
            {
                VeloY=0;
            }
            Cam.transform.position=new Vector3(Cam.transform.position.x,Cam.transform.position.y+VeloY*Time.deltaTime,-10);
            Tempo += Time.deltaTime;
            if (Tempo>2)
            {
                LOGO.gameObject.SetActive(true);
            }
            if (Tempo > 2.1f)
            {
                AnimateLogo();
                LOGOImage.GetComponent<Image>().material = NormalMaterial;
            }
        }
    }

    void AnimateLogo ()
    {
        TempoAnim += Time.deltaTime;
        // Moves the shine 500 units per second to the right and resets its y and z to 0.
        Brilho.GetComponent<RectTransform>().localPosition = new Vector3(Brilho.GetComponent<RectTransform>().localPosition.x+500*Time.deltaTime,0,0);
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag=="Player")
        {
            if (!CameraPos)
            {
                // Animator layer 6 is set to weight 0 on first contact and back to 1 at the end of
                // each trigger call.
                GameObject.Find("Player").GetComponentInChildren<Animator>().SetLayerWeight(6,0);
                CameraPos = transform.GetChild(0);
                CameraPos.position = GameObject.Find("Player").transform.position;
                GameObject.Find("Main Camera").GetComponent<CameraPos>().FixedCamera = true;
                
            }
            // Winning is 1 for the first 0.33 s of Tempo and 2 afterwards. Tempo advances only in
            // Update, once CameraPos is set.
            if (Tempo > 0.33f)
            {
                GameObject.Find("Player").GetComponentInChildren<Animator>().SetInteger("Winning", 2);
            }
            else
            {
                GameObject.Find("Player").GetComponentInChildren<Animator>().SetInteger("Winning", 1);
            }
            GameObject.Find("Canvas").transform.Find("LifeMoldure").gameObject.SetActive(false);
            GameObject.Find("Canvas").transform.Find("Face").gameObject.SetActive(false);
            GameObject.Find("Canvas").transform.Find("SpellMoldure").gameObject.SetActive(false);
            GameObject.Find("Canvas").transform.Find("WeaponMoldure").gameObject.SetActive(false);
            GameObject.Find("Canvas").GetComponent<ManagerUI>().transform.Find("ManaMoldure").gameObject.SetActive(false);
            GameObject.Find("Canvas").GetComponent<ManagerUI>().transform.Find("Golden").gameObject.SetActive(false);
            GameObject.Find("Canvas").GetComponent<ManagerUI>().transform.Find("Coins").gameObject.SetActive(false);
            GameObject.Find("Canvas").GetComponent<PlayerBtns>().RightArrowUP();
            GameObject.Find("Canvas").GetComponent<PlayerBtns>().enabled = false;
            GameObject.Find("Player").GetComponentInChildren<Animator>().SetLayerWeight(6,1);
            
            
        }
    }

    
}
