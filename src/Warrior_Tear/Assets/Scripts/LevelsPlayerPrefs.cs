/*
 * Fills three integer arrays with per-level values taken from PlayerPrefs strings. GetLevelsA
 * first writes "31" to the ten unprefixed LevelA keys, then, by slot, parses ten keys into
 * LevelAPrefs: those prefixed C_ for slot 0, B_ for slot 1, or the unprefixed ones for slot 2.
 * GetLevelsB and GetLevelsC write fixed strings to their ten keys and read them straight back, so
 * their arrays always receive the same numbers. Each array must hold at least ten elements before
 * these calls.
 */
using UnityEngine;

public class LevelsPlayerPrefs : MonoBehaviour
{
    /// <summary>
    /// Indexed 0 to 9 for levels 001 to 010; written by GetLevelsA.
    /// </summary>
    public int[] LevelAPrefs;
    /// <summary>
    /// Filled by GetLevelsB with five zeros followed by five 31s.
    /// </summary>
    public int[] LevelBPrefs;
    /// <summary>
    /// Filled by GetLevelsC with five 31s followed by five zeros.
    /// </summary>
    public int[] LevelCPrefs;
    public int[] SecondLevelASignal;
    public int[] ThirdLevelASignal;
    public int[] PersonLevalA;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// A slot other than 0, 1 or 2 still overwrites the ten LevelA keys but leaves LevelAPrefs
    /// unchanged.
    /// </summary>
    public void GetLevelsA(int SlotToInterage) 
    {
        // These writes replace whatever was stored under the unprefixed keys, and only slot 2
        // reads them back.
        PlayerPrefs.SetString("LevelA001Prefs", "31");
        PlayerPrefs.SetString("LevelA002Prefs", "31");
        PlayerPrefs.SetString("LevelA003Prefs", "31");
        PlayerPrefs.SetString("LevelA004Prefs", "31");
        PlayerPrefs.SetString("LevelA005Prefs", "31");
        PlayerPrefs.SetString("LevelA006Prefs", "31");
        PlayerPrefs.SetString("LevelA007Prefs", "31");
        PlayerPrefs.SetString("LevelA008Prefs", "31");
        PlayerPrefs.SetString("LevelA009Prefs", "31");
        PlayerPrefs.SetString("LevelA010Prefs", "31");
        // This first read is overwritten in every slot branch.
        string s = PlayerPrefs.GetString("LevelA001Prefs");

        // The C_ keys are read here but never written. For a missing key PlayerPrefs.GetString
        // returns an empty string, which int.Parse rejects with a FormatException, leaving the
        // array filled only partway.
        if(SlotToInterage == 0)
        {
            s = PlayerPrefs.GetString("C_LevelA001Prefs");
            // Each key maps to the element one below its level number, so C_LevelA010Prefs goes to
            // LevelAPrefs[9]. An array shorter than ten throws IndexOutOfRangeException at the
            // first index it lacks.
            LevelAPrefs[0] = int.Parse(s);
            s = PlayerPrefs.GetString("C_LevelA002Prefs");
            LevelAPrefs[1] = int.Parse(s);
            s = PlayerPrefs.GetString("C_LevelA003Prefs");
            LevelAPrefs[2] = int.Parse(s);
            s = PlayerPrefs.GetString("C_LevelA004Prefs");
            LevelAPrefs[3] = int.Parse(s);
            s = PlayerPrefs.GetString("C_LevelA005Prefs");
            LevelAPrefs[4] = int.Parse(s);
            s = PlayerPrefs.GetString("C_LevelA006Prefs");
            LevelAPrefs[5] = int.Parse(s);
            s = PlayerPrefs.GetString("C_LevelA007Prefs");
            LevelAPrefs[6] = int.Parse(s);
            s = PlayerPrefs.GetString("C_LevelA008Prefs");
            LevelAPrefs[7] = int.Parse(s);
            s = PlayerPrefs.GetString("C_LevelA009Prefs");
            LevelAPrefs[8] = int.Parse(s);
            s = PlayerPrefs.GetString("C_LevelA010Prefs");
            LevelAPrefs[9] = int.Parse(s);
        }

        // Same as slot 0 but with the B_ prefix, and the same failure on a missing or non-numeric
        // value.
        if(SlotToInterage == 1)
        {
            s = PlayerPrefs.GetString("B_LevelA001Prefs");
            LevelAPrefs[0] = int.Parse(s);
            s = PlayerPrefs.GetString("B_LevelA002Prefs");
            LevelAPrefs[1] = int.Parse(s);
            s = PlayerPrefs.GetString("B_LevelA003Prefs");
            LevelAPrefs[2] = int.Parse(s);
            s = PlayerPrefs.GetString("B_LevelA004Prefs");
            LevelAPrefs[3] = int.Parse(s);
            s = PlayerPrefs.GetString("B_LevelA005Prefs");
            LevelAPrefs[4] = int.Parse(s);
            s = PlayerPrefs.GetString("B_LevelA006Prefs");
            LevelAPrefs[5] = int.Parse(s);
            s = PlayerPrefs.GetString("B_LevelA007Prefs");
            LevelAPrefs[6] = int.Parse(s);
            s = PlayerPrefs.GetString("B_LevelA008Prefs");
            LevelAPrefs[7] = int.Parse(s);
            s = PlayerPrefs.GetString("B_LevelA009Prefs");
            LevelAPrefs[8] = int.Parse(s);
            s = PlayerPrefs.GetString("B_LevelA010Prefs");
            LevelAPrefs[9] = int.Parse(s);
        }

        // Reads the keys written at the top of this method, so every element becomes 31.
        if (SlotToInterage == 2)
        {
            s = PlayerPrefs.GetString("LevelA001Prefs");
            LevelAPrefs[0] = int.Parse(s);
            s = PlayerPrefs.GetString("LevelA002Prefs");
            LevelAPrefs[1] = int.Parse(s);
            s = PlayerPrefs.GetString("LevelA003Prefs");
            LevelAPrefs[2] = int.Parse(s);
            s = PlayerPrefs.GetString("LevelA004Prefs");
            LevelAPrefs[3] = int.Parse(s);
            s = PlayerPrefs.GetString("LevelA005Prefs");
            LevelAPrefs[4] = int.Parse(s);
            s = PlayerPrefs.GetString("LevelA006Prefs");
            LevelAPrefs[5] = int.Parse(s);
            s = PlayerPrefs.GetString("LevelA007Prefs");
            LevelAPrefs[6] = int.Parse(s);
            s = PlayerPrefs.GetString("LevelA008Prefs");
            LevelAPrefs[7] = int.Parse(s);
            s = PlayerPrefs.GetString("LevelA009Prefs");
            LevelAPrefs[8] = int.Parse(s);
            s = PlayerPrefs.GetString("LevelA010Prefs");
            LevelAPrefs[9] = int.Parse(s);
        }
    }

