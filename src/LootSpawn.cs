/*
 * Drops loot where an enemy dies. Spawn throws one gold coin, rolls for an orb and adds to the
 * kill counter on ManagerUI. SpawnItens reads the SaveLoad that Start caches from the Canvas, so
 * Start must run before Spawn.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LootSpawn : MonoBehaviour {

    int CoinDropIncrease = 0;
    int ItemDropIncrease = 0;

    bool InBoss;
    float SpecialSpawnTime;
    SaveLoad SL;

    private void Start() {
        CoinDropIncrease = PlayerPrefs.GetInt("CoinDrop");
        ItemDropIncrease = PlayerPrefs.GetInt("ItemDrop");
        SL = GameObject.Find("Canvas").GetComponent<SaveLoad>();
    }

    public void SpecialSpawn() {
        // When called repeatedly, this drops a coin on the first call, then again each time the
        // summed deltaTime reaches 0.1 s.
        if (SpecialSpawnTime == 0) {
            SpawnCoins();
        }
        SpecialSpawnTime += Time.deltaTime;
        if (SpecialSpawnTime >= 0.1f) {
            SpecialSpawnTime = 0;
        }
    }

    public void Spawn () {
        SpawnCoins();
        SpawnItens();
        if (GameObject.Find("Canvas")) {
            GameObject.Find("Canvas").GetComponent<ManagerUI>().NKilledMonster += 1;
        }
    }

    void SpawnCoins() {
        GameObject Coin = Instantiate(Resources.Load("GoldCoin") as GameObject, transform.position, transform.rotation);
        Coin.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-1f, 1f), Random.Range(1f, 2f));
    }

    void SpawnItens() {
        float ChanceItemType = Random.Range(0f, 1f);        
        
        // Limiting the roll to 0–0.5 roughly doubles each orb's 1% chance. For example, a roll of
        // 0.015 falls in the ManaOrb band.
        if (SL.TempItemDrop == 1) {
            ChanceItemType = Random.Range(0f, 0.5f);
        }

        if (ChanceItemType < 0.01f) {
            // In these two scenes a roll in this band drops nothing.
            if (SceneManager.GetActiveScene().name != "Level_A_001" && SceneManager.GetActiveScene().name != "Level_A_002") {
                Instantiate(Resources.Load("LifeOrb") as GameObject, transform.position, transform.rotation);
            }
        }
        if (ChanceItemType >= 0.01f && ChanceItemType < 0.02f) {
            Instantiate(Resources.Load("ManaOrb") as GameObject, transform.position, transform.rotation);
        }
        if (ChanceItemType >= 0.02f && ChanceItemType < 0.03f) {
            if (SceneManager.GetActiveScene().name != "Level_A_001" && SceneManager.GetActiveScene().name != "Level_A_002") {
                Instantiate(Resources.Load("GoldenOrb") as GameObject, transform.position, transform.rotation);
            }
        }
    }
	
}
