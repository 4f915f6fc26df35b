/*
 * Holds the three demons' shared life. Start sets it to 21, fills the boss bar as 3 of 3 and moves
 * the bar to (0, -30). Each frame at zero or below, it hides the bar, opens DoorToOpen and
 * destroys itself two seconds on.
 */
using UnityEngine;

public class LifeHolderTDemon : MonoBehaviour
{
    public int LifeMax;
    public int Life;
    public MetalDoor DoorToOpen;
    public GameObject BossLife;
    // Start is called before the first frame update
    void Start()
    {
        LifeMax = 21;
        Life = LifeMax;   
        BossLife = GameObject.Find("Canvas").GetComponent<ManagerUI>().LifeBoss.gameObject;
        BossLife.GetComponent<LifeBoss>().ConfigureLife(3,3);
        BossLife.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,-30);
    }

    // Update is called once per frame
    void Update()
    {
        if(Life <= 0)
        {
            BossLife.SetActive(false);
            DoorToOpen.OpedDoor();
            Destroy(gameObject,2);
        }
        
    }
}
