/*
 * Makes a trail follow the user's finger during a swipe by moving this object to the touch point,
 * projected into the world at a fixed depth in front of the main camera.
 */
using UnityEngine;

[RequireComponent(typeof(TrailRenderer))]
public class TrailSwipeEffect : MonoBehaviour
{
    [SerializeField] private float TrailDistanceFromCamera = 4f;

    private TrailRenderer _trailRenderer;
    private Camera _mainCamera;

    private void Awake()
    {
        _trailRenderer = GetComponent<TrailRenderer>();
        _mainCamera = Camera.main;
    }

    private void OnEnable()
    {
        SwipeInputHandler.onSwipeStart += StartTrail;
        SwipeInputHandler.onTouchPositionChange += UpdateTrail;
    }

    private void OnDisable()
    {
        SwipeInputHandler.onSwipeStart -= StartTrail;
        SwipeInputHandler.onTouchPositionChange -= UpdateTrail;
    }

    private void StartTrail(Vector2 touchPositionOnScreen)
    {
        transform.position = GetScreenToWorldPosition(touchPositionOnScreen);
        // Clearing after the jump stops the trail from drawing a line from the previous swipe's
        // last point.
        _trailRenderer.Clear();
    }

    private void UpdateTrail(Vector2 touchPositionOnScreen)
    {
        transform.position = GetScreenToWorldPosition(touchPositionOnScreen);
    }

    private Vector3 GetScreenToWorldPosition(Vector2 positionOnScreen)
    {
        // ScreenToWorldPoint reads z as the distance from the camera, so TrailDistanceFromCamera
        // sets how far in front the trail is drawn.
        return _mainCamera.ScreenToWorldPoint((Vector3)positionOnScreen + Vector3.forward * TrailDistanceFromCamera);
    }
}
