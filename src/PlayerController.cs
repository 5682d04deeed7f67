/*
 * Turns a finished swipe into a shot for one player and moves that player to each new shot spot.
 * Swipe results from user input and from the AI arrive at EndSlider, which stores the target and
 * the error. The throw then happens at once, or later when the character's animation raises
 * onThrowBall, which calls ShootBall with those stored values. Shot-position events arrive at
 * ChangePosition, which stores the swipe values EndSlider compares against and raises onShotEnd.
 * Every event here is static, so each controller acts only on calls that carry its own IDPlayer.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    [SerializeField] private int IDPlayer;
    [SerializeField] private Character Character;
    [SerializeField] private Ball Ball;

    private bool _hasCharacter;
    private bool _hasBall;
    /// <summary>
    /// Offset scale for the shot: 0 for a perfect or backboard hit, otherwise the signed gap from
    /// the perfect value times the multiplier. With perfect 15, swipe 17 and multiplier 0.5 it is
    /// 1; a short swipe gives a negative value.
    /// </summary>
    private float _error;
    private float _perfectShotSwipeValue;
    private float _backboardShotSwipeValue;
    private Vector3 _targetPosition;
    private GameParametersInstance _gameParametersInstance;

    public int GetIDPlayer()
    {
        return IDPlayer;
    }

    public float GetPerfectShotSwipeValue()
    {
        return _perfectShotSwipeValue;
    }

    public float GetBackboardShotSwipeValue()
    {
        return _backboardShotSwipeValue;
    }

    public delegate void OnShotEnd(int idPlayer);
    public static event OnShotEnd onShotEnd;

    #region MonoBehaviour

    private void Awake()
    {
        if (Character != null)
            _hasCharacter = true;
        else
        {
            _hasCharacter = false;
            Debug.LogWarning("Character not set in PlayerController on " + gameObject.name + " gameobject!");
        }

        if (Ball != null)
            _hasBall = true;
        else
        {
            _hasBall = false;
            Debug.LogWarning("Ball not set in PlayerController on " + gameObject.name + " gameobject!");
        }

        // Tags the ball with this player's ID so that events raised from the ball can be matched
        // to this player.
        if (_hasBall)
            Ball.IDPlayer = IDPlayer;
    }

    private void Start()
    {
        _gameParametersInstance = GameParametersInstance.Instance;
    }

    private void OnEnable()
    {
        SwipeInputHandler.onSwipeEnd += EndSlider;
        AI_Swipe.onAISwipeEnd += EndSlider;
        
        // Awake has already run by now, so _hasCharacter is set before this subscription is
        // decided.
        if (_hasCharacter)
            Character.onThrowBall += ShootBall;

        ShotPositionManager.onChangeShotPosition += ChangePosition;
    }

    private void OnDisable()
    {
        SwipeInputHandler.onSwipeEnd -= EndSlider;
        AI_Swipe.onAISwipeEnd -= EndSlider;
        
        if (_hasCharacter)
            Character.onThrowBall -= ShootBall;

        ShotPositionManager.onChangeShotPosition -= ChangePosition;
    }
    
    #endregion
    
    private void ChangePosition(int idPlayer, Vector3 newShotPosition, float perfectShotSwipeValue, float backboardShotSwipeValue)
    {
        if (idPlayer == IDPlayer)
        {
            if (_hasCharacter)
                Character.transform.position = newShotPosition;

            if (_hasBall)
                Ball.ResetBall();

            _perfectShotSwipeValue = perfectShotSwipeValue;
            _backboardShotSwipeValue = backboardShotSwipeValue;

            // Raised with this player's own ID once the character, ball and swipe targets are
            // ready for the next shot.
            if (onShotEnd != null)
                onShotEnd(IDPlayer);
        }
    }

    private void EndSlider(int idPlayer, float swipeValue)
    {
        if (idPlayer == IDPlayer)
        {
            // Reset on every swipe, because an earlier backboard hit left the target on the board.
            _targetPosition = _gameParametersInstance.GetBasketTargetPosition();

            // The perfect window is checked first, so a swipe inside both windows counts as
            // perfect. Each window is centred on its value and is as wide as the rounding value:
            // perfect 15 with rounding 2 accepts 14 to 16.
            if (swipeValue >= _perfectShotSwipeValue - _gameParametersInstance.GetRoundingValuePerfectShot(_perfectShotSwipeValue) / 2 &&
                swipeValue <= _perfectShotSwipeValue + _gameParametersInstance.GetRoundingValuePerfectShot(_perfectShotSwipeValue) / 2)
                _error = 0;
            else if (swipeValue >= _backboardShotSwipeValue - _gameParametersInstance.GetRoundingValueBackboardShot(_backboardShotSwipeValue) / 2 &&
                swipeValue <= _backboardShotSwipeValue + _gameParametersInstance.GetRoundingValueBackboardShot(_backboardShotSwipeValue) / 2)
            {
                _error = 0;
                // A backboard hit swaps the target for a point on the board at the shooter's
                // depth; without a character it stays at the board's own point.
                _targetPosition = _gameParametersInstance.GetBackboardTargetPosition(_hasCharacter ? Character.GetPositionZ() : 0f);

                if (_hasBall)
                    Ball.SetIsBackboardShot(true);
            }
            else
                _error = (swipeValue - _perfectShotSwipeValue) * _gameParametersInstance.GetErrorMultiplier();

            // The animation path throws later through onThrowBall, so _targetPosition and _error
            // must already be set at this point.
            if (_hasCharacter)
                Character.PlayShootAnimation();
            else
                ShootBall();
        }
    }

    private void ShootBall()
    {
        // Each axis gets its own offset between 0 and 1 scaled by _error, so a negative error
        // shifts the aim the other way and 0 aims exactly at the target.
        Vector3 direction = _targetPosition + new Vector3(Random.value, Random.value, Random.value) * _error;

        if (_hasBall)
            Ball.AddForceToBall(direction);
    }
}
