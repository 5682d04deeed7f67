/*
 * Counts a match down each frame, shows the rounded seconds and raises onTimesUp once at zero. The
 * length from GameParameters is loaded when SceneHandler.onTransitionEnd fires; before that the
 * timer counts down from 60.
 */
using TMPro;
using UnityEngine;

public class GameTimer : MonoBehaviour
{
    public delegate void OnTimesUp();
    public static event OnTimesUp onTimesUp;

    [SerializeField] TextMeshProUGUI TextTime;

    private float _timer = 60f;
    private bool _isTimerActive = true;

    private void OnEnable()
    {
        SceneHandler.onTransitionEnd += StartTimer;
    }

    private void OnDisable()
    {
        SceneHandler.onTransitionEnd -= StartTimer;
    }

    private void StartTimer()
    {
        _timer = GameParametersInstance.Instance.GetTimeMatchInSeconds();
        TextTime.text = _timer.ToString();
    }

    private void Update()
    {
        if(_isTimerActive)
        {
            _timer -= Time.deltaTime;
            if(_timer <= 0 && !System.Object.ReferenceEquals(onTimesUp, null))
            {
                onTimesUp();
                _isTimerActive = false;
            }

            // Rounded to the nearest whole number, so 0.4 seconds left shows 0.
            TextTime.text = Mathf.RoundToInt(_timer).ToString();
        }
    }
}
