/*
 * Forwards physics contacts with objects tagged TagDetector to the static onBallCollide event, but
 * only for the callback kinds listed in CollisionTypes. Every detector shares one event and passes
 * itself, so a single handler can read each sender's ColliderType and position.
 */
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(Collider))]

public class CollisionDetector : MonoBehaviour
{
    public enum CollisionType { OnTriggerEnter, OnTriggerExit, OnCollsionEnter, OnCollisionExit}

    [SerializeField] string TagDetector = "Ball";

    /// <summary>
    /// Empty means this detector never reports. Trigger kinds need a trigger collider on one side
    /// of the contact.
    /// </summary>
    [SerializeField] CollisionType[] CollisionTypes;
    public CollisionHandler.ColliderType ColliderType;

    public delegate void OnBallCollide(GameObject ball, CollisionDetector collisionDetector);
    public static event OnBallCollide onBallCollide;

    private void OnTriggerEnter(Collider other)
    {
        // The subscriber check keeps an event with no listeners from throwing a
        // NullReferenceException.
        if (other.tag.Equals(TagDetector) && CollisionTypes.Contains(CollisionType.OnTriggerEnter) && !Object.ReferenceEquals(onBallCollide, null))
        {
            onBallCollide(other.gameObject, this);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag.Equals(TagDetector) && CollisionTypes.Contains(CollisionType.OnTriggerExit) && !Object.ReferenceEquals(onBallCollide, null))
        {
            onBallCollide(other.gameObject, this);
        }
    }

    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag.Equals(TagDetector) && CollisionTypes.Contains(CollisionType.OnCollsionEnter) && !Object.ReferenceEquals(onBallCollide, null))
        {
            onBallCollide(other.gameObject, this);
        }
    }

    private void OnCollisionExit(Collision other)
    {
        if (other.gameObject.tag.Equals(TagDetector) && CollisionTypes.Contains(CollisionType.OnCollisionExit) && !Object.ReferenceEquals(onBallCollide, null))
        {
            onBallCollide(other.gameObject, this);
        }
    }
}
