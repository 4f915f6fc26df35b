/*
 * Runs a timed kill challenge once the player stands in this object's 2D trigger, which also hands
 * the player a reference to this counter. While active, every FrequenceToSpawn seconds it spawns a
 * monster spawner at a random point at least 5 units from the player. Once KilledMonsters is above
 * zero it loses one every MaxTimeToKill seconds, and the lit flames are updated to match. Reaching
 * MaxKillMonsters ends the challenge and can open the doors, after which the component disables
 * itself.
 */
using UnityEngine;

public class KillCounter : MonoBehaviour
{
    public bool Active;
    public GameObject[] Flames;
    public GameObject[] Monsters;
    public GameObject MonsterSpawner;
    public Transform[] SpawnPoints;
    public float FrequenceToSpawn;
    private float TimeToSpawn;
    public int MaxKillMonsters;
    public int KilledMonsters;
    public float MaxTimeToKill;
    public float TimeToKill;
    public bool OpenDoorOnFinish;
    private bool OpeningDoor;
    public GameObject[] Door;
    public GameObject P;
    private int RandB;
    private bool Finished;

    void Start()
    {
        P = GameObject.FindGameObjectWithTag("Player");
        for (int i = 0; i < Flames.Length; i++)
        {
            Flames[i].SetActive(false);
        }
        // Zero inspector values fall back to 3 seconds of decay time and 2 seconds between spawns.
        if (MaxTimeToKill == 0)
        {
            MaxTimeToKill = 3;
        }
        if (FrequenceToSpawn == 0)
        {
            FrequenceToSpawn = 2;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Active == true && Finished == false)
        {
            TimeToSpawn = TimeToSpawn + Time.deltaTime;
            // The decay timer only runs after the first kill.
            if (KilledMonsters > 0)
            {
                TimeToKill = TimeToKill + Time.deltaTime;
            }
            // The do-while below only ends when a point is 5 or more units away, so spawning waits
            // until at least one such point exists.
            bool FarPoint = false;
            for (int i = 0; i < SpawnPoints.Length; i++)
            {
                if (Vector3.Distance(SpawnPoints[i].position, P.transform.position) >= 5)
                {
                    FarPoint = true;
                }
            }
            if (TimeToSpawn > FrequenceToSpawn && FarPoint)
            {
                do
                {
                    RandB = Random.Range(0, SpawnPoints.Length);
                } while (Vector3.Distance(SpawnPoints[RandB].position, P.transform.position) < 5);
                print(Vector3.Distance(SpawnPoints[RandB].position,P.transform.position));
                GameObject MonsterSwpn = Instantiate(MonsterSpawner, SpawnPoints[RandB].position, SpawnPoints[RandB].rotation);
                MonsterSwpn.GetComponent<MonsterSpawner>().Monster = Monsters;
                MonsterSwpn.GetComponent<MonsterSpawner>().IDMonster = Random.Range(0, MonsterSwpn.GetComponent<MonsterSpawner>().Monster.Length);
                
               TimeToSpawn = 0;               

            }
            // With MaxTimeToKill 3 and 4 kills, just over 3 seconds drops the count to 3 and
            // lights three flames.
            if (TimeToKill > MaxTimeToKill)
            {
                if (KilledMonsters > 0)
                {
                    KilledMonsters = KilledMonsters - 1;
                }
                TimeToKill = 0;
                ConfigureFlame(KilledMonsters);
            }

            if (KilledMonsters >= MaxKillMonsters)
            {
                Finished = true;
                if (OpenDoorOnFinish == true)
                {
                    OpeningDoor = true;
                }
            }
        }
        if (OpeningDoor == true)
        {
            OpenDoorOnFinishFunction();
        }
    }

    /// <summary>
    /// Turns all flames off, then lights the first N, which must not exceed Flames.Length. Their
    /// Animator "Blue" value is 1 once the target is reached and 0 otherwise.
    /// </summary>
    public void ConfigureFlame(int N)
    {
        for (int i = 0; i < Flames.Length; i++)
        {
            Flames[i].SetActive(false);
        }
        for (int i = 0; i < N; i++)
        {
            Flames[i].SetActive(true);
            if (KilledMonsters >= MaxKillMonsters)
            {
                Flames[i].GetComponentInChildren<Animator>().SetInteger("Blue",1);
            }else
            {
                Flames[i].GetComponentInChildren<Animator>().SetInteger("Blue", 0);
            }
        }
    }

    void OpenDoorOnFinishFunction()
    {
        for (int i = 0; i < Door.Length; i++)
        {
            Door[i].GetComponent<MetalDoor>().OpedDoor();
            // The component turns off once the last door in the array reports Opened.
            if (Door[Door.Length-1].GetComponent<MetalDoor>().Opened == true)
            {
                gameObject.GetComponent<KillCounter>().enabled = false;
            }
        }

    }
    void OnTriggerStay2D(Collider2D other)
    {
        // Activation happens only once, since Active is never reset here.
        if (other.gameObject.tag == "Player" && Active == false)
        {
            Active = true;
            other.gameObject.GetComponent<Player>().InBattleCounter = true;
            other.gameObject.GetComponent<Player>().KCounter = this;
        }
    }
}
