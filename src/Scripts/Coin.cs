/*
 * Drives a dropped pickup that is either a coin or an orb. At Start it is flung by a random force
 * and set to be destroyed after 5 s. A coin is collected on trigger contact: the slot is loaded,
 * CoinValue is added to TempCoin, the UI is updated and the slot is saved. An orb instead waits a
 * random 0.5 to 1 s, then each frame steers toward the player's local position and releases trail
 * glows from Brilhos in turn. Within 2 units it grants life, mana or golden up to caps set by
 * SaveLoad flags, then destroys itself.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Coin : MonoBehaviour
{
    public bool IsOrb;
    public bool LifeOrb;
    public bool ManaOrb;
    public bool GoldenOrb;

    public Rigidbody2D Body;
    public float RandX, RandY;
    public int Value;
    float TimeToGo, MaxTimeToGo;
    public Canvas C;
    public RectTransform RectCoin;
    public Camera Cam;
    public Vector3 FinalPos;
    Quaternion Rotacao;
    float VelocidadeRotacao;
    float VelocidadePerseguicao;

    public GameObject[] Brilhos;
    float TempoReleaseBrilho;
    public int AtualBrilho;
    private SaveLoad SL;
    int CoinValue;
    void Start()
    {
        MaxTimeToGo = Random.Range(0.5f, 1f);
        VelocidadePerseguicao = 30f;
        VelocidadeRotacao = 0.02f;
        Cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        RectCoin = GameObject.Find("Canvas").transform.Find("Coins").GetComponent<RectTransform>();
        RandX = Random.Range(-2f, 2f);
        RandY = Random.Range(0.5f, 1.5f);
        Body = gameObject.GetComponent<Rigidbody2D>();
        // For example, RandX = -1 and RandY = 1 push with (-300, 300), up and to the left.
        Body.AddForce(new Vector2(300 * RandX, 300 * RandY));
        Destroy(gameObject, 5f);
        CoinValue = 10;
        SL = GameObject.Find("Canvas").GetComponent<SaveLoad>();
        // With TempCoinDrop at 1, 10 / 2 = 5 is added, giving 15 per coin.
        if (SL.TempCoinDrop == 1)
            CoinValue += (CoinValue / 2);
    }
    /// <summary>
    /// Every 0.2 s this activates the next glow, restarts its Orb animation, points its BrilhoOrb
    /// at this orb and unparents it so it stays where it was released. AtualBrilho wraps to 0 after
    /// the last glow, so the glows are reused in a cycle.
    /// </summary>
    void SetBrilho()
    {
        TempoReleaseBrilho += Time.deltaTime;
        if (TempoReleaseBrilho > 0.2f)
        {
            Brilhos[AtualBrilho].SetActive(true);
            Brilhos[AtualBrilho].GetComponent<Animator>().Play("Orb", 0, 0);
            Brilhos[AtualBrilho].GetComponent<BrilhoOrb>().Orb = gameObject;
            Brilhos[AtualBrilho].transform.parent = null;
            TempoReleaseBrilho = 0;
            AtualBrilho++;
            if (AtualBrilho >= Brilhos.Length)
                AtualBrilho = 0;
        }
    }
    void Update()
    {   
        if (IsOrb)
        {
            TimeToGo += Time.deltaTime;
            // After the delay this runs every frame. Gravity is off and the collider is disabled,
            // so only GoOrb's forces move the orb.
            if (TimeToGo >= MaxTimeToGo)
            {
                GoOrb();
                SetBrilho();
                GetComponent<BoxCollider2D>().enabled = false;
                GetComponent<Rigidbody2D>().gravityScale = 0;
            }
            if (Vector2.Distance(transform.position, FinalPos) < 2f)
            {
                if (LifeOrb)
                {
                    // TempLife 0 caps life at 3 and TempLife 1 caps it at 4. For example, Life 3
                    // rises to 4 with TempLife 1 but stays at 3 with TempLife 0, and the orb is
                    // consumed either way.
                    if ((GameObject.Find("Canvas").GetComponent<SaveLoad>().TempLife == 0 && GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Life < 3)
                       || (GameObject.Find("Canvas").GetComponent<SaveLoad>().TempLife == 1 && GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Life < 4))
                    {
                        GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Life++;
                        GameObject.Find("Canvas").GetComponent<ManagerUI>().ConfigureLife(GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Life);
                    }
                    print("ueh");
                }
                if (ManaOrb)
                {
                    // Mana uses the same 3 or 4 caps, chosen by TempMana.
                    if ((GameObject.Find("Canvas").GetComponent<SaveLoad>().TempMana == 0 && GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().ManaIndex < 3) 
                        || (GameObject.Find("Canvas").GetComponent<SaveLoad>().TempMana == 1 && GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().ManaIndex < 4))
                    {
                        GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().ManaIndex++;
                        GameObject.Find("Canvas").GetComponent<ManagerUI>().ConsumeMana(GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().ManaIndex);
                    }
                }
                if (GoldenOrb)
                {
                    // Golden caps at 1 or 2, chosen by TempGolden.
                    if((GameObject.Find("Canvas").GetComponent<SaveLoad>().TempGolden == 0 && GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Golden < 1) 
                        || (GameObject.Find("Canvas").GetComponent<SaveLoad>().TempGolden == 1 && GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Golden < 2))
                    {
                        GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Golden++;
                        GameObject.Find("Canvas").GetComponent<ManagerUI>().ConfigureGolden(GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Golden);
                    }
                }
                // The glows are reparented before Destroy, so they are destroyed along with this
                // object instead of staying in the scene.
                for(int i = 0; i < Brilhos.Length; i++)
                {
                    Brilhos[i].transform.parent = gameObject.transform;
                }
                Destroy(gameObject);
            }
        }
    }
    void GoOrb()
    {
        //pegar o player
        FinalPos = GameObject.FindGameObjectWithTag("Player").transform.localPosition;
        //calular o angulo com a formula de graus em radianos
        float Angle = Mathf.Atan2(FinalPos.y - transform.position.y, FinalPos.x - transform.position.x) * Mathf.Rad2Deg;
        //setar a rotação com o angulo
        Rotacao = Quaternion.Euler(0, 0, Angle);
        //aumenta a velocidade da rotacao
        VelocidadeRotacao += Time.deltaTime * 10;
        //ajeitar a rotacao
        transform.rotation = Quaternion.Lerp(transform.rotation, Rotacao, VelocidadeRotacao);

        //quando a rotação achar o alvo ele irá perseguir para frente
        VelocidadePerseguicao += Time.deltaTime * 6;
        // The force acts along the orb's facing rather than straight at the target. Its strength
        // grows by 6 per second from 30.
        Body.AddForce(transform.right * VelocidadePerseguicao);
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (!IsOrb)
            {
                //Pegar e Colocar moedas dentro da conta do dono.
                SL.LoadFile(GameObject.Find("Canvas").GetComponent<PlayerPrefsManager>().SlotInUse);
                Object.Instantiate(Resources.Load("GetCoinEffect") as GameObject, transform.position, new Quaternion(0, 0, Random.value * 180, Random.value * 180));
                SL.TempCoin = GameObject.Find("Canvas").GetComponent<SaveLoad>().TempCoin + CoinValue;
                GameObject.Find("Canvas").GetComponent<ManagerUI>().CoinsText.GetComponent<TMP_Text>().text = SL.TempCoin.ToString();
                SL.SaveFile(GameObject.Find("Canvas").GetComponent<PlayerPrefsManager>().SlotInUse);
                Destroy(gameObject);
            }
        }
    }
}
