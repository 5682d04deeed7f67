using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles the GUI element of the swipe bar
/// that visualizes the swipe strength of the player.
/// There are two additional sliders that display information
/// about the perfect shot swipe strength and the bounce off the board swipe strength
/// </summary>
public class UI_SwipeBar : MonoBehaviour
{
    [Header("Sliders")]
    /// <summary>
    /// Slider represents the swipe strength of the player during the blue wave
    /// </summary>
    [SerializeField] private Slider Slider;
    [SerializeField] private Slider PerfectShotSlider;
    [SerializeField] private Slider BackboardShotSlider;
    [Header("Image Rects")]
    [SerializeField] private RectTransform PerfectShotRect;
    [SerializeField] private RectTransform BackboardShotRect;

    /// <summary>
    /// Height of the rect of the sliders parent
    /// </summary>
    private float _heightRectParent;

    /// <summary>
    /// Stores a reference to the instance of <see cref="GameParameters"/> (connection to the shooting parameters)
    /// </summary>
    private GameParametersInstance _gameParametersInstance;
    /// <summary>
    /// ID of the current gaming user
    /// </summary>
    private int _idUser;

    void Start()
    {
        // The parent height is read once, so the marker heights do not follow a later resize of
        // this rect.
        _heightRectParent = GetComponent<RectTransform>().sizeDelta.y;

        _gameParametersInstance = GameParametersInstance.Instance;
        _idUser = _gameParametersInstance.GetIDUser();
    }
    private void OnEnable()
    {
        // Subscriptions are paired with OnDisable so a disabled or destroyed bar receives no
        // events.
        SwipeInputHandler.onSwiping += MoveSlider;
        ShotPositionManager.onChangeShotPosition += ChangeSlidersValue;
    }
    private void OnDisable()
    {
        SwipeInputHandler.onSwiping -= MoveSlider;
        ShotPositionManager.onChangeShotPosition -= ChangeSlidersValue;
    }

    /// <summary>
    /// Method to set new value of Slider's value
    /// </summary>
    public void MoveSlider(float swipeValue)
    {
        Slider.value = swipeValue;
    }

    /// <summary>
    /// Changes the values of the sliders and their sizes at the user's new position
    /// </summary>
    private void ChangeSlidersValue(int idPlayer, Vector3 newShotPosition, float perfectShotSwipeValue, float backboardShotSwipeValue)
    {
        // The event fires for every player, and only the current user's positions should move this
        // bar.
        if (idPlayer == _idUser)
        {
            // The player's bar is reset to its minimum so the previous swipe is not shown at the
            // new position.
            Slider.value = Slider.minValue;

            PerfectShotSlider.value = perfectShotSwipeValue;
            BackboardShotSlider.value = backboardShotSwipeValue;

            // Height Rects of sliders relative to height of MAX swipe value with rounding accuracy
            PerfectShotRect.sizeDelta = new Vector2(PerfectShotRect.sizeDelta.x, _gameParametersInstance.GetRoundingValuePerfectShot(perfectShotSwipeValue) * _heightRectParent);
            BackboardShotRect.sizeDelta = new Vector2(BackboardShotRect.sizeDelta.x, _gameParametersInstance.GetRoundingValueBackboardShot(backboardShotSwipeValue) * _heightRectParent);
        }
    }
}
