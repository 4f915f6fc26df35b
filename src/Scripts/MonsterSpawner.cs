/*
 * Plays a teleport sound, spawns one monster from the Monster array halfway through its lifetime,
 * then removes itself once TimeSpawn seconds have passed. Start arms a timer, Update advances it,
 * and Spawn stops it. Ground overlaps push the spawner upward, before and after the spawn.
 */
using UnityEngine;

public class MonsterSpawner : MonoBehaviour
{
    public GameObject[] Monster;
    public int IDMonster;

    GameObject Player;

    float Tempo;
    public float TimeSpawn;
    bool Spawned;
    public AudioSource ASource;
    public AudioClip TeleportSound;
    void Start()
    {
        ASource = GetComponent<AudioSource>();
        Player = GameObject.Find("Player");
        gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
        // An unset TimeSpawn of 0 falls back to 2 seconds.
        if(TimeSpawn == 0)
        {
            TimeSpawn = 2;
        }
        // Any positive value starts the timer, since Update advances Tempo only while it is above
        // zero.
        Tempo = 0.001f;
        ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
        ASource.PlayOneShot(TeleportSound);
        Destroy(gameObject, TimeSpawn);
    }

    void Update()
    {
        
        if (Tempo > 0)
            Tempo += Time.deltaTime;
        // The spawn fires at half of TimeSpawn. With the default of 2, the monster appears after
        // about 1 second and the spawner is destroyed at 2.
        if (Tempo > TimeSpawn - (TimeSpawn / 2) && !Spawned)
            Spawn();
    }
    void Spawn()
    {
        Spawned = true;
        GameObject MonsterSpawn = Instantiate(Monster[IDMonster], transform.position, Quaternion.Euler(0, 0, 0));
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != ("BossB"))
        {
            MonsterSpawn.AddComponent(typeof(MonsterKillCounter));
        }
        // Resetting Tempo to zero stops the timer, so Update no longer advances it.
        Tempo = 0;
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if(other.tag == "Ground")
        {
            // Lifts the spawner 1 unit every physics step while it overlaps ground, on top of the
            // 0.1 nudge on entry.
            transform.position = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Ground")
        {
            transform.position = new Vector3(transform.position.x, transform.position.y + 0.1f, transform.position.z);
        }
    }
}
