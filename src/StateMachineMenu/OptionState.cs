/*
 * Runs the options menu as one state of the menu state machine. Enter loads stored music and sound
 * settings into the toggles and opens the panel. UI buttons set the closeMenu or back flags, which
 * ChangeState reads to pick the next state, and Exit closes the panel. The toggle handlers save
 * each choice to PlayerPrefs and pass it to the music or sound singleton.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StateMachineMenu
{
    public class OptionState : StateMenu
    {
        private bool closeMenu;
        private bool back;

        [SerializeField] private GameObject optionMenu, CloseButton;
        [SerializeField] private Toggle musicToggle, soundToggle;

        public override void Init(MenuCtrl parent)
        {
            base.Init(parent);
        }
        public override void Enter()
        {
            // Flags are cleared on each entry, so a request left over from an earlier visit cannot
            // cause an immediate transition.
            closeMenu = false;
            back = false;

            // The two keys use opposite encodings: Music stores 0 for on, while Sound stores 1 for
            // on. A missing key leaves the toggle at its scene value.
            if (PlayerPrefs.HasKey("Music"))
                musicToggle.isOn = PlayerPrefs.GetInt("Music") == 0;
            if (PlayerPrefs.HasKey("Sound"))
                soundToggle.isOn = PlayerPrefs.GetInt("Sound") != 0;
            
            LeanTweenUtility.OpenUI(optionMenu);

            if (CloseButton != null)
                LeanTweenUtility.OpenButton(CloseButton);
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
            // When reached from the end of a game, leaving goes back to whichever reward state the
            // controller holds, with RewardState checked first.
            if (menuCtrl._isEndGame)//means you are close this state from end game
            {
                if (menuCtrl.ContainStates(typeof(RewardState)))
                    menuCtrl.SetState(typeof(RewardState));
                else
                    menuCtrl.SetState(typeof(Reward2PState));
            }
            else
            {
                if (closeMenu)
                    menuCtrl.SetState(typeof(IdleState));
                else if (back)
                    menuCtrl.SetState(typeof(MainMenuState));
            }
            
        }

        public override void Exit()
        {
            if (CloseButton != null)
                LeanTweenUtility.CloseButton(CloseButton);

            LeanTweenUtility.CloseUI(optionMenu);
        }
        public void CloseMenu()
        {
            closeMenu = true;
        }

        public void BackToMenu()
        {
            back = true;
        }
        public void ToggleMusic(bool isOn)
        {
            if (isOn)
                PlayerPrefs.SetInt("Music", 0);
            else
                PlayerPrefs.SetInt("Music", 1);

            MusicHandler.Instance.PlayMusic(isOn);
        }
        public void ToggleSound(bool isOn)
        {
            if (isOn)
                PlayerPrefs.SetInt("Sound", 1);
            else
                PlayerPrefs.SetInt("Sound", 0);

            SoundHandler.Instance.SetIsSoundOn(isOn);
        }
        public void ResetGameStat()
        {
            // Deletes every PlayerPrefs key, Highscore included, then sets music off and sound on
            // and applies both through the handlers.
            PlayerPrefs.DeleteAll();
            musicToggle.isOn = false;
            soundToggle.isOn = true;
            ToggleMusic(false);
            ToggleSound(true);
        }
    }
}
