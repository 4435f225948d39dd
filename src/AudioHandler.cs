/*
 * Plays short sound cues and per-level music through AudioSources assigned in the Inspector. Each
 * effect is requested by a string key and has its own source, so different cues can overlap. All
 * music shares one source whose clip is swapped for each level.
 */
using UnityEngine;

public class AudioHandler : MonoBehaviour
{
    #region Music
    [Space]
    [Header("Music")]
    [SerializeField] private AudioSource musicSource;
    [SerializeField] private AudioClip tutorialMusic;
    [SerializeField] private AudioClip springsMusic;
    [SerializeField] private AudioClip laddersMusic;
    [SerializeField] private AudioClip cavesMusic;
    [SerializeField] private AudioClip chasmMusic;
    [SerializeField] private AudioClip menuMusic;
    #endregion

    #region SoundEffects
    [Space]
    [Header("Sound Effects")]
    [SerializeField] private AudioSource jumpSound;
    [SerializeField] private AudioSource landSound;
    [SerializeField] private AudioSource dashSound;
    [SerializeField] private AudioSource customerArriving;
    [SerializeField] private AudioSource customerUnHappy;
    [SerializeField] private AudioSource customerHappy;
    [SerializeField] private AudioSource coinDrop;
    [SerializeField] private AudioSource coinPickUp;
    [SerializeField] private AudioSource cashRegisterPurchase;
    [SerializeField] private AudioSource springSound;
    #endregion
    /// <summary>
    /// Keys are case-sensitive. Any unmatched string, including null, matches no case and plays
    /// nothing without error.
    /// </summary>
    public void PlayEffect(string soundName)
    {
        switch (soundName)
        {
            case "jump":
                jumpSound.Play();
                break;
            case "unhappy":
                customerUnHappy.Play();
                break;
            case "happy":
                customerHappy.Play();
                break;
            case "land":
                landSound.Play();
                break;
            case "coinDrop":
                coinDrop.Play();
                break;
            case "coinPickUp":
                coinPickUp.Play();
                break;
            case "dash":
                dashSound.Play();
                break;
            case "arrive":
                customerArriving.Play();
                break;
            case "cash":
                cashRegisterPurchase.Play();
                break;
            case "spring":
                springSound.Play();
                break;
        }
    }

    public void PlaySong(LevelNames level)
    {
        // Stopping first means the track restarts from the beginning even when this level's clip
        // is already playing.
        musicSource.Stop();

        // A level not listed here keeps the previous clip, which is then restarted. LevelNames.end
        // uses the menu track.
        switch(level)
        {
            case LevelNames.Tutorial:
                musicSource.clip = tutorialMusic;
                break;
            case LevelNames.Springs:
                musicSource.clip = springsMusic;
                break;
            case LevelNames.Ladders:
                musicSource.clip = laddersMusic;
                break;
            case LevelNames.Caves:
                musicSource.clip = cavesMusic;
                break;
            case LevelNames.Chasm:
                musicSource.clip = chasmMusic;
                break;
            case LevelNames.end:
                musicSource.clip = menuMusic;
                break;
        }

        musicSource.Play();
    }
}
