using TMPro;
using UnityEngine;

/// <summary>
/// Displays FPS value on screen during the game
/// </summary>
public class FPSCounter : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI TextFPS;

    /// <summary>
    /// Coroutine to update the value of FPS
    /// </summary>
    /// <returns></returns>
    private System.Collections.IEnumerator FramesPerSecond()
    {
        while(true)
        {
            // Updating five times a second keeps the text readable and avoids rebuilding it every
            // frame.
            yield return new WaitForSeconds(0.2f);
            // This is the average since startup, not the current rate, so short drops barely show
            // after a long session.
            TextFPS.text = "FPS: " + Mathf.RoundToInt(Time.frameCount / Time.time);
        }
    }

    private void Start()
    {
        StartCoroutine(FramesPerSecond());
    }
}
