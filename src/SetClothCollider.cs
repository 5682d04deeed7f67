/*
 * Makes the cloth react to balls by registering the sphere collider of every Ball found as a
 * single-sphere collider pair on this object's Cloth.
 */
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(Cloth))]
public class SetClothCollider : MonoBehaviour 
{
    private void Awake() 
    {
        var cloth = GetComponent<Cloth>();
        var sphereColliders = Resources.FindObjectsOfTypeAll<Ball>().Select(x => x.GetComponent<SphereCollider>()).ToArray();
        var sphereCollidersPairs = new ClothSphereColliderPair[sphereColliders.Length];
 
        for(int i = 0; i < sphereColliders.Length; i++) 
        {
            sphereCollidersPairs[i].first = sphereColliders[i];
        }

        cloth.sphereColliders = sphereCollidersPairs;
    }
}
