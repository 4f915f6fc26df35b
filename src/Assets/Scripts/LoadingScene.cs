using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour
{
    //Declarações de variável
    public string NextLevel;
    float TimeToGo;
    float MaxTimeToGo;
    public GameObject AdsObj;
    // Start is called before the first frame update
    void Start()
    {
        MaxTimeToGo = 1;
        //verificador para analisar se existe o objeto ads
        if (GameObject.Find("AdsObj"))
        {
            AdsObj = GameObject.Find("AdsObj");
            MaxTimeToGo = 2;
        }
        // e cria uma vaiavel que receberá o valor daquele loading object que foi criado. Logo após toda vez que o scene loading carregar esse objeto vai ser destruido, tornando as informações dele inacessiveis para o futuro.
        NextLevel = GameObject.Find("LoadingObject").GetComponent<LoadingObject>().NextLevel;
        Destroy(GameObject.Find("LoadingObject"));

        //vai excluir os materiais da cena anterior
        Resources.UnloadUnusedAssets();
    }

    // Update is called once per frame
    void Update()
    {
        //aumento da variavel de tempo
        TimeToGo += Time.deltaTime;
        if(AdsObj != null && TimeToGo > 1 && AdsObj.GetComponent<AdmobScript>().IntRequested == true && AdsObj.GetComponent<AdmobScript>().Interstitial.IsLoaded() == true)
        {
            AdsObj.GetComponent<AdmobScript>().showInterstitialAd();
        }

        // caso o tempo maximo seja menor ou igual ao tempo carregado o loading vai acontecer com o método para mudar a cena
        if (TimeToGo > MaxTimeToGo)
        {

            if(AdsObj != null)
            {
                Destroy(AdsObj);
            }
            TimeToGo = 0;
            if (NextLevel != string.Empty)
            {
                SceneManager.LoadScene(NextLevel);
            }
        }
    }
}
