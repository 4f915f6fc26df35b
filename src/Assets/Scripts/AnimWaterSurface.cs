using UnityEngine;

// Anima a superficie da agua: troca a textura do tile pelos quadros, FPS quadros por segundo.
public class AnimWaterSurface : MonoBehaviour
{
    public int FPS;
    public Texture[] WaterTopSprites;
    float TimeAnim;

    void Update()
    {
        TimeAnim += Time.deltaTime;
        GetComponent<MeshRenderer>().material.mainTexture = WaterTopSprites[(int)(TimeAnim * FPS) % WaterTopSprites.Length];
    }
}
