/*
 * Runs the in-play menu state, where the game runs at normal speed with only the menu button
 * shown. A button listener calls OpenMenu, which only raises a flag. MenuCtrl's per-frame
 * ChangeState call then reads that flag and switches to MainMenuState.
 */
using UnityEngine;


namespace StateMachineMenu
{
    public class IdleState : StateMenu
    {
        bool openMenu;
        [SerializeField]
        private GameObject panelMenu;
        [SerializeField]
        private GameObject buttonMenu;
        public override void Init(MenuCtrl parent)
        {
            base.Init(parent);
        }

        public override void Enter()
        {
            // Clears a request left from the last visit, so re-entering does not jump straight
            // back to the main menu.
            openMenu = false;
            Time.timeScale = 1;
            LeanTweenUtility.CloseUI(panelMenu);
            LeanTweenUtility.OpenButton(buttonMenu);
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
            // End of game takes priority over an open-menu request; RewardState is used when the
            // controller holds one, otherwise Reward2PState.
            if(menuCtrl._isEndGame)
            {
                if(menuCtrl.ContainStates(typeof(RewardState)))
                menuCtrl.SetState(typeof(RewardState));
                else
                menuCtrl.SetState(typeof(Reward2PState));

                return;
            }


            if (openMenu)
            {
                menuCtrl.SetState(typeof(MainMenuState));
            }
        }


        public override void Exit()
        {
            LeanTweenUtility.CloseButton(buttonMenu);
            LeanTweenUtility.OpenUI(panelMenu);
            // Freezing time here pauses the game while the main menu shows; Enter sets it back to
            // 1 on return.
            Time.timeScale = 0;
        }

        public void OpenMenu()
        {
            openMenu = true;
        }

    }
}
