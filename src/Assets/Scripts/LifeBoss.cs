using UnityEngine;

public class LifeBoss : MonoBehaviour
{
    public GameObject RedBar;
    // Start is called before the first frame update
    public void Start()
    {
        RedBar = transform.Find("RedBar").gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ConfigureLife(float Life, float TotalLife)
    {
            RedBar = transform.Find("RedBar").gameObject;
            if (RedBar.transform.localScale.x > 0)
            {
                RedBar.transform.localScale = new Vector3((1 / TotalLife) * Life, 1, 1);
            }
        
    }
}
