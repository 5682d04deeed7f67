/*
 * Shifts the virtual camera's follow offset along x and z to track the user's character position
 * after each of the user's shots.
 */
using UnityEngine;
using Cinemachine;

[RequireComponent(typeof(CinemachineVirtualCamera))]

public class CinemachineController : MonoBehaviour
{
    [SerializeField] float OffSetMultiplier = 0.2f;

    [SerializeField] Transform Target;

    private CinemachineTransposer _cinemachineTransposer;
    private float _xOffset;
    private float _zOffset;

    private int _idUser;

    private void Awake()
    {
        _cinemachineTransposer = GetComponent<CinemachineVirtualCamera>().GetCinemachineComponent<CinemachineTransposer>();
        _zOffset = _cinemachineTransposer.m_FollowOffset.z;
        _xOffset = _cinemachineTransposer.m_FollowOffset.x;
    }

    private void Start()
    {
        _idUser = GameParametersInstance.Instance.GetIDUser();
    }

    private void OnEnable()
    {
        PlayerController.onShotEnd += AdjustOffset;
    }

    private void OnDisable()
    {
        PlayerController.onShotEnd -= AdjustOffset;
    }

    public void AdjustOffset(int idPlayer)
    {
        if(idPlayer == _idUser)
        {
            float playerOffset = Target.position.z;

            // Always rebuilt from the offsets cached in Awake, so shots never accumulate. Base z
            // -5, x 3, target z 2 and multiplier 0.2 give z -2.6 and x 0.6; a target z of -2 gives
            // the same x.
            _cinemachineTransposer.m_FollowOffset.z = _zOffset + playerOffset * (1 + OffSetMultiplier);
            _cinemachineTransposer.m_FollowOffset.x = _xOffset - Mathf.Abs(playerOffset) * (1 + OffSetMultiplier);
        }
    }

}
