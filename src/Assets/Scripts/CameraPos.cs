/*
 * Moves the camera toward a target built from the Player each frame, scrolls parallax clouds,
 * restarts the scene after death and picks background music. Start finds the Player and
 * VersionManager and places the camera 2 units above the Player; Update rebuilds PosicaoCamera
 * from the player, applies scene-specific vertical bounds and an optional shake, then writes it to
 * the transform.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;


public class CameraPos : MonoBehaviour {

    private GameObject P;
    private Player PScript;
    public GameObject[] Limits;
    public bool IsDead;
    public bool DefeatBoss;
    private float RestartTime;
    private float ShakeTime;
    public bool ShakeCamera;
    private Vector3 PosicaoCamera;
    private Vector3 IniPosicaoCamera;
    private bool HasClouds;
    public GameObject[] Clouds;
    public GameObject BackgroundImage;
    private VersionManager VM;
    public float InferiorYLimit;
    public bool FixedCamera;
    public AudioSource ASource;
    public AudioClip Music;
    public AudioClip[] BossMusics;

    void Start() {

        ASource = GetComponent<AudioSource>();

        // Both lookups throw NullReferenceException at start if no object named VersionManager or
        // Player exists, since GetComponent is called on the null result.
        VM = GameObject.Find("VersionManager").GetComponent<VersionManager>();
        BackgroundImage = transform.GetChild(0).gameObject;

        P = GameObject.Find("Player");
        PScript = P.GetComponent<Player>();
        Limits = new GameObject[2];

        Limits[0] = GameObject.Find("LeftLimit");
        Limits[1] = GameObject.Find("RightLimit");

        // Clouds only scroll in scenes whose names contain these substrings; MoveClouds then needs
        // nine entries in Clouds.
        if (SceneManager.GetActiveScene().name.Contains("Level_C") || SceneManager.GetActiveScene().name.Contains("BossC")) {
            HasClouds = true;
        }

        PosicaoCamera = new Vector3(P.transform.position.x, P.transform.position.y + 2f, transform.position.z);
        transform.position = PosicaoCamera;
        ASource.clip = Music;
    }

    void LateUpdate() {

        // Runs only while no clip is assigned; once Resources.Load returns a clip, Music is set
        // and this branch stops.
        if (!Music) {

            ASource.enabled = true;
            print("bish");
            // Integer Range excludes the max, giving 0 to 4: values 0, 1 and 2 each pick one
            // track, while 3 or 4 pick the last.
            int i = UnityEngine.Random.Range(0, 5);

            ASource.volume = PlayerPrefs.GetFloat("MusicVolume");

            if (i < 1) {
                Music = (AudioClip)Resources.Load("Musics/Defending-the-Princess-Haunted");
            }

            if (i >= 1 && i < 2) {
                Music = (AudioClip)Resources.Load("Musics/Fantasy-Forest-Battle");
            }
            
            if (i >= 2 && i < 3) {
                Music = (AudioClip)Resources.Load("Musics/Forest-Chase_Looping");
            }

            if (i >= 3) {
                Music = (AudioClip)Resources.Load("Musics/Forward-Assault");
            }

            ASource.clip = Music;
            ASource.Play();
        }
    }

    void Update() {
        if (HasClouds) {
            MoveClouds();
        }

        if (IsDead) {
            // The current scene name is stored for the loading scene to reload; after more than 2
            // seconds of being dead the loading scene is opened.
            GameObject.Find("LoadingObject").GetComponent<LoadingObject>().NextLevel = SceneManager.GetActiveScene().name;
            RestartTime += Time.deltaTime;
            if (RestartTime > 2f) {
                SceneManager.LoadScene("LoadingScene");
            }
        }

        if (DefeatBoss) {
        }

        if (P && !FixedCamera) {

            if (VM) { 

                // While the player's CameraLimit is set, x is frozen at its last value; z is
                // always forced to -10.
                if (!PScript.CameraLimit) {
                    PosicaoCamera = new Vector3(P.transform.position.x, PosicaoCamera.y, -10f);
                }

                // Below the dead zone the target eases down by a tenth of the overshoot, unless
                // that reaches InferiorYLimit. Example: camera y 5, player y 1 gives overshoot 1,
                // so the target drops to 4.9.
                if (P.transform.position.y < transform.position.y - 3f) {
                    if (PosicaoCamera.y - 0.1f * (transform.position.y - 3f - P.transform.position.y) > InferiorYLimit) {

                        PosicaoCamera = new Vector3(PosicaoCamera.x, PosicaoCamera.y - 0.1f * (transform.position.y - 3f - P.transform.position.y), -10f);
                    }
                    
                }

                // Above the dead zone the camera jumps by the full overshoot: camera y 5, player y
                // 9 moves the target up 1 to 6, keeping the player 3 above.
                if (P.transform.position.y > transform.position.y + 3f) {

                    PosicaoCamera = new Vector3(PosicaoCamera.x, PosicaoCamera.y + (P.transform.position.y - (transform.position.y + 3f)), -10f);
                }
            }

            // These scenes override the dead zone, which ran first: the target is clamped so the
            // player stays between the camera's y and 6 units above it, measured from the current
            // transform.
            if (SceneManager.GetActiveScene().name.Contains("BossB") || SceneManager.GetActiveScene().name.Contains("BossA") || SceneManager.GetActiveScene().name.Contains("Level_C_002_Elevator")) {

                if (P.transform.position.y < transform.position.y) {
                    PosicaoCamera = new Vector3(PosicaoCamera.x, P.transform.position.y + 3f, -10f);
                }

                if (P.transform.position.y > transform.position.y + 6f) {
                    PosicaoCamera = new Vector3(PosicaoCamera.x, P.transform.position.y - 6f, -10f);
                }
            }

            if (ShakeCamera) {

                if (ShakeTime == 0) {
                    PosicaoCamera = transform.position;
                }

                // Random offsets of up to 0.15 per axis are added to the target every frame for
                // about 0.5 seconds, so they accumulate rather than reset.
                PosicaoCamera = new Vector3(PosicaoCamera.x + UnityEngine.Random.Range(-0.15f, 0.15f), PosicaoCamera.y + UnityEngine.Random.Range(-0.15f, 0.15f), -10f);


                ShakeTime += Time.deltaTime;
                if (ShakeTime > 0.5f) {
                    ShakeTime = 0f;
                    ShakeCamera = false;
                }

                transform.position = PosicaoCamera;

            }

            transform.position = PosicaoCamera;
        }
    }
    /// <summary>
    /// Moves four depth layers of clouds left at 2, 1, 0.5 and 0.25 units per second for z 100 to
    /// 106, wrapping each from its left bound back to the right; indices 0 to 8 must exist.
    /// </summary>
    void MoveClouds() {

        Clouds[0].transform.localPosition = new Vector3(Clouds[0].transform.localPosition.x - 2f * Time.deltaTime, 10.6f, 100f);
        Clouds[1].transform.localPosition = new Vector3(Clouds[1].transform.localPosition.x - 2f * Time.deltaTime, 10.6f, 100f);
        Clouds[2].transform.localPosition = new Vector3(Clouds[2].transform.localPosition.x - 2f * Time.deltaTime, 10.6f, 100f);

        Clouds[3].transform.localPosition = new Vector3(Clouds[3].transform.localPosition.x - Time.deltaTime, 7.1f, 102f);
        Clouds[4].transform.localPosition = new Vector3(Clouds[4].transform.localPosition.x - Time.deltaTime, 7.1f, 102f);

        Clouds[5].transform.localPosition = new Vector3(Clouds[5].transform.localPosition.x - Time.deltaTime / 2, 4.5f, 104f);
        Clouds[6].transform.localPosition = new Vector3(Clouds[6].transform.localPosition.x - Time.deltaTime / 2, 4.5f, 104f);

        Clouds[7].transform.localPosition = new Vector3(Clouds[7].transform.localPosition.x - Time.deltaTime / 4, 2.5f, 106f);
        Clouds[8].transform.localPosition = new Vector3(Clouds[8].transform.localPosition.x - Time.deltaTime / 4, 2.5f, 106f);


        if (Clouds[0].transform.localPosition.x < -48f) {
            Clouds[0].transform.localPosition = new Vector3(94.8f, 10.6f, 100f);
        }

        if (Clouds[1].transform.localPosition.x < -48f) {
            Clouds[1].transform.localPosition = new Vector3(94.8f, 10.6f, 100f);
        }

        if (Clouds[2].transform.localPosition.x < -48f) {
            Clouds[2].transform.localPosition = new Vector3(94.8f, 10.6f, 100f);
        }

        if (Clouds[3].transform.localPosition.x < -71f) {
            Clouds[3].transform.localPosition = new Vector3(71f, 7.1f, 102);
        }

        if (Clouds[4].transform.localPosition.x < -71f) {
            Clouds[4].transform.localPosition = new Vector3(71f, 7.1f, 102);
        }

        if (Clouds[5].transform.localPosition.x < -53f) {
            Clouds[5].transform.localPosition = new Vector3(53f, 4.5f, 104);
        }

        if (Clouds[6].transform.localPosition.x < -53f) {
            Clouds[6].transform.localPosition = new Vector3(53f, 4.5f, 104);
        }

        if (Clouds[7].transform.localPosition.x < -78.9f) {
            Clouds[7].transform.localPosition = new Vector3(78.9f, 4.5f, 106);
        }

        if (Clouds[8].transform.localPosition.x < -78.9f) {
            Clouds[8].transform.localPosition = new Vector3(78.9f, 4.5f, 106);
        }
    }
}
