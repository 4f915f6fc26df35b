using UnityEngine;

// Tiro do besouro gigante: sai na direcao da escala; Linear voa reto, senao a gravidade faz o arco.
public class BeetleBullet : MonoBehaviour
{
    public bool Linear;

    void Start()
    {
        GetComponent<Rigidbody2D>().velocity = new Vector2(10 * transform.localScale.x, 0);
        if (Linear)
        {
            GetComponent<Rigidbody2D>().gravityScale = 0;
        }
        Destroy(gameObject, 4);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Ground")
        {
            Instantiate(Resources.Load("BurstAcidBall") as GameObject, transform.position, new Quaternion(0, 0, Random.value * 180, Random.value * 180));
            Destroy(gameObject);
        }
    }
}
