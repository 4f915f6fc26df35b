using UnityEngine;

// Coluna do GoatHead: anda na velocidade dada e some ao passar dos limites do cenario.
public class Colun : MonoBehaviour
{
    public float[] Limits;
    float Velocity;

    void Update()
    {
        transform.position = new Vector3(transform.position.x + Velocity * Time.deltaTime, transform.position.y, transform.position.z);

        // o GoatHead solta a referencia sem destruir, entao ela mesma some no limite
        if (transform.position.x < Limits[0] || transform.position.x > Limits[1])
        {
            DestroyIt();
        }
    }

    public void SetVelocity(float V)
    {
        Velocity = V;
    }

    public void DestroyIt()
    {
        Destroy(gameObject);
    }
}
