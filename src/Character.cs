/*
 * Wraps the Animator's shoot trigger and re-raises each ThrowBall call as the onThrowBall event
 * for subscribers.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
    public delegate void OnThrowBall();
    public event OnThrowBall onThrowBall;

    private Animator _animator;

    private int _animIDShoot;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        // Hashed once so each trigger avoids a string lookup.
        _animIDShoot = Animator.StringToHash("Shoot");
    }

    public void PlayShootAnimation()
    {
        _animator.SetTrigger(_animIDShoot);
    }

    public void ThrowBall()
    {
        if (onThrowBall != null)
        {
            onThrowBall();
        }
    }

    public float GetPositionZ()
    {
        return transform.position.z;
    }
}
