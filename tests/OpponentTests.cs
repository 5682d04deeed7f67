/*
 * Tests of the AI opponent in a VersusAI match: when it shoots, which target it aims at for a
 * bonus, when its AI_Behaviour profile is switched by the score gap, and how far apart the two
 * shot positions are kept. Private members are reached through Play.Call and Play.Field.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class OpponentTests
{
    [Fact]
    public void TheAIShootsOnItsOwnAfterAWait()
    {
        var game = Play.Match("VersusAI");
        var spot = Play.Element("Character1").transform.position;
        Assert.False(Play.Shown("Ball1"));

        // The first wait starts with the scene, before the transition ends; the next one when the
        // AI's shot ends, within the last step of WaitShotEnd.
        for (int i = 0; i < 60 && !Play.Shown("Ball1"); i++)
            game.Wait(0.1f);
        game.WaitShotEnd(1);
        Assert.NotEqual(spot, Play.Element("Character1").transform.position);
        // The profile of the next wait, which the score gap may have changed.
        var profile = Play.Find<AI_Swipe>().AI_Behaviour;

        // Counts in steps of 0.1 until the AI's ball shows, at most to about 6; with a profile
        // range of (1, 3), the check below passes for any count from 0.8 to 3.6.
        float waited = 0;
        while (!Play.Shown("Ball1") && waited < 6)
        {
            game.Wait(0.1f);
            waited += 0.1f;
        }

        Assert.InRange(waited, profile.RangeWaitingTimeBeforeShootInSeconds.x - 0.2f, profile.RangeWaitingTimeBeforeShootInSeconds.y + 0.6f);
    }

    [Fact]
    public void TheAIAimsAtTheBoardWhenItHasABonus()
    {
        var game = Play.Match("VersusAI");
        var ai = Play.Find<AI_Swipe>();
        var player = Resources.FindObjectsOfTypeAll<PlayerController>().First(p => p.GetIDPlayer() == 1);
        // A fresh profile replaces the scene's one, and record keeps the last swipe value the AI
        // reports.
        ai.AI_Behaviour = ScriptableObject.CreateInstance<AI_Behaviour>();
        float swiped = 0;
        AI_Swipe.OnAISwipeEnd record = (id, value) => swiped = value;
        AI_Swipe.onAISwipeEnd += record;

        // With a bonus of 3 the AI must swipe the board value, with 0 the perfect value.
        foreach (var (bonus, expected) in new[] { (3, player.GetBackboardShotSwipeValue()), (0, player.GetPerfectShotSwipeValue()) })
        {
            Play.Call(ai, "ChangeTargetShot", 1, bonus);
            Play.Call(ai, "StartShotCoroutine", 1);
            game.Wait(0.05f);
            Assert.Equal(expected, swiped);
        }
        AI_Swipe.onAISwipeEnd -= record;
    }

    [Fact]
    public void TheProfileChangesOnlyWhenTheGapIsAboveTheThreshold()
    {
        Play.Match("VersusAI");
        var ai = Play.Find<AI_Swipe>();
        var challenge = Play.Find<AI_ChallengeMode>();
        var baseProfile = ai.AI_Behaviour;
        var more = Play.Field(challenge, "MoreChallenging");
        var less = Play.Field(challenge, "LessChallenging");

        // The totals that PointHandler.onPlayerTotalPointsChange hands on; the threshold is 5.
        foreach (var (id, total, expected) in new[] { (0, 5, baseProfile), (0, 6, more), (1, 1, baseProfile), (1, 12, less), (1, 11, baseProfile) })
        {
            // The rows run in order and each total stands until the same id changes it: user 5
            // against AI 0 is a gap of 5, not above the threshold, so the base stays; user 6 gives
            // more; AI 1 makes the gap 5 again; AI 12 leads by 6, giving less; AI 11 brings it
            // back to 5.
            Play.Call(challenge, "UpdatePoints", id, total);
            Assert.Same(expected, ai.AI_Behaviour);
        }
    }

    [Fact]
    public void PlayersAreNeverPlacedTooClose()
    {
        Play.Match("VersusAI");
        var positions = Play.Find<ShotPositionManager>();

        for (int i = 0; i < 50; i++)
        {
            // i % 2 moves the user and the AI in turn, fifty times in all.
            Play.Call(positions, "CalculateNewShotPosition", i % 2);
            var user = Play.Element("Character0").transform.position;
            var ai = Play.Element("Character1").transform.position;
            Assert.True(Vector3.Distance(user, ai) >= 1.5f);
        }
    }
}
