/*
 * Plays the game's music and sound effects through three sources: _audioSource for effects,
 * BG_Source for background music and TickAudioSource for ticks. A scene copy publishes itself
 * through the static Instance in Awake, where the last copy to wake wins. Awake also starts the
 * menu music right away, so BG_Source and MenuSounds must be assigned in the editor.
 */
using UnityEngine;

public class _SoundManager : MonoBehaviour
{ 
    public static _SoundManager Instance;

    bool isSoundOn;

    [Header("BGMs")]
    [Space(10)]
    public AudioClip _gameplaySounds;
    public AudioClip MenuSounds;

    [Header("--------------------------")]
   
    [Header("SFXs")]
    [Space(10)]
    public AudioClip _buttonClickSound;
    public AudioClip _deathSound;
    public AudioClip _objectPickUp;
    public AudioClip _coinsPickIp;
    public AudioClip _SlideSound;
    public AudioClip _jumpSound;
    public AudioClip _WaterFall;
    public AudioClip _Running;
    public AudioClip _FallScreaming;
    public AudioClip tickSound;


    public AudioSource _audioSource;
    public AudioSource BG_Source;
    public AudioSource TickAudioSource;



    void Awake()
    {
        Instance = this;

        MenuSound();


    }



    #region PlaySoundClips

    /// <summary>
    /// PlayOneShot layers a clip over whatever the source is already playing; the methods that set
    /// clip and call Play replace the source's current clip instead.
    /// </summary>
    public void Play_ButtonClick_Sound()
    {
        _audioSource.PlayOneShot(_buttonClickSound);
    }

    public void Play_LevelComplete_Sound()
    {
        _audioSource.Stop();
        _audioSource.clip = _jumpSound;
        _audioSource.Play();
    }

    public void Play_Gameplay_Sound()
    {
        BG_Source.clip = _gameplaySounds;
        BG_Source.Play();
    }

    /// <summary>
    /// Muting leaves playback running, so the music goes on silently and is heard again from its
    /// current position; TickAudioSource is not affected.
    /// </summary>
    public void Pause_Resume_GameplaySounds(bool isPaused)
    {
        if (isPaused)
        {
            _audioSource.mute = true;

            BG_Source.mute = true;
        }
        else
        {
            _audioSource.mute = false;

            BG_Source.mute = false;
        }
    }


    public void JumpSound()
    {
        _audioSource.clip = _jumpSound;
        _audioSource.Play();
    }

    public void SlideSound()
    {
        _audioSource.clip = _SlideSound;
        _audioSource.Play();
    }

    public void DeathSound()
    {
        _audioSource.PlayOneShot(_deathSound);
    }



    public void ObjectPickUp()
    {
        _audioSource.PlayOneShot(_objectPickUp);
    }

    public void CoinPickUp()
    {
        _audioSource.PlayOneShot(_coinsPickIp);
    }

   

    public void FallingSound()
    {
        _audioSource.PlayOneShot(_FallScreaming);
    }

    /// <summary>
    /// Layers the fall scream and the waterfall clip at the same time.
    /// </summary>
    public void WaterFall()
    {
        _audioSource.PlayOneShot(_FallScreaming);
        _audioSource.PlayOneShot(_WaterFall);
    }

    
    public void MenuSound()
    {
        BG_Source.clip = MenuSounds;
        BG_Source.Play();
    }

    public void TickSound()
    {
        TickAudioSource.PlayOneShot(tickSound);
    }

    #endregion

}
