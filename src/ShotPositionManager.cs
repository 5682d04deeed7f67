/*
 * Picks a random shot spot for each player on an arc around the basket and works out the swipe
 * values that spot needs. Start measures the largest possible distance, then places every player,
 * and each shot end places that player again. A spot is rerolled until it is far enough from every
 * stored spot. It is then stored and broadcast with its perfect and backboard swipe values.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ShotPositionManager : MonoBehaviour
{
    /// <summary>
    /// Half-width of the arc in degrees; angles are drawn from minus to plus this value.
    /// </summary>
    [SerializeField] private float EulerAnglePosition; //only range on one side
    /// <summary>
    /// Smallest and largest radius from the basket, in x and y.
    /// </summary>
    [SerializeField] private Vector2 RangeDistance;
    [SerializeField] private float MinDistanceBetweenPlayers;

    private Dictionary<int, Vector3> _playersPosition = new Dictionary<int, Vector3>();
    private GameParametersInstance _gameParametersInstance;
    private float _maxDistancePosition;
    
    public delegate void OnChangeShotPosition(int idPlayer, Vector3 newShotPosition, float perfectShotSwipeValue, float backboardShotSwipeValue);
    public static event OnChangeShotPosition onChangeShotPosition;

    private void Start()
    {
        _gameParametersInstance = GameParametersInstance.Instance;

        // Distance from the basket does not depend on the angle, so a spot at full radius gives
        // the largest distance any spot can have. The basket's height is kept on one side of this
        // measure.
        _maxDistancePosition = Vector3.Distance(_gameParametersInstance.GetBasketTargetPosition(),
            GetPositionAtRadiusDistanceFromBasketTarget(RangeDistance.y, EulerAnglePosition));
        
        SetStartingPosition();
    }

    private void OnEnable()
    {
        CollisionHandler.onShotEnd += CalculateNewShotPosition;
    }

    private void OnDisable()
    {
        CollisionHandler.onShotEnd -= CalculateNewShotPosition;
    }

    private void SetStartingPosition()
    {
        foreach (int idPlayer in _gameParametersInstance.GetIDPlayers())
        {
            // Seeded at the origin, so the first spot must also lie MinDistanceBetweenPlayers away
            // from the origin.
            _playersPosition.Add(idPlayer, Vector3.zero);
            CalculateNewShotPosition(idPlayer);
        }
    }

    private void CalculateNewShotPosition(int idPlayer)
    {
        var newShotPosition = GetPositionAtRadiusDistanceFromBasketTarget(
            Random.Range(RangeDistance.x, RangeDistance.y),
            Random.Range(-EulerAnglePosition, EulerAnglePosition));

        // The check includes this player's own current entry, so a new spot also keeps that
        // distance from the player's previous spot.
        while (_playersPosition.Where(otherPlayer => Vector3.Distance(otherPlayer.Value, newShotPosition) < MinDistanceBetweenPlayers).Count() > 0)
        {
            newShotPosition = GetPositionAtRadiusDistanceFromBasketTarget(
                Random.Range(RangeDistance.x, RangeDistance.y),
                Random.Range(-EulerAnglePosition, EulerAnglePosition));
        }

        float distance = Vector3.Distance(_gameParametersInstance.GetBasketTargetPosition(), newShotPosition);
        // Scales linearly from the range minimum at the basket up to the range maximum at max
        // distance.
        float perfectShotSwipeValue = _gameParametersInstance.GetRangePerfectShotSwipeValue().x +
            distance * (_gameParametersInstance.GetRangePerfectShotSwipeValue().y -_gameParametersInstance.GetRangePerfectShotSwipeValue().x) / _maxDistancePosition;
        // With range (10, 20), a largest distance of 8 and a spot at distance 4, perfect is 10 + 4
        // * 10 / 8 = 15; with multiplier 30, backboard is 15 + 30 / 15 = 17.
        float backboardShotSwipeValue = perfectShotSwipeValue + _gameParametersInstance.GetMultiplierBackboardShotSwipeValue()/perfectShotSwipeValue;

        _playersPosition[idPlayer] = newShotPosition;

        if (onChangeShotPosition != null)
            onChangeShotPosition(idPlayer, newShotPosition, perfectShotSwipeValue, backboardShotSwipeValue);
    }

    /// <summary>
    /// Angle 0 puts the point radius units along negative x from the basket, and 90 degrees puts it
    /// along positive z. Radius 5 at angle 0 gives the basket's x minus 5, and y is always 0.
    /// </summary>
    private Vector3 GetPositionAtRadiusDistanceFromBasketTarget(float radius, float eulerAngle)
    {
        float angleInRadian = eulerAngle * Mathf.Deg2Rad;
        float x = Mathf.Cos(angleInRadian);
        float z = Mathf.Sin(angleInRadian);
        Vector3 basketTarget = _gameParametersInstance.GetBasketTargetPosition();
        basketTarget.y = 0;

        return basketTarget + new Vector3(-x, 0, z) * radius;
    }
}
