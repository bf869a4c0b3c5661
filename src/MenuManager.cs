/*
 * Drives the main menu. On wake it keeps the screen on and shows the stored best score and
 * distance from PlayerPrefs, then fades the menu in. Play and the exit form both switch between
 * the main UI and a fade overlay by setting the FadeIn and FadeOut animator flags and waiting for
 * the fade. Play ends by adding the Loading scene on top.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour {

    [SerializeField] private GameObject fade;
    [SerializeField] private GameObject exitForm;
    [SerializeField] private GameObject mainUI;
    [SerializeField] private Animator animFade;
    [SerializeField] private Text HighScoreTxt;
    [SerializeField] private Text BestDistanceText;
    [SerializeField] private AudioSource bikeRide;

    private void Awake() {
        setScreenSleep();
        Init();
    }

    private void Start()  { 
        // Menu music is set louder here than during play, where GameManager sets it to 0.3.
        SoundManager.inc.setVolumeBackSounds(0.7f);
        StartCoroutine(ienumStart());
    }
    
    private void Update() { }
    
    private IEnumerator ienumStart() {
        animFade.SetBool("FadeOut", true);
        animFade.SetBool("FadeIn", false);
        yield return new WaitForSeconds(1.0f);
        fade.SetActive(false);
        mainUI.SetActive(true); 
    }
    
    private void Init() {
        // Both texts show 0 on a first run, before any record has been saved.
        BestDistanceText.text = " Best Distance : " + PlayerPrefs.GetInt("BestDistance",0) + "M ";
        HighScoreTxt.text     = "HighScore : " + PlayerPrefs.GetInt("Highscore", 0) + " ";
    }
    
    public void Play() {
        SoundManager.inc.KlikSoundFx();
        StartCoroutine(ienumPlay());
    }

    /// <summary>
    /// Fades to black for 0.9 s before adding the Loading scene over the menu.
    /// </summary>
    private IEnumerator ienumPlay() {
        bikeRide.Stop();
        mainUI.SetActive(false);
        fade.SetActive(true);
        animFade.SetBool("FadeOut", false);
        animFade.SetBool("FadeIn", true);
        yield return new WaitForSeconds(0.9f);
        // The additive load keeps the menu underneath the faded screen until Loading's background
        // load activates the next scene.
        SceneManager.LoadScene("Loading",LoadSceneMode.Additive);
    }//Play
    
    /// <summary>
    /// Each call starts a new coroutine; overlapping show and hide calls are not cancelled and each
    /// runs to its end.
    /// </summary>
    public void ShowExitForm(bool show) { StartCoroutine(ienumShowExitForm(show)); }

    public void Quit() { Application.Quit(); }
    
    private IEnumerator ienumShowExitForm(bool show) {
        
        SoundManager.inc.KlikSoundFx();
        
        if (show) {
            mainUI.SetActive(false);
            fade.SetActive(true);
            animFade.SetBool("FadeOut", false);
            animFade.SetBool("FadeIn", true);
            yield return new WaitForSeconds(1);
            exitForm.SetActive(true);
            // The ad is requested only after the 1 s fade, once the exit form is visible.
            AdManager.inc.ShowUnityAds();
        }else {
            exitForm.SetActive(false);
            animFade.SetBool("FadeOut", true);
            animFade.SetBool("FadeIn", false);
            yield return new WaitForSeconds(1);
            mainUI.SetActive(true);
            fade.SetActive(false);
        }
    }
    
    /// <summary>
    /// SleepTimeout.NeverSleep keeps the phone screen on.
    /// </summary>
    private void setScreenSleep() { if (Screen.sleepTimeout != SleepTimeout.NeverSleep) { Screen.sleepTimeout = SleepTimeout.NeverSleep; }}

}
