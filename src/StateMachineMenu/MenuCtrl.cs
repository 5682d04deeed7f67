using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;


namespace StateMachineMenu
{
    /*
     * State Machine Controller Manager
     * This class will manage the state starup and updates to the state
     * */
    public class MenuCtrl : MonoBehaviour
    {
        #region MonoBehaviour Callbacks

        /// <summary>
        /// States are listed in the inspector; the first entry is the startup state, and each type
        /// is found by exact type match.
        /// </summary>
        [Header("States")]
        [SerializeField] private StateMenu activeState;
        [SerializeField] private StateMenu previousState;

        [SerializeField]private List<StateMenu> states;

        public bool _isEndGame;


        private void OnEnable() 
        {
            // Unsubscribed in OnDisable so a disabled or destroyed menu no longer receives the
            // timer event.
            GameTimer.onTimesUp+=EndGame;    
        }
        private void OnDisable() 
        {
            GameTimer.onTimesUp-=EndGame;
        }

        private void EndGame()
        {
            _isEndGame=true;
        }

        
        /*
         * The awake function will check for any state and start the state
         */
        protected virtual void Awake()
        {
            // Requires at least one state; an empty list throws here.
            previousState = states[0];
            activeState = states[0];
            foreach (StateMenu state in states)
            {
                // Every state is initialised before any Enter so that all of them hold the
                // controller reference.
                state.Init(this);
            }

            //Manually enter the first state
            states[0].Enter();
        }
        #endregion

        #region StateMachine Methods

        public void SetState(Type newStateType)
        {
            previousState = activeState;
            // Find the first state with the specified type
            var newState = states.FirstOrDefault(s => s.GetType() == newStateType);

            // When the type is not registered, the current state stays active without Exit and is
            // entered again, so its Enter must tolerate a repeat.
            if (newState != null)
            {
                // Exit the current state if it's valid
                activeState.Exit();

                // Set the new state and enter it
                activeState = newState;
            }
            else
            {
                Debug.LogWarning("StateMenu not found!");
            }

            activeState.Enter();
        }


        public Type GetState()
        {
            return activeState.GetType();
        }
        public Type GetPreviousState()
        {
            return previousState.GetType(); 
        }
        public bool ContainStates (System.Type state)
        {
            if(states.FirstOrDefault(s => s.GetType() == state)!=null)
            return true;
            return false;
        }
        #endregion

        private void Update()
        {
            activeState.CaptureInput();
            activeState.Update();
            // Transitions run after input and Update so they act on flags set in the same frame.
            activeState.ChangeState();
        }

        private void FixedUpdate()
        {
            activeState.FixedUpdate();
        }
    }
}
