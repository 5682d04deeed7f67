/*
 * Drives the AI's shots. When PlayerController reports a shot ended for this AI's id, a coroutine
 * waits a random delay and then publishes a swipe value through onAISwipeEnd. That value is the
 * perfect or backboard swipe from PlayerController minus a random error. Which of the two it aims
 * at follows the last backboard-points event for this id.
 */
using System.Collections;
using System;
using UnityEngine;

public class AI_Swipe : MonoBehaviour
{
    [SerializeField] PlayerController PlayerController;
    public AI_Behaviour AI_Behaviour;

    private int _idPlayer;
    private bool _isBackboardShot;

    public int GetIDPlayer()
    {
        return _idPlayer;
    }

    private void Awake()
    {
        _idPlayer = PlayerController.GetIDPlayer();
    }

    //=======EVENTS=======

    public delegate void OnAISwipeEnd(int idPlayer, float swipeValue);
    public static event OnAISwipeEnd onAISwipeEnd;

    private void OnEnable()
    {
        PlayerController.onShotEnd += StartShotCoroutine;
        PointHandler.onBackboardPointsChange += ChangeTargetShot;
    }

    private void OnDisable()
    {
        PlayerController.onShotEnd -= StartShotCoroutine;
        PointHandler.onBackboardPointsChange -= ChangeTargetShot;
    }

    //=======LOGICS=======

    private void StartShotCoroutine(int idPlayer)
    {
        if (idPlayer == _idPlayer)
        {
            // Started by name, so renaming ShotBall breaks this call without a compile error.
            StartCoroutine("ShotBall");
        }
    }

    private IEnumerator ShotBall()
    {
        UnityEngine.Random.InitState(System.DateTime.Now.Millisecond);

        float randomWaitingTime = UnityEngine.Random.Range(AI_Behaviour.RangeWaitingTimeBeforeShootInSeconds.x, AI_Behaviour.RangeWaitingTimeBeforeShootInSeconds.y);
        
        yield return new WaitForSeconds(randomWaitingTime);

        float randomSwipeValue = UnityEngine.Random.Range(AI_Behaviour.RangeErrorSwipeValue.x, AI_Behaviour.RangeErrorSwipeValue.y) * (UnityEngine.Random.value > 0.5f ? 1 : -1);
        // Example: an error range of (0.05, 0.1) draws 0.08 with sign -1, so a perfect swipe of
        // 1.0 becomes 1.08. On a backboard shot the error is first scaled by
        // MultiplierErrorOnBackboardShot.
        float swipeValue = (_isBackboardShot ? PlayerController.GetBackboardShotSwipeValue() : PlayerController.GetPerfectShotSwipeValue())
            - randomSwipeValue * ( _isBackboardShot ? AI_Behaviour.MultiplierErrorOnBackboardShot : 1f);

        if (onAISwipeEnd != null)
        {
            onAISwipeEnd(_idPlayer, swipeValue);
        }
    }

    private void ChangeTargetShot(int idPlayer, int backboardPoints)
    {
        if (_idPlayer == idPlayer)
        {
            _isBackboardShot = backboardPoints != 0;
        }
    }
}
