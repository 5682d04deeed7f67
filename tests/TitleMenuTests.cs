/*
 * Tests check the title scene: the menu opens in its main state with four buttons, Exit quits the
 * game, and an unregistered state leaves the menu unchanged. The assembly attribute runs the tests
 * one after another.
 */
using StateMachineMenu;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TitleMenuTests
{
    [Fact]
    public void StartsOnTheTitleSceneWithItsMenu()
    {
        var screen = Play.Start().Screen();

        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(typeof(MainMenuState), Play.Find<MenuCtrl>().GetState());
        foreach (var button in new[] { "SinglePlayer", "VersusAI", "Options", "Exit" })
            Assert.Contains(button + " [button]", screen);
    }

    [Fact]
    public void ExitEndsTheGame()
    {
        var game = Play.Start();

        Assert.Contains("has quit", game.Execute("click Exit"));
        Assert.True(game.HasQuit);
    }

    [Fact]
    public void AnUnregisteredStateKeepsTheMenuWhereItIs()
    {
        Play.Start();
        var menu = Play.Find<MenuCtrl>();

        // The menu has no IdleState registered, so it must keep its current state and stay shown.
        menu.SetState(typeof(IdleState));

        Assert.Equal(typeof(MainMenuState), menu.GetState());
        Assert.True(Play.Shown("TitleMenu"));
    }
}
