/*
 * Tests of the menu flow, driven through whole matches with the Play helper, that check MenuCtrl's
 * state, shown texts and panels, the time scale and saved prefs. Each test opens a scene with
 * Play.Match or Play.Start, acts with swipes, clicks and waits, then asserts on MenuCtrl.GetState,
 * Play.Text and Play.Shown. The tests that need saved values make their own prefs file with
 * Play.NewPrefs and hand the same path to a second Match or Start, so the second half sees what
 * the first half stored.
 */
using StateMachineMenu;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    [Fact]
    public void TheMatchEndsIntoTheResultAndTheHighscoreIsKeptAcrossRestarts()
    {
        string prefs = Play.NewPrefs();
        // A swipe at the perfect mark is expected to score 3, and the wait of 60 must run the
        // match clock out, as the Time text of 0 below shows.
        var game = Play.Match("SinglePlayer", prefs);
        game.SwipeAt("PerfectMark");
        game.Wait(60);

        Assert.Equal(typeof(RewardState), Play.Find<MenuCtrl>().GetState());
        // The result screen must hold time still at scale 0.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("0", Play.Text("Time"));
        Assert.Equal("Score: 3", Play.Text("Score"));
        Assert.Equal("Highscore: 3", Play.Text("Highscore"));
        Assert.True(Play.Shown("NewHighscore"));

        // The program starts again; the same score is not a new highscore.
        game = Play.Match("SinglePlayer", prefs);
        game.SwipeAt("PerfectMark");
        game.Wait(60);
        Assert.Equal("Highscore: 3", Play.Text("Highscore"));
        Assert.False(Play.Shown("NewHighscore"));
    }

    [Fact]
    public void TheVersusResultShowsBothScoresAndWhoWon()
    {
        var game = Play.Match("VersusAI");
        game.Wait(61);

        // The points are read after the match, so the expected texts and the one result panel
        // follow whatever the AI scored instead of a fixed number.
        int user = Play.Points(0), ai = Play.Points(1);
        Assert.Equal(typeof(Reward2PState), Play.Find<MenuCtrl>().GetState());
        Assert.Equal("Score: " + user, Play.Text("Score"));
        Assert.Equal("AI Score: " + ai, Play.Text("AIScore"));
        Assert.Equal(user > ai, Play.Shown("Victory"));
        Assert.Equal(user == ai, Play.Shown("Draw"));
        Assert.Equal(user < ai, Play.Shown("Lose"));

        // Leaving the result must load the Menu scene and give time back its scale of 1.
        game.Execute("click Title");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void EqualScoresAreADraw()
    {
        Play.Match("VersusAI");
        // Stats is set through reflection to a tie of 4 to 4, and the state is switched directly,
        // with no match played, so only the draw rule is tested.
        var stats = (SO_Stats)Play.Field(Play.Find<PointHandler>(), "Stats");
        stats.Points = stats.AIPoints = 4;

        Play.Find<MenuCtrl>().SetState(typeof(Reward2PState));

        Assert.True(Play.Shown("Draw"));
        Assert.False(Play.Shown("Victory") || Play.Shown("Lose"));
    }

    [Fact]
    public void ThePauseMenuStopsTimeThenResumesRestartsOrExits()
    {
        var game = Play.Match("SinglePlayer");
        game.SwipeAt("PerfectMark");

        // While paused the Time text must read the same after two seconds of waiting.
        game.Execute("click MenuButton");
        string time = Play.Text("Time");
        game.Wait(2);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Play.Shown("PauseMenu"));
        Assert.Equal(time, Play.Text("Time"));

        game.Execute("click Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Play.Shown("PauseMenu"));

        game.Execute("click MenuButton");
        // Restart must reload SinglePlayer with 0 points and time running again.
        game.Execute("click Restart");
        Assert.Equal("SinglePlayer", SceneManager.GetActiveScene().name);
        Assert.Equal(0, Play.Points(0));
        Assert.Equal(1, Time.timeScale);

        game.Execute("click MenuButton");
        game.Execute("click Exit");
        Assert.True(game.HasQuit);
    }

    [Fact]
    public void TheEndOfTheGameWinsOverAnyOpenMenu()
    {
        var game = Play.Match("SinglePlayer");
        var menu = Play.Find<MenuCtrl>();
        game.Execute("click MenuButton");
        game.Execute("click Options");
        Assert.Equal(typeof(OptionState), menu.GetState());

        // EndGame is called while the options screen is open; the short wait lets frames run so
        // that the switch to the result can take place.
        Play.Call(menu, "EndGame");
        game.Wait(0.1f);

        Assert.Equal(typeof(RewardState), menu.GetState());
        Assert.True(Play.Shown("ResultPanel"));
    }

    [Fact]
    public void OptionsAreSavedAppliedAndReset()
    {
        string prefs = Play.NewPrefs();
        var game = Play.Start(prefs);
        game.Execute("click Options");
        game.Execute("click Music");
        game.Execute("click Sound");

        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.Contains("music stopped", game.Screen());
        game.Execute("click Back");
        Assert.DoesNotContain("SceneTransition", game.Execute("click SinglePlayer"));

        // The second Start with the same prefs file must keep the music stopped and show the saved
        // option labels.
        game = Play.Start(prefs);
        Assert.Contains("music stopped", game.Screen());
        game.Execute("click Options");
        Assert.Contains("Music: [on]", game.Screen());
        Assert.Contains("Sound: [off]", game.Screen());

        // Reset must remove Highscore and set Music and Sound back to 1.
        PlayerPrefs.SetInt("Highscore", 12);
        var screen = game.Execute("click Reset");
        Assert.False(PlayerPrefs.HasKey("Highscore"));
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Contains("Music: [off]", screen);
        Assert.Contains("Sound: [on]", screen);
        Assert.Contains("music playing", screen);
        game.Execute("click Back");
        Assert.True(Play.Shown("TitleMenu"));
    }
}
