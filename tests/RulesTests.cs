/*
 * Tests of the shot rules: the perfect and backboard windows of PlayerController, when
 * CollisionHandler counts a score or a miss, the CanvasScaler factor and the no-start zone for
 * touches, and the lock that blocks a swipe during the user's shot.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;

public class RulesTests
{
    [Fact]
    public void ThePerfectWindowWinsOverTheBackboardWindowAndAnythingElseIsAnError()
    {
        Play.Match("SinglePlayer");
        var player = Play.Find<PlayerController>();
        var ball = Play.Find<Ball>();
        // Windows of ±0.05 around 0.5 and ±0.048 around 0.52 overlap.
        Play.Call(player, "ChangePosition", 0, new Vector3(-3, 0, 0), 0.5f, 0.52f);

        // 0.54 lies in both windows, 0.45 to 0.55 and 0.472 to 0.568, so the perfect one must win;
        // 0.56 lies only in the board window; 0.8 lies in neither.
        Play.Call(player, "EndSlider", 0, 0.54f);
        Assert.Equal(0f, Play.Field(player, "_error"));
        Assert.False((bool)Play.Field(ball, "_isBackboardShot"));

        Play.Call(player, "EndSlider", 0, 0.56f);
        Assert.Equal(0f, Play.Field(player, "_error"));
        Assert.True((bool)Play.Field(ball, "_isBackboardShot"));

        Play.Call(player, "EndSlider", 0, 0.8f);
        Assert.Equal(0.9f, (float)Play.Field(player, "_error"), 4);

        // A controller without a character aims a board shot at the board's own point.
        var noCharacter = new GameObject("NoCharacter").AddComponent<PlayerController>();
        // Start is called by hand because the player loop runs Start only inside a frame.
        Play.Call(noCharacter, "Start");
        Play.Call(noCharacter, "ChangePosition", 0, new Vector3(-3, 0, 0), 0.5f, 0.52f);
        Play.Call(noCharacter, "EndSlider", 0, 0.56f);
        Assert.Equal(Play.Element("BackboardTarget").transform.position, Play.Field(noCharacter, "_targetPosition"));
    }

    [Fact]
    public void OnlyABallComingDownFromAboveScoresAndOnlyAMissEndsWithoutScoring()
    {
        var game = Play.Match("SinglePlayer");
        var handler = Play.Find<CollisionHandler>();
        var ball = Play.Find<Ball>().gameObject;
        int scored = 0, missed = 0;
        CollisionHandler.OnScorePoint score = (id, perfect, backboard) => scored++;
        CollisionHandler.OnShotEndWithoutScoring miss = id => missed++;
        CollisionHandler.onScorePoint += score;
        CollisionHandler.onShotEndWithoutScoring += miss;
        void Touch(string detector, float y)
        {
            ball.transform.position = new Vector3(0, y, 0);
            Play.Call(handler, "HandleCollision", ball, Play.Element(detector).GetComponent<CollisionDetector>());
        }

        // Only the check touched at 3.4 and then the net at 2.6 scores; the check at 3.2, or the
        // net at 2.9, must score nothing.
        Touch("Net", 2.6f);
        Touch("CheckScorePoint", 3.2f);
        Touch("Net", 2.6f);
        Assert.Equal(0, scored);
        Touch("CheckScorePoint", 3.4f);
        Touch("Net", 2.9f);
        Assert.Equal(0, scored);
        Touch("Net", 2.6f);
        Assert.Equal(1, scored);
        // The first Ground touch after the score must not count as a miss; the second one must.
        Touch("Ground", 0);
        Assert.Equal(0, missed);
        Touch("Ground", 0);
        Assert.Equal(1, missed);

        CollisionHandler.onScorePoint -= score;
        CollisionHandler.onShotEndWithoutScoring -= miss;
    }

    [Fact]
    public void TheUIScaleFollowsTheScreenAndScalesTheNoStartZone()
    {
        var game = Play.Match("SinglePlayer");
        var touch = Play.Find<PlayerInput>().actions["TouchScreen"];

        // Both factors equal the screen height over 1920: 1080 / 1920 = 0.5625 and 3840 / 1920 =
        // 2.
        game.Execute("screen 1280 1080");
        Assert.Equal(0.5625f, Play.Find<CanvasScaler>().scaleFactor, 4);
        game.Execute("screen 2160 3840");
        Assert.Equal(2f, Play.Find<CanvasScaler>().scaleFactor);

        // The zone is 300 pixels at scale 1, so 600 here.
        foreach (var (start, swiped) in new[] { (3840 - 500, false), (3840 - 700, true) })
        {
            // Screen y grows upward, so 3840 - 500 starts 500 pixels below the top, inside the
            // 600-pixel zone, and 3840 - 700 starts outside it.
            touch.Press(new Vector2(1080, start));
            touch.Move(new Vector2(1080, start + 100));
            game.Wait(0.1f);
            touch.Release();
            Assert.Equal(swiped, Play.Value("Swipe") > 0);
        }
        // The last, accepted touch moved 100 pixels and must give a swipe of 0.05.
        Assert.Equal(0.05f, Play.Value("Swipe"), 4);
    }

    [Fact]
    public void NoSwipeStartsUntilTheUsersShotHasEnded()
    {
        var game = Play.Match("SinglePlayer");

        // The second swipe comes during the first shot and must be ignored, leaving 0.3.
        game.Execute("swipe 300");
        game.Execute("swipe 500");
        Assert.Equal(0.3f, Play.Value("Swipe"), 3);

        // Once the shot has ended a new swipe must be taken again.
        game.WaitShotEnd();
        game.Execute("swipe 500");
        Assert.Equal(0.5f, Play.Value("Swipe"), 3);
    }
}
