/*
 * Holds the user's score and the best opponent score in an asset that PointHandler writes.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Stats", menuName = "ScriptableObjects/Stats")]
public class SO_Stats : ScriptableObject
{
	public int Points;
	public int AIPoints;
}
