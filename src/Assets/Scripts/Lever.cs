using UnityEngine;
using UnityEngine.SceneManagement;

public class Lever : MonoBehaviour
{
    //declarações de variável
    public GameObject LeverObj;
    bool Turn, Interact;
    public bool Turned;
    public float TimeLimit, CurrentTime;
    public bool HaveStopwatch;
    public GameObject Spikes;
    public float TimeSpikes;
    public bool FixedPlatforms;
    public bool Platforms;
    public GameObject[] FallPlatform;
    public GameObject[] MovePlatform;
    public GameObject MetalDoor;
    int i;
    public GameObject SpikesStick;
    public bool Near;
    public GameObject Baloon;
    public float BaloonTime;
    public bool AlwaysInteractible;
    bool InteractibleState;
    public GameObject ElevatorObj;
    public GameObject[] ShooterObj;
    public float TimeShooter;
    public AudioClip Sound;
    // Start is called before the first frame update
    void Start()
    {
        Baloon.SetActive(false);
        //if para verificar se existem ou não plataformas
        if (Platforms == true)
        {
            //loop para buscar cada uma das plataformas na cena, e realizar uma alteração individual...
            for (i = 0; i < FallPlatform.Length; i++)
            {
                //...caso essa alteração esteja ativa.
                if (FixedPlatforms == true)
                {
                    FallPlatform[i].GetComponentInChildren<FallPlatform>().Fixed = true;
                }
                //condicao ativada em todos os objetos para retornar os mesmos as suas posições iniciais.
                FallPlatform[i].GetComponentInChildren<FallPlatform>().WaitingComand = true;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        //caso a variavel Near esteja verdadeira e a variavel Turn esteja falsa, o balão de aviso aparece e fica flutuando
        if (Near)
        {
            if (Turn == false)
            {
                Baloon.SetActive(true);
                BaloonTime += Time.deltaTime;
                if(BaloonTime < 0.5f)
                {
                    Baloon.transform.localPosition = new Vector3(0, Baloon.transform.localPosition.y + Time.deltaTime, 0);
                }
                else
                {
                    Baloon.transform.localPosition = new Vector3(0, Baloon.transform.localPosition.y - Time.deltaTime, 0);
                }
                if(BaloonTime > 1)
                {
                    BaloonTime = 0;
                }
            }
        }

        if (ElevatorObj)
        {
            if (Interact == true)
            {
                ElevatorObj.GetComponent<Elevator>().Active = true;
                if (ElevatorObj.GetComponent<Elevator>().AlreadyMove == true)
                {
                    ElevatorObj.GetComponent<Elevator>().Active = false;
                    Interact = false;
                }
            }
        }
        if (MovePlatform.Length > 0)
        {
            if (Interact == true)
            {
                if (AlwaysInteractible == false)
                {
                    if (MovePlatform[0].GetComponent<Platform>().Active == false)
                    {
                        MovePlatform[0].GetComponent<Platform>().Active = true;
                        Interact = false;
                    }
                    if (MovePlatform[0].GetComponent<Platform>().Active == true && Interact == true)
                    {
                        MovePlatform[0].GetComponent<Platform>().Active = false;
                        Interact = false;
                    }
                }
                else
                {
                    if (MovePlatform[0].GetComponent<Platform>().Active == false)
                    {
                        MovePlatform[0].GetComponent<Platform>().Active = true;
                        Interact = false;
                    }
                    if (MovePlatform[0].GetComponent<Platform>().Active == true && Interact == true)
                    {
                        MovePlatform[0].GetComponent<Platform>().Active = false;
                        Interact = false;
                    }
                }
            }
        }

        //if para verificar se existe ou não o SpikesStick
        if (SpikesStick)
        {
            if (Interact == true)
            {
                if (SpikesStick.GetComponent<SpikesStick>().Active == true && HaveStopwatch == false && AlwaysInteractible == false)
                {
                    SpikesStick.GetComponent<SpikesStick>().Active = false;
                    Interact = false;
                }

                //caso ele esteja ativo, exista o cronômetro e a alavanca esteja acionada
                //ele será desativado
                if (SpikesStick.GetComponent<SpikesStick>().Active == true && HaveStopwatch == true && Turned == true && AlwaysInteractible == false)
                {
                    SpikesStick.GetComponent<SpikesStick>().Active = false;
                }
                if (SpikesStick.GetComponent<SpikesStick>().Active == false && HaveStopwatch == true && Turned == false && AlwaysInteractible == false)
                {
                    //caso ele esteja inativo, exista o cronômetro e a alavanca já tenha voltado, ele será ativado novamente
                    //e Interact vai receber false
                    SpikesStick.GetComponent<SpikesStick>().Active = true;
                    Interact = false;
                }
                if (SpikesStick.GetComponent<SpikesStick>().Active == true && AlwaysInteractible == true && Interact == true)
                {
                    SpikesStick.GetComponent<SpikesStick>().Active = false;
                    Interact = false;
                    print("porrex");
                }
                if (SpikesStick.GetComponent<SpikesStick>().Active == false && AlwaysInteractible == true && Interact == true)
                {
                    SpikesStick.GetComponent<SpikesStick>().Active = true;
                    Interact = false;
                }
            }
        }

        if (MetalDoor)
        {
            if (Interact == true)
            {
                if (MetalDoor.GetComponent<MetalDoor>().Opened == false && HaveStopwatch == false)
                {
                    MetalDoor.GetComponent<MetalDoor>().OpedDoor();
                    if (MetalDoor.GetComponent<MetalDoor>().Opened == true)
                    {
                        Interact = false;
                    }
                }

                if (MetalDoor.GetComponent<MetalDoor>().Opened == true && HaveStopwatch == false && Interact == true)
                {
                    MetalDoor.GetComponent<MetalDoor>().CloseDoor();
                    if (MetalDoor.GetComponent<MetalDoor>().Opened == false)
                    {
                        Interact = false;
                    }
                }

                //caso o portão esteja fechado, já esteja ativa... e exista o cronômetro e que esteja apertada
                //algo vai ocorrer com o portão
                if (MetalDoor.GetComponent<MetalDoor>().Opened == false && HaveStopwatch == true && Turned == true)
                {
                    //o portão vai ser aberto atravez do OpedDoor enquanto a alavanca estiver acionada
                    MetalDoor.GetComponent<MetalDoor>().OpedDoor();
                }

                if (MetalDoor.GetComponent<MetalDoor>().Opened == true && HaveStopwatch == true && Turned == false)
                {
                    MetalDoor.GetComponent<MetalDoor>().CloseDoor();
                    if (MetalDoor.GetComponent<MetalDoor>().Opened == false)
                    {
                        Interact = false;
                    }
                }
            }
        }

        //caso seja verdade que a variavel Platforms está ativas, Turnd também e que o último objeto do array tenha sua condição como true, os objetos serão ativados
        if (Platforms == true && Turned == true && FallPlatform[FallPlatform.Length - 1].GetComponentInChildren<FallPlatform>().WaitingComand == true)
        {
            ActivePlatforms();
        }

        //if para verificar se existe ou não os stikes
        if (Spikes)
        {
            //atribuição de método
            SpikesUpDown();
        }

        if (ShooterObj.Length > 0)
        {
            if (Interact == true)
            {
                ShooterOnOff();
            }
        }

        //condição para verificar se a variavel turn é true e a variavel CurrentTime é menor ou igual a 0.25
        if (Turn == true && CurrentTime <= 0.25f)
        {
            //confirmando essa condição, a variavel turned vai ser ativa fazendo com que o personagem funcionar o comportamento da alavanca
            Turned = true;
            //condição para verificar se o angulo do objeto para de girar em quatro posicoes
            if (LeverObj.transform.eulerAngles.z < 45 || LeverObj.transform.eulerAngles.z > 300)
            {
                //atribuição de variavel fazendo com que ao longo do tempo o objeto, criando um giro
                LeverObj.transform.eulerAngles = new Vector3(0, 0, LeverObj.transform.eulerAngles.z + 400 * Time.deltaTime);
            }
        }
        //caso a variavel turned e a variavel HaveStopwatch estejam atreladas como true, a variavel CurrentTime
        //Receberá o valor dela mais UnityEngine.Time.deltaTime... E prosseguirá a condição.
        if (Turned == true && HaveStopwatch == true)
        {
            CurrentTime += UnityEngine.Time.deltaTime;
            //condição para verificar se a CurrentTime for maior ou igual a TimeLimit - 0.25
            if (CurrentTime >= TimeLimit - 0.25f)
            {
                //condição para verificar se o angulo do objeto para de girar em quatro posicoes
                if ((LeverObj.transform.eulerAngles.z < 50 && LeverObj.transform.eulerAngles.z >= 0) || LeverObj.transform.eulerAngles.z > 315)
                {
                    //atribuição de variavel fazendo com que ao longo do tempo o objeto, criando um giro de retorno
                    LeverObj.transform.eulerAngles = new Vector3(0, 0, LeverObj.transform.eulerAngles.z - 400 * Time.deltaTime);
                }
            }
            //condição para verificar se a CurrentTime for maior que TimeLimit
            if (CurrentTime > TimeLimit)
            {
                //a alavanca volta ao seu estado inicial
                Turned = false;
                CurrentTime = 0;
                Turn = false;
            }
        }

        //caso a variavel Turned e AlwaysInterationible estejam atribuidos com o valor true, a variavel currentTime vai ter o seu valor alterado
        //para currentTime + Time.deltaTime. Logo após a condição.
        if (Turned == true && AlwaysInteractible == true)
        {
            CurrentTime += Time.deltaTime;
            //condição para verificar se o angulo do objeto para de girar.
            if (LeverObj.transform.eulerAngles.z > 50)
            {
                //condição para verificar se o angulo do objeto para de girar
                if (LeverObj.transform.eulerAngles.z < 100)
                {
                    LeverObj.transform.eulerAngles = new Vector3(0, 0, 49.9f);
                }
            }
            if (CurrentTime > 0.25f)
            {
                //condição para verificar se o angulo do objeto para de girar em quatro posicoes
                if ((LeverObj.transform.eulerAngles.z < 50 && LeverObj.transform.eulerAngles.z >= 0) || LeverObj.transform.eulerAngles.z > 315)
                {
                    //atribuição de variavel fazendo com que ao longo do tempo o objeto, criando um giro de retorno
                    LeverObj.transform.eulerAngles = new Vector3(0, 0, LeverObj.transform.eulerAngles.z - 400 * Time.deltaTime);
                }
            }
            //condição para verificar se a CurrentTime for maior que 0,5
            if (CurrentTime > 0.5f)
            {
                //variaveis que retornam a alavanca ao seu estado inicial.
                Turned = false;
                CurrentTime = 0;
                Turn = false;
            }
        }

    }

    private void OnTriggerStay2D(Collider2D other)
    {
        //caso o objeto em contato seja o ataque do player e caso a variavel turned permaneça falsa por completo, a variavel turn será ativa
        if (other.gameObject.tag == "PlayerAttack")
        {
            if (Turned == false)
            {
                GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                GetComponent<AudioSource>().PlayOneShot(Sound);
                Interact = true;
                Turn = true;
                Baloon.SetActive(false);
            }
        }
        if(other.gameObject.tag == "Player")
        {
            Near = true;
        }

    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            Near = false;
            Baloon.SetActive(false);
        }
    }

    void ShooterOnOff()
    {
        if(Turn == true)
        {
            for(i=0; i < ShooterObj.Length; i++)
            {
                ShooterObj[i].GetComponent<StatueH>().Active = false;
            }
        }
        if(Turn == false)
        {
            for (i = 0; i < ShooterObj.Length; i++)
            {
                ShooterObj[i].GetComponent<StatueH>().Active = true;

                if (!MetalDoor)
                {
                    Interact = false;
                }
            }
        }
    }

    //método para fazer a alavanca controlar os stikes
    void SpikesUpDown()
    {
        if(TimeSpikes < 0.5f && Turn == true)
        {
            if(Spikes.transform.localPosition.y > -1.16f)
            {
                Spikes.transform.localPosition = new Vector3(0, Spikes.transform.localPosition.y - Time.deltaTime * 20, 0);
            }
        }
        if(Turn == false)
        {
            TimeSpikes = 0;
            if(Spikes.transform.localPosition.y < 1.3f)
            {
                Spikes.transform.localPosition = new Vector3(0, Spikes.transform.localPosition.y + Time.deltaTime * 20, 0);
            }
        }
        TimeSpikes += Time.deltaTime;
    }

    //método para fazer a alavanca ativar as plataformas
    void ActivePlatforms()
    {
        for (i = 0; i < FallPlatform.Length; i++)
        {
            //cada uma das plataformas terá uma variavel condição zerada, fazendo alterar o método e fazendo surgir o efeito
            FallPlatform[i].GetComponentInChildren<FallPlatform>().WaitingComand = false;
        }
    }
}
