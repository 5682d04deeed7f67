/*
 * Plays one-shot sounds for ball hits, scene transitions and large user scores, all gated by a
 * sound switch. The first instance survives scene loads, and later copies destroy themselves. The
 * switch is read from player prefs once and can then be changed through SetIsSoundOn.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundHandler : MonoBehaviour
{
    public static SoundHandler Instance;

    [SerializeField] private AudioClip Clip_BallHardHit;
    [SerializeField] private AudioClip Clip_BallSoftHit;
    [SerializeField] private AudioClip Clip_SceneTransition;
    [SerializeField] private AudioClip Clip_ScoreBackboardPoint;

    private AudioSource _audioSource;
    private bool _isSoundOn;

    #region MonoBehaviour

    private void Awake()
    {
        // Only the first instance becomes Instance and reads the stored setting.
        if(Instance == null)
        {
            Instance = this;
            Initialize();
            DontDestroyOnLoad(gameObject);
        }
        else
            Destroy(gameObject);
    }

    private void OnEnable()
    {
        CollisionHandler.onBallCollide += BallSoundCollision;
        SceneHandler.onTransitionStart += SceneTransitionSound;
        PointHandler.onPlayerPointsChange += UserScoreBackboardPointSound;
    }

    private void OnDisable()
    {
        CollisionHandler.onBallCollide -= BallSoundCollision;
        SceneHandler.onTransitionStart -= SceneTransitionSound;
        PointHandler.onPlayerPointsChange -= UserScoreBackboardPointSound;
    }

    #endregion

    public void SetIsSoundOn(bool isSoundOn)
    {
        _isSoundOn = isSoundOn;
    }

    private void Initialize()
    {
        _audioSource = GetComponent<AudioSource>();

        // A stored 1 means on, any other stored value means off, and a missing key defaults to on.
        if (PlayerPrefs.HasKey("Sound"))
        {
            if (PlayerPrefs.GetInt("Sound") == 1)
                _isSoundOn = true;
            else
                _isSoundOn = false;
        }
        else
            _isSoundOn = true;
    }
    
    private void BallSoundCollision(CollisionHandler.ColliderType colliderType)
    {
        // Net hits play the soft clip, basket and backboard hits play the hard clip, and any other
        // collider type stays silent.
        switch (colliderType)
        {
            case CollisionHandler.ColliderType.Net:
                if(_isSoundOn)
                    _audioSource.PlayOneShot(Clip_BallSoftHit);
                break;

            case CollisionHandler.ColliderType.Basket:
            case CollisionHandler.ColliderType.Backboard:
                if (_isSoundOn)
                    _audioSource.PlayOneShot(Clip_BallHardHit);
                break;
        }
    }

    private void SceneTransitionSound()
    {
        if(_isSoundOn)
            _audioSource.PlayOneShot(Clip_SceneTransition);
    }

    private void UserScoreBackboardPointSound(int idPlayer, int point)
    {
        if (_isSoundOn)
        {
            // Receives the points of a single score, not the total, so this plays only when one
            // user shot is worth more than 3.
            if (idPlayer == GameParametersInstance.Instance.GetIDUser() && point > 3)
                _audioSource.PlayOneShot(Clip_ScoreBackboardPoint);
        }
    }
}
