/*
 * Base class for every menu state. Init stores the owning MenuCtrl so subclasses can query it and
 * request transitions, and subclasses supply the enter, input, update, transition and exit hooks.
 */
using UnityEngine;

namespace StateMachineMenu
{
    public abstract class StateMenu : MonoBehaviour
    {
        protected MenuCtrl menuCtrl;

        public abstract void Enter();
        public abstract void CaptureInput();
        public abstract void Update();
        public abstract void FixedUpdate();
        public abstract void ChangeState();
        public abstract void Exit();

        public virtual void Init(MenuCtrl _menuCtrl)
        {
            menuCtrl = _menuCtrl;
        }
    }
}
