/*
 * A pickup that raises one player stat by one when the player overlaps its trigger, then removes
 * itself, unless that stat is already at its cap. BottleType picks the stat (mana index, life or
 * golden). A PlayerPrefs upgrade flag of 0 or 1 picks the cap, and any other flag or type value
 * collects nothing. On pickup it writes the new value to the Player component, passes it to
 * ManagerUI on the Canvas so the display redraws, spawns the GetManaEffect prefab with this
 * bottle's clip, and destroys the bottle.
 */
using UnityEngine;


public class Manabottle : MonoBehaviour
{
    GameObject Player;

    public int BottleType; // 0-MANA | 1-HEARTH | 2-GOLDEN
    public AudioClip Audio;

    

    // Start is called before the first frame update
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");   //Determina quem será o alvo

    }

    // Update is called once per frame
    void Update()
    {
        
        
    }
    /// <summary>
    /// This runs on every physics step while the overlap lasts. A bottle refused at a full stat
    /// therefore stays in place, and is taken as soon as the stat drops below the cap while the
    /// player is still touching it.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            if (BottleType == 0)
            {
                // GetInt returns 0 for a key that was never saved, so without the upgrade the mana
                // cap is 2. For example, ManaIndex 1 becomes 2 and the bottle goes, while
                // ManaIndex 2 leaves it untouched.
                if (PlayerPrefs.GetInt("ManaIncrease") == 0)
                {
                    if (GameObject.Find("Player").GetComponent<Player>().ManaIndex < 2)
                    {
                        GameObject.Find("Player").GetComponent<Player>().ManaIndex = (GameObject.Find("Player").GetComponent<Player>().ManaIndex) + 1;
                        GameObject.Find("Canvas").GetComponent<ManagerUI>().ConsumeMana(GameObject.Find("Player").GetComponent<Player>().ManaIndex);
                        GameObject ManaEffect = Instantiate(Resources.Load("GetManaEffect") as GameObject, transform.position, new Quaternion(0, 0, Random.value * 180, Random.value * 180));
                        // Slot 0 of the spawned effect's Sound array is overwritten with this
                        // bottle's clip, so the array needs at least one entry.
                        ManaEffect.GetComponent<GetCoinEffect>().Sound[0] = Audio;
                        // Destroy takes effect at the end of the frame, so the rest of this method
                        // still runs. The ManaIncrease == 1 test below cannot also pass, so the
                        // stat rises only once.
                        Destroy(gameObject);
                    }
                }
                // With the upgrade flag at 1, the cap rises to 3.
                if (PlayerPrefs.GetInt("ManaIncrease") == 1)
                {
                    if (GameObject.Find("Player").GetComponent<Player>().ManaIndex < 3)
                    {
                        GameObject.Find("Player").GetComponent<Player>().ManaIndex = (GameObject.Find("Player").GetComponent<Player>().ManaIndex) + 1;
                        GameObject.Find("Canvas").GetComponent<ManagerUI>().ConsumeMana(GameObject.Find("Player").GetComponent<Player>().ManaIndex);
                        GameObject ManaEffect = Instantiate(Resources.Load("GetManaEffect") as GameObject, transform.position, new Quaternion(0, 0, Random.value * 180, Random.value * 180));
                        ManaEffect.GetComponent<GetCoinEffect>().Sound[0] = Audio;
                        Destroy(gameObject);
                    }
                }
            }
            if (BottleType == 1)
            {
                // Life caps at 3 without the heart upgrade and at 4 with it. ConfigureLife
                // receives the new total.
                if (PlayerPrefs.GetInt("HeartIncrease") == 0)
                {
                    if (GameObject.Find("Player").GetComponent<Player>().Life < 3)
                    {
                        GameObject.Find("Player").GetComponent<Player>().Life = (GameObject.Find("Player").GetComponent<Player>().Life) + 1;
                        GameObject.Find("Canvas").GetComponent<ManagerUI>().ConfigureLife(GameObject.Find("Player").GetComponent<Player>().Life);
                        GameObject ManaEffect = Instantiate(Resources.Load("GetManaEffect") as GameObject, transform.position, new Quaternion(0, 0, Random.value * 180, Random.value * 180));
                        ManaEffect.GetComponent<GetCoinEffect>().Sound[0] = Audio;
                        Destroy(gameObject);
                    }
                }
                if (PlayerPrefs.GetInt("HeartIncrease") == 1)
                {
                    if (GameObject.Find("Player").GetComponent<Player>().Life < 4)
                    {
                        GameObject.Find("Player").GetComponent<Player>().Life = (GameObject.Find("Player").GetComponent<Player>().Life) + 1;
                        GameObject.Find("Canvas").GetComponent<ManagerUI>().ConfigureLife(GameObject.Find("Player").GetComponent<Player>().Life);
                        GameObject ManaEffect = Instantiate(Resources.Load("GetManaEffect") as GameObject, transform.position, new Quaternion(0, 0, Random.value * 180, Random.value * 180));
                        ManaEffect.GetComponent<GetCoinEffect>().Sound[0] = Audio;
                        Destroy(gameObject);
                    }
                }
            }
            if (BottleType == 2)
            {
                // Golden caps at 2, or at 3 when GoldenIncrease is 1. The flag tests make the two
                // branches mutually exclusive.
                if (GameObject.Find("Player").GetComponent<Player>().Golden < 2 && PlayerPrefs.GetInt("GoldenIncrease") == 0)
                {
                    GameObject.Find("Player").GetComponent<Player>().Golden = (GameObject.Find("Player").GetComponent<Player>().Golden) + 1;
                    GameObject ManaEffect = Instantiate(Resources.Load("GetManaEffect") as GameObject, transform.position, new Quaternion(0, 0, Random.value * 180, Random.value * 180));
                    ManaEffect.GetComponent<GetCoinEffect>().Sound[0] = Audio;
                    Destroy(gameObject);
                }
                if (GameObject.Find("Player").GetComponent<Player>().Golden < 3 && PlayerPrefs.GetInt("GoldenIncrease") == 1)
                {
                    GameObject.Find("Player").GetComponent<Player>().Golden = (GameObject.Find("Player").GetComponent<Player>().Golden) + 1;
                    GameObject ManaEffect = Instantiate(Resources.Load("GetManaEffect") as GameObject, transform.position, new Quaternion(0, 0, Random.value * 180, Random.value * 180));
                    ManaEffect.GetComponent<GetCoinEffect>().Sound[0] = Audio;
                    Destroy(gameObject);
                }
                // This call sits outside both branches, so the golden display is refreshed on
                // every overlapping step, even when the bottle is not collected.
                GameObject.Find("Canvas").GetComponent<ManagerUI>().ConfigureGolden(GameObject.Find("Player").GetComponent<Player>().Golden);
            }

        }
    }
}
