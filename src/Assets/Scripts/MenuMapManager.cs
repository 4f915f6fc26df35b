using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Drives the menu's map screen: shows one of three maps and redraws that map's eleven level icons
/// from the progress values held in SL.
/// </summary>
public class MenuMapManager : MonoBehaviour
{
    public SaveLoad SL;

    public Sprite SmallLevelIcon;
    public Sprite BigLevelIcon;

    /// <summary>
    /// Indexed by map ID 0 to 2; the three level icon arrays below match map IDs 0, 1 and 2 and
    /// each needs at least eleven icons.
    /// </summary>
    public GameObject[] Maps;
    public GameObject[] LevelIconsForest;
    public GameObject[] LevelIconsMountain;
    public GameObject[] LevelIconsFortress;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// LevelID counts levels across all maps from 1, so map 0 holds 1 to 11, map 1 holds 12 to 22
    /// and map 2 holds 23 to 33.
    /// </summary>
    public void SetMap(int MapID, int LevelID)
    {
        for (var i = 0; i < 3; i++)
        {
                Maps[i].SetActive(false);
        }
        Maps[MapID].SetActive(true);
        // The reset must run first so that SelectLevels can then override the one chosen icon.
        DesselectLevels(MapID);
        SelectLevels(MapID, LevelID);
    }

    /// <summary>
    /// Puts every icon of the map in its small state: child 1 hidden, child 0 shown, small sprite
    /// at native size, and child 0's markers rebuilt from SL.
    /// </summary>
    void DesselectLevels(int MapID)
    {
        GameObject[] Levels;
        Levels = LevelIconsForest;
        if (MapID == 1) Levels = LevelIconsMountain;
        if (MapID == 2) Levels = LevelIconsFortress;

        for(var i = 0; i < 11; i++)
        {
            Levels[i].SetActive(true);
            Levels[i].transform.GetChild(1).gameObject.SetActive(false);
            Levels[i].transform.GetChild(0).gameObject.SetActive(true);
            Levels[i].GetComponent<Image>().sprite = SmallLevelIcon;
            Levels[i].GetComponent<Image>().SetNativeSize();

            // Children 0 to 2 of each marker group show the level's TempSig count, and child 3
            // shows when its TempPer value is nonzero.
            for (var j = 0; j <= 3; j++)
            {
                Levels[i].transform.GetChild(0).GetChild(j).gameObject.SetActive(false);
            }


            if (MapID == 0)
            {
                // With a count of 2, children 0 and 1 are switched on and child 2 stays off.
                for (int j = 0; j < SL.TempSigA[i]; j++) Levels[i].transform.GetChild(0).GetChild(j).gameObject.SetActive(true);
                if (SL.TempPerA[i] != 0) Levels[i].transform.GetChild(0).GetChild(3).gameObject.SetActive(true);
            }

            if (MapID == 1)
            {
                for (int j = 0; j < SL.TempSigB[i]; j++) Levels[i].transform.GetChild(0).GetChild(j).gameObject.SetActive(true);
                if (SL.TempPerB[i] != 0) Levels[i].transform.GetChild(0).GetChild(3).gameObject.SetActive(true);
            }

            if (MapID == 2)
            {
                for (int j = 0; j < SL.TempSigC[i]; j++) Levels[i].transform.GetChild(0).GetChild(j).gameObject.SetActive(true);
                if (SL.TempPerC[i] != 0) Levels[i].transform.GetChild(0).GetChild(3).gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Gives the chosen icon the big sprite and shows child 1's marker group in place of child 0's.
    /// </summary>
    void SelectLevels(int MapID, int Level)
    {
        // Turns the global level into a 1-based index within the map; for map 1 and level 14 this
        // gives 3, so Levels[2] is used.
        if (MapID == 1) Level -= 11;
        if (MapID == 2) Level -= 22;


        GameObject[] Levels;
        Levels = LevelIconsForest;
        if (MapID == 1) Levels = LevelIconsMountain;
        if (MapID == 2) Levels = LevelIconsFortress;

        Levels[Level - 1].transform.GetChild(1).gameObject.SetActive(true);
        Levels[Level - 1].transform.GetChild(0).gameObject.SetActive(false);
        Levels[Level - 1].GetComponent<Image>().sprite = BigLevelIcon;
        Levels[Level - 1].GetComponent<Image>().SetNativeSize();

        for (var j = 0; j <= 3; j++)
        {
            Levels[Level - 1].transform.GetChild(1).GetChild(j).gameObject.SetActive(false);
        }


        if (MapID == 0 && SL.TempSigA[Level - 1] != 0)
            for (var j = 0; j < SL.TempSigA[Level - 1]; j++) Levels[Level - 1].transform.GetChild(1).GetChild(j).gameObject.SetActive(true);

        if (MapID == 1 && SL.TempSigB[Level - 1] != 0)
            for (var j = 0; j < SL.TempSigB[Level - 1]; j++) Levels[Level - 1].transform.GetChild(1).GetChild(j).gameObject.SetActive(true);

        if (MapID == 2 && SL.TempSigC[Level - 1] != 0)
            for (var j = 0; j < SL.TempSigC[Level - 1]; j++) Levels[Level - 1].transform.GetChild(1).GetChild(j).gameObject.SetActive(true);
       
        Levels[Level - 1].transform.GetChild(1).GetChild(3).gameObject.SetActive(false);
        if (SL.TempPerA[Level - 1] != 0 && MapID == 0) Levels[Level - 1].transform.GetChild(1).GetChild(3).gameObject.SetActive(true);
        if (SL.TempPerB[Level - 1] != 0 && MapID == 1) Levels[Level - 1].transform.GetChild(1).GetChild(3).gameObject.SetActive(true);
        if (SL.TempPerC[Level - 1] != 0 && MapID == 2) Levels[Level - 1].transform.GetChild(1).GetChild(3).gameObject.SetActive(true);

    }
}
