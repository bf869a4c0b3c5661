/*
 * Keeps one sound object alive across scenes. The first instance is kept and exposed through inc,
 * and any later copy destroys itself. Source 0 is the background sound whose volume is set, and
 * source 1 is the click.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    public static  SoundManager inc { get; private set; }
    
    private AudioSource[] sounds;
    
    private void Awake() {
        if(!inc) {
            inc = this;
            DontDestroyOnLoad(gameObject);
        }else { Destroy(gameObject);}
    }
    
    private void Start() { sounds = GetComponents<AudioSource>(); }
    
    
    //Main Sounds
    public void KlikSoundFx()              { sounds[1].Play(); }
    public void setVolumeBackSounds(float volume) { sounds[0].volume = volume; }
    
    
}
