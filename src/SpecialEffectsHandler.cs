/*
 * Shows a basket effect on perfect shots and switches each player's fireball effect on and off.
 * Fireball effects are the first child of every Ball, looked up by player ID and hidden at start.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SpecialEffectsHandler : MonoBehaviour
{
    [SerializeField] private GameObject Effect_Basket;

    private Dictionary<int, GameObject> _effectFireballs = new Dictionary<int, GameObject>();

    private void Start()
    {
        // PlayerController.Awake sets each ball's ID before this Start runs; two balls with the
        // same ID make ToDictionary throw.
        _effectFireballs = Resources.FindObjectsOfTypeAll<Ball>().ToDictionary(x => x.IDPlayer, x => x.transform.GetChild(0).gameObject);

        foreach (var pair in _effectFireballs)
        {
            pair.Value.SetActive(false);
        }
    }

    private void OnEnable()
    {
        CollisionHandler.onScorePoint += ScoreEffect;
        FireballBarHandler.onFireballStateChange += FireballStateChangeEffect;
    }

    private void OnDisable()
    {
        CollisionHandler.onScorePoint -= ScoreEffect;
        FireballBarHandler.onFireballStateChange -= FireballStateChangeEffect;
    }

    private void ScoreEffect(int idPlayer, bool isPerfect, bool isBackboard)
    {
        if (isPerfect)
        {
            // Turning the effect off first means a new perfect shot restarts an effect that is
            // still showing, running its enable behaviour again.
            if (Effect_Basket.activeInHierarchy)
                Effect_Basket.SetActive(false);

            Effect_Basket.SetActive(true);
        }
    }

    private void FireballStateChangeEffect(int idPlayer, bool isActive)
    {
        // Throws for a player ID with no ball in the dictionary.
        _effectFireballs[idPlayer].SetActive(isActive);
    }
}
