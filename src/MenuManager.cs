using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Audio;
public class MenuManager : MonoBehaviour
{
    [SerializeField] private GameObject MainCanvas;

    [Header("StratMenu or PauseMenu")]
    [SerializeField] private bool startMenu;

    [Header("Menu Items")]
    [SerializeField] private GameObject playButton;
    [SerializeField] private AudioSource audiosource;
    [SerializeField] private Vector2 minMaxPitch;
    [SerializeField] private AudioClip pauseSound;
    [SerializeField] private Text highScore;
    [SerializeField] private Slider audioSlider;

    private bool pause;
    private bool failed;

    private void Awake()
    {
        if(startMenu == true)
        {
         // The start menu restores the saved volume, its slider's value when none is saved; FixedUpdate
         // saves the slider and in-game menus read it back, carrying volume across scenes.
         audioSlider.value = PlayerPrefs.GetFloat("AudioValue", audioSlider.value);
        }
        else
        {
            audioSlider.value = PlayerPrefs.GetFloat("AudioValue");
        }
        

    }
    private void FixedUpdate()
    {
        PlayerPrefs.SetFloat("AudioValue", audioSlider.value);
        if (GameManager.destroyed == true && startMenu == false) // it is for fail animation
        {
            failed = true;
        }
        // failed never resets, so once the player is destroyed this toggles pause every step.
        if (failed == true && startMenu == false)
        {
            playButton.SetActive(false);
            PauseOrPlay(pauseSound);
        }

        highScore.text = "HIGHSCORE : " + PlayerPrefs.GetInt("HighScore").ToString();
    }
    private void Update()
    {
        // Read every frame, as FixedUpdate stops while paused; Escape leaves the fail menu alone.
        if (Input.GetKeyDown(KeyCode.Escape) && startMenu == false && failed == false)
        {
            PauseOrPlay(pauseSound);
        }
    }
    public void PauseOrPlay(AudioClip ac)
    {
        if (pause == true)
        {
            PlayAudio(ac);
            MainCanvas.SetActive(false);
            // Time.timeScale 0 also stops Time.deltaTime-based countdowns in FixedUpdate scripts.
            Time.timeScale = 1;
        }

        if (pause == false)
        {
            PlayAudio(ac);
            MainCanvas.SetActive(true);
            Time.timeScale = 0;
        }

        // The flag flips after both checks, so exactly one branch runs per call.
        pause = !pause;
    } // Pause the Game or play which means time scale 

    public void RestartOrStartGame(AudioClip ac) // this method restart and open the game
    {
        PlayAudio(ac);
        Time.timeScale = 1;
        // Scene index 1 must be the game scene in build settings.
        SceneManager.LoadScene(1);

        
    }

    public void Exit(AudioClip ac)
    {
        PlayAudio(ac);
        Application.Quit();
       
    }
    public void PlayAudio(AudioClip ac)
    {
        audiosource.pitch = Random.Range(minMaxPitch.x, minMaxPitch.y);
        audiosource.clip = ac;
        audiosource.Play();
    }
}
