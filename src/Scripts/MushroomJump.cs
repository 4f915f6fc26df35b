using UnityEngine;


public class MushroomJump : MonoBehaviour
{
    GameObject Player;
    public float ForceY;
    // Start is called before the first frame update
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");   //Determina quem será o alvo

    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnTriggerStay2D(Collider2D other)
    {

        if (other.tag == "Player")
        {
            if (Player.GetComponent<Rigidbody2D>().velocity.y < -0.1)
            {
                Player.GetComponent<Rigidbody2D>().velocity = new Vector2(Player.GetComponent<Rigidbody2D>().velocity.x, ForceY);
                Player.GetComponent<Player>().Anim.SetInteger("Jump", 0);
                Player.GetComponent<Player>().Anim.SetLayerWeight(2, 1); //troca a animação para pulo
            }
        }
    }
}
