/*
 * Shows a draining bar while the user's fireball state is active. The bar fills when the state
 * turns on and is hidden when it turns off. It empties over the duration read from the scene's
 * FireballBarHandler.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_FireballBar : MonoBehaviour
{
    [SerializeField] private Slider FireballSlider;

    private int _idUser;
    private float _durationFireballBarInSeconds;
    private bool _isBarActive;

    private void Start()
    {
        _idUser = GameParametersInstance.Instance.GetIDUser();
        _durationFireballBarInSeconds = FindObjectOfType<FireballBarHandler>().GetDurationActiveStateInSeconds();
    }

    private void OnEnable()
    {
        FireballBarHandler.onFireballStateChange += ShowFireballBar;
    }

    private void OnDisable()
    {
        FireballBarHandler.onFireballStateChange -= ShowFireballBar;
    }

    private void ShowFireballBar(int idPlayer, bool isFireballStateActive)
    {
        if (idPlayer == _idUser)
        {
            FireballSlider.gameObject.SetActive(isFireballStateActive);
            _isBarActive = isFireballStateActive;
            
            if(isFireballStateActive)
                FireballSlider.value = 1;
        }
    }

    private void Update()
    {
        // Removing 1 / duration per second empties the bar in that time; a duration of 5 removes
        // 0.2 per second.
        if(_isBarActive)
            FireballSlider.value -= Time.deltaTime / _durationFireballBarInSeconds;
    }
}
