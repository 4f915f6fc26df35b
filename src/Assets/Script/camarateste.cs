/*
 * Moves a background layer with the camera to create a parallax effect. Start uses Main
 * CameraMountain over Main Camera when both exist and records the camera's starting position. Each
 * frame the layer moves only if its name matches ManagerUI.InCave: layers whose name contains Cave
 * move while in a cave, all others while outside.
 */
using UnityEngine;

public class camarateste : MonoBehaviour
{
    public float AjusteX;
    public float AjusteY;
    public float X;
    public float y;
    public bool FollowCamera;
    public float offset;
    public float offsetY;
    public Vector3 offset2;
    public Vector3 NovaPosicao;
    public Vector3 PosicaoOriginal;
    public GameObject Cam;
    public bool InCave;



    // Start is called before the first frame update
    void Start()
    {
        if (GameObject.Find("Main Camera"))
        {
            Cam=GameObject.Find("Main Camera");
        }
        if (GameObject.Find("Main CameraMountain"))
        {
            Cam=GameObject.Find("Main CameraMountain");
        }
        PosicaoOriginal=Cam.transform.position;

        X=Cam.transform.position.x*offset;
        y=Cam.transform.position.y*offset;
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.name.Contains("Cave")&&GameObject.Find("Canvas").GetComponent<ManagerUI>().InCave)
        {
            if (FollowCamera)
            {
                // FollowCamera places the layer at the camera position divided by offset, at z 10.
                // Example: camera x 20 with offset 2 puts the layer at x 10.
                NovaPosicao=new Vector3(Cam.transform.position.x/offset,Cam.transform.position.y/offset,10);
                transform.position=NovaPosicao;
            }
            else
            {
                // Otherwise the layer is placed at the camera's start position plus offset (for x)
                // and offsetY (for y) times the camera's displacement. Example: a camera moved 10
                // right with offset 0.5 gives PosicaoOriginal.x + 5.
                transform.position=new Vector3(PosicaoOriginal.x+(Cam.transform.position.x-PosicaoOriginal.x)*offset,PosicaoOriginal.y+(Cam.transform.position.y-PosicaoOriginal.y)*offsetY,transform.position.z);
            }
        }

        if (!gameObject.name.Contains("Cave")&&!GameObject.Find("Canvas").GetComponent<ManagerUI>().InCave)
        {
            if (FollowCamera)
            {
                NovaPosicao=new Vector3(Cam.transform.position.x/offset,Cam.transform.position.y/offset,10);
                transform.position=NovaPosicao;
            }
            else
            {
                transform.position=new Vector3(PosicaoOriginal.x+(Cam.transform.position.x-PosicaoOriginal.x)*offset,PosicaoOriginal.y+(Cam.transform.position.y-PosicaoOriginal.y)*offsetY,transform.position.z);
            }
        }


    }
}
