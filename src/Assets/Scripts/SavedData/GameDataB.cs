/// <summary>
/// Holds one save slot's progress as a serializable record: level reached, life, mana and golden
/// limits, the slot name and play time, coin and drop values, the equipped weapon and spell,
/// several fixed-size int arrays, an ad-removal flag and the last reward time, with a single
/// constructor that fills most fields from its arguments.
/// </summary>
[System.Serializable]
public class GameDataB
{
    public int ReachedLevel;

    public int LifeLimit;
    public int ManaLimit;
    public int GoldenLimit;
    public int GoldenTimeLimit;
    public string SlotName;
    public float TimePlayed;

    public int Coin;
    public int CoinDrop;
    public int InvencibleTime;
    public int DropItem;

    public int Weapon;
    public int Spell;


    /// <summary>
    /// These array sizes only hold until the constructor swaps in the array passed as an argument,
    /// which can have any length or be null.
    /// </summary>
    public int[] SignalsA = new int[10];
    public int[] SignalsB = new int[10];
    public int[] SignalsC = new int[10];

    public int[] PersonA = new int[10];
    public int[] PersonB = new int[10];
    public int[] PersonC = new int[10];

    public int[] RelicA = new int[3];
    public int[] RelicB = new int[3];
    public int[] RelicC = new int[3];

    public int[] Relics = new int[3];

    public int[] PartsGreenMedal = new int[3];
    public int[] PartsHorseToy = new int[3];
    public int[] PartsArmor = new int[3];

    public bool RemoveAds;
    public System.DateTime DateLastReward;


    public GameDataB(int Coi, int CoinD, int InvTime, int DropI, int ReachedL, int Life, int Mana,
    int Golden, int GoldenTLimit, string Name, float Time, int[] SigA, int[] SigB, int[] SigC,
        int[] PerA, int[] PerB, int[] PerC, int[] ReA,
        int[] ReB, int[] ReC, int Weap, int Spel, int[] Re, int[] PartsGM, int[] PartsHT, int[] PartsAr,
        bool RAds, System.DateTime DateLastRe)
    {
        Coin = Coi;
        CoinDrop = CoinD;
        DropItem = DropI;
        InvencibleTime = InvTime;

        ReachedLevel = ReachedL;
        LifeLimit = Life;
        ManaLimit = Mana;
        GoldenLimit = Golden;
        GoldenTimeLimit = GoldenTLimit;
        SlotName = Name;
        TimePlayed = Time;
        // The arrays are stored by reference, not copied, so later changes to the caller's arrays
        // also show up in this object.
        SignalsA = SigA;
        SignalsB = SigB;
        SignalsC = SigC;
        PersonA = PerA;
        PersonB = PerB;
        PersonC = PerC;

        Relics = Re;
        PartsGreenMedal = PartsGM;
        PartsHorseToy = PartsHT;
        PartsArmor = PartsAr;
        Weapon = Weap;
        Spell = Spel;
        RemoveAds = RAds;
        DateLastReward = DateLastRe;



    }
}
