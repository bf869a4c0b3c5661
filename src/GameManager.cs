/*
 * Runs one play session and publishes itself through the static inc. It adds score from AddScore,
 * counts distance in a timed coroutine, and handles pause, game over, restart and return to the
 * menu. Other scripts read isPause and isGameover to stop spawning, spinning, ground checks and
 * jumps. Game over freezes the enemy animators, mutes their audio and saves records to
 * PlayerPrefs, then shows the panel, ads and a counting animation. Pause and resume share one
 * coroutine slot, pausing, so only the latest request is carried out.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
    
    [Header("Animator")]
    [SerializeField] private Animator[] EnemyAnimator;
    [SerializeField] private Animator animGameover;
    [SerializeField] private Animator animPause;
    [SerializeField] private Animator animFade;
    [SerializeField] private Animator animTutor;
    
    [Header("Gameobject")]
    [SerializeField] private GameObject objTutor;
    [SerializeField] private GameObject fadeObj;
    [SerializeField] private GameObject GameoverPanel;
    [SerializeField] private GameObject panelPause;

    [Header("Text")] 
    [SerializeField] private Text scoreTxtView;
    [SerializeField] private Text distanceTxtView;
    [SerializeField] private Text countScoreTxt;
    [SerializeField] private Text countDistanceTxt;

    [Header("Audiosource")] 
    [SerializeField] private AudioSource coinCunds;
    [SerializeField] private AudioSource[] soundEnemy;

    //Properties Score, Highscore, Distance , Best Distance
    public  bool isGameover { get; private set; }
    public  bool isPause { get; private set; }
    public  int score { get; private set; }
    public  int highScore { get; private set; }
    public  int bestDistance { get; private set; }
    public  int distance { get; private set; }
    public  static GameManager inc { get; private set; }
    /// <summary>
    /// The last pause or resume started, so the next one or Back can stop it before its wait ends.
    /// </summary>
    private Coroutine pausing;

    private void Awake() {
        // Set in Awake so that other scripts' Start and Update can reach this manager through inc;
        // a later instance would overwrite it.
        inc = this;
        Init();
    }
   
    private void Start()    {
        
        SoundManager.inc.setVolumeBackSounds(0.3f);
        StartCoroutine(ienumstart());
        // The distance counter ticks once every 5 seconds of scaled time, so after 30 s of play
        // distance reads 6.
        StartCoroutine(setDistance(5.0f));
        ShowTutor();
    }

    private void ShowTutor() { StartCoroutine(ienumShowTutor()); }
    
    private IEnumerator ienumShowTutor() {
        yield return new WaitForSeconds(0.5f);
        objTutor.SetActive(true);
        yield return new WaitForSeconds(4.0f);
        animTutor.SetBool("TutorsOut",true);
        yield return new WaitForSeconds(1.0f);
        objTutor.SetActive(false);
    }
    
    public void MuteSoundEnemy(bool mute) { for (var i = 0; i < soundEnemy.Length; i++) {soundEnemy[i].mute = mute; }}
    
    private void Init() {
        
        isGameover = false;
        isPause = false;
        score = 0;

        // Stored records are read only here, when the scene starts; CheckNewData compares against
        // these loaded values.
        highScore = PlayerPrefs.GetInt("Highscore", 0);
        bestDistance = PlayerPrefs.GetInt("BestDistance", 0);
        
        scoreTxtView.text = " Score : 0";
        distanceTxtView.text = " Distance : 0M";
        
    }
    
    private IEnumerator ienumstart() {
        animFade.SetBool("fadeOut", true);
        yield return new WaitForSeconds(1.0f);
        fadeObj.SetActive(false);
    }
    
    private IEnumerator setDistance(float time) {
        
        distanceTxtView.text = "Distance : " + distance + "M";
        
        while (true) {
            
            // Game over is checked only when not paused. Because WaitForSeconds uses scaled time,
            // the 3 s wait in the paused branch does not finish while timeScale is 0.
            if (!isPause) {
                if(isGameover) { break; }
                
                // The wait comes before the increment, so a game over during the wait still adds
                // one more metre before the loop exits.
                yield return new WaitForSeconds(time);
                distance += 1;
                distanceTxtView.text = " Distance : " + distance +"M";
            }
            else {
                yield return new WaitForSeconds(3.0f);
                print("pause");
            }
        }//While 
        StopCoroutine("setDistance");
    }
    
    private void StopEnemyAnimator(bool stop) {
        // Disabling an Animator freezes its object on the current pose, and enabling it resumes
        // from there.
        if(stop) { for (var i = 0; i < EnemyAnimator.Length; i++) { EnemyAnimator[i].enabled = false; }} 
        else     { for (var i = 0; i < EnemyAnimator.Length; i++) { EnemyAnimator[i].enabled = true;  }}
    }

    public void AddScore(int coin) {
        score += coin;
        scoreTxtView.text = " Score : " + score;
    }
    
    private void CheckNewData() {

        // Keys are written only when a record is beaten. The highScore and bestDistance properties
        // are not updated, so the menu gets new records by reading PlayerPrefs again.
        if (score    > highScore)   { PlayerPrefs.SetInt("Highscore"   , score); }
        if (distance > bestDistance){ PlayerPrefs.SetInt("BestDistance", distance); }
        PlayerPrefs.Save();
    }
    
    public void Restart() {
        
        // timeScale is reset first because a restart from the pause panel happens at timeScale 0,
        // and timeScale carries over into the reloaded scene.
        if (Time.timeScale < 1) { Time.timeScale = 1; }
        AdManager.inc.ShowBanner(false);
        SoundManager.inc.KlikSoundFx();
        // Reloading the active scene creates this manager again, so Awake and Init reset score,
        // distance and the flags.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }//Restart 
    
    public void Gameover() { StartCoroutine(ienumGameover(0.5f)); }
    
    private IEnumerator ienumGameover(float time) {

        // Setting isGameover first makes the spawner, the wheels and the player's ground and jump
        // checks stop on their next frame.
        isGameover = true;
        StopEnemyAnimator(true);
        fadeObj.SetActive(true);
        MuteSoundEnemy(true);
        // Saved before any wait, so a Restart or Back that reloads the scene cannot lose a new record.
        CheckNewData();
        yield return new WaitForSeconds(time);
        GameoverPanel.SetActive(true);
        AdManager.inc.ShowBanner(true);
        yield return new WaitForSeconds(1.0f);
        AdManager.inc.ShowInterstitial();
        // Counting starts 1.5 s after game over: 0.5 s before the panel appears and 1 s more after
        // the banner.
        HitungScoreAndDistance(0.02f, 0.03f);
    }//Gameover
    
    public void Pause(bool pause) {
        // A resume that arrives within 1 s of a pause cancels it before timeScale is set to 0.
        if (pausing != null) { StopCoroutine(pausing); }
        pausing = StartCoroutine(ienumPaused(pause)); }

    private IEnumerator ienumPaused(bool pause) {
        
        SoundManager.inc.KlikSoundFx();
        
        if (pause) {
            AdManager.inc.ShowBanner(false);
            MuteSoundEnemy(true);
            StopEnemyAnimator(true);
            isPause = true;
            fadeObj.SetActive(true);
            panelPause.SetActive(true);
            // The 1 s wait lets the pause panel show before time stops. It must come before the
            // timeScale change, because WaitForSeconds never ends at scale 0.
            yield return new WaitForSeconds(1);
            Time.timeScale = 0;
        }else {
            animFade.SetBool("fadeOut", true);
            animPause.SetBool("pauseOut", true);
            // Time is restored before the wait for the same reason; isPause and the enemies stay
            // frozen until the 1 s fade-out ends.
            Time.timeScale = 1;
            yield return new WaitForSeconds(1);
            isPause = false;
            AdManager.inc.ShowBanner(true);
            StopEnemyAnimator(false);
            MuteSoundEnemy(false);
            panelPause.SetActive(false);
            fadeObj.SetActive(false);
        }
    }//Paused Game 
    
    private void HitungScoreAndDistance(float timeScore,float timeDistance) { 
        StartCoroutine(ienumHitungScore(timeScore)); 
        StartCoroutine(ienumHitungDistance(timeDistance));}
    
    private IEnumerator ienumHitungScore(float times) {
        
        // Counts from 0 up to and including score, one step per interval, so a score of 10 plays
        // the coin sound 11 times over about 0.22 s.
        for(int i = 0; i <= score; i++) {
            yield return new WaitForSeconds(times);
            coinCunds.Play();
            countScoreTxt.text =  i.ToString();
        }
    }//Hitung Score
    
    private IEnumerator ienumHitungDistance(float times) {

        // A distance of 20 runs 21 steps of 0.03 s, about 0.63 s, alongside the score count.
        for (int i = 0; i <= distance; i++) {
            yield return new WaitForSeconds(times); 
            countDistanceTxt.text = i.ToString() + "M";
        }
    }//Hitung Distance
    
    public void Back() {
        if (Time.timeScale < 1) { Time.timeScale = 1; }
        // This scene runs on under the loading screen; a pause still waiting would freeze it there.
        if (pausing != null) { StopCoroutine(pausing); }
        AdManager.inc.ShowBanner(false);
        SoundManager.inc.KlikSoundFx();
        // Loading is added on top rather than replacing this scene, so this scene stays active and
        // Loading picks its target from this scene's build index.
        SceneManager.LoadScene("Loading",LoadSceneMode.Additive);
    }//Back 
}
