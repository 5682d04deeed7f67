/*
 * Keeps a per-player fireball bar filled by points events, and at PointsToFullBar switches that
 * player into an active state for DurationActiveStateInSeconds. While the state is active, points
 * no longer fill the bar and are re-raised as onDoublePoints instead. The state ends when its
 * timer runs out or when a shot ends without scoring. Ending it empties the bar and raises
 * onFireballStateChange with false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireballBarHandler : MonoBehaviour
{
    [SerializeField] int PointsToFullBar = 15;
    [SerializeField] float DurationActiveStateInSeconds = 7f;

    Dictionary<int, bool> _isFireballStateActive = new Dictionary<int, bool>();
    Dictionary<int, float> _fireballBarPoints = new Dictionary<int, float>();
    Dictionary<int, Coroutine> _endFireballStateCoroutines = new Dictionary<int, Coroutine>();

    //=======EVENTS=======

    public delegate void OnFireballStateChange(int idPlayer, bool isFireballStateActive);
    public static event OnFireballStateChange onFireballStateChange;

    public delegate void OnDoublePoints(int idPlayer, int point);
    public static event OnDoublePoints onDoublePoints;

    private void OnEnable()
    {
        PointHandler.onPlayerPointsChange += UpdateBarPoints;
        CollisionHandler.onShotEndWithoutScoring += EndFireballState;
    }

    private void OnDisable()
    {
        PointHandler.onPlayerPointsChange -= UpdateBarPoints;
        CollisionHandler.onShotEndWithoutScoring -= EndFireballState;
    }

    public float GetDurationActiveStateInSeconds()
    {
        return DurationActiveStateInSeconds;
    }

    private void Start()
    {
        foreach(int id in GameParametersInstance.Instance.GetIDPlayers())
        {
            _isFireballStateActive.Add(id, false);
            _fireballBarPoints.Add(id, 0f);
        }
    }

    /// <summary>
    /// Finishing after a miss has already ended the state does nothing, since EndFireballState
    /// ignores inactive players.
    /// </summary>
    private IEnumerator Coroutine_EndFireballState(int idPlayer)
    {
        yield return new WaitForSeconds(DurationActiveStateInSeconds);

        EndFireballState(idPlayer);
    }

    private void EndFireballState(int idPlayer)
    {
        bool isFireballState;
        // An unknown id reads as inactive, so the call does nothing.
        _isFireballStateActive.TryGetValue(idPlayer, out isFireballState);

        if (isFireballState)
        {
            _isFireballStateActive[idPlayer] = false;
            _fireballBarPoints[idPlayer] = 0;

            if (!object.ReferenceEquals(onFireballStateChange, null))
            {
                onFireballStateChange(idPlayer, false);
            }
        }
    }

    private void UpdateBarPoints(int idPlayer, int point)
    {
        bool isFireballState;
        _isFireballStateActive.TryGetValue(idPlayer, out isFireballState);

        if(isFireballState == false)
        { 
            // Each point value is an increment, and the float store only ever holds whole numbers.
            // Example: a bar of 12 plus 3 reaches the default 15 and activates. An id missing from
            // the bar throws here.
            int currentPoints = (int)_fireballBarPoints[idPlayer] + point;
            _fireballBarPoints[idPlayer] = currentPoints;

            if (currentPoints >= PointsToFullBar)
            {
                // The bar is not cleared on activation; points past the threshold stay until the
                // state ends.
                _isFireballStateActive[idPlayer] = true;

                // A timer left from an activation that a miss ended early must not cut this one short.
                if (_endFireballStateCoroutines.TryGetValue(idPlayer, out Coroutine endFireballState))
                    StopCoroutine(endFireballState);
                _endFireballStateCoroutines[idPlayer] = StartCoroutine(Coroutine_EndFireballState(idPlayer));

                if (!object.ReferenceEquals(onFireballStateChange, null))
                {
                    onFireballStateChange(idPlayer, true);
                }
            }
        }
        else if(!object.ReferenceEquals(onDoublePoints, null))
        {
            onDoublePoints(idPlayer, point);
        }
    }
}
