/*
 * Displays the running total of the player set in IDPlayer, updating whenever the point handler
 * reports a new total for that player and ignoring totals for other players.
 */
using TMPro;
using UnityEngine;

[RequireComponent(typeof(TextMeshProUGUI))]
public class UI_Points : MonoBehaviour
{
    [SerializeField] private int IDPlayer;

    private TextMeshProUGUI _textPlayerPoints;

    private void Start()
    {
        _textPlayerPoints = GetComponent<TextMeshProUGUI>();
    }

    private void OnEnable()
    {
        PointHandler.onPlayerTotalPointsChange += ChangePlayerPoint;
    }

    private void OnDisable()
    {
        PointHandler.onPlayerTotalPointsChange -= ChangePlayerPoint;
    }

    private void ChangePlayerPoint(int idPlayer, int points)
    {
        if (idPlayer == IDPlayer)
            _textPlayerPoints.text = points.ToString();
    }
}
