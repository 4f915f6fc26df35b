/*
 * Spawns a rolling stone at its own position every MaxTimeStone seconds (4 when left at 0) and
 * sets each stone's velocity from VelocityToSet. In tutorial mode the first stone comes on the
 * first frame, shows the Walk on stone! message, holds the player through Talking, and marks that
 * stone to show its tutorial. Each later spawn hides the message and releases the player.
 */
using UnityEngine;

public class SpawnerRollingStone : MonoBehaviour
{
    public bool Tutorial;
    public GameObject Stone;
    public float TimeSpawnStone;
    public float MaxTimeStone;
    public float VelocityToSet;//Negativa para o outro lado
    // Start is called before the first frame update
    void Start()
    {
        if (MaxTimeStone==0)
        {
            MaxTimeStone=4;
        }
        if (Tutorial)
        {
            // Starting the timer at the maximum means the first Update already exceeds
            // MaxTimeStone and spawns at once.
            TimeSpawnStone=MaxTimeStone;
        }
    }

    // Update is called once per frame
    void Update()
    {
        TimeSpawnStone += Time.deltaTime;
        if (TimeSpawnStone>MaxTimeStone)
        {
            GameObject go=Instantiate(Stone,transform.position,transform.rotation);
            // A VelocityToSet of 0 ends up as 5, because RollingStone's Start replaces a zero
            // velocity.
            go.GetComponent<RollingStone>().Velocity=VelocityToSet;
            TimeSpawnStone=0;
            if (Tutorial)
            {
                GameObject.Find("Canvas").GetComponent<ManagerUI>().Message.transform.GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().text="Walk on stone!";
                GameObject.Find("Canvas").GetComponent<ManagerUI>().Message.SetActive(true);
                GameObject.Find("Canvas").GetComponent<ManagerUI>().Message.GetComponent<RectTransform>().anchoredPosition=new Vector2(0,50);
                GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Talking=true;
                go.GetComponent<RollingStone>().ShowTutorial=true;
                Tutorial=false;
            }
            else
            {
                GameObject.Find("Canvas").GetComponent<ManagerUI>().Message.SetActive(false);
                GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Talking=false;
            }
        }
    }
}