    /// <summary>
    /// Overwrites its ten stored keys before reading them, so on every call LevelBPrefs ends as
    /// 0,0,0,0,0,31,31,31,31,31.
    /// </summary>
    public void GetLevelsB()
    {
        PlayerPrefs.SetString("LevelB001Prefs", "00");
        PlayerPrefs.SetString("LevelB002Prefs", "00");
        PlayerPrefs.SetString("LevelB003Prefs", "00");
        PlayerPrefs.SetString("LevelB004Prefs", "00");
        PlayerPrefs.SetString("LevelB005Prefs", "00");
        PlayerPrefs.SetString("LevelB006Prefs", "31");
        PlayerPrefs.SetString("LevelB007Prefs", "31");
        PlayerPrefs.SetString("LevelB008Prefs", "31");
        PlayerPrefs.SetString("LevelB009Prefs", "31");
        PlayerPrefs.SetString("LevelB010Prefs", "31");
        // int.Parse turns "00" into 0 and "31" into 31.
        string s = PlayerPrefs.GetString("LevelB001Prefs");
        LevelBPrefs[0] = int.Parse(s);
        s = PlayerPrefs.GetString("LevelB002Prefs");
        LevelBPrefs[1] = int.Parse(s);
        s = PlayerPrefs.GetString("LevelB003Prefs");
        LevelBPrefs[2] = int.Parse(s);
        s = PlayerPrefs.GetString("LevelB004Prefs");
        LevelBPrefs[3] = int.Parse(s);
        s = PlayerPrefs.GetString("LevelB005Prefs");
        LevelBPrefs[4] = int.Parse(s);
        s = PlayerPrefs.GetString("LevelB006Prefs");
        LevelBPrefs[5] = int.Parse(s);
        s = PlayerPrefs.GetString("LevelB007Prefs");
        LevelBPrefs[6] = int.Parse(s);
        s = PlayerPrefs.GetString("LevelB008Prefs");
        LevelBPrefs[7] = int.Parse(s);
        s = PlayerPrefs.GetString("LevelB009Prefs");
        LevelBPrefs[8] = int.Parse(s);
        s = PlayerPrefs.GetString("LevelB010Prefs");
        LevelBPrefs[9] = int.Parse(s);
    }
    /// <summary>
    /// Mirror of GetLevelsB: LevelCPrefs ends as 31 for levels 001 to 005 and 0 for 006 to 010,
    /// whatever was saved before.
    /// </summary>
    public void GetLevelsC()
    {
        PlayerPrefs.SetString("LevelC001Prefs", "31");
        PlayerPrefs.SetString("LevelC002Prefs", "31");
        PlayerPrefs.SetString("LevelC003Prefs", "31");
        PlayerPrefs.SetString("LevelC004Prefs", "31");
        PlayerPrefs.SetString("LevelC005Prefs", "31");
        PlayerPrefs.SetString("LevelC006Prefs", "00");
        PlayerPrefs.SetString("LevelC007Prefs", "00");
        PlayerPrefs.SetString("LevelC008Prefs", "00");
        PlayerPrefs.SetString("LevelC009Prefs", "00");
        PlayerPrefs.SetString("LevelC010Prefs", "00");
        // Reads back the values just written, one key per element in level order.
        string s = PlayerPrefs.GetString("LevelC001Prefs");
        LevelCPrefs[0] = int.Parse(s);
        s = PlayerPrefs.GetString("LevelC002Prefs");
        LevelCPrefs[1] = int.Parse(s);
        s = PlayerPrefs.GetString("LevelC003Prefs");
        LevelCPrefs[2] = int.Parse(s);
        s = PlayerPrefs.GetString("LevelC004Prefs");
        LevelCPrefs[3] = int.Parse(s);
        s = PlayerPrefs.GetString("LevelC005Prefs");
        LevelCPrefs[4] = int.Parse(s);
        s = PlayerPrefs.GetString("LevelC006Prefs");
        LevelCPrefs[5] = int.Parse(s);
        s = PlayerPrefs.GetString("LevelC007Prefs");
        LevelCPrefs[6] = int.Parse(s);
        s = PlayerPrefs.GetString("LevelC008Prefs");
        LevelCPrefs[7] = int.Parse(s);
        s = PlayerPrefs.GetString("LevelC009Prefs");
        LevelCPrefs[8] = int.Parse(s);
        s = PlayerPrefs.GetString("LevelC010Prefs");
        LevelCPrefs[9] = int.Parse(s);
    }
}
