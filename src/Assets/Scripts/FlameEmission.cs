/*
 * Emits a stream of flames from a fixed pool. Every FrequenceFlame seconds while CanEmit is set,
 * it launches the next unused pool object from StartPoint. Once the pool is used up, it relaunches
 * flames handed back through ReplaceFlame. SetVelocity stores this emitter in each flame's FE
 * field. ReplaceFlame reparents and hides a flame, queues it in the FlamesToReactive ring, and
 * shows a brief impact effect where it was.
 */
using UnityEngine;

public class FlameEmission : MonoBehaviour {

    public int TypeFlame;
    public GameObject[] Flame;
    public float TimeLife;
    public bool MakeImpact;
    float TimeToActive;
    float TimeToRecover;
    float TimeBurst;
    /// <summary>
    /// k counts pool objects launched so far. j is the write index and y the read index of the
    /// FlamesToReactive ring, and both wrap at Flame.Length.
    /// </summary>
    int k, j, y;
    public float FrequenceFlame;

    public GameObject ImpactEffect;

    Transform StartPoint;

    public GameObject[] FlamesToReactive;

    public bool CanEmit;
    public bool ToRight;
    public bool ToLeft;


    void Start() {

        StartPoint = transform.Find("StartPoint");

        MakeImpact = true;

        ImpactEffect = transform.Find("ImpactEffect").gameObject;
        ImpactEffect.SetActive(false);

        Flame[0].SetActive(false);

        StartPoint = transform.Find("StartPoint");

        FlamesToReactive = new GameObject[Flame.Length];

        if (TypeFlame == 1) {
            StartPoint.GetComponent<Animator>().SetLayerWeight(1, 1f);
        }

        if (TypeFlame == 2) {
            StartPoint.GetComponent<Animator>().SetLayerWeight(2, 1f);
        }
        // Zero from the inspector means unset, so it falls back to one flame every 0.075 s.
        if (FrequenceFlame == 0f) {
            FrequenceFlame = 0.075f;
        }
    }

    void Update() {
        // TimeBurst is a timer that runs only while non-zero. ReplaceFlame starts it at 0.001, so
        // the impact effect hides about 0.25 s later.
        if (TimeBurst != 0f) {

            TimeBurst += Time.deltaTime;

            if (TimeBurst > 0.25f) {
                TimeBurst = 0f;

                ImpactEffect.SetActive(false);
            }
        }

        TimeToActive += Time.deltaTime;
        if (TimeToActive > FrequenceFlame && CanEmit) {
            if (k < Flame.Length) {
                

                Flame[k].SetActive(true);
                Flame[k].transform.localPosition = StartPoint.localPosition;


                SetVelocity(Flame[k]);


                k = k + 1;
            }

            else {
                

                // An empty slot at y means no flame has come back yet. This tick then launches
                // nothing, and y waits until that slot is filled.
                if (FlamesToReactive[y] != null) {
                    
                    SetVelocity(FlamesToReactive[y]);
                    FlamesToReactive[y] = null;

                    y = y + 1;

                    if (y >= FlamesToReactive.Length) {
                        y = 0;
                    }
                }
            }

            TimeToActive = 0f;
        }


    }

    void SetVelocity(GameObject F) {

        if (TimeLife != 0f) {
            F.GetComponent<Flame>().TimeLifeMax = TimeLife;
        }

        F.SetActive(true);

        F.GetComponent<Animator>().Play("NormalFlame", 1, Random.Range(0f, 0.5f));
        F.GetComponent<Animator>().Play("PurpleFlame", 0, Random.Range(0f, 0.5f));




        F.transform.localRotation = StartPoint.localRotation;

        if (TypeFlame == 0) {
            F.GetComponent<Animator>().SetLayerWeight(1, 0f);
        }

        if (TypeFlame == 1) {
            F.GetComponent<Animator>().SetLayerWeight(1, 1f);
        }

        if (TypeFlame == 2) {
            F.GetComponent<Animator>().Play("FlameRed", 2, Random.Range(0f, 0.5f));
            F.GetComponent<Animator>().SetLayerWeight(2, 1f);
        }


        // Velocity is cleared first so a reused flame carries no earlier motion. With neither
        // direction flag set, the flame is pushed along its own right axis, just copied from
        // StartPoint's rotation.
        F.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);

        if (ToLeft) {
            F.GetComponent<Rigidbody2D>().velocity = new Vector2(-20f, 0f);
        }

        if (ToRight) {
            F.GetComponent<Rigidbody2D>().velocity = new Vector2(20f, 0f);
        }

        if (!ToRight && !ToLeft) {
            F.GetComponent<Rigidbody2D>().AddForce(F.transform.right * 800);
        }

        F.GetComponent<Flame>().FE = this;

        F.transform.parent = null;
    }

    public void ReplaceFlame(GameObject F) {
        F.transform.parent = gameObject.transform;
        F.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);

        FlamesToReactive[j] = F;
        j = j + 1;

        if (j >= Flame.Length) {
            j = 0;
        }

        TimeBurst = 0.001f;
        ImpactEffect.transform.localPosition = F.transform.localPosition;
        ImpactEffect.transform.eulerAngles = new Vector3(0, 0, Random.Range(0, 360));
        MakeImpact = true;
        if (TypeFlame == 1) {
            ImpactEffect.GetComponent<Animator>().SetLayerWeight(1, 1f);
        }

        else { ImpactEffect.GetComponent<Animator>().SetLayerWeight(1, 0f); }

        // Relaunching from the ring does not reset position, so a returned flame later starts from
        // this spot, within 0.3 units of StartPoint on each axis.
        F.transform.localPosition = new Vector3(StartPoint.localPosition.x + Random.Range(-0.3f, 0.3f), StartPoint.localPosition.y + Random.Range(-0.3f, 0.3f), StartPoint.localPosition.z);

        F.SetActive(false);

    }
}
