using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Dynamically adapts the size of all UI elements attached to the Canvas.
/// so that the interface is properly displayed regardless of the size of the screen
/// <seealso cref="Canvas"/>
/// </summary>
public class UI_Scaler : MonoBehaviour
{
    /// <summary>
    /// Sets the size of the screen with which the game was realized.
    /// All proportions are taken from this size
    /// </summary>
    [SerializeField] private Vector2 BaseScreenSize;

    /// <summary>
    /// Scale factor of the Canvas Scaler when the game starts
    /// </summary>
    private float _canvasScalerFactorOnStart;
    /// <summary>
    /// Stores a reference to the component CanvasScaler, 
    /// which exists on every Canvas gameObject
    /// </summary>
    private CanvasScaler _canvasScaler;
    /// <summary>
    /// Latest screen size of actual device
    /// </summary>
    private Vector2 _lastScreenSize;

    /// <summary>
    /// Actual scale factor of screen
    /// </summary>
    public static float ScreenScaleFactor { get; private set; }

    private void Awake()
    {
        _canvasScaler = GetComponent<CanvasScaler>();
        // The scale factor set in the editor is kept as a multiplier, so later rescaling keeps the
        // designed proportions instead of replacing them.
        _canvasScalerFactorOnStart = _canvasScaler.scaleFactor;

        ChangeScaleFactor();
    }

    private void Update()
    {
        // Checked every frame so rotation or window resizing rescales the canvas; nothing is
        // recalculated while the size is unchanged.
        if (_lastScreenSize.x != Screen.width || _lastScreenSize.y != Screen.height)
            ChangeScaleFactor();
    }

    /// <summary>
    /// Sets the appropriate scale factor
    /// </summary>
    private void ChangeScaleFactor()
    {
        // With a base of 1920x1080 on a 1280x1080 screen, width gives 0.667 and height 1.0; taking
        // the smaller keeps the whole interface on screen.
        float widthScaleFactor = Screen.width / BaseScreenSize.x;
        float heightScaleFactor = Screen.height / BaseScreenSize.y;

        // The object CanvasScaler will be scaled bu the lowest scale factor from widthScaleFactor and heightScaleFactor
        _canvasScaler.scaleFactor = Mathf.Min(heightScaleFactor, widthScaleFactor) * _canvasScalerFactorOnStart;

        // Saves the current size of the screen after changing the scale factor
        _lastScreenSize = new Vector2(Screen.width, Screen.height);
        ScreenScaleFactor = _canvasScaler.scaleFactor;
    }
}
