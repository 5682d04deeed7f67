/*
 * Keeps one music player alive across scene loads and destroys later copies. It starts or stops
 * playback from the saved Music preference.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MusicHandler : MonoBehaviour
{
    public static MusicHandler Instance;

    private AudioSource _audioSource;

    private void Awake()
    {
		if(Instance == null)
		{
			Instance = this;

			Initialize();

			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
    }

    private void Initialize()
    {
        _audioSource = GetComponent<AudioSource>();

        if (PlayerPrefs.HasKey("Music"))
        {
            // A stored 0 stops the music; any other stored value, or none at all, plays it.
            if (PlayerPrefs.GetInt("Music") == 0)
            {
                _audioSource.Stop();
            }
            else
            {
                _audioSource.Play();
            }
        }
        else
        {
            _audioSource.Play();
        }
    }

    public void PlayMusic(bool isActive)
    {
        // Plays when passed false and stops when passed true.
        if (isActive == false)
        {
            _audioSource.Play();
        }
        else
        {
            _audioSource.Stop();
        }
    }
}
