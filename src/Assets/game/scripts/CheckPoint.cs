/*
 * Saves and restores level progress through PlayerPrefs so that a reloaded scene resumes at the
 * last checkpoint reached. On Start it sorts the three ESymbol-tagged objects by their distance
 * from the Placa object, which ties the saved keys A, B and C to fixed symbols. It then either
 * clears the saved flags (no checkpoint) or moves the player here and replays the captured
 * symbols. Touching the checkpoint advances the saved "CheckPoint" value and records which symbols
 * were destroyed and whether the person was rescued. The Second flag picks which saved value this
 * instance owns.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour
{


    public GameObject Placa;
    public GameObject Person;
    /// <summary>
    /// Start fills this with the ESymbol-tagged objects and sorts them from farthest to nearest the
    /// Placa. Indexes 0, 1 and 2 pair with saved keys A, B and C.
    /// </summary>
    public GameObject[] ESymbols;
    GameObject ESymbolsAux;
    float[] DistancesESymbols;
    float DistancesESymbolsAux;
    public int[] SymbolsCaptured;
    /// <summary>
    /// While this is set, Update wipes the saved checkpoint and symbol flags on every frame.
    /// </summary>
    public bool Delete;
    /// <summary>
    /// When true, this checkpoint owns saved value 2; when false, it owns value 1.
    /// </summary>
    public bool Second;

    void Start()
    {

        Placa = GameObject.Find("PlacaGo");
        SymbolsCaptured = new int[3];
        // Start indexes the first three entries, so fewer than three tagged symbols makes it
        // throw.
        ESymbols = GameObject.FindGameObjectsWithTag("ESymbol");
        DistancesESymbols = new float[3];
        // The child sprite marks the checkpoint as reached. It stays hidden until this checkpoint
        // is the saved one or the player touches it.
        transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        for (int i = 0; i < 3; i++)
        {
            DistancesESymbols[i] = Vector2.Distance(ESymbols[i].transform.position, Placa.transform.position);
        }


        // Each distance swaps together with its symbol whenever D[j] < D[i] over every pair, which
        // leaves both arrays in descending distance. For example, distances 1, 2, 3 end as 3, 2,
        // 1, so ESymbols[0] is the farthest symbol.
        for (int i = 0; i < 3; i++)
        {

            for (int j = 0; j < 3; j++)
            {
                if(DistancesESymbols[j] < DistancesESymbols[i])

                {
                    
                    DistancesESymbolsAux = DistancesESymbols[i];
                    ESymbolsAux = ESymbols[i];
                    DistancesESymbols[i] = DistancesESymbols[j];
                    DistancesESymbols[j] = DistancesESymbolsAux;
                    ESymbols[i] = ESymbols[j];
                    ESymbols[j] = ESymbolsAux;
                }
                
            }
        }

        // Gives the two nearest symbols their sorted index: 2 for the nearest and 1 for the middle
        // one.
        for (int i = 2; i > 0; i--)
        {

            ESymbols[i].GetComponent<EvilSymbol>().IDRelativeCheckPoint = i;
        }
        print("CheckPoint: " + PlayerPrefs.GetInt("CheckPoint"));
        // A value of 0 means no checkpoint has been reached, so capture flags from an earlier run
        // are cleared.
        if (PlayerPrefs.GetInt("CheckPoint") == 0)
        {
            PlayerPrefs.SetInt("SymbolCaptured_A", 0);
            PlayerPrefs.SetInt("SymbolCaptured_B", 0);
            PlayerPrefs.SetInt("SymbolCaptured_C", 0);
            PlayerPrefs.SetInt("PersonCaptured", 0);
        }
        if (PlayerPrefs.GetInt("CheckPoint") != 0)
        {
            // Only the checkpoint matching the saved stage moves the player and restores symbols.
            // With value 2 saved, the checkpoint whose Second is false does nothing here.
            if (PlayerPrefs.GetInt("CheckPoint") == 1 && !Second)
            {
                GameObject.FindGameObjectWithTag("Player").transform.position = this.transform.position;
                transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                ConfigureSymbols();
            }
            else
            {
                if (PlayerPrefs.GetInt("CheckPoint") == 2 && Second)

                {
                    GameObject.FindGameObjectWithTag("Player").transform.position = this.transform.position;
                    transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                    ConfigureSymbols();
                }
            }
        }

    }


    /// <summary>
    /// Takes the prisoner object. If a checkpoint is saved and the rescue was recorded, it marks
    /// the prisoner free, deactivates it and tells the UI the person was rescued.
    /// </summary>
    public void ConfigurePerson(GameObject P)
    {
        if (PlayerPrefs.GetInt("CheckPoint") != 0)
        {
            if (PlayerPrefs.GetInt("PersonCaptured") != 0)
            {
                P.GetComponent<Prisioner>().free = true;
                P.SetActive(false);
                GameObject.Find("Canvas").GetComponent<ManagerUI>().PersonRescued = true;
            }
        }
    }


    /// <summary>
    /// Replays saved captures onto the sorted symbols and sends the total to the UI. For example,
    /// with A and C set, ConfigureCaptured runs on indexes 0 and 2 and the count is 2.
    /// </summary>
    public void ConfigureSymbols()
    {
        
        int Count = 0;
        if (PlayerPrefs.GetInt("SymbolCaptured_A") != 0)
        {

            
            ESymbols[0].GetComponent<EvilSymbol>().ConfigureCaptured();
            Count += 1;

        }

        if (PlayerPrefs.GetInt("SymbolCaptured_B") != 0 )
        {
            
            ESymbols[1].GetComponent<EvilSymbol>().ConfigureCaptured();
            Count += 1;
        }

        if (PlayerPrefs.GetInt("SymbolCaptured_C") != 0)
        {
            
            ESymbols[2].GetComponent<EvilSymbol>().ConfigureCaptured();
            Count += 1;
        }


        GameObject.Find("Canvas").GetComponent<ManagerUI>().EvilSymbolCollecteds = Count;


    }

    // Update is called once per frame
    void Update()
    {

        // PersonCaptured is not reset here.
        if (Delete)
        {
            PlayerPrefs.SetInt("CheckPoint", 0);
            PlayerPrefs.SetInt("SymbolCaptured_A", 0);
            PlayerPrefs.SetInt("SymbolCaptured_B", 0);
            PlayerPrefs.SetInt("SymbolCaptured_C", 0);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            
            // The checks run one after another, so a Second checkpoint touched with nothing saved
            // goes from 0 to 1 and then from 1 to 2 in this same call.
            if (PlayerPrefs.GetInt("CheckPoint") == 0)
            {
                PlayerPrefs.SetInt("CheckPoint", 1);
                transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                print("foi");
            }
            if (PlayerPrefs.GetInt("CheckPoint") == 1 && Second)
            {
                PlayerPrefs.SetInt("CheckPoint", 2);
                transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            }

            // These flags are only ever set to 1 here, so each touch saves the progress gained so
            // far. They are cleared only by a Start with CheckPoint at 0 or by Delete.
            if (UnityEngine.GameObject.Find("Canvas").GetComponent<ManagerUI>().PersonRescued)
            {
                PlayerPrefs.SetInt("PersonCaptured", 1);
            }

            // The Destroyed state of each sorted symbol is stored under key A, B or C according to
            // its index.
            if (ESymbols[0].GetComponent<EvilSymbol>().Destroyed)
            {
                PlayerPrefs.SetInt("SymbolCaptured_A", 1);
            }

            if (ESymbols[1].GetComponent<EvilSymbol>().Destroyed)
            {
                PlayerPrefs.SetInt("SymbolCaptured_B", 1);
            }

            if (ESymbols[2].GetComponent<EvilSymbol>().Destroyed)
            {
                PlayerPrefs.SetInt("SymbolCaptured_C", 1);
            }

        }
        


    }
}
