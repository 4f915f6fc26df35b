using UnityEngine;

public class RollingStone : MonoBehaviour
{
    public GameObject Tutorial;
    public bool ShowTutorial;
    public bool Roll;
    public float Velocity;//Colocar negativo para velocidade para o outro lado
    // Start is called before the first frame update
    void Start()
    {
        if (!ShowTutorial)
        {
            Tutorial.SetActive(false);
        }
        if (Velocity==0)
        {
            Velocity=5;
        }
        if (Velocity>0)
        {
            GetComponentInChildren<Animator>().Play("RollingStone",0,0);
        }
        else
        {
            GetComponentInChildren<Animator>().Play("RollingStoneB",0,0);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Roll)
        {
            GetComponent<Rigidbody2D>().velocity=new Vector2(Velocity,GetComponent<Rigidbody2D>().velocity.y);
        }
    }
}
