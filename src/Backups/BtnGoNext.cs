/*
 * Loads the scene named LoadingScene whenever GoNext is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BtnGoNext : MonoBehaviour
{
    public void GoNext()
    {
        SceneManager.LoadScene("LoadingScene");
    }
   
}
