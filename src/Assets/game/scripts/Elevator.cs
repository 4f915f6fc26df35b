using UnityEngine;
/// <summary>
///  The Elevator class is responsible for the elevator system.
///  While the elevator is active it moves and spawns monsters.
/// </summary>
public class Elevator : MonoBehaviour
{
    /// <summary>
    /// Looked up by name in Start. Update reads its Player component every frame, so the scene
    /// needs an object named "Player".
    /// </summary>
    GameObject P;


    public float Velocity;
    public GameObject[] Points;
    public bool Active;
    public Lever L;
    public GameObject ElevatorObj;

    /// <summary>
    /// the spawn points variable holds the points where monsters appear while the elevator moves.
    /// </summary>
    public GameObject[] SpawnPoints;
    public float SpawnFrequence;
    float TimeSpawn;
    int SpawnPointChoosed;
    public GameObject SpawnEffect;
    public GameObject[] NMonster;
    public bool DontSpawn;

    // the Already Move variable is to control if the elevator will continuous move or not.
    [HideInInspector]
    public bool AlreadyMove;
    // Start is called before the first frame update
    void Start()
    {
        P = GameObject.Find("Player");

        // set the time for spawn time if it was not setted.
        if (SpawnFrequence == 0)
        {
            // A zero frequency counts as unset, so an elevator can never be made to spawn every
            // frame.
            SpawnFrequence = 2.0f;
        }

        // In the start, get all of the monsters in the game.
        NMonster = GameObject.FindGameObjectsWithTag("EnemyTag");
    }

    // Update is called once per frame
    void Update()
    {

        // When active, start the elevator movement and all of the ennemies spawn.
        if (Active)


        {

            // If stops when player changes gold forms.
            if (!P.GetComponent<Player>().TransformingGold)
            {
                if (!DontSpawn)
                {
                    TimeSpawn += Time.deltaTime;
                }

                // When the spawn time is reached, so spawn a ennemie.
                if (TimeSpawn > SpawnFrequence && !DontSpawn)
                {

                    // Just spawn if there is less then 3 ennemies, otherwise could be a lot of them.
                    NMonster = new GameObject[0];
                    NMonster = GameObject.FindGameObjectsWithTag("EnemyTag");
                    // Spawns only while fewer than three objects carry the enemy tag. The count is
                    // taken again at every spawn attempt.
                    if (NMonster.Length < 3)
                    {





                        // Exists 2 types of spawn points; the last one is chosen less often.
                        if (UnityEngine.Random.value <= 0.9f)
                        {
                            // The integer Random.Range excludes its upper bound, so this picks
                            // index 0–4 and the other branch always picks 5. SpawnPoints needs at
                            // least six entries.
                            SpawnPointChoosed = UnityEngine.Random.Range(0, 5);
                        }
                        else
                        {
                            SpawnPointChoosed = UnityEngine.Random.Range(5, 6);

                        }


                        // pick another spawn point while the chosen one is too close to the player.
                        int Attempts = 0;
                        // Rerolls only among indices 0–4, and at most 10 times. After that the
                        // last pick is used even if it is within 5 units.
                        while (Vector3.Distance(SpawnPoints[SpawnPointChoosed].transform.localPosition, P.transform.localPosition) < 5 && Attempts < 10)
                        {
                            SpawnPointChoosed = UnityEngine.Random.Range(0, 5);
                            Attempts++;
                        }


                        GameObject SpawnObj;
                        SpawnObj = Instantiate(SpawnEffect, SpawnPoints[SpawnPointChoosed].transform.position, Quaternion.Euler(0, 0, 0));
                        // The monster id is 0–6 inclusive.
                        SpawnObj.GetComponent<MonsterSpawner>().IDMonster = UnityEngine.Random.Range(0, 7);

                    }
                    // Resets even when the enemy cap blocked the spawn, so the next attempt waits
                    // another full SpawnFrequence.
                    TimeSpawn = 0;
                }

                // move the elevator to the earth points.
                ElevatorObj.transform.localPosition = new Vector3(0, ElevatorObj.transform.localPosition.y + Velocity * Time.deltaTime, 0);
            }
        }

        // when the distance is so close from the earth point, so stop the elevator movement and the spawn.
        if (Vector3.Distance(ElevatorObj.transform.localPosition, Points[1].transform.localPosition) < 1.0f && !AlreadyMove && !P.GetComponent<Player>().TransformingGold)
        {
            print("ué carai");
            // This check runs outside the Active block. AlreadyMove latches it so the stop happens
            // only once.
            AlreadyMove = true;
            Active = false;
        }
    }
}
