/*
 * Tests drive matches through Play, starting a single-player or versus-AI game and then sending
 * clicks, swipes, waits and misses. They read back shown values, texts and components to check the
 * player's placement, throwing, scoring, the backboard bonus, fireball mode, the timer, the frame
 * rate and net collisions. Several tests build on earlier shots in the same match. For example,
 * two perfect shots arm fireball mode before a third shot is scored doubled.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShootingTests
{
    /// <summary>
    /// Height is dropped, so the distance is measured on the ground plane from the origin. A spot
    /// at (3, 1, 4) gives 5 whatever its y.
    /// </summary>
    private static float DistanceToBasket(Vector3 spot) => Vector3.Distance(new Vector3(0, 0, 0), new Vector3(spot.x, 0, spot.z));

    [Fact]
    public void StartingAMatchPlacesThePlayerShowsTheMarksAndStartsTheTimer()
    {
        var game = Play.Start();
        // Another length than GameTimer's default, so the timer shows it only once the transition
        // has ended.
        ((GameParameters)Play.Field(game, "_gameParameters")).TimeMatchInSeconds = 45;
        var screen = game.Execute("click SinglePlayer");

        Assert.Contains("SceneTransition", screen);
        var spot = Play.Element("Character0").transform.position;
        Assert.InRange(DistanceToBasket(spot), 3f, 6f);
        Assert.True(spot.x < 0);
        // From the range's 0.2 at the basket to its 0.8 at the farthest spot.
        var basket = new Vector3(0, 3.05f, 0);
        // With the player at (-4, 0, 0), the distances are about 5.03 to (0, 3.05, 0) and about
        // 6.73 to (6, 0, 0). The expected PerfectMark is then 0.2 + 0.6 * 0.747 ≈ 0.648, checked
        // to three decimals.
        Assert.Equal(0.2f + 0.6f * Vector3.Distance(basket, spot) / Vector3.Distance(basket, new Vector3(6, 0, 0)), Play.Value("PerfectMark"), 3);
        Assert.True(Play.Value("BackboardMark") > Play.Value("PerfectMark"));
        Assert.Equal("45", Play.Text("Time"));
        // The shown time drops from 45 to 43 over two seconds, so the countdown moves one step per
        // second.
        game.Wait(2);
        Assert.Equal("43", Play.Text("Time"));
    }

    [Fact]
    public void ASwipeFillsTheBarAndThrowsTheBall()
    {
        var game = Play.Match("SinglePlayer");

        game.Execute("swipe 300");

        // "swipe 300" reads back as 0.3, so swipe length maps to the bar at one thousandth per
        // unit. The backboard test aims with the same scale.
        Assert.Equal(0.3f, Play.Value("Swipe"), 3);
        Assert.True(Play.Shown("Ball0"));
        Assert.True(Play.Element("Ball0").GetComponent<Rigidbody>().velocity.magnitude > 1);

        // A target on the side of smaller x is flown to, not mirrored away from.
        var ball = Play.Element("Ball0").GetComponent<Rigidbody>();
        // Zeroing the velocity first means the sign check sees only the force from this
        // AddForceToBall call.
        ball.velocity = Vector3.zero;
        ball.GetComponent<Ball>().AddForceToBall(Play.Element("Character0").transform.position + new Vector3(-2, 0, 1));
        Assert.True(ball.velocity.x < 0 && ball.velocity.z > 0);
    }

    [Fact]
    public void APerfectShotScoresThreeAndPlaysTheBasketEffect()
    {
        var game = Play.Match("SinglePlayer");

        game.SwipeAt("PerfectMark");

        Assert.Equal(3, Play.Points(0));
        // The score is checked both on the display and in the stats object that PointHandler
        // holds.
        Assert.Equal(3, ((SO_Stats)Play.Field(Play.Find<PointHandler>(), "Stats")).Points);
        Assert.True(Play.Shown("Effect_Basket"));
        Assert.Contains("BallSoftHit", game.Screen());
    }

    [Fact]
    public void ABallThatTouchesTheRimScoresTwo()
    {
        var game = Play.Match("SinglePlayer");
        game.Wait(1);

        // The target sits 0.16 off the origin at basket height. Scoring 2 with a hard hit heard
        // before the soft one is what marks a rim touch.
        Play.Find<Ball>().AddForceToBall(new Vector3(-0.16f, 3.05f, 0));
        game.WaitShotEnd();

        Assert.Equal(2, Play.Points(0));
        Assert.Contains("BallHardHit, BallSoftHit", game.Screen());
    }

    [Fact]
    public void AMissedShotEndsAndTheNextShotBegins()
    {
        var game = Play.Match("SinglePlayer");
        var spot = Play.Element("Character0").transform.position;

        // The swipe throws the ball and locks the input; Miss sends it where it cannot score.
        game.Execute("swipe 100");
        game.Miss();

        var next = Play.Element("Character0").transform.position;
        // A missed shot moves the player at least 1.5 units to a new spot.
        Assert.True(Vector3.Distance(spot, next) >= 1.5f);
        Assert.Equal(0, Play.Points(0));
        Assert.False(Play.Shown("Ball0"));
        Assert.Equal(0f, Play.Value("Swipe"));
        // For a next spot at (-3, 0, -2), the offset is (-4 - 2 * 1.2, 2, -2 * 1.2) = (-6.4, 2,
        // -2.4).
        Assert.Contains("camera follow offset " + new Vector3(-4 - Mathf.Abs(next.z) * 1.2f, 2, next.z * 1.2f), game.Screen());
        // This throw succeeds only if the miss has unlocked the input again.
        game.Execute("swipe 300");
        Assert.True(Play.Shown("Ball0"));
    }

    [Fact]
    public void TheBackboardBonusIsAddedOnlyWhenTheBoardIsHit()
    {
        var game = Play.Match("SinglePlayer");
        // Misses are repeated until the Bonus label shows, and its number is read without the
        // leading plus, so "+4" gives 4.
        int WaitForBonus()
        {
            while (!Play.Shown("Bonus"))
                game.Miss();
            return int.Parse(Play.Text("Bonus").TrimStart('+'));
        }

        // The first bonus is passed over, so this perfect shot, which does not hit the board,
        // scores a plain 3.
        WaitForBonus();
        game.SwipeAt("PerfectMark");
        Assert.Equal(3, Play.Points(0));

        int bonus = WaitForBonus();
        game.Execute("swipe " + Mathf.RoundToInt(Play.Value("BackboardMark") * 1000));
        game.WaitShotEnd();
        // The board shot is worth the normal 3 plus the shown bonus, on top of the earlier 3.
        Assert.Equal(3 + 3 + bonus, Play.Points(0));
        Assert.Contains("ScoreBackboardPoint", game.Screen());
    }

    [Fact]
    public void FireballModeDoublesPointsAndEndsAfterItsDuration()
    {
        var game = Play.Match("SinglePlayer");

        game.SwipeAt("PerfectMark");
        Assert.False(Play.Shown("FireballBar"));
        // A single perfect shot does not start fireball mode; the second one does.
        game.SwipeAt("PerfectMark");
        Assert.True(Play.Shown("FireballBar"));
        Assert.True(Play.Element("Effect_Fire0").activeSelf);
        Assert.InRange(Play.Value("FireballBar"), 0.01f, 0.99f);

        game.SwipeAt("PerfectMark");
        // The third shot counts double: 3 + 3 + 6 = 12.
        Assert.Equal(12, Play.Points(0));
        // Seven seconds outlast the mode, which hides the bar and the fire effect.
        game.Wait(7);
        Assert.False(Play.Shown("FireballBar"));
        Assert.False(Play.Element("Effect_Fire0").activeSelf);
    }

    [Fact]
    public void AMissEndsFireballModeAtOnce()
    {
        var game = Play.Match("SinglePlayer");
        game.SwipeAt("PerfectMark");
        game.SwipeAt("PerfectMark");

        game.Miss();

        Assert.False(Play.Shown("FireballBar"));
        game.SwipeAt("PerfectMark");
        // Once the miss ends the mode, the next perfect shot is not doubled: 3 + 3 + 3 = 9.
        Assert.Equal(9, Play.Points(0));
    }

    [Fact]
    public void TheFrameRateIsShown()
    {
        Play.Match("SinglePlayer");

        Assert.Equal("FPS: 60", Play.Text("FPS"));
    }

    [Fact]
    public void EveryBallHiddenOrNotCollidesWithTheNet()
    {
        Play.Match("VersusAI");

        // Each sphere collider pair on the net's Cloth is reduced to its first collider.
        var colliders = Play.Find<Cloth>().sphereColliders.Select(pair => pair.first).ToArray();

        Assert.Equal(2, colliders.Length);
        // FindObjectsOfTypeAll also returns inactive balls, so hidden balls must be registered
        // with the net as well.
        foreach (var ball in Resources.FindObjectsOfTypeAll<Ball>())
            Assert.Contains(ball.GetComponent<SphereCollider>(), colliders);
    }
}
