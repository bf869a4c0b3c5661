/*
 * Controls the player bike. FixedUpdate tests for ground with a small circle against the Tile
 * layer, Update turns a new touch that is not on UI into a jump, and an obstacle collision ends
 * the run. Ground state is kept both in Grounds and in the animator's Ground flag, and a jump
 * needs both. The jumping flag links each jump to its landing, so the landing sound plays once.
 * Coins add 2 to the score, and pause freezes the animator and mutes the ride sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Player : MonoBehaviour {
    
    [Header("Player Layer")]
    [SerializeField] private LayerMask Tile;
    
    [Header("Sound Player")]
    [SerializeField] private AudioSource coinSound;
    [SerializeField] private AudioSource bikeRide;
    [SerializeField] private AudioSource bikeJump;
    [SerializeField] private AudioSource bikeDeath;
    [SerializeField] private AudioSource bikeDown;
    
    private Animator animPlayer;
    private Rigidbody2D rigidPlayer;
    
    private Transform GroundCheck;
    private const float GroundsRadius = 0.02f;
    private bool Grounds;
    
    private bool isMuteOnPause;
    private bool jumping;

    private void Start() { Init(); }
    
    private void FixedUpdate(){ CheckTile(); }
    
    private void Update() {
        JumpController();
        MutePlayerSoundOnPaused(GameManager.inc.isPause);
    }

    private void Init() {
        GroundCheck = transform.Find("GroundCheck");
        animPlayer  = GetComponent<Animator>();
        rigidPlayer = GetComponent<Rigidbody2D>();
        isMuteOnPause = false;
        jumping = false;
    }
    
    private void CheckTile() {
        if (!GameManager.inc.isGameover && !GameManager.inc.isPause)
        {
            Grounds = false;
            // The radius of 0.02 keeps the test close to the GroundCheck point, and the loop below
            // skips the player's own collider.
            Collider2D[] coliders = Physics2D.OverlapCircleAll(GroundCheck.position, GroundsRadius, Tile);

            for (int i = 0; i < coliders.Length; i++) {
                if (coliders[i].gameObject != gameObject) { Grounds = true; }
            }
            animPlayer.SetBool("Ground", Grounds);
        }     
    }
    
    private void JumpController() {
        var jump = false;

        // No jump after game over or while paused, when Grounds keeps its last value.
        if (Input.touchCount > 0 && !GameManager.inc.isGameover && !GameManager.inc.isPause) { 
            if(Input.GetTouch(0).phase == TouchPhase.Began) {
                // Touches that start over a UI element, such as a button, do not jump.
                jump = !EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId);
            }
        }
        // Jump runs every frame even without a touch, so its landing branch can fire.
        Jump(jump);
    }
    
    private void Jump(bool jump) {
        
        // Grounds is cleared at once, so a second touch before the next FixedUpdate cannot add
        // another force of 1000.
        if (Grounds && jump && animPlayer.GetBool("Ground")) {
            rigidPlayer.AddForce(new Vector2(0,1000));
            Grounds = false;
            if (bikeJump.isPlaying == false) { bikeJump.Play(); }
            bikeRide.mute = true;
            jumping = true;
        }
        
        // Landing is handled only after the jump clip has finished, so the ride sound stays muted
        // until the bike is down and the clip has ended.
        if(Grounds && !jump && jumping && animPlayer.GetBool("Ground") && bikeJump.isPlaying == false) {
            jumping = false;
            bikeRide.mute = false;
            if (bikeDown.isPlaying == false) { bikeDown.Play(); }
        }    
    }

    private void OnCollisionEnter2D(Collision2D obstekel) {
        if (obstekel.gameObject.tag == "Obstekel") {
            animPlayer.SetBool("isGameover", true);
            // Turning off simulation takes the player out of physics, so no further collisions or
            // triggers reach it.
            rigidPlayer.simulated = false;
            GameManager.inc.Gameover();

            if (bikeRide.isPlaying) { bikeRide.Stop(); }
            if (bikeJump.isPlaying) { bikeJump.Stop(); }
            if (bikeDeath.isPlaying == false) { bikeDeath.Play(); }
        }
    }
    
    private void OnTriggerEnter2D(Collider2D coin) {
        if (coin.tag == "Coin") {
            GameManager.inc.AddScore(2);
            coinSound.Play();
            // The coin is hidden rather than destroyed, which stops it from triggering again.
            coin.gameObject.SetActive(false);
        }
    }
    
    public void MutePlayerSoundOnPaused(bool mute) {

        // isMuteOnPause makes this react only to changes: it is called every frame but acts only
        // when the pause flag flips.
        if (mute && isMuteOnPause == false) {
            isMuteOnPause = true;
            bikeRide.mute = true;
            animPlayer.enabled = false;
        }else if(!mute && isMuteOnPause) {
            isMuteOnPause = false;
            bikeRide.mute = false;
            animPlayer.enabled = true;
        }
        
    }
    
}
