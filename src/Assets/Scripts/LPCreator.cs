using UnityEngine;

public class LPCreator : MonoBehaviour
{
    //Declarações de variável
    public GameObject Level;
    public Object Empty;
    // Start is called before the first frame update
    void Start()
    {
        CreateEmpty();
        Destroy(gameObject, 0.2f);
    }

    void CreateEmpty()
    {
    }

    void OnDestroy()
    {
    }
}
