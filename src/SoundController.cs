using UnityEngine;

/// <summary>
/// Plays the game's music and sounds from the AudioSources wired in the scene.
/// </summary>
public class SoundController : MonoBehaviour
{
    public AudioSource menuMusic, inGameMusic, buttonClick, gameOver;

    public void StopMusicPlay()
    {
        menuMusic.Stop();
        inGameMusic.Stop();
    }

    public void MenuMusicPlay()
    {
        menuMusic.Play();
    }

    public void InGamePlay()
    {
        inGameMusic.Play();
    }

    public void ButtonClickPlay()
    {
        buttonClick.Play();
    }

    public void GameOverSound()
    {
        gameOver.Play();
    }
}
