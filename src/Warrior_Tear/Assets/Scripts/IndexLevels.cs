/*
 * Maps a level index to a scene name string, falling back to "Menu" for any index without a match.
 */
using UnityEngine;

public class IndexLevels : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
         
    }

    /// <summary>
    /// Indexes form three blocks of eleven: 0–10 are the A levels ending with BossA, 11–21 the B
    /// levels ending with BossB, and 22–32 the C levels ending with BossC.
    /// </summary>
    public string GetLe(int i)
    {
        // This default is returned for any index that no case below matches, e.g. -1, 33 or 50 all
        // yield "Menu".
        string Fase = "Menu";

        // The range test only skips the comparisons; index 33 passes it but matches no case, so it
        // still returns the default.
        if(i >= 0 && i <= 33)
        {
            // The checks are separate ifs, not else-if, so every one is evaluated, but an index
            // equals at most one value, so only one assignment happens; e.g. i = 14 sets
            // "Level_B_004_FallPlatforms".
            if (i == 0)
            {
                Fase = "Level_A_001";
            }
            if (i == 1)
            {
                Fase = "Level_A_002";
            }
            if (i == 2)
            {
                Fase = "Level_A_003_PrimeiraCaverna";
            }
            if (i == 3)
            {
                Fase = "Level_A_004";
            }
            if (i == 4)
            {
                Fase = "Level_A_005_SeguirPlataforma";
            }
            if (i == 5)
            {
                Fase = "Level_A_006";
            }
            if (i == 6)
            {
                Fase = "Level_A_007_Projeteis";
            }
            if (i == 7)
            {
                Fase = "Level_A_008";
            }
            if (i == 8)
            {
                Fase = "Level_A_009_ChavesEPortas";
            }
            if (i == 9)
            {
                Fase = "Level_A_010";
            }
            if (i == 10)
            {
                Fase = "BossA";
            }

            // The second block starts at 11, one past BossA.
            if (i == 11)
            {
                Fase = "Level_B_001";
            }
            if (i == 12)
            {
                Fase = "Level_B_002_Vertical";
            }
            if (i == 13)
            {
                Fase = "Level_B_003";
            }
            if (i == 14)
            {
                Fase = "Level_B_004_FallPlatforms";
            }
            if (i == 15)
            {
                Fase = "Level_B_005";
            }
            if (i == 16)
            {
                Fase = "Level_B_006_VariasCavernas";
            }
            if (i == 17)
            {
                Fase = "Level_B_007";
            }
            if (i == 18)
            {
                Fase = "Level_B_008_Labirinto";
            }
            if (i == 19)
            {
                Fase = "Level_B_009";
            }
            if (i == 20)
            {
                Fase = "Level_B_010";
            }
            if (i == 21)
            {
                Fase = "BossB";
            }

            // The third block starts at 22, one past BossB; BossC at 32 is the last named entry.
            if (i == 22)
            {
                Fase = "Level_C_001";
            }
            if (i == 23)
            {
                Fase = "Level_C_002_Elevator";
            }
            if (i == 24)
            {
                Fase = "Level_C_003";
            }
            if (i == 25)
            {
                Fase = "Level_C_004_Saws";
            }
            if (i == 26)
            {
                Fase = "Level_C_005";
            }
            if (i == 27)
            {
                Fase = "Level_C_006_BattleCounter";
            }
            if (i == 28)
            {
                Fase = "Level_C_007";
            }
            if (i == 29)
            {
                Fase = "Level_C_008_Presser";
            }
            if (i == 30)
            {
                Fase = "Level_C_009";
            }
            if (i == 31)
            {
                Fase = "Level_C_010";
            }
            if (i == 32)
            {
                Fase = "BossC";
            }
        }
        
        return Fase;
    }
}
