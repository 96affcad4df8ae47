/*
 * Plays and fades the game's audio: looped music, ambient and ball-speed tracks plus one-shot
 * effects, each gated by a sound setting read from BallPlayerPrefs. Start picks the opening tracks
 * by scene type, then registers this component with GameManager for game events. OnCreateBall,
 * OnGameWin and OnLoading only start tracks or set fade states, and Update applies every pending
 * fade each frame through fade. Launched flags keep a looped track from restarting until its Stop
 * method clears the flag. Other code reaches the component through GetAudioManager, which caches a
 * lookup by GameObject name.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour, IOnGame, IOnPause, IOnCreateBall, IOnDestroyBall, IOnGameWin, IOnMap, IOnEventAnimation, IOnLoading
{
    /// <summary>
    /// Cached by GetAudioManager on its first successful lookup.
    /// </summary>
    private static AudioManager singleton;

    public AudioSource audioSourceMusic;
    /// <summary>
    /// GetMusicAudioSource returns this source, so it is the one played, stopped and faded as
    /// music.
    /// </summary>
    public AudioSource audioSourceMusic2;
    bool mMusicLaunched = false;
    /// <summary>
    /// Volume the music source had at the moment it was first played, before any fade; stays 0
    /// until then.
    /// </summary>
    float mDefaultVolumeMusic = 0.0f;
    /// <summary>
    /// NONE leaves a source alone, FADE_IN raises it toward its max and FADE_OUT lowers it toward
    /// its min; fade resets the state to NONE once the limit is reached.
    /// </summary>
    public enum StateFade { NONE, FADE_IN, FADE_OUT };
    private StateFade mStateFadeMusic = StateFade.NONE;
    private float mMaxVolumeMusic = 0.5f;
    /// <summary>
    /// Despite the names, the DeltaMin value is the fade-out rate and DeltaMax the fade-in rate,
    /// both in volume per second. With these numbers a fade-in from 0 to 0.5 at 0.2 per second
    /// takes 2.5 seconds, and a fade-out from 0.5 to 0 at 0.6 per second takes about 0.83 seconds.
    /// </summary>
    private float mDeltaMinVolumeMusic = 0.6f;
    private float mDeltaMaxVolumeMusic = 0.2f;
    private float mMinVolumeMusic = 0.0f;

    public AudioSource audioSourceSpeedBall;
    bool mSpeedBallLaunched = false;

    public AudioSource audioSourceAmbient;
    bool mAmbientLaunched = false;
    float mDefaultVolumeAmbient = 0.0f;
    private StateFade mStateFadeAmbient = StateFade.NONE;
    /// <summary>
    /// Ambient fades in only to 0.1, so at 0.2 per second it reaches full level in half a second.
    /// </summary>
    private float mMaxVolumeAmbient = 0.1f;
    private float mDeltaMinVolumeAmbient = 0.6f;
    private float mDeltaMaxVolumeAmbient = 0.2f;
    private float mMinVolumeAmbient = 0.0f;
    public AudioSource audioSourceStars;
    public AudioSource audioSourceHead;
    public AudioSource audioSourceCapot;

    public AudioSource audioSourceGate;
    private StateFade mStateFadeGate = StateFade.NONE;
    private float mMaxVolumeGate = 0.5f;
    private float mDeltaMinVolumeGate = 0.6f;
    private float mDeltaMaxVolumeGate = 0.2f;
    private float mMinVolumeGate = 0.0f;

    public AudioSource audioSourceBumperGravity;
    public AudioSource audioSourceBumperLaser;
    public AudioSource audioSourceBallApparition;
    public AudioSource audioSourceButtonGame;
    public AudioSource audioSourceButtonPopup;
    public AudioSource audioSourceCheckPoint;
    public AudioSource audioSourceStartGame;
    private StateFade mStateFadeStartGame = StateFade.NONE;
    private float mMaxVolumeStartGame = 0.5f;
    private float mDeltaMinVolumeStartGame = 0.6f;
    private float mDeltaMaxVolumeStartGame = 0.2f;
    private float mMinVolumeStartGame = 0.0f;
    public AudioSource audioSourceStartGameButton;
    public AudioSource audioSourcePresentLevelStar;

    /// <summary>
    /// Finds the GameObject named "AudioManager" and caches its component. If none exists it logs
    /// and returns null, and the next call searches again.
    /// </summary>
    public static AudioManager GetAudioManager() {
        if(singleton == null) {
            GameObject go = GameObject.Find("AudioManager");
            if (go != null) {
                singleton = go.GetComponent<AudioManager>();
            } else {
                Debug.Log("AudioManager not found, please create AudioManagerObject ! With Script AudioManagerScript");
            }
        }
        return singleton;
    }

    // Start is called before the first frame update
    void Start()
    {
        mMusicLaunched = false;
        // Menu-type scenes start the start-game track fading in; a Level scene starts the
        // speed-ball loop and the ambient track instead.
        if(GameManager.GetGameManager().startGameScene != GameManager.GameManagerType.Level) {
            PlayStartGameSound();
            mStateFadeStartGame = StateFade.FADE_IN;

        } else {
            PlaySpeedBallSound();
            PlayAmbientSound();
            mStateFadeAmbient = StateFade.FADE_IN;
        }

        // Registration happens after the opening sounds start, so only events raised after Start
        // reach this object.
        GameManager.GetGameManager().SetOnGameListener(this);
        GameManager.GetGameManager().SetOnPauseListener(this);
        GameManager.GetGameManager().SetOnCreateBallListener(this);
        GameManager.GetGameManager().SetOnDestroyBallListener(this);
        GameManager.GetGameManager().SetOnMapListener(this);
        GameManager.GetGameManager().SetOnEventAnimationListener(this);
        GameManager.GetGameManager().SetOnLoadingListener(this);
        GameManager.GetGameManager().SetOnGameWinListener(this);
    }

    // Update is called once per frame
    void Update()
    {
        // All four fades run every frame; each source whose state is not NONE must be assigned,
        // because fade reads its volume.
        fade(GetMusicAudioSource(), ref mStateFadeMusic, mMinVolumeMusic, mMaxVolumeMusic, mDeltaMinVolumeMusic, mDeltaMaxVolumeMusic);
        fade(audioSourceAmbient, ref mStateFadeAmbient, mMinVolumeAmbient, mMaxVolumeAmbient, mDeltaMinVolumeAmbient, mDeltaMaxVolumeAmbient);
        fade(audioSourceStartGame, ref mStateFadeStartGame, mMinVolumeStartGame, mMaxVolumeStartGame, mDeltaMinVolumeStartGame, mDeltaMaxVolumeStartGame);
        fade(audioSourceGate, ref mStateFadeGate, mMinVolumeGate, mMaxVolumeGate, mDeltaMinVolumeGate, mDeltaMaxVolumeGate);
    }

    public void OnGame()
    {
       
    }

    public void OnPause()
    {
        
    }

    /// <summary>
    /// PlayMusicSound does nothing when the music is already launched or disabled, but the fade-in
    /// state is set either way.
    /// </summary>
    public void OnCreateBall()
    {
        PlayMusicSound();
        mStateFadeMusic = StateFade.FADE_IN;
    }

    public void OnDestroyBall()
    {
        
    }

    public void OnEventAnimation()
    {
    }

    /// <summary>
    /// The fades end at volume 0 without stopping the sources, and the launched flags stay set, so
    /// PlayMusicSound will not restart the music afterwards.
    /// </summary>
    public void OnGameWin()
    {
        mStateFadeMusic = StateFade.FADE_OUT;
        mStateFadeGate = StateFade.FADE_OUT;
    }

    public void OnLoading()
    {
        mStateFadeAmbient = StateFade.FADE_OUT;
        mStateFadeStartGame = StateFade.FADE_OUT;
        mStateFadeMusic = StateFade.FADE_OUT;
    }

    /* IOnMap */
    public void OnMap()
    {
    }

    /// <summary>
    /// Halves relative to the volume captured at play time, for example 0.5 becomes 0.25; before a
    /// track has played the captured value is 0, so the result is 0.
    /// </summary>
    void DecreaseVolume() {
        AudioSource musicSource = GetMusicAudioSource();
        if(musicSource != null) {
            musicSource.volume = mDefaultVolumeMusic / 2;
        }
        if(audioSourceAmbient != null) {
            audioSourceAmbient.volume = mDefaultVolumeAmbient / 2;
        }
    }

    /// <summary>
    /// Restores the volumes captured by PlayMusicSound and PlayAmbientSound.
    /// </summary>
    void DefaultVolume() {
        AudioSource musicSource = GetMusicAudioSource();
        if(musicSource != null) {
            musicSource.volume = mDefaultVolumeMusic;
        }
        if(audioSourceAmbient != null) {
            audioSourceAmbient.volume = mDefaultVolumeAmbient;
        }
    }

    public AudioSource GetMusicAudioSource() {
        return audioSourceMusic2;
    }

    public void PlayMusicSound()
    {
        AudioSource musicSource = GetMusicAudioSource();
        // Plays only once per launch, and only when the source exists and the music setting is on.
        // The volume is recorded right after Play, before any fade changes it.
        if(musicSource != null && !mMusicLaunched && BallPlayerPrefs.GetInstance().GetSoundMusic()) {
            musicSource.Play();
            mMusicLaunched = true;
            mDefaultVolumeMusic = musicSource.volume;
        }
    }

    public void StopMusicSound()
    {
        AudioSource musicSource = GetMusicAudioSource();
        if(musicSource != null) {
            musicSource.Stop();
            // Clearing the flag lets the next PlayMusicSound restart the track.
            mMusicLaunched = false;
        }
    }

    public void PlaySpeedBallSound()
    {
        // The ball-speed loop is gated by the ambient setting, unlike the ambient track below.
        if(audioSourceSpeedBall != null && !mSpeedBallLaunched && BallPlayerPrefs.GetInstance().GetSoundAmbient()) {
            audioSourceSpeedBall.Play();
            mSpeedBallLaunched = true;
        }
    }

    public void StopSpeedBallSound()
    {
        if(audioSourceSpeedBall != null) {
            audioSourceSpeedBall.Stop();
            mSpeedBallLaunched = false;
        }
    }

    public void PlayAmbientSound()
    {
        // The ambient track is gated by the music setting, not the ambient one.
        if(audioSourceAmbient != null && !mAmbientLaunched && BallPlayerPrefs.GetInstance().GetSoundMusic()) {
            audioSourceAmbient.Play();
            mAmbientLaunched = true;
            mDefaultVolumeAmbient = audioSourceAmbient.volume;
        }
    }

    public void StopAmbientSound()
    {
        if(audioSourceAmbient != null) {
            audioSourceAmbient.Stop();
            mAmbientLaunched = false;
        }
    }

    public void PlayStarsSound()
    {
        if(BallPlayerPrefs.GetInstance().GetSoundAmbient()) {
            if (audioSourceStars != null)
            {
                // PlayOneShot with the source's own clip lets repeated calls overlap instead of
                // restarting the sound; the other one-shot effects below work the same way.
                audioSourceStars.PlayOneShot(audioSourceStars.clip);
            }
        }
    }

    public void PlayHeadSound()
    {
        if(BallPlayerPrefs.GetInstance().GetSoundAmbient()) {
            if (audioSourceHead != null)
            {
                audioSourceHead.PlayOneShot(audioSourceHead.clip);
            }
        }
    }

    public void PlayCapotSound()
    {
        if (BallPlayerPrefs.GetInstance().GetSoundAmbient())
        {
            if (audioSourceCapot != null)
            {
                audioSourceCapot.PlayOneShot(audioSourceCapot.clip);
            }
        }
    }

    public void PlayGateSound()
    {
        if (BallPlayerPrefs.GetInstance().GetSoundAmbient())
        {
            if (audioSourceGate != null)
            {
                audioSourceGate.PlayOneShot(audioSourceGate.clip);
            }
        }
    }

    public void PlayBumperGravitySound()
    {
        if (BallPlayerPrefs.GetInstance().GetSoundAmbient())
        {
            if (audioSourceBumperGravity != null)
            {
                // Play rather than PlayOneShot, so a new call restarts the sound and
                // StopBumperGravitySound can cut it off.
                audioSourceBumperGravity.Play();
            }
        }
    }

    public void StopBumperGravitySound()
    {
        if (audioSourceBumperGravity != null)
        {
            audioSourceBumperGravity.Stop();
        }
    }

    public void PlayBumperLaserSound()
    {
        if (BallPlayerPrefs.GetInstance().GetSoundAmbient())
        {
            if (audioSourceBumperLaser != null)
            {
                audioSourceBumperLaser.PlayOneShot(audioSourceBumperLaser.clip);
            }
        }
    }

    public void PlayBallApparitionSound()
    {
        if (BallPlayerPrefs.GetInstance().GetSoundAmbient())
        {
            if (audioSourceBallApparition != null)
            {
                audioSourceBallApparition.PlayOneShot(audioSourceBallApparition.clip);
            }
        }
    }

    public void PlayButtonGameSound()
    {
        if (BallPlayerPrefs.GetInstance().GetSoundAmbient())
        {
            if (audioSourceButtonGame != null)
            {
                audioSourceButtonGame.PlayOneShot(audioSourceButtonGame.clip);
            }
        }
    }

    public void PlayButtonPopupSound()
    {
        if (BallPlayerPrefs.GetInstance().GetSoundAmbient())
        {
            if (audioSourceButtonPopup != null)
            {
                audioSourceButtonPopup.PlayOneShot(audioSourceButtonPopup.clip);
            }
        }
    }

    public void PlayCheckPointSound()
    {
        if (BallPlayerPrefs.GetInstance().GetSoundAmbient())
        {
            if (audioSourceCheckPoint != null)
            {
                audioSourceCheckPoint.PlayOneShot(audioSourceCheckPoint.clip);
            }
        }
    }

    public void PlayStartGameSound()
    {
        // Gated by the music setting; Play restarts the track if it is already playing.
        if (BallPlayerPrefs.GetInstance().GetSoundMusic())
        {
            if (audioSourceStartGame != null)
            {
                audioSourceStartGame.Play();
            }
        }
    }

    public void PlayStartGameButtonSound()
    {
        if (BallPlayerPrefs.GetInstance().GetSoundAmbient())
        {
            if (audioSourceStartGameButton != null)
            {
                audioSourceStartGameButton.PlayOneShot(audioSourceStartGameButton.clip);
            }
        }
    }

    public void PlayStartFinishLevelStar()
    {
        if (BallPlayerPrefs.GetInstance().GetSoundAmbient())
        {
            if (audioSourcePresentLevelStar != null)
            {
                audioSourcePresentLevelStar.PlayOneShot(audioSourcePresentLevelStar.clip);
            }
        }
    }

    /// <summary>
    /// stateFade is passed by reference so reaching a limit writes NONE back into the caller's
    /// field. Trace a fade-in with max 0.5, rate 0.2 and a 0.02 s frame: volume rises by 0.004 per
    /// frame and is clamped to 0.5 on the frame it gets there. If a fade-in starts with the volume
    /// already at or above max, neither branch runs and the state stays FADE_IN.
    /// </summary>
    void fade(AudioSource audioSource, ref StateFade stateFade, float min, float max, float deltaMin, float deltaMax) {
        if(stateFade == StateFade.NONE) {
            return;
        }
        if(stateFade == StateFade.FADE_IN && audioSource.volume < max) {
            audioSource.volume = audioSource.volume + deltaMax * Time.deltaTime;
            if(audioSource.volume >= max) {
                audioSource.volume = max;
                stateFade = StateFade.NONE;
            }
        } else if(stateFade == StateFade.FADE_OUT && audioSource.volume > min) {
            audioSource.volume = audioSource.volume -  deltaMin * Time.deltaTime;
            if(audioSource.volume <= min) {
                audioSource.volume = min;
                stateFade = StateFade.NONE;
            }
        }
    }

    /// <summary>
    /// Each Play call still checks its own launched flag and setting, so tracks already running are
    /// not restarted.
    /// </summary>
    public void StartAllSoundsMusic() {
        PlayMusicSound();
        PlayAmbientSound();
    }

    public void StopAllSoundsMusic() {
        StopMusicSound();
        StopAmbientSound();
    }

    public void StartAllSoundsAmbient() {
        PlaySpeedBallSound();
    }

    /// <summary>
    /// Stops both loops the ambient setting controls; one-shot effects already playing are left to
    /// finish.
    /// </summary>
    public void StopAllSoundsAmbient() {
        StopSpeedBallSound();
        StopBumperGravitySound();
    }
}
