/*
 * Shows the end-of-game score screen as a menu state. Init caches the highscore text's first child
 * as a new-highscore badge. Enter fills the score and highscore texts, shows the badge only when
 * this score set a new record, opens both panels and pulses the highscore text while the badge is
 * visible. Exit cancels the tweens and restores normal time scale.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace StateMachineMenu
{

    public class RewardState : StateMenu
    {
        [SerializeField] private GameObject panelMenu, RewardMenu;
        [SerializeField] private TextMeshProUGUI TextPoint, TextHighscore;
        [SerializeField] private SO_Stats Stats;

        private GameObject _newHighscoreImage;

        public override void Init(MenuCtrl parent)
        {
            base.Init(parent);
            // TextHighscore must have at least one child, since its first child is used as the
            // badge.
            _newHighscoreImage = TextHighscore.transform.GetChild(0).gameObject;

        }
        public override void Enter()
        {
            SetTextsPoints();

            LeanTweenUtility.OpenUI(panelMenu);
            LeanTweenUtility.OpenUI(RewardMenu);

            // This check follows SetTextsPoints, so it reflects the badge state just set for this
            // score.
            if (_newHighscoreImage.activeInHierarchy)
                LeanTweenUtility.ScaleUpAndDown(TextHighscore.gameObject, Vector3.one * 0.6f, true);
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
            LeanTween.cancel(TextHighscore.gameObject);
            LeanTween.cancel(_newHighscoreImage);
            
            Time.timeScale = 1f;
        }
        private void SetTextsPoints()
        {
            int point = Stats.Points;
            TextPoint.text = "Score: " + point.ToString();

            bool isNewHighscore = false;
            if (!PlayerPrefs.HasKey("Highscore") || PlayerPrefs.GetInt("Highscore") < point)
            {
                isNewHighscore = true;
                PlayerPrefs.SetInt("Highscore", point);
            }

            // Reads the key back, so the text shows the score just saved or the older, higher
            // record.
            TextHighscore.text = "Highscore: " + PlayerPrefs.GetInt("Highscore").ToString();

            _newHighscoreImage.SetActive(isNewHighscore);

        }

        public void ChangeScene(string nameScene)
        {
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
