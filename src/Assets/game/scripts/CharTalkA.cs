/*
 * Supplies the dialogue lines a character speaks, chosen by the inspector-set TalkCharID. GetTalk
 * rebuilds the TalkLines field on each call and returns that field. Each matching call allocates a
 * new array, so an array a caller already holds is not changed.
 */
using UnityEngine;

public class CharTalkA : MonoBehaviour
{
    // Start is called before the first frame update


    public int TalkCharID;
    public int NTalk;
    /// <summary>
    /// Holds the array built by the last matching GetTalk call; it is null until then.
    /// </summary>
    string[] TalkLines;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Picks the lines with a chain of independent if statements on TalkCharID; the ids are
    /// distinct, so at most one branch runs. Id -1 gives one thanks line, id 3 gives two lines, and
    /// ids 0-2 and 4-8 give three, each starting with the same thanks line. Any other id leaves
    /// TalkLines untouched.
    /// </summary>
    public string[] GetTalk()
    {

        if (TalkCharID == -1)
        {
            TalkLines = new string[1];
            TalkLines[0] = "Thank you sir!";

        }
        if (TalkCharID == 0)
        {
            TalkLines = new string[3];
            TalkLines[0] = "Thank you sir!...";
            TalkLines[1] = "When I was kidnapped, they stole my family's emerald medallion ...";
            TalkLines[2] = "Retrieve it and I will be eternally grateful.";
        }
        
        if (TalkCharID == 1)
        {
            TalkLines = new string[3];
            TalkLines[0] = "Thank you sir!...";
            TalkLines[1] = "The monsters stole the toy horse that my grandfather gave me!...";
            TalkLines[2] = "I really want to have my toy back.";
        }


        if (TalkCharID == 2)
        {
            TalkLines = new string[3];
            TalkLines[0] = "Thank you sir!...";
            TalkLines[1] = "My brother was killed in the mosntros attack ...";
            TalkLines[2] = "then took his armor as a trophy, I would do anything to get that armor back.";
        }


        if (TalkCharID == 3)
        {
            TalkLines = new string[2];
            TalkLines[0] = "Thank you sir!...";
            TalkLines[1] = "Be careful. There is one monster bigger than the others in this forest, a kind of demonic insect.";
           
        }
        if (TalkCharID == 4)
        {
            TalkLines = new string[3];
            TalkLines[0] = "Thank you sir!...";
            TalkLines[1] = "I heard some talking monsters...";
            TalkLines[2] = "About a witch on top of the mountain, be careful.";
        }

        if (TalkCharID == 5)
        {
            TalkLines = new string[3];
            TalkLines[0] = "Thank you sir!...";
            TalkLines[1] = "This fortress is under the direct control of lor Gugor...";
            TalkLines[2] = "If you want to defeat him you will need to be very careful.";
        }

        if (TalkCharID == 6)
        {
            TalkLines = new string[3];
            TalkLines[0] = "Thank you sir!...";
            TalkLines[1] = "Before being arrested here I saw a snake that spits fire!...";
            TalkLines[2] = "I hope you do not find her in your way";
        }


        if (TalkCharID == 7)
        {
            TalkLines = new string[3];
            TalkLines[0] = "Thank you sir!...";
            TalkLines[1] = "The goat head locked me up here, he commands that part of the mountain!...";
            TalkLines[2] = "I'll be rooting for you.";
        }


        if (TalkCharID == 8)
        {
            TalkLines = new string[3];
            TalkLines[0] = "Thank you sir!...";
            TalkLines[1] = "The three ghosts of Lord Gugor are nearby, they frighten me a lot...";
            TalkLines[2] = "I do not know what they are capable of, so be careful.";
        }

        // Returns the field itself, not a copy. For an unmatched id, such as 9 on the first call,
        // this is null, so callers that index the result must check for that.
        return TalkLines;
    }
}
