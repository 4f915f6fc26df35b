/*
 * Slides a door up or down each frame while shrinking or growing a child collider's height in
 * step, and flashes the door sprite white as it moves. The door keeps moving only while OpedDoor
 * or CloseDoor is called every frame; StartOpened makes Update do that for opening after one
 * second.
 */
using UnityEngine;

public class MetalDoor : MonoBehaviour
{
    public bool Opened;
    public GameObject Door;
    GameObject Collider;
    public bool StartOpened;
    float StartOpenedTime;

    //Effect
    float BrightTime;
    SpriteRenderer SpriteDoor;
    public Material NormalMaterial, WhiteMaterial;
    bool DoBrightEffect;
    // Start is called before the first frame update
    void Start()
    {
        Collider = transform.Find("Collider").gameObject;
        SpriteDoor = transform.Find("LeverDoor").GetComponent<SpriteRenderer>();
        // Keeps the sprite's own material so BrightEffect can restore it between flashes.
        NormalMaterial = SpriteDoor.material;
    }

    // Update is called once per frame
    void Update()
    {
        if(StartOpened == true)
        {
            StartOpenedTime += Time.deltaTime;
            if(StartOpenedTime > 1)
            {
               OpedDoor();
            }
        }

        if(DoBrightEffect == true)
        {
            BrightEffect();
        }
    }

    public void OpedDoor()
    {
        // At 25 units per second the door rises from 0 past 5.16 in about 0.21 seconds, then
        // StartOpened is cleared so Update stops calling this.
        if(Door.transform.localPosition.y < 5.16f)
        {
            DoBrightEffect = true;
            Collider.transform.localScale = new Vector3(1, Collider.transform.localScale.y - Time.deltaTime * 25, 1);
            Door.transform.localPosition = new Vector3(0, Door.transform.localPosition.y + Time.deltaTime * 25, 0);
        }
        else
        {
            StartOpened = false;
            Opened = true;
        }
    }

    public void CloseDoor()
    {
        if(Door.transform.localPosition.y > 0)
        {
            DoBrightEffect = true;
            Collider.transform.localScale = new Vector3(1, Collider.transform.localScale.y + Time.deltaTime * 25, 1);
            Door.transform.localPosition = new Vector3(0, Door.transform.localPosition.y - Time.deltaTime * 25, 0);
        }
        else
        {
           Opened = false; 
        }
    }

    public void BrightEffect()
    {
        BrightTime += Time.deltaTime;
        // White during 0–0.1 s and 0.2–0.3 s gives two flashes; each moving frame sets
        // DoBrightEffect again, so the cycle restarts after 0.4 s while the door moves.
        if(BrightTime > 0 && BrightTime < .1f || BrightTime > .2f && BrightTime < .3f)
        {
            SpriteDoor.material = WhiteMaterial;
        }
        else
        {
            SpriteDoor.material = NormalMaterial;
        }
        if(BrightTime > .4f)
        {
            DoBrightEffect = false;
            BrightTime = 0;
        }
    }
}
