/*
 * Keeps a single sound manager alive across scene loads and plays clips through AudioSource
 * components at fixed child indices. Child 0 plays music, child 2 most short effects, child 3 the
 * level fail or complete sound, and child 4 rain. Slider handlers write the master volume to
 * AudioListener and the music volume to child 0, saving both in PlayerPrefs. The set_ methods
 * apply a given volume and move the matching slider to it. The effects on child 2 share one
 * source, so starting one cuts off any effect already playing.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager_Script : MonoBehaviour
{
    public static SoundManager_Script _instance;

    public Slider volumeSilder;
    public Slider musicSilder;

    public AudioClip mmSound;
    public AudioClip gpSound_2;
    public AudioClip gpSound;
    public AudioClip buttonClick;
    public AudioClip levelFail;
    public AudioClip levelComplete;
    public AudioClip dingSound;
    public AudioClip engineSound;
    public AudioClip slidingsound;
    public AudioClip countdown;
    public AudioClip deathsound;
    public AudioClip rainSound;
    public AudioClip cashCollectSound;
    public AudioClip characterSound;
    public AudioClip startEngine;
    public AudioClip startRace;

    void Awake()
    {
        // The first instance is kept; a copy arriving with a later scene destroys its own object.
        if (_instance == null)
            _instance = this;
        else if (_instance != this)
            Destroy(gameObject);
        // This also runs for a duplicate, but Destroy takes effect at the end of the frame, so the
        // duplicate still goes away.
        DontDestroyOnLoad(gameObject);
    }
    public void changeVolume()
    {
        // AudioListener.volume is the global volume from 0 to 1 and scales every source, music
        // included.
        AudioListener.volume = volumeSilder.value;
        PlayerPrefs.SetFloat("savedVolume", volumeSilder.value);
    }
    public void changeMusic_Vol()
    {
        transform.GetChild(0).GetComponent<AudioSource>().volume = musicSilder.value;
        PlayerPrefs.SetFloat("savedMusicVolume", musicSilder.value);
    }

    public void set_AudioListinerVolume(float volume)
    {
        AudioListener.volume = volume;
        // Moving the slider keeps the UI in step with the volume just applied.
        volumeSilder.value = volume;
    }

    public void set_AudioListinerMusic(float volume)
    {
        transform.GetChild(0).GetComponent<AudioSource>().volume = volume;
        // This only changes child 0's current volume; playMusic_Sound later resets it from the
        // saved preference.
        musicSilder.value = volume;
    }

    public void playMusic_Sound(AudioClip clip)
    {
        transform.GetChild(0).GetComponent<AudioSource>().clip = clip;
        transform.GetChild(0).GetComponent<AudioSource>().Play();
        // Every new track starts at the saved music volume, 0.08 while none is saved.
        transform.GetChild(0).GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("savedMusicVolume", 0.08f);
    }

    public void gp_Sound_Stop()
    {
        transform.GetChild(0).GetComponent<AudioSource>().Stop();
    }

    public void gp_Sound_Resume()
    {
        // Because gp_Sound_Stop uses Stop rather than Pause, Play restarts the clip from its
        // beginning.
        transform.GetChild(0).GetComponent<AudioSource>().Play();
    }

    public void buttonClickSound()
    {
        transform.GetChild(2).GetComponent<AudioSource>().clip = buttonClick;
        transform.GetChild(2).GetComponent<AudioSource>().Play();
    }

    public void levelFail_Or_CompleteSound(AudioClip clip)
    {
        transform.GetChild(3).GetComponent<AudioSource>().clip = clip;
        // Child 3 is kept apart from child 2, so a fail or complete sound is not cut off by button
        // or effect sounds.
        transform.GetChild(3).GetComponent<AudioSource>().Play();
    }

    public void Stop_levelFail_Or_CompleteSound()
    {
        transform.GetChild(3).GetComponent<AudioSource>().Stop();
    }

    public void dingSoundEffect()
    {
        transform.GetChild(2).GetComponent<AudioSource>().clip = dingSound;
        transform.GetChild(2).GetComponent<AudioSource>().Play();
    }

    public void EngineSoundEffect()
    {
        transform.GetChild(2).GetComponent<AudioSource>().clip = engineSound;
        transform.GetChild(2).GetComponent<AudioSource>().Play();
    }

    public void CountDownEffect()
    {
        transform.GetChild(2).GetComponent<AudioSource>().clip = countdown;
        transform.GetChild(2).GetComponent<AudioSource>().Play();
    }

    public void DeathSoundEffect()
    {
        transform.GetChild(2).GetComponent<AudioSource>().clip = deathsound;
        transform.GetChild(2).GetComponent<AudioSource>().Play();
    }

    public void slidingClickSound()
    {
        transform.GetChild(2).GetComponent<AudioSource>().clip = slidingsound;
        transform.GetChild(2).GetComponent<AudioSource>().Play();
    }

    public void playRainMusic_Sound()
    {
        transform.GetChild(4).GetComponent<AudioSource>().clip = rainSound;
        transform.GetChild(4).GetComponent<AudioSource>().volume = 1f;
    }

    public void cashAddupSound()
    {
        transform.GetChild(2).GetComponent<AudioSource>().clip = cashCollectSound;
        transform.GetChild(2).GetComponent<AudioSource>().Play();
    }

    public void CharacterSelectSound()
    {
        transform.GetChild(2).GetComponent<AudioSource>().clip = characterSound;
        transform.GetChild(2).GetComponent<AudioSource>().Play();
    }
    public void CharacterSelectSoundStop()
    {
        // Stop halts whatever child 2 is playing, even if an effect other than the character sound
        // had replaced it.
        transform.GetChild(2).GetComponent<AudioSource>().clip = characterSound;
        transform.GetChild(2).GetComponent<AudioSource>().Stop();
    }
    public void StartEngineSound()
    {
        transform.GetChild(2).GetComponent<AudioSource>().clip = startEngine;
        transform.GetChild(2).GetComponent<AudioSource>().Play();
    }

    public void RaceStartSoundEffect()
    {
        transform.GetChild(2).GetComponent<AudioSource>().clip = startRace;
        transform.GetChild(2).GetComponent<AudioSource>().Play();
        Debug.Log("race start");
    }
}
