/*
 * Shows the player-versus-AI result screen as a menu state. Enter reads both scores from the
 * shared stats asset, prints them and saves a new Highscore if the player's score beats it. It
 * then activates the victory, draw or lose image by comparing the scores, opens the panel and
 * pulses the active image. Exit cancels those tweens and restores time scale, and both scene
 * buttons call Exit before loading.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

namespace StateMachineMenu
{

    public class Reward2PState : StateMenu
    {
        [SerializeField] private GameObject RewardMenu;
        [SerializeField] private TextMeshProUGUI TextPoint, TextPointAI;
        [SerializeField] private GameObject VictoryImage, DrawImage, LoseImage;
        [SerializeField] private SO_Stats Stats;

        public override void Init(MenuCtrl parent)
        {

            base.Init(parent);
        }
        public override void Enter()
        {
            SetTextsPoints();

            LeanTweenUtility.OpenUI(RewardMenu);

            // The first active image in victory, draw, lose order is the one that pulses.
            if (VictoryImage.activeInHierarchy)
                LeanTweenUtility.ScaleUpAndDown(VictoryImage, Vector3.one * 0.6f, true);
            else if (DrawImage.activeInHierarchy)
                LeanTweenUtility.ScaleUpAndDown(DrawImage, Vector3.one * 0.6f, true);
            else if (LoseImage.activeInHierarchy)
                LeanTweenUtility.ScaleUpAndDown(LoseImage, Vector3.one * 0.6f, true);
        }

        public override void CaptureInput()
        {
        }

        public override void Update()
        {
        }

        public override void FixedUpdate()
        {
        }

        public override void ChangeState()
        {
        }

        public override void Exit()
        {
            // All three are cancelled because any one of them may be pulsing.
            LeanTween.cancel(VictoryImage);
            LeanTween.cancel(DrawImage);
            LeanTween.cancel(LoseImage);

            Time.timeScale = 1f;
        }
        private void SetTextsPoints()
        {
            int point = Stats.Points;
            int pointAI = Stats.AIPoints;

            TextPoint.text = "Score: " + point.ToString();
            // Saves when the key is absent or beaten. For example, a stored 40 and a score of 55
            // saves 55, while a tie leaves the stored value unchanged.
            if (!PlayerPrefs.HasKey("Highscore") || PlayerPrefs.GetInt("Highscore") < point)
            {
                PlayerPrefs.SetInt("Highscore", point);
            }
            TextPointAI.text = "AI Score: " + pointAI.ToString();

            // For example, 10 against 10 shows the draw image, and 8 against 12 shows lose.
            if (point > pointAI)
                VictoryImage.SetActive(true);
            else if (point == pointAI)
                DrawImage.SetActive(true);
            else
                LoseImage.SetActive(true);

        }

        public void ChangeScene(string nameScene)
        {
            // Exit runs first so tweens stop and time scale is back to 1 before the scene changes.
            Exit();
            SceneHandler.Instance.ChangeScene(nameScene);
        }

        public void ReloadScene()
        {
            Exit();
            SceneHandler.Instance.ChangeScene(SceneManager.GetActiveScene().name);
        }
    }
}
