/*
 * Holds one AudioSource per music track or sound and plays or stops each on request. Awake
 * publishes the instance through a static field, so other scripts reach it without a reference.
 * Each method touches only its own source, so starting one track does not stop another.
 */
using UnityEngine;

/// <summary>
/// Plays the game's music and sounds, each through an AudioSource of its own.
/// </summary>
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Each SoundManager that wakes overwrites this, so the last one wins. It stays null until one
    /// has woken.
    /// </summary>
    public static SoundManager Instance;

    public AudioSource backgroundMusic;
    public AudioSource backgroundMenuMusic;
    public AudioSource click;
    public AudioSource wrong;
    public AudioSource correct;
    public AudioSource hintInactivity;
    public AudioSource clock;
    public AudioSource clockEnd;

    void Awake()
    {
        Instance = this;
    }

    public void BackgroundMusicPlay() { backgroundMusic.Play(); }
    public void BackgroundMusicStop() { backgroundMusic.Stop(); }
    public void BackgroundMenuMusicPlay() { backgroundMenuMusic.Play(); }
    public void BackgroundMenuMusicStop() { backgroundMenuMusic.Stop(); }
    public void SoundClickPlay() { click.Play(); }
    public void SoundWrongPlay() { wrong.Play(); }
    public void SoundCorrectPlay() { correct.Play(); }
    public void SoundHintInactivity() { hintInactivity.Play(); }
    public void ClockPlay() { clock.Play(); }
    public void ClockPlayStop() { clock.Stop(); }
    public void ClockEndPlay() { clockEnd.Play(); }
}
