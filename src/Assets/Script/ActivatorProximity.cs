/*
 * A trigger zone that fires level events while the player stays inside: it can start a tutorial
 * stone spawner, show the boss life bar, pin or release the main camera, close doors, and activate
 * monster groups or extra objects. One-time actions clear their own flag. When CloseDoor is false,
 * activating monsters or random objects also destroys the zone. PlayerPresence is set on first
 * contact and never cleared, so Update keeps closing the doors every frame even after the player
 * leaves.
 */
using UnityEngine;

public class ActivatorProximity : MonoBehaviour
{
    public bool ShowTutorialStone;
    public GameObject StoneSpawner;
    public bool CloseDoor;
    public GameObject[] ObjectToActive;
    public GameObject MonstersGroup;
    public GameObject[] RandomObjects;
    public bool ActiveLifeBoss;
    public bool ActiveMonsters;
    bool WasClosed;
    bool PlayerPresence;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (CloseDoor&&PlayerPresence)
        {
            CloseDoorFunction();
        }
    }

    /// <summary>
    /// Calls CloseDoor on each door in ObjectToActive and disables this zone once the last door in
    /// the array reports it is no longer Opened. An empty array does nothing.
    /// </summary>
    void CloseDoorFunction()
    {
        for (int i=0;i<ObjectToActive.Length;i++)
        {
            ObjectToActive[i].GetComponent<MetalDoor>().CloseDoor();
            if (!ObjectToActive[ObjectToActive.Length-1].GetComponent<MetalDoor>().Opened)
            {
                gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// When set, the camera is fixed and moved to this transform's position while the player is
    /// inside.
    /// </summary>
    public Transform PositionSetCamera;
    public bool NormalizeCamera;
    void OnTriggerStay2D (Collider2D other)
    {
        if (other.gameObject.tag=="Player")
        {
            if (ShowTutorialStone)
            {
                // The spawner's Tutorial flag must be set before it is activated, so its Start
                // sees it and spawns the first stone at once.
                StoneSpawner.GetComponent<SpawnerRollingStone>().Tutorial=true;
                StoneSpawner.gameObject.SetActive(true);
                ShowTutorialStone=false;
            }
            if (ActiveLifeBoss)
            {
                GameObject.Find("Canvas").GetComponent<ManagerUI>().LifeBoss.gameObject.SetActive(true);
            }
            PlayerPresence=true;
            if (PositionSetCamera)
            {
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().FixedCamera=true;
                GameObject.FindGameObjectWithTag("MainCamera").transform.position=PositionSetCamera.position;
            }
            if (NormalizeCamera)
            {
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().ShakeCamera=false;
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().FixedCamera=false;
            }
            if (CloseDoor)
            {
                CloseDoorFunction();
            }
            if (ActiveMonsters)
            {
                MonstersGroup.SetActive(true);
                ActiveMonsters=false;
                // With CloseDoor on, the zone must survive to keep closing doors, so it is
                // destroyed only when no doors are involved.
                if (!CloseDoor)
                {
                    Destroy(gameObject);
                }
            }
            if (RandomObjects.Length>0)
            {
                for (int i=0;i<RandomObjects.Length;i++)
                {
                    RandomObjects[i].SetActive(true);
                }
                if (!CloseDoor)
                {
                    Destroy(gameObject);
                }
            }
        }
    }
}
