/*
 * Scene singleton exposing GameParameters values, the basket and backboard targets, and the sorted
 * player ids. Callers here read Instance from Start or later, after this Awake has set it.
 */
using System.Linq;
using UnityEngine;

public class GameParametersInstance : MonoBehaviour
{
    public static GameParametersInstance Instance { get; private set; }

    [SerializeField] GameParameters GameParameters;
    [SerializeField] Transform BasketTarget;
    [SerializeField] Transform BackboardTarget;

    int[] _idPlayers;

    private void Awake()
    {
        if (Instance == null)
        {
            // Only the first instance registers; a later one stays alive but is never returned.
            Instance = this;
        }

        // Collects ids from the PlayerControllers active at Awake, in ascending order, keeping
        // duplicates.
        _idPlayers = FindObjectsOfType<PlayerController>().Select(x => x.GetIDPlayer()).OrderBy(x => x).ToArray();
    }

    public int GetIDUser()
    {
        return GameParameters.IDUser;
    }
    
    public int[] GetIDPlayers()
    {
        return _idPlayers;
    }

    public int GetNumberOfPlayers()
    {
        return _idPlayers.Length;
    }

    public Vector2 GetRangePerfectShotSwipeValue()
    {
        return GameParameters.RangePerfectShotSwipeValue;
    }

    public float GetMultiplierBackboardShotSwipeValue()
    {
        return GameParameters.MultiplierBackboardShotSwipeValue;
    }

    public float GetErrorMultiplier()
    {
        return GameParameters.ErrorMultiplier;
    }

    public Vector3 GetBasketTargetPosition()
    {
        return BasketTarget.position;
    }

    public Vector3 GetBackboardTargetPosition(float characterPositionZ)
    {
        // Shifted along world z by the character's z: a z of 2 with a shift factor of 0.5 moves it
        // 1 unit.
        return BackboardTarget.position + Vector3.forward * characterPositionZ * GameParameters.TranslateTargetBackboard;
    }

    public float GetRoundingValuePerfectShot(float perfectShotSwipeValue)
    {
        // Half the configured tolerance relative to the swipe value: 0.2 over a swipe of 0.8 gives
        // 0.125. A zero swipe divides by zero.
        return (.5f * GameParameters.RoundingValuePerfectShot) / perfectShotSwipeValue;
    }

    public float GetRoundingValueBackboardShot(float backboardShotSwipeValue)
    {
        return (.5f * GameParameters.RoundingValueBackboardShot) / backboardShotSwipeValue;
    }

    public float GetTimeMatchInSeconds()
    {
        return GameParameters.TimeMatchInSeconds;
    }
}
