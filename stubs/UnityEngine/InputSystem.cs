// Stand-in for Unity's Input System package (PlayerInput, InputActionAsset, InputAction): Unity
// cannot run here. There is no touch screen either: the host plays the device through Press, Move
// and Release on the action.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        public struct CallbackContext { }

        private Vector2 _value;

        public event Action<CallbackContext> started;

        public T ReadValue<T>() where T : struct => (T)(object)_value;

        /// <summary>Host hook: a finger touches the screen here.</summary>
        public void Press(Vector2 position)
        {
            _value = position;
            started?.Invoke(new CallbackContext());
        }

        /// <summary>Host hook: the finger moves.</summary>
        public void Move(Vector2 position) => _value = position;

        /// <summary>Host hook: the finger is lifted, and the value reads zero.</summary>
        public void Release() => _value = Vector2.zero;
    }

    public class InputActionAsset
    {
        private readonly Dictionary<string, InputAction> _actions = new Dictionary<string, InputAction>();

        /// <summary>The action of that name, made the first time it is asked for.</summary>
        public InputAction this[string actionName] =>
            _actions.TryGetValue(actionName, out var action) ? action : _actions[actionName] = new InputAction();
    }

    public class PlayerInput : Behaviour
    {
        public InputActionAsset actions { get; set; } = new InputActionAsset();
    }
}
