/*
 * Plays the game's sound effects and its two music tracks through AudioSources assigned in the
 * inspector. Effects are gated by fxEnabled and the tracks by melodyEnabled. Both flags start true
 * and are switched together by toggleAllSound.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioSource melodySource;
    public AudioSource itemTapSource;
    public AudioSource itemUnTapSource;
    public AudioSource errorSource;
    public AudioSource gameOverSource;
    public AudioSource acceptSource;
    public AudioSource boxCompletedSource;
    public AudioSource addedToBoxSource;
    public AudioSource popupFly;
    public AudioSource popupFlyTwo;
    public AudioSource menuMusic;
    public AudioSource fourBoxesCompleted;
    public AudioSource buttonSound;
    public AudioSource normalCombo;
    public AudioSource bigCombo;

    bool allSoundEnabled = true;
    bool fxEnabled = true;
    bool melodyEnabled = true;

    void Awake()
    {
        // Only the in-game melody is forced to loop here; menuMusic keeps whatever loop setting it
        // already has.
        melodySource.loop = true;
    }

    /// <summary>
    /// Every effect method goes through here, so turning effects off silences all of them at once;
    /// calling Play on a source that is already playing restarts it.
    /// </summary>
    public void playFXSource(AudioSource source)
    {
        if (fxEnabled)
            source.Play();
    }

    public void playButtonSound()
    {
        playFXSource(buttonSound);
    }

    public void playNormalCombo()
    {
        playFXSource(normalCombo);
    }

    public void playBigCombo()
    {
        playFXSource(bigCombo);
    }

    public void playFourBoxesCompleted()
    {
        playFXSource(fourBoxesCompleted);
    }
    public void playAddedToBox()
    {
        playFXSource(addedToBoxSource);
    }
    public void playBoxCompleted()
    {
        playFXSource(boxCompletedSource);
    }
    public void playGameOver()
    {
        playFXSource(gameOverSource);
    }
    public void playPopupOpen(){
        // Opening plays both fly sounds together; closing plays only the first.
        playFXSource(popupFly);
        playFXSource(popupFlyTwo);
    }
    public void playPopupClose()
    {
        playFXSource(popupFly);
    }
    public void playItemTap()
    {
        playFXSource(itemTapSource);
    }
    public void playUntap(){
        playFXSource(itemUnTapSource);
    }
    public void playError(){
        playFXSource(errorSource);
    }
    public void playAccept()
    {
        playFXSource(acceptSource);
    }
    public void playMenuMusic()
    {
        if (melodyEnabled && !menuMusic.isPlaying)
        {
            // A time of 0 means the track has not started, so Play starts it; otherwise UnPause
            // resumes it from where pauseMenuMusic left it.
            if (menuMusic.time == 0)
                menuMusic.Play();
            else
                menuMusic.UnPause();
        }
    }

    public void pauseMenuMusic()
    {
        menuMusic.Pause();
    }

    public void playMelody(){
        // The isPlaying check keeps repeated calls from restarting a melody that is already
        // playing.
        if (melodyEnabled && !melodySource.isPlaying)
            melodySource.Play();
    }

    public void pauseMelody()
    {
        melodySource.Pause();
    }

    public void toggleAllSound(bool soundEnabled)
    {
        allSoundEnabled = soundEnabled;
        fxEnabled = soundEnabled;
        melodyEnabled = soundEnabled;
        // Turning sound off pauses both tracks. Turning it on resumes only the menu music, so the
        // melody waits for the next playMelody call.
        if (!soundEnabled)
        {
            pauseMelody();
            pauseMenuMusic();
        }
        else
            playMenuMusic();
    }
}
