/*
 * Asset holding one AI shooting profile: shot delay range, swipe error range, backboard error
 * multiplier.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AI_Behaviour", menuName = "ScriptableObjects/AI_Behaviour")]
public class AI_Behaviour : ScriptableObject
{
    public Vector2 RangeWaitingTimeBeforeShootInSeconds;
    public Vector2 RangeErrorSwipeValue;
    public float MultiplierErrorOnBackboardShot;
}
