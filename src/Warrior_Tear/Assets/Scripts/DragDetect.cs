/*
 * Turns a downward drag on this UI element into a swipe signal for the Player. The drag callbacks
 * compare the pointer with a start point and set Player.SwipeDown until the drag ends, while
 * Update moves the start point forward once a second.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragDetect : EventTrigger
{
    public Vector3 InitialPosition;
    public Vector3 FinalPosition;
    public GameObject Ground;
    bool CanDrag;
    float TimeDrag;
    public Player P;

    private void Start()
    {
        CanDrag = true;
        Ground = GameObject.Find("FalsePlatform");
        P = GameObject.Find("Player").GetComponentInChildren<Player>();
    }

    void Update()
    {
        // A nonzero TimeDrag means the timer is running; after one second the start point jumps to
        // the latest drag position.
        if(TimeDrag != 0)
        {
            TimeDrag += Time.deltaTime;
            if(TimeDrag >= 1)
            {
                InitialPosition = FinalPosition;
                TimeDrag = 0;
            }
        }
            
    }
    public override void OnBeginDrag(PointerEventData data)
    {
        TimeDrag = 0.0001f;
        InitialPosition = data.position;
        Debug.Log("OnBeginDrag called.");
    }

    public override void OnDrag(PointerEventData data)
    {
        Debug.Log("OnDrag called.");
        FinalPosition = data.position;
        // Fires once per drag when the pointer drops 100 screen units below the start, e.g. a
        // start at y 500 triggers at y 400 or lower.
        if(FinalPosition.y <= InitialPosition.y - 100 && CanDrag == true)
        {
            CanDrag = false;
            P.SwipeDown = true;
            InitialPosition = FinalPosition;
            TimeDrag = 0;
            print("DragValues " + InitialPosition +" " + FinalPosition);
        }
    }

    public override void OnEndDrag(PointerEventData data)
    {
        CanDrag = true;
        InitialPosition = FinalPosition;
        TimeDrag = 0;
        P.SwipeDown = false;
        Debug.Log("OnEndDrag called.");
    }
}
