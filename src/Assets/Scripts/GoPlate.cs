/*
 * Ends a level when the player reaches this plate. The first object tagged Player to enter the
 * trigger starts the sequence, and so does every later entry. Unless the Canvas SaveLoad says
 * TempReAds is true, it makes sure an AdsObj with AdmobScript exists, requests an interstitial and
 * sends a LevelComplete analytics event. It then raises the TempSpell or TempWeapon values on the
 * Canvas SaveLoad for a few build indices and saves them to the PlayerPrefsManager slot in use.
 * Last, it hands the player over to the win state. All shared state lives on the Canvas and Player
 * objects, which are looked up by name on each use.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class GoPlate : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Wraps the int in a one-entry dictionary under Level_ID and sends it as a custom Unity
    /// Analytics event named LevelComplete; for example, scene build index 5 sends Level_ID = 5.
    /// </summary>
    public void SendAnalytics(int LevelComplete)
    {
        string LevelCompleteEventName = "LevelComplete";
        Dictionary<string, object> LevelCompleteEventParameters = new Dictionary<string, object>   //cria ua lita com as variáveis do evento
        {
            { "Level_ID", LevelComplete }
        };
        AnalyticsEvent.Custom(LevelCompleteEventName, LevelCompleteEventParameters);  //função que envia o evento
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            // The SaveLoad found through ManagerUI's GameObject is the Canvas's own SaveLoad
            // component; only a false TempReAds lets the ad request and analytics event run.
            if (GameObject.Find("Canvas").GetComponent<ManagerUI>().GetComponent<SaveLoad>().TempReAds == false)
            {
                // Creates the ad holder only once, at the plate's position, so the Find call below
                // always has a target.
                if (!GameObject.Find("AdsObj"))
                {
                    GameObject NewAds = new GameObject();
                    NewAds.transform.position = transform.position;
                    NewAds.name = "AdsObj";
                    NewAds.AddComponent<AdmobScript>();
                }
                GameObject.Find("AdsObj").GetComponent<AdmobScript>().RequestInterstitial();
                SendAnalytics(SceneManager.GetActiveScene().buildIndex);

               
            }

            // On build index 1, a TempSpell of -1 is reset to 0, together with TempMana, before
            // saving; any other TempSpell value is left untouched.
            if (SceneManager.GetActiveScene().buildIndex == 1)
            {
                if (GameObject.Find("Canvas").GetComponent<SaveLoad>().TempSpell == -1)
                {
                    GameObject.Find("Canvas").GetComponent<SaveLoad>().TempMana = 0;
                    GameObject.Find("Canvas").GetComponent<SaveLoad>().TempSpell = 0;
                    GameObject.Find("Canvas").GetComponent<SaveLoad>().SaveFile(GameObject.Find("Canvas").GetComponent<PlayerPrefsManager>().SlotInUse);
                }
            }
            // Each later index raises one value only from the exact level it expects, so
            // re-entering the plate does not save twice; index 11 raises TempWeapon from 0 to 1.
            if (SceneManager.GetActiveScene().buildIndex == 11)
            {
                if (GameObject.Find("Canvas").GetComponent<SaveLoad>().TempWeapon == 0)
                {
                    GameObject.Find("Canvas").GetComponent<SaveLoad>().TempWeapon = 1;
                    GameObject.Find("Canvas").GetComponent<SaveLoad>().SaveFile(GameObject.Find("Canvas").GetComponent<PlayerPrefsManager>().SlotInUse);
                }
            }
            if (SceneManager.GetActiveScene().buildIndex == 16)
            {
                if (GameObject.Find("Canvas").GetComponent<SaveLoad>().TempSpell == 0)
                {
                    GameObject.Find("Canvas").GetComponent<SaveLoad>().TempSpell = 1;
                    GameObject.Find("Canvas").GetComponent<SaveLoad>().SaveFile(GameObject.Find("Canvas").GetComponent<PlayerPrefsManager>().SlotInUse);
                }
            }
            // Index 22 only raises TempWeapon from 1 to 2, so a save still at 0 is not changed
            // here.
            if (SceneManager.GetActiveScene().buildIndex == 22)
            {
                if (GameObject.Find("Canvas").GetComponent<SaveLoad>().TempWeapon == 1)
                {
                    GameObject.Find("Canvas").GetComponent<SaveLoad>().TempWeapon = 2;
                    GameObject.Find("Canvas").GetComponent<SaveLoad>().SaveFile(GameObject.Find("Canvas").GetComponent<PlayerPrefsManager>().SlotInUse);
                }
            }
            // Unlike index 16, this check uses <= 1, so a TempSpell of -1, 0 or 1 all become 2.
            if (SceneManager.GetActiveScene().buildIndex == 27)
            {
                if (GameObject.Find("Canvas").GetComponent<SaveLoad>().TempSpell <= 1)
                {
                    GameObject.Find("Canvas").GetComponent<SaveLoad>().TempSpell = 2;
                    GameObject.Find("Canvas").GetComponent<SaveLoad>().SaveFile(GameObject.Find("Canvas").GetComponent<PlayerPrefsManager>().SlotInUse);
                }
            }
            // Layer 6 weight is zeroed before Winning is set to 1 and restored to 1 afterwards, so
            // the layer comes back with the new parameter already in place.
            GameObject.Find("Player").GetComponentInChildren<Animator>().SetLayerWeight(6, 0.0f);
        
            // Both arrow-up handlers run while PlayerBtns is still enabled, and the component is
            // disabled afterwards.
            GameObject.Find("Canvas").GetComponent<PlayerBtns>().LeftArrowUP();
            GameObject.Find("Canvas").GetComponent<PlayerBtns>().RightArrowUP();
            GameObject.Find("Canvas").GetComponent<PlayerBtns>().enabled = false;
        
         
            GameObject.Find("Player").GetComponentInChildren<Animator>().SetInteger("Winning", 1);
            GameObject.Find("Player").GetComponentInChildren<Animator>().SetLayerWeight(6, 1.0f);


            // Win and LevelCompleted are the flags this sequence leaves on the Player and on
            // ManagerUI.
            GameObject.Find("Player").GetComponentInChildren<Player>().Win = true;
        

            
            GameObject.Find("Canvas").GetComponent<ManagerUI>().LevelCompleted = true;
            
            

           
        }
    }
}
