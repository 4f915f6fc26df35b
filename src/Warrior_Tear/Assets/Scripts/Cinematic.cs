/*
 * Plays a timed slideshow and then leaves the scene. Update advances Tempo and holds each slide
 * for its TimeSlides entry. In a slide's last half second it darkens through Escurecer, then
 * reveals the next slide through Revelar, or through WhiteExit for the first slide when a white
 * overlay is assigned. FadeState picks the fade: 2 reveals, 1 darkens, and 0 leaves both alone.
 * Once every slide has passed it loads Menu from the FinalCinematic scene and Level_A_001 from any
 * other, and LateUpdate restarts the music whenever it stops.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Cinematic : MonoBehaviour
{
    public bool Play;
    public Image Fade;
    public Image WhiteFade;
    public GameObject[] Slides;
    public float[] TimeSlides;
    public GameObject[] Texts;
    public float Tempo;
    public float Frequence;
    public int i;
    public int FadeState;
    public float Velo;
    public AudioClip CinematicMusic;
    public GameObject SkipMessage;
    private void Start()
    {
        if(SkipMessage)
        {
            SkipMessage.SetActive(false);
        }
        // These five durations replace any set in the inspector. Slides should hold no more than
        // five entries, because TimeSlides is indexed by the slide counter.
        TimeSlides = new float[5];
        TimeSlides[0] = 2;
        TimeSlides[1] = 4;
        TimeSlides[2] = 4;
        TimeSlides[3] = 4;
        TimeSlides[4] = 4;

        Frequence = 3;
        FadeState = 2;

        // With a white overlay the black fade starts clear and the white one is faded out instead;
        // without it the black fade starts opaque and is revealed.
        if(WhiteFade)
        {
            Fade.GetComponent<Image>().material.color = new Color(0, 0, 0, 0);
        }
        else
        {
            Fade.GetComponent<Image>().material.color = new Color(0, 0, 0, 1);
        }

        //Text
        Texts = new GameObject[Slides.Length];
        // Each slide's first child is its text. Only the first slide's text starts visible, which
        // needs at least one slide.
        for(int i = 0; i < Slides.Length; i++)
        {
            Texts[i] = Slides[i].transform.GetChild(0).gameObject;
            Texts[i].SetActive(false);
        }
        Texts[0].SetActive(true);
    }

    /// <summary>
    /// The first call only shows the skip message; a second call loads the level.
    /// </summary>
    public void Skip()
    {
        if(!SkipMessage.activeSelf)
        {
            SkipMessage.SetActive(true);
        }
        else
        {
            SceneManager.LoadScene("Level_A_001");
        }
    }

    private void LateUpdate()
    {
        // This is checked every frame, so a finished clip is loaded and played again, and the
        // current MusicVolume setting is picked up only at each restart.
        if(!GetComponent<AudioSource>().isPlaying)
        {
            CinematicMusic = (AudioClip)Resources.Load("Musics/Forward-Assault");
            GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MusicVolume");
            GetComponent<AudioSource>().clip = CinematicMusic;
            GetComponent<AudioSource>().Play();
        }
    }

    void Update()
    {
        if(Play)
        {
            Tempo += Time.deltaTime * Velo;
            //Se todos os slides foram passados
            if (i >= Slides.Length)
            {
                if(SceneManager.GetActiveScene().name == "FinalCinematic")
                {
                    //Troca de cena

                    SceneManager.LoadScene("Menu");
                    //Desativa cinematica
                    Play = false;
                    gameObject.SetActive(false);
                    GetComponent<Cinematic>().enabled = false;
                }
                else
                {
                    //Troca de cena
                    Fade.gameObject.SetActive(true);
                    Fade.GetComponent<Image>().material.color = new Color(0, 0, 0, 1);

                    SceneManager.LoadScene("Level_A_001");
                    //Desativa cinematica
                    Play = false;
                    gameObject.SetActive(false);
                    GetComponent<Cinematic>().enabled = false;
                }
                return;
            }

            // With Velo 1 and a 4 second slide, darkening starts after 3.5 seconds and, at 2 alpha
            // per second, reaches full black near 4. The slide then hides and Tempo resets, and on
            // the next frame Tempo below 0.5 switches to revealing.
            if(Tempo > TimeSlides[i] - 0.5f)
            {
                FadeState = 1;
            }
            if(Tempo < 0.5f)
            {
                FadeState = 2;
            }
            if (Tempo > TimeSlides[i] && i < 5)
            {
                Slides[i].SetActive(false);
                Texts[i].SetActive(false);
                i++;
                Tempo = 0;
            }

            if(FadeState == 2)
            {
                if(WhiteFade)
                {
                    if(i == 0)
                    {
                        WhiteExit();
                    }
                    else
                    {
                        Revelar();
                    }
                    
                }
                else
                {
                    Revelar();
                }
            }
            // The bound is needed because i may have just moved past the last slide, where
            // Texts[i] does not exist.
            if(FadeState == 1 && i < Slides.Length)
            {
                Escurecer();
            }
        }
    }

    public void WhiteExit()
    {
        
            Fade.GetComponent<Image>().material.color = new Color(0, 0, 0, 0);
            Texts[i].SetActive(true);
            WhiteFade.GetComponent<Image>().material.color = new Color(0, 0, 0, WhiteFade.GetComponent<Image>().material.color.a - Time.deltaTime * 2);
            if (WhiteFade.GetComponent<Image>().material.color.a <= 0)
            {
                WhiteFade.gameObject.SetActive(false);
                WhiteFade.GetComponent<Image>().material.color = new Color(1, 1, 1, 1);
                FadeState = 0;
            }
        
    }
    public void Escurecer()
    {
        Texts[i].SetActive(true);
        Fade.GetComponent<Image>().material.color = new Color(0, 0, 0, Fade.GetComponent<Image>().material.color.a + Time.deltaTime * 2);
        if (Fade.GetComponent<Image>().material.color.a > 1)
        {
            Fade.GetComponent<Image>().material.color = new Color(0, 0, 0, 1);
            FadeState = 0;
        }
    }
    public void Revelar()
    {
        Fade.GetComponent<Image>().material.color = new Color(0, 0, 0, Fade.GetComponent<Image>().material.color.a - Time.deltaTime * 2);
        if (Fade.GetComponent<Image>().material.color.a < 0)
        {
            Fade.GetComponent<Image>().material.color = new Color(0, 0, 0, 0);
        }
    }
}
