/*
 * Measures the user's upward swipe and reports it as a shot value. A touch outside the top band
 * starts a swipe. Update then adds each frame's vertical travel to the value until travel stalls
 * or time runs out. EndSwipe then broadcasts the result under the user's ID and locks input until
 * a shot end for the user unlocks it.
 */
using UnityEngine;
using UnityEngine.InputSystem;

[RequireComponent(typeof(PlayerInput))]
public class SwipeInputHandler : MonoBehaviour
{
    [SerializeField] private float SpeedSwipe;
    [Tooltip("Height of the zone from the upper edge where InputManager not detect the swipe start (first touch)")]
    [SerializeField] private float HeightZoneNotStartSwipe;
    [SerializeField] private float MinSwipeDistanceInPixels;
    [SerializeField] private float MaxSwipeTimeInSeconds;
    [SerializeField] private float MinSwipeTimeInSeconds;

    private float _swipeValue;
    private bool _isSwipeActive;
    /// <summary>
    /// Starts true so the first swipe is allowed before any shot has ended.
    /// </summary>
    private bool _isActionSwipeEnabled = true;
    private Vector2 _previousTouchPositionOnScreen;
    private float _fixedTimeOnSwipeStart;
    private int _IDUser;
    private PlayerInput _playerInput;
    private InputAction _ActionTouch0;

    public delegate void OnSwipeStart(Vector2 touchPositionOnScreen);
    public static event OnSwipeStart onSwipeStart;
    
    public delegate void OnTouchPositionChange(Vector2 touchPositionOnScreen);
    public static event OnTouchPositionChange onTouchPositionChange;

    public delegate void OnSwiping(float swipeValue);
    public static event OnSwiping onSwiping;

    public delegate void OnSwipeEnd(int idPlayer, float swipeValue);
    public static event OnSwipeEnd onSwipeEnd;

    private void Awake()
    {
        _playerInput = GetComponent<PlayerInput>();
        _ActionTouch0 = _playerInput.actions["TouchScreen"];
    }

    private void Start()
    {
        _IDUser = GameParametersInstance.Instance.GetIDUser();
    }

    private void OnEnable()
    {
        _ActionTouch0.started += OnActionSwipeStarted;
        CollisionHandler.onShotEnd += EnableAction;
    }

    private void OnDisable()
    {
        _ActionTouch0.started -= OnActionSwipeStarted;
        CollisionHandler.onShotEnd -= EnableAction;
    }

    private void EnableAction(int idPlayer)
    {
        if (idPlayer == _IDUser)
            _isActionSwipeEnabled = true;
    }

    private void OnActionSwipeStarted(InputAction.CallbackContext inputAction)
    {
        var touchPosition = _ActionTouch0.ReadValue<Vector2>();

        if (_isActionSwipeEnabled &&
            touchPosition.y < Screen.height - (HeightZoneNotStartSwipe * UI_Scaler.ScreenScaleFactor))
        {
            _previousTouchPositionOnScreen = touchPosition;
            _isSwipeActive = true;
            _fixedTimeOnSwipeStart = Time.fixedTime;
            _swipeValue = 0;

            if (onSwipeStart != null)
                onSwipeStart(touchPosition);
        }
    }

    private void Update()
    {
        if (_isSwipeActive)
            Swipe();
    }

    private void Swipe()
    {
        float fixedTimeOnSwiping = Time.fixedTime - _fixedTimeOnSwipeStart;

        var touchPosition = _ActionTouch0.ReadValue<Vector2>();

        // A zero reading counts as no touch and gives zero travel, which ends the swipe once the
        // minimum time has passed.
        if (touchPosition == Vector2.zero)
            touchPosition = _previousTouchPositionOnScreen;

        // Signed vertical travel since the last frame in scaled pixels, so a downward drag lowers
        // the value; scale 2 and 40 screen pixels up give 20.
        float touchDistanceTraveledInPixels = (touchPosition.y - _previousTouchPositionOnScreen.y) / UI_Scaler.ScreenScaleFactor;

        // Before the minimum time, a frame with little travel restarts the clock so the swipe
        // waits for real movement; travel in early frames with enough movement is not added to the
        // value.
        if (fixedTimeOnSwiping < MinSwipeTimeInSeconds && touchDistanceTraveledInPixels < MinSwipeDistanceInPixels)
            _fixedTimeOnSwipeStart = Time.fixedTime;
        else if (fixedTimeOnSwiping >= MinSwipeTimeInSeconds)
        {
            // Travel of 20 with SpeedSwipe 0.1 adds 2.
            _swipeValue += touchDistanceTraveledInPixels * SpeedSwipe;

            if (onTouchPositionChange != null)
                onTouchPositionChange(touchPosition);

            if (onSwiping != null)
                onSwiping(_swipeValue);

            // A frame at or below the minimum travel, or a swipe longer than the maximum time,
            // ends the swipe.
            if (touchDistanceTraveledInPixels <= MinSwipeDistanceInPixels || fixedTimeOnSwiping > MaxSwipeTimeInSeconds)
                EndSwipe();
        }
        
        _previousTouchPositionOnScreen = touchPosition;
    }

    private void EndSwipe()
    {
        _isSwipeActive = false;
        // Stays locked until EnableAction sees the user's shot end.
        _isActionSwipeEnabled = false;

        if (onSwipeEnd != null)
            onSwipeEnd(_IDUser, _swipeValue);
    }
}
