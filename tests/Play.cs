using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>Drives the example's game through its own commands and reads what the screen shows.</summary>
public static class Play
{
    /// <summary>A PlayerPrefs file of its own, so no test sees another's settings or highscore.</summary>
    public static string NewPrefs() => Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

    public static Game Start(string prefsPath = null) => new Game(prefsPath ?? NewPrefs());

    public static Game Match(string scene, string prefsPath = null)
    {
        var game = Start(prefsPath);
        game.Execute("click " + scene);
        return game;
    }

    public static T Find<T>() where T : Object => Resources.FindObjectsOfTypeAll<T>().First();

    public static GameObject Element(string name) => Resources.FindObjectsOfTypeAll<Transform>().First(t => t.name == name).gameObject;

    public static bool Shown(string name) => Element(name).activeInHierarchy;

    public static string Text(string name) => Element(name).GetComponent<TextMeshProUGUI>().text;

    public static float Value(string name) => Element(name).GetComponent<Slider>().value;

    public static int Points(int id) => int.Parse(Text("Points" + id));

    /// <summary>Swipes at a mark of the swipe bar, then waits until the ball is back in hand.</summary>
    public static string SwipeAt(this Game game, string mark)
    {
        string screen = game.Execute("swipe " + Mathf.RoundToInt(Value(mark) * 1000 * UI_Scaler.ScreenScaleFactor));
        game.WaitShotEnd();
        return screen;
    }

    /// <summary>
    /// A sure miss, whatever the random draws: sends the ball, as ShootBall does, at the ground
    /// halfway between the shooter and the hoop, then waits until it is back in hand.
    /// </summary>
    public static void Miss(this Game game, int id = 0)
    {
        var ball = Element("Ball" + id);
        ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
        ball.GetComponent<Ball>().AddForceToBall(Element("Character" + id).transform.position * 0.5f);
        game.WaitShotEnd(id);
    }

    public static void WaitShotEnd(this Game game, int id = 0)
    {
        for (int i = 0; i < 60 && Element("Ball" + id).activeSelf; i++)
            game.Wait(0.1f);
    }

    public static object Call(object target, string method, params object[] args) =>
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);

    public static object Field(object target, string field) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
}
