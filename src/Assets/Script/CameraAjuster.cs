/*
 * Sets the main camera's lower Y limit when the player enters this trigger. On a parent instance
 * it turns on its first two groups.
 */
using UnityEngine;

public class CameraAjuster : MonoBehaviour
{
    public bool IsParent;
    public GameObject[] Groups;
    public float NewInfYLimit;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void LateUpdate()
    {
       if (IsParent)
        {
            Groups[0].SetActive(true);
            Groups[1].SetActive(true);
            // Disabling the component stops LateUpdate, so the groups are activated only once.
            gameObject.GetComponent<CameraAjuster>().enabled=false;
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag=="Player")
        {
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().InferiorYLimit=NewInfYLimit;
        }
    }
}
