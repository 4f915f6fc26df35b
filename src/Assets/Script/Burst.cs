using UnityEngine;

public class Burst : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        gameObject.transform.eulerAngles=new Vector3(0,0,Random.value*180);
        Destroy(gameObject,0.565f);
    }
}
