using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Some methods for animation GUI using LeanTween
/// </summary>
public static class LeanTweenUtility
{
    /// <summary>
    /// Animation of opening GUI elements
    /// </summary>
    public static void OpenUI(GameObject gameObject)
    {
        // Starting from zero scale before activation keeps the element from showing at full size
        // for one frame.
        gameObject.transform.localScale = Vector3.zero;
        gameObject.SetActive(true);
        // Time scale is ignored so panels still open while the game is paused with a time scale of
        // zero.
        LeanTween.scale(gameObject, Vector3.one, 0.5f).setIgnoreTimeScale(true);
    }

    /// <summary>
    /// Animation for the appearance of buttons in the main menu
    /// </summary>
    public static void OpenButton(GameObject gameObject)
    {
        gameObject.transform.localScale = Vector3.zero;
        gameObject.SetActive(true);
        LeanTween.scale(gameObject, Vector3.one, 0.5f).setIgnoreTimeScale(true).setOnComplete(() =>
        {
            // The button is only enabled once it has fully appeared, so it cannot be pressed while
            // still growing.
            gameObject.GetComponent<Button>().enabled = true;
        });
    }

    /// <summary>
    /// Animation for closing GUI elements
    /// </summary>
    public static void CloseUI(GameObject gameObject)
    {
        gameObject.transform.localScale = Vector3.one;
        LeanTween.scale(gameObject, Vector3.zero, 0.5f).setIgnoreTimeScale(true).setOnComplete(() =>
        {
            // The object is only deactivated after the shrink finishes, otherwise the animation
            // would not be seen.
            gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Animation for disappearance of main menu buttons
    /// </summary>
    public static void CloseButton(GameObject gameObject)
    {
        gameObject.transform.localScale = Vector3.one;
        // The button is disabled at once so it cannot be pressed again while shrinking.
        gameObject.GetComponent<Button>().enabled = false;
        LeanTween.scale(gameObject, Vector3.zero, 0.5f).setIgnoreTimeScale(true).setOnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Animation of scaling up and down
    /// </summary>
    /// <param name="gameObject">GUI element that will be animated</param>
    /// <param name="scaleTo">Scale value in this animation</param>
    public static void ScaleUpAndDown(GameObject gameObject, Vector3 scaleTo)
    {
        // This ping-pong loops without end and follows the time scale, so it stops while paused.
        LeanTween.scale(gameObject, scaleTo, 0.5f).setLoopPingPong();
    }

    /// <summary>
    /// Animation of scaling up and down
    /// </summary>
    /// <param name="gameObject">GUI element that will be animated</param>
    /// <param name="scaleTo">Scale value in this animation</param>
    /// <param name="ignoreTimeScale">If true, the animation will run regardless of the time scale</param>
    public static void ScaleUpAndDown(GameObject gameObject, Vector3 scaleTo, bool ignoreTimeScale)
    {
        LeanTween.scale(gameObject, scaleTo, 0.5f).setIgnoreTimeScale(ignoreTimeScale).setLoopPingPong();
    }
}
