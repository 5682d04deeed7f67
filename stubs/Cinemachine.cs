// Stand-in for the Cinemachine package (CinemachineVirtualCamera, CinemachineTransposer): Unity
// cannot run here and nothing is rendered, so the virtual camera only holds its components and the
// transposer its follow offset, which the host shows.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineComponentBase { }

    public class CinemachineTransposer : CinemachineComponentBase
    {
        public Vector3 m_FollowOffset;
    }

    public class CinemachineVirtualCamera : Behaviour
    {
        private readonly List<CinemachineComponentBase> _components = new List<CinemachineComponentBase>();

        public T AddCinemachineComponent<T>() where T : CinemachineComponentBase, new()
        {
            var component = new T();
            _components.Add(component);
            return component;
        }

        public T GetCinemachineComponent<T>() where T : CinemachineComponentBase => _components.OfType<T>().FirstOrDefault();
    }
}
