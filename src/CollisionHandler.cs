/*
 * Turns ball contacts reported by CollisionDetector into shot results, keeping per-player flags
 * for perfect, backboard and scoring state. A shot scores when the ball touches a CheckScorePoint
 * detector from above and then a Net detector while below it. A Basket touch clears perfect and a
 * Backboard touch sets backboard. Touching Boundaries ends the shot, reports a miss when no score
 * was armed, and resets that player's flags.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollisionHandler : MonoBehaviour
{
    public enum ColliderType { Boundaries, Net, Basket, Backboard, CheckScorePoint }

    /// <summary>
    /// All three are keyed by player id and start as perfect, not backboard, not scored.
    /// </summary>
    Dictionary<int, bool> _arePerfectShot = new Dictionary<int, bool>();
    Dictionary<int, bool> _areBackboardShot = new Dictionary<int, bool>();
    Dictionary<int, bool> _areScorePoint = new Dictionary<int, bool>();

    private void Start()
    {
        // Players are fixed here; an id that appears later has no entries.
        foreach (int id in GameParametersInstance.Instance.GetIDPlayers())
        {
            _arePerfectShot.Add(id, true);
            _areBackboardShot.Add(id, false);
            _areScorePoint.Add(id, false);
        }
    }

    //=======EVENTS=======

    public delegate void OnShotEnd(int idPlayer);
    public static event OnShotEnd onShotEnd;

    public delegate void OnShotEndWithoutScoring(int idPlayer);
    public static event OnShotEndWithoutScoring onShotEndWithoutScoring;

    public delegate void OnScorePoint(int idPlayer, bool isPerfectShot, bool isBackboardShot);
    public static event OnScorePoint onScorePoint;

    public delegate void OnBallCollide(ColliderType colliderType);
    public static event OnBallCollide onBallCollide;

    private void OnEnable()
    {
        CollisionDetector.onBallCollide += HandleCollision;
    }

    private void OnDisable()
    {
        CollisionDetector.onBallCollide -= HandleCollision;
    }

    //=======LOGICS=======

    private void ResetBallCollision(int idPlayer)
    {
        _arePerfectShot[idPlayer] = true;
        _areBackboardShot[idPlayer] = false;
        _areScorePoint[idPlayer] = false;
    }

    private void HandleCollision(GameObject gameObjectCollider, CollisionDetector collisionDetector)
    {
        Ball ball = gameObjectCollider.GetComponent<Ball>();

        if (ball != null)
        {
            // Boundaries and Net read the flags by indexer, so a ball whose IDPlayer has no entry,
            // such as the default -1, throws KeyNotFoundException there, while Basket and
            // Backboard would add a key.
            int idPlayer = ball.IDPlayer;

            switch (collisionDetector.ColliderType)
            {
                case ColliderType.Boundaries:
                    if (!System.Object.ReferenceEquals(onShotEnd, null))
                    {
                        onShotEnd(idPlayer);
                    }
                    
                    // Checked before ResetBallCollision clears the flag; onShotEnd fires first
                    // either way.
                    if (!_areScorePoint[idPlayer] && !System.Object.ReferenceEquals(onShotEndWithoutScoring, null))
                    {
                        onShotEndWithoutScoring(idPlayer);
                    }

                    ResetBallCollision(idPlayer);
                    break;
                case ColliderType.Net:
                    // Scores only with the ball below the net detector and the flag armed, passing
                    // on the flags collected during the flight.
                    if (ball.transform.position.y < collisionDetector.transform.position.y && _areScorePoint[idPlayer] && !System.Object.ReferenceEquals(onScorePoint, null))
                    {
                        onScorePoint(idPlayer, _arePerfectShot[idPlayer], _areBackboardShot[idPlayer]);
                    }

                    if (!System.Object.ReferenceEquals(onBallCollide, null))
                    {
                        onBallCollide(collisionDetector.ColliderType);
                    }

                    break;
                case ColliderType.CheckScorePoint:
                    // Arms scoring only from above, so a ball entering the hoop from beneath never
                    // counts.
                    if (ball.transform.position.y > collisionDetector.transform.position.y)
                    {
                        _areScorePoint[idPlayer] = true;
                    }
                    break;
                case ColliderType.Basket:
                    _arePerfectShot[idPlayer] = false;

                    if (!System.Object.ReferenceEquals(onBallCollide, null))
                    {
                        onBallCollide(collisionDetector.ColliderType);
                    }
                    break;
                case ColliderType.Backboard:
                    _areBackboardShot[idPlayer] = true;

                    if (!System.Object.ReferenceEquals(onBallCollide, null))
                    {
                        onBallCollide(collisionDetector.ColliderType);
                    }
                    break;
            }
        }
    }
}
