using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneHandler : MonoBehaviour
{
    public static SceneHandler Instance;

    [SerializeField] private GameObject TransitionPanel;
    [SerializeField] private float TransitionTimeInSeconds = 0.5f;

    public delegate void OnTransitionStart();
    public static event OnTransitionStart onTransitionStart;

    public delegate void OnTransitionEnd();
    public static event OnTransitionEnd onTransitionEnd;

    /// <summary>
    /// Each scene holds its own handler, so the one of the running scene replaces the last.
    /// </summary>
    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Opening transition: the panel shrinks away, then the scene is ready to play.
    /// </summary>
    private void Start()
    {
        TransitionPanel.transform.localScale = Vector3.one;
        TransitionPanel.SetActive(true);
        LeanTween.scale(TransitionPanel, Vector3.zero, TransitionTimeInSeconds).setIgnoreTimeScale(true).setOnComplete(() =>
        {
            TransitionPanel.SetActive(false);

            if (onTransitionEnd != null)
                onTransitionEnd();
        });
    }

    public void ChangeScene(string nameScene)
    {
        if (onTransitionStart != null)
            onTransitionStart();

        // Closing transition: the panel covers the screen before the scene is replaced. The time
        // scale is ignored, as the menus call this while the game is paused.
        TransitionPanel.transform.localScale = Vector3.zero;
        TransitionPanel.SetActive(true);
        LeanTween.scale(TransitionPanel, Vector3.one, TransitionTimeInSeconds).setIgnoreTimeScale(true).setOnComplete(() =>
        {
            SceneManager.LoadScene(nameScene);
        });
    }
}
