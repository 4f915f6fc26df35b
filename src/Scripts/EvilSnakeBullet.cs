/*
 * Animates a fireball projectile and leaves a trail behind it by reusing the objects in Tails as a
 * ring. On touching an object tagged Ground it spawns a burst effect and destroys itself, and its
 * tails are destroyed with it.
 */
using UnityEngine;

public class EvilSnakeBullet : MonoBehaviour
{
    public GameObject[] Tails;
    int AtualTail;
    float TimeTail, MaxTimeTail;
    private void Start() {
        transform.GetChild(0).GetComponent<Animator>().SetLayerWeight(1, 1);
        transform.GetChild(0).GetComponent<Animator>().Play("EvilSnakeFireBall", 1, 0);
    }
    private void Update()
    {
        TimeTail +=Time.deltaTime;
        // From 0.1 s to 0.3 s the current tail is moved to the bullet every frame; unparenting it
        // leaves it in place once the bullet moves on.
        if(TimeTail > 0.1f){
            Tails[AtualTail].GetComponent<Animator>().SetLayerWeight(1, 1);
            Tails[AtualTail].GetComponent<Animator>().Play("TailSnakeFireBall", 1, 0);
            Tails[AtualTail].transform.position = transform.position;
            Tails[AtualTail].SetActive(true);
            Tails[AtualTail].transform.parent = null;
            if (TimeTail > 0.3f)
            {
                // Hides the tail placed one step earlier, which from index 0 is index 8, so Tails
                // needs at least nine entries.
                if (AtualTail > 0)
                {
                    Tails[AtualTail - 1].SetActive(false);
                }
                else
                {
                    Tails[8].SetActive(false);
                }
                AtualTail++;
                if (AtualTail > 8)
                {
                    AtualTail = 0;
                }
                TimeTail = 0;
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D other) {
        if(other.gameObject.tag == "Ground"){

            GameObject Explosão = Instantiate(Resources.Load("BurstEnemyFire") as GameObject, transform.position, new Quaternion(0, 0, (Random.value * 180), (Random.value * 180)));
            Destroy(gameObject);
        }
    }
    private void OnDestroy() {
        for (int i = 0; i < Tails.Length; i++)
        {
            Destroy((Tails[i].gameObject));
        }
    }
}
