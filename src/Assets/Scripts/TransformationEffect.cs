/*
 * Plays a boss transformation overlay in two phases, driven from Update while Play is true. First
 * the sprite blinks for half a second. Then it stretches horizontally while fading in, swaps
 * FirstForm for the matching NewForm entry at full opacity, and fades out before destroying
 * itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/* Cuida das transformações em chefes. Quando a condição de chefe normal para
formulário final é concluída, essas transformações são iniciadas. O jogador
também fica livre de inputs, claro. Valores passados no Inspector. */
public class TransformationEffect : MonoBehaviour {

    public bool Play;
    public float Velo, TimeBlink;
    public GameObject[] NewForm;
    public int i;
    public GameObject FirstForm;
    bool Instantiated;

    void Start() {
        Play = true;
        Velo = 900;
        GetComponent<SpriteRenderer>().material.color = new Color(1,1,1,1);
    }

    void Update(){
        if (Play) PlayAnim();
    }

    #region Methods
    public void PlayAnim(){
        if (TimeBlink < 1){
            TimeBlink += Time.deltaTime*2;
            // TimeBlink rises by 2 per second, so this phase lasts 0.5 s. The sprite is hidden
            // inside five 0.1-wide windows (0–0.1 up to 0.8–0.9), which gives five blinks.
            if ((TimeBlink > 0 && TimeBlink < 0.1f) || (TimeBlink > 0.2 && TimeBlink < 0.3f) || (TimeBlink > 0.4 && TimeBlink < 0.5f) || (TimeBlink > 0.6 && TimeBlink < 0.7f || (TimeBlink > 0.8 && TimeBlink < 0.9f))){
                GetComponent<SpriteRenderer>().enabled = false;
            }
            else{
                GetComponent<SpriteRenderer>().enabled = true;
            }
        }
        else{

            // This check is exact, so it can fire at most once, on the first growth frame, and
            // only if scale x starts at exactly 3.
            if (transform.localScale.x == 3){
                GameObject.Find("Player").GetComponent<Player>().InMercant = true;
                GetComponent<SpriteRenderer>().material.color = new Color (1,1,1,0);
            }
            if (transform.localScale.x < 1550){
                // Here y is pinned at 2000 while x grows at Velo per second. Starting from x = 3
                // with alpha 0 and Velo 900, alpha reaches 1 after 1.5 s, at x ≈ 1353. The swap
                // therefore happens before x reaches 1550 at about 1.72 s.
                transform.localScale = new Vector3(transform.localScale.x + Time.deltaTime * Velo, 2000, 1);
                if (GetComponent<SpriteRenderer>().material.color.a < 1){
                    GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, GetComponent<SpriteRenderer>().material.color.a + Time.deltaTime/1.5f);
                }
                if (GetComponent<SpriteRenderer>().material.color.a >= 1 && !Instantiated){
                    // This flag keeps the swap to a single run, since alpha stays at 1 on every
                    // later frame.
                    Instantiated = true;

                    // The ultra final boss ends by loading the cinematic scene instead of spawning
                    // a new form.
                    if (FirstForm && FirstForm.name.Contains("FinalBossUltra")){
                        Destroy(FirstForm);
                        SceneManager.LoadScene("FinalCinematic");
                        return;
                    }
                    //Final Boss Transformation
                    if (FirstForm && NewForm[i].name.Contains("FinalBoss")){
                        GameObject Clone = Instantiate(NewForm[i], new Vector3(FirstForm.transform.position.x, FirstForm.transform.position.y, 0), transform.rotation);
                    }

                    //Witcher Transformation
                    if (FirstForm && NewForm[i].name.Contains("Witcher")){
                        GameObject Clone = Instantiate(NewForm[i], new Vector3(FirstForm.transform.position.x, -90.9f, 0), transform.rotation);
                        // DoorToOpen is carried over from the Witcher component on FirstForm, and
                        // the spawn height is fixed rather than copied.
                        Clone.GetComponent<WitcherUltra>().DoorToOpen = FirstForm.GetComponent<Witcher>().DoorToOpen;
                    }

                    //BEETLE Transformation 
                    if (FirstForm && NewForm[i].name.Contains("GiantBeetle")){
                        GameObject Clone = Instantiate(NewForm[i], transform.position, transform.rotation);
                        Clone.GetComponent<GiantBeetleUltra>().DoorToOpen = FirstForm.GetComponent<GiantBeetle>().DoorToOpen;
                    }

                    // FirstForm is removed even when no name matched and nothing was spawned.
                    Destroy(FirstForm);
                }
            }


            if (transform.localScale.x >= 1550){
                transform.localScale = new Vector3(transform.localScale.x + Time.deltaTime * Velo, 2000, 1);
                // Past 1550 the overlay keeps widening and fades by 1 alpha per second. At zero it
                // clears InMercant on the player and destroys itself.
                if (GetComponent<SpriteRenderer>().material.color.a > 0){
                    GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, GetComponent<SpriteRenderer>().material.color.a - Time.deltaTime);
                }
                else {
                    GameObject.Find("Player").GetComponent<Player>().InMercant = false;
                    Destroy(gameObject);
                }
            }
        }
    }
    #endregion
}
