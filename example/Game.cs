// The host's part, in place of Unity: registers the scenes, runs the player loop, plays the touch
// screen and the clicks, and shows the screen as text.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    public partial class Game
    {
        /// <summary>Frames of a swipe's move; each moves the finger by an equal part.</summary>
        private const int SwipeFrames = 8;

        public bool HasQuit { get; private set; }

        /// <summary>Starts on the title scene; prefsPath sets where PlayerPrefs are kept.</summary>
        public Game(string prefsPath = null)
        {
            PlayerLoop.Reset();
            AudioSource.played.Clear();
            if (prefsPath != null)
                PlayerPrefs.FilePath = prefsPath;
            UnityEngine.Screen.SetResolution(1080, 1920, false);
            CreateAssets();
            SceneManager.RegisterScene("Menu", BuildMenu);
            SceneManager.RegisterScene("SinglePlayer", () => BuildMatch(false));
            SceneManager.RegisterScene("VersusAI", () => BuildMatch(true));
            SceneManager.LoadScene("Menu");
            Wait(1f);
        }

        public void Wait(float seconds)
        {
            for (int i = 0; i < Mathf.RoundToInt(seconds / PlayerLoop.FrameTime) && !HasQuit; i++)
                HasQuit = !PlayerLoop.RunFrame();
        }

        /// <summary>Runs one command and returns what it says, then the screen.</summary>
        public string Execute(string line)
        {
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string command = words.Length > 0 ? words[0].ToLowerInvariant() : "";
            float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : float.NaN).ToArray();
            string message;
            if (command == "quit" && words.Length == 1)
            {
                HasQuit = true;
                return "Bye.";
            }
            else if (command == "click" && words.Length == 2)
                message = Click(words[1]);
            else if (command == "swipe" && numbers.Length == 1 && !float.IsNaN(numbers[0]))
                message = Swipe(numbers[0]);
            else if (command == "wait" && numbers.Length == 1 && numbers[0] >= 0)
            {
                Wait(numbers[0]);
                message = null;
            }
            else if (command == "screen" && numbers.Length == 2 && numbers.All(n => n >= 1 && n == Mathf.RoundToInt(n)))
            {
                UnityEngine.Screen.SetResolution((int)numbers[0], (int)numbers[1], false);
                Wait(PlayerLoop.FrameTime);
                message = null;
            }
            else
                return "Unknown command or bad number: " + line + "\nCommands: swipe PIXELS | wait SECONDS | click NAME | screen W H | quit";
            return (message == null ? "" : message + "\n") + (HasQuit ? "The game has quit." : Screen());
        }

        /// <summary>Touches low on the screen, moves up, holds still, lifts.</summary>
        private string Swipe(float pixels)
        {
            var touch = Object.FindObjectOfType<PlayerInput>()?.actions["TouchScreen"];
            if (touch == null)
                return "There is nothing to swipe in this scene.";
            var start = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height * 0.1f);
            touch.Press(start);
            for (int i = 1; i <= SwipeFrames; i++)
            {
                touch.Move(start + new Vector2(0, pixels * i / SwipeFrames));
                Wait(PlayerLoop.FrameTime);
            }
            Wait(PlayerLoop.FrameTime);
            touch.Release();
            Wait(0.5f);
            return null;
        }

        private string Click(string name)
        {
            var shown = Object.FindObjectsOfType<Behaviour>().Where(b => b.enabled && b.name.Equals(name, StringComparison.OrdinalIgnoreCase));
            var toggle = shown.OfType<Toggle>().FirstOrDefault();
            var button = shown.OfType<Button>().FirstOrDefault();
            if (toggle != null)
                toggle.isOn = !toggle.isOn;
            else if (button != null)
                button.onClick.Invoke();
            else
                return "No button or toggle " + name + " on the screen.";
            Wait(1f);
            return null;
        }

        public string Screen()
        {
            var screen = new StringBuilder();
            var canvas = Object.FindObjectOfType<CanvasScaler>();
            screen.AppendLine($"== {SceneManager.GetActiveScene().name} | {Time.time:0.00} s{(Time.timeScale == 0 ? " (paused)" : "")} | screen {UnityEngine.Screen.width}x{UnityEngine.Screen.height}, UI scale {canvas?.scaleFactor:0.00} ==");
            if (canvas != null)
                Describe(canvas.transform, "", screen);

            var world = Object.FindObjectsOfType<Transform>().Where(t => t.name.StartsWith("Effect")).Select(t => t.name).ToList();
            if (world.Count > 0)
                screen.AppendLine("effects: " + string.Join(", ", world));
            foreach (var character in Object.FindObjectsOfType<Character>())
                screen.AppendLine($"{character.name} at {character.transform.position}");
            foreach (var ball in Object.FindObjectsOfType<Ball>())
                screen.AppendLine($"{ball.name} flying at {ball.transform.position}");
            var transposer = Object.FindObjectOfType<CinemachineVirtualCamera>()?.GetCinemachineComponent<CinemachineTransposer>();
            if (transposer != null)
                screen.AppendLine("camera follow offset " + transposer.m_FollowOffset);
            var music = Object.FindObjectsOfType<MusicHandler>().Select(m => m.GetComponent<AudioSource>()).FirstOrDefault();
            screen.AppendLine("music " + (music != null && music.isPlaying ? "playing" : "stopped") + " | sounds: " + string.Join(", ", AudioSource.played));
            AudioSource.played.Clear();
            return screen.ToString().TrimEnd();
        }

        /// <summary>Each shown UI element under parent, with its text or value.</summary>
        private static void Describe(Transform parent, string indent, StringBuilder screen)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                var element = parent.GetChild(i).gameObject;
                if (!element.activeSelf)
                    continue;
                string shown = element.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI text ? $": \"{text.text}\""
                    : element.GetComponent<Slider>() is Slider slider ? $": {slider.value:0.000}"
                    : element.GetComponent<Toggle>() is Toggle toggle ? $": [{(toggle.isOn ? "on" : "off")}]"
                    : element.GetComponent<Button>() is Button button ? (button.enabled ? " [button]" : " (button, not yet clickable)")
                    : "";
                screen.AppendLine(indent + element.name + shown);
                Describe(element.transform, indent + "  ", screen);
            }
        }
    }
}
