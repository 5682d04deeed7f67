/*
 * Runs the paused main menu, showing the menu panel and an optional close button, with public
 * methods meant for button listeners. Some methods only raise flags, which ChangeState reads each
 * frame: end of game first, then closing back to IdleState, then options. Scene changes and
 * quitting act at once and reset time scale first, since IdleState.Exit left it at 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


namespace StateMachineMenu
{
    public class MainMenuState : StateMenu
    {
        bool closeMenu;
        bool options;

        [SerializeField]
        private GameObject mainMenu;
        [SerializeField]
        private GameObject CloseButton;
        #region MonoBehavior Callbacks

        public override void Init(MenuCtrl parent)
        {
            base.Init(parent);
        }

        #endregion

        #region MenuState Custom Methods


        public override void Enter()
        {
            // Both flags reset on each entry, so coming back from OptionState or IdleState starts
            // with no pending transition.
            closeMenu = false;
            options = false;
            LeanTweenUtility.OpenUI(mainMenu);

            // The close button is optional; when it is not assigned, only the panel animates in
            // and out.
            if (CloseButton != null)
                LeanTweenUtility.OpenButton(CloseButton);

        }

        /*
        * Capture the input from the player and do something
        */
        public override void CaptureInput()
        {

        }
        /*
        * Calculations in Update
        */
        public override void Update()
        {
            
        }
        /*
        * Calculations in FixedUpdate
        */

        public override void FixedUpdate()
        {

        }

        /*
        * Logic to control the State Transitions
        */
        public override void ChangeState()
        {

            if(menuCtrl._isEndGame)
            {
                if(menuCtrl.ContainStates(typeof(RewardState)))
                menuCtrl.SetState(typeof(RewardState));
                else
                menuCtrl.SetState(typeof(Reward2PState));

                return;
            }
            // Only one transition fires per frame, and close is checked before options if both
            // were set.
            if (closeMenu)
            {
                menuCtrl.SetState(typeof(IdleState));
                return;
            }

            if(options)
            {
                menuCtrl.SetState(typeof(OptionState));
                return;
            }
        }

        public override void Exit()
        {
            if(CloseButton != null)
            LeanTweenUtility.CloseButton(CloseButton);

            LeanTweenUtility.CloseUI(mainMenu);
        }


        private void CloseMenu()
        {
            closeMenu = true;
        }


        //Methods for call in button listener

        //Return to game
        public void ReturnToGame()
        {
            closeMenu = true;
        }

        public void ChangeScene(string nameScene)
        {
            // Time scale is global and stays set across scene loads, so leaving it at 0 would
            // start the next scene frozen.
            Time.timeScale = 1;
            SceneHandler.Instance.ChangeScene(nameScene);
        }

        public void ReloadScene()
        {
            Time.timeScale = 1;
            SceneHandler.Instance.ChangeScene(SceneManager.GetActiveScene().name);
        }

        public void Options()
        {
            options=true;
        }

        public void ExitToDesktop()
        {
            Time.timeScale = 1;
            Application.Quit();
        }

    #endregion
    }
}
