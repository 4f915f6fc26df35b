/*
 * Works out which scene follows the current one and keeps that choice alive across a scene change.
 * When started, it marks its object to survive loading, then maps the active scene's name to
 * NextLevel, which the loading scene reads from the object named "LoadingObject" before destroying
 * it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingObject : MonoBehaviour
{
    //Declaração de variáveis
    public string NextLevel;
    string LevelA_a = "Level_A_001";
    string LevelA_b = "Level_A_002";
    // Start is called before the first frame update
    void Start()
    {
        // Without this, the object would be destroyed with the current scene before the loading
        // scene could read NextLevel.
        DontDestroyOnLoad(gameObject);

        // Names are compared one by one; at most one matches, and an unlisted scene leaves
        // NextLevel unchanged.
        if(SceneManager.GetActiveScene().name == "Menu")
        {
            NextLevel = "CinematicScene";
        }

        if(SceneManager.GetActiveScene().name == "Level_A_001")
        {
            NextLevel = "Level_A_002";
        }

        if(SceneManager.GetActiveScene().name == "Level_A_002")
        {
            NextLevel = "Level_A_003_PrimeiraCaverna";
        }

        if(SceneManager.GetActiveScene().name == "Level_A_003_PrimeiraCaverna")
        {
            NextLevel = "Level_A_004";
        }

        if(SceneManager.GetActiveScene().name == "Level_A_004")
        {
            NextLevel = "Level_A_005_SeguirPlataforma";
        }

        if(SceneManager.GetActiveScene().name == "Level_A_005_SeguirPlataforma")
        {
            NextLevel = "Level_A_006";
        }

        if(SceneManager.GetActiveScene().name == "Level_A_006")
        {
            NextLevel = "Level_A_007_Projeteis";
        }

        if(SceneManager.GetActiveScene().name == "Level_A_007_Projeteis")
        {
            NextLevel = "Level_A_008";
        }
        if (SceneManager.GetActiveScene().name == "Level_A_008")
        {
            NextLevel = "Level_A_009_ChavesEPortas";
        }

        if(SceneManager.GetActiveScene().name == "Level_A_009_ChavesEPortas")
        {
            NextLevel = "Level_A_010";
        }

        if(SceneManager.GetActiveScene().name == "Level_A_010")
        {
            NextLevel = "BossA";
        }

        if(SceneManager.GetActiveScene().name == "BossA")
        {
            // BossA hands over to the first level of the B series.
            NextLevel = "Level_B_001";
        }
    }
}
