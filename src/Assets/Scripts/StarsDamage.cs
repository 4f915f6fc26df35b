/*
 * Each physics step moves the three stars sideways at 2 units per second and vertically at a fifth
 * of a unit per second. Each star bounces between its own x limits. Its vertical sign is reset
 * whenever it passes close to x = 0, so each star bobs around y = 0 while sweeping back and forth.
 */
using UnityEngine;

/* Cuida de movimentar as 3 estrelas de dano do Escorpion. */
public class StarsDamage : MonoBehaviour {

    public GameObject Center;
    public GameObject[] Stars;
    /// <summary>
    /// These are sign multipliers, +1 or -1. The Direction values drive x and the Alt values drive
    /// y; A, B and C belong to Stars[0], Stars[1] and Stars[2].
    /// </summary>
    public int DirectionA, DirectionB, DirectionC, AltA, AltB, AltC;

    void Start(){
        DirectionA = DirectionB = DirectionC = AltA = AltB = AltC = 1;
    }

    void FixedUpdate () {
        Stars[0].transform.localPosition = new Vector3(Stars[0].transform.localPosition.x + (Time.deltaTime*2)*DirectionA, Stars[0].transform.localPosition.y + (Time.deltaTime/5)*AltA, Stars[0].transform.localPosition.z);
        Stars[1].transform.localPosition = new Vector3(Stars[1].transform.localPosition.x + (Time.deltaTime*2)*DirectionB, Stars[1].transform.localPosition.y + (Time.deltaTime/5)*AltB, Stars[1].transform.localPosition.z);
        Stars[2].transform.localPosition = new Vector3(Stars[2].transform.localPosition.x + (Time.deltaTime*2)*DirectionC, Stars[2].transform.localPosition.y + (Time.deltaTime/5)*AltC, Stars[2].transform.localPosition.z);

        // The limits differ per star (0.5, 0.55 and 0.45), so the three drift out of step. A star
        // can pass its limit by up to one step before it reverses.
        if (Stars[0].transform.localPosition.x >= 0.5f) DirectionA = -1;
        if (Stars[0].transform.localPosition.x <= -0.5f) DirectionA = 1;

        if (Stars[1].transform.localPosition.x >= 0.55f) DirectionB = -1;
        if (Stars[1].transform.localPosition.x <= -0.55f) DirectionB = 1;

        if (Stars[2].transform.localPosition.x >= 0.45f) DirectionC = -1;
        if (Stars[2].transform.localPosition.x <= -0.45f) DirectionC = 1;

        // Within 0.02 of x = 0, the vertical sign points back toward y = 0: a star above zero
        // heads down and one below heads up. At exactly y = 0 the sign is left unchanged.
        if (Stars[0].transform.localPosition.x >= -0.02f && Stars[0].transform.localPosition.x <= 0.02f && Stars[0].transform.localPosition.y > 0f) AltA = -1;
        if (Stars[0].transform.localPosition.x >= -0.02f && Stars[0].transform.localPosition.x <= 0.02f && Stars[0].transform.localPosition.y < 0f) AltA = 1;

        if (Stars[1].transform.localPosition.x >= -0.02f && Stars[1].transform.localPosition.x <= 0.02f && Stars[1].transform.localPosition.y > 0f) AltB = -1;
        if (Stars[1].transform.localPosition.x >= -0.02f && Stars[1].transform.localPosition.x <= 0.02f && Stars[1].transform.localPosition.y < 0f) AltB = 1;

        if (Stars[2].transform.localPosition.x >= -0.02f && Stars[2].transform.localPosition.x <= 0.02f && Stars[2].transform.localPosition.y > 0f) AltC = -1;
        if (Stars[2].transform.localPosition.x >= -0.02f && Stars[2].transform.localPosition.x <= 0.02f && Stars[2].transform.localPosition.y < 0f) AltC = 1;
    }
}
