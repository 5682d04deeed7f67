/*
 * Keeps every player's score and a backboard bonus for each player. Collision events report scored
 * shots to ScorePoints, which adds the base or perfect value, plus the bonus when the ball used
 * the backboard. It then announces both the gain and the new total. Each shot end rerolls that
 * player's bonus, and fireball double points add straight to the total. The user's total and the
 * highest other total are copied into the Stats asset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class PointHandler : MonoBehaviour
{
    [Header("Score System")]
    [SerializeField] private int PointBaseShot;
    [SerializeField] private int PointPerfectShot;
    [SerializeField] private Vector2Int PointRangeBackBoard;
    [Range(0, 1)] [SerializeField] private float ProbabilityAppearBackboardPoint;

    [Header("Stats System")]
    [SerializeField] private SO_Stats Stats;
    
    private Dictionary<int, int> _playersPoint = new Dictionary<int, int>();
    /// <summary>
    /// Current backboard bonus per player; 0 means no bonus is on offer.
    /// </summary>
    private Dictionary<int, int> _pointsBackboard = new Dictionary<int, int>();
    private int _idUser;

    public delegate void OnPlayerPointsChange(int idPlayer, int point);
    public static event OnPlayerPointsChange onPlayerPointsChange;
    
    public delegate void OnPlayerTotalPointsChange(int idPlayer, int totalPoint);
    public static event OnPlayerTotalPointsChange onPlayerTotalPointsChange;

    public delegate void OnBackboardPointsChange(int idPlayer, int point);
    public static event OnBackboardPointsChange onBackboardPointsChange;

    private void Start()
    {
        _idUser = GameParametersInstance.Instance.GetIDUser();
        
        // Every listed ID must be unique, because Dictionary.Add throws on a repeat; the handlers
        // below index these dictionaries and throw for any ID not added here.
        foreach (int idPlayer in GameParametersInstance.Instance.GetIDPlayers())
        {
            _playersPoint.Add(idPlayer, 0);
            _pointsBackboard.Add(idPlayer, 0);
            SetBackboardPoint(idPlayer);
        }
        
        Stats.Points = 0;
        Stats.AIPoints = 0;
    }

    private void OnEnable()
    {
        CollisionHandler.onScorePoint += ScorePoints;
        FireballBarHandler.onDoublePoints += DoublePoints;

        CollisionHandler.onShotEnd += SetBackboardPoint;
    }

    private void OnDisable()
    {
        CollisionHandler.onScorePoint -= ScorePoints;
        FireballBarHandler.onDoublePoints -= DoublePoints;

        CollisionHandler.onShotEnd -= SetBackboardPoint;
    }

    private void ScorePoints(int idPlayer, bool isPerfect, bool isBackboard)
    {
        // With base 2, perfect 3 and a bonus of 4, a perfect backboard shot adds 3 + 4 = 7.
        int point = isPerfect ? PointPerfectShot : PointBaseShot;

        if (isBackboard)
            point += _pointsBackboard[idPlayer];

        _playersPoint[idPlayer] += point;
        
        if (onPlayerPointsChange != null)
            onPlayerPointsChange(idPlayer, point);
        
        if (onPlayerTotalPointsChange != null)
            onPlayerTotalPointsChange(idPlayer, _playersPoint[idPlayer]);

        SetPointsOnStats();
    }

    private void SetBackboardPoint(int idPlayer)
    {
        // Reseeds the shared Unity generator from the current millisecond before each roll.
        Random.InitState(DateTime.Now.Millisecond);
        
        // With probability ProbabilityAppearBackboardPoint a bonus from x to y inclusive is drawn;
        // range (2, 4) yields 2, 3 or 4.
        if (Random.value < ProbabilityAppearBackboardPoint)
            _pointsBackboard[idPlayer] = Random.Range(PointRangeBackBoard.x, PointRangeBackBoard.y + 1); //+1 to include border point
        else
            _pointsBackboard[idPlayer] = 0;
        
        if (onBackboardPointsChange != null)
            onBackboardPointsChange(idPlayer, _pointsBackboard[idPlayer]);
    }

    /// <summary>
    /// Adds points without calling SetPointsOnStats, so Stats shows these points only after the
    /// player's next ScorePoints.
    /// </summary>
    private void DoublePoints(int idPlayer, int points)
    {
        _playersPoint[idPlayer] += points;

        if (onPlayerTotalPointsChange != null)
            onPlayerTotalPointsChange(idPlayer, _playersPoint[idPlayer]);
    }

    private void SetPointsOnStats()
    {
        Stats.Points = _playersPoint[_idUser];
        // Highest total among the other players. With no other players, FirstOrDefault returns a
        // default pair whose Value is 0.
        Stats.AIPoints = _playersPoint.Where(x => x.Key != _idUser).OrderByDescending(x => x.Value).FirstOrDefault().Value;
    }
}
