/*
 * Switches the AI's shooting profile on AI_Swipe as the score gap between the user and this AI
 * changes. Start stores the profile assigned at load as the base. Each total-points event for
 * either of the two ids updates that stored score and picks the profile again.
 */
using UnityEngine;

[RequireComponent(typeof(AI_Swipe))]
public class AI_ChallengeMode : MonoBehaviour
{
    [SerializeField] float DifferencePointsToChangeBehaviour;
    [SerializeField] AI_Behaviour LessChallenging;
    [SerializeField] AI_Behaviour MoreChallenging;

    private AI_Behaviour BaseChallenging;
    private AI_Swipe ai_Swipe;
    private GameParametersInstance _gameParametersInstance;
    private int _idUser;
    private int _idPlayer;
    private int _userPoints;
    private int _playersPoints;

    private void Start()
    {
        ai_Swipe = GetComponent<AI_Swipe>();
        _gameParametersInstance = GameParametersInstance.Instance;

        _idUser = _gameParametersInstance.GetIDUser();
        _idPlayer = ai_Swipe.GetIDPlayer();

        // Captured after AI_Swipe's own setup so the base profile can be restored when the gap
        // closes.
        BaseChallenging = ai_Swipe.AI_Behaviour;
    }

    private void OnEnable()
    {
        PointHandler.onPlayerTotalPointsChange += UpdatePoints;
    }

    private void OnDisable()
    {
        PointHandler.onPlayerTotalPointsChange -= UpdatePoints;
    }

    private void UpdatePoints(int idPlayer, int points)
    {
        if (idPlayer == _idUser) //It's the user!
        {
            _userPoints = points;
            ChangeBehaviour();
        }
        else if (idPlayer == _idPlayer) //It's the player!
        {
            _playersPoints = points;
            ChangeBehaviour();
        }
    }

    private void ChangeBehaviour()
    {
        // The gap must strictly exceed the threshold. With a threshold of 5, user 12 against AI 6
        // gives a gap of 6 and picks MoreChallenging, while 11 against 6 keeps the base profile.
        if(_userPoints - _playersPoints > DifferencePointsToChangeBehaviour)
        {
            ai_Swipe.AI_Behaviour = MoreChallenging;
        }
        else if(_playersPoints - _userPoints > DifferencePointsToChangeBehaviour)
        {
            ai_Swipe.AI_Behaviour = LessChallenging;
        }
        else
        {
            ai_Swipe.AI_Behaviour = BaseChallenging;
        }
    }
}
