/*
 * Asset holding match-wide settings: user id, swipe ranges and multipliers, backboard target
 * shift, rounding values and match length, read through GameParametersInstance.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "GameParameters", menuName = "ScriptableObjects/GameParameters")]
public class GameParameters : ScriptableObject
{
    public int IDUser;
    public Vector2 RangePerfectShotSwipeValue;
    public float MultiplierBackboardShotSwipeValue;
    public float TranslateTargetBackboard;
    public float ErrorMultiplier;
    public float RoundingValuePerfectShot;
    public float RoundingValueBackboardShot;
    public float TimeMatchInSeconds;
}
