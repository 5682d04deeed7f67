/*
 * Shows the user's current backboard bonus as "+N" on a board marker. The marker is hidden when no
 * bonus is on offer, and a scale animation plays when one appears.
 */
using TMPro;
using UnityEngine;

public class UI_Backboard : MonoBehaviour
{
    [SerializeField] private float ScaleToAnimation = 0.5f;

    [SerializeField] private GameObject BackboardObject;
    [SerializeField] private TextMeshProUGUI textPoints;

    private int _idUser;

    private void Start()
    {
        _idUser = GameParametersInstance.Instance.GetIDUser();
    }

    private void OnEnable()
    {
        PointHandler.onBackboardPointsChange += SetBackboardPointsText;
    }

    private void OnDisable()
    {
        PointHandler.onBackboardPointsChange -= SetBackboardPointsText;
    }

    private void SetBackboardPointsText(int idPlayer, int points)
    {
        if (idPlayer == _idUser)
        {
            textPoints.text = "+"+points.ToString();

            // Tweens are cancelled before hiding so that an animation still running stops on the
            // hidden marker; the text still reads "+0" while hidden.
            if (points == 0)
            {
                LeanTween.cancel(BackboardObject);
                BackboardObject.SetActive(false);
            }
            else
            {
                BackboardObject.SetActive(true);
                LeanTweenUtility.ScaleUpAndDown(BackboardObject, Vector3.one * ScaleToAnimation);
            }
        }
    }
}
