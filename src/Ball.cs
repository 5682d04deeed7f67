/*
 * Launches the ball from CharacterBall's position toward a target with a computed impulse, and
 * hides it there again on reset. AddForceToBall solves the projectile equations for the launch
 * speed at a fixed angle. On a flagged backboard shot, hitting the object named Backboard replaces
 * the bounce with a velocity aimed at the basket target.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
    [SerializeField] float SpeedAfterBackboardBounce = 2f;

    [Tooltip("Distance from the base of ball to center of the Gameobject")]
    [SerializeField] float BallRadius;
    [SerializeField] float ShotStartingAngleInDegree;
    [SerializeField] Transform CharacterBall;

    [HideInInspector] public int IDPlayer = -1;

    private bool _isBackboardShot;

    private Rigidbody _rigidbody;

    private GameParametersInstance _gameParametersInstance;

    public void SetIsBackboardShot(bool isBackboardShot)
    {
        _isBackboardShot = isBackboardShot;
    }

    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody>();

        gameObject.SetActive(false);
    }

    private void Start()
    {
        _gameParametersInstance = GameParametersInstance.Instance;
    }

    public void AddForceToBall(Vector3 _targetPos)
    {
        _rigidbody.transform.eulerAngles = CharacterBall.eulerAngles;
        _rigidbody.transform.position = CharacterBall.position;

        gameObject.SetActive(true);

        Vector3 targetPosition = new Vector3(_targetPos.x, 0, _targetPos.z);
        Vector3 ballPosition = new Vector3(_rigidbody.position.x, 0, _rigidbody.position.z);

        float horizontalDistance = Vector3.Distance(targetPosition, ballPosition);
        // Vertical drop from the ball's base to the target, positive when the target is lower.
        float height = _rigidbody.position.y - BallRadius - _targetPos.y;

        //SUVAT EQUATIONS
        float ShotAngleInRadian = ShotStartingAngleInDegree * Mathf.Deg2Rad;
        // Example: at 45°, 4 m away, a drop of 0 and g of 9.81 give sqrt(78.48 / 4) / 0.707 ≈ 6.26
        // m/s. If distance·tan(angle) + drop is negative, the square root returns NaN.
        float initialVelocity = (1f / Mathf.Cos(ShotAngleInRadian)) * Mathf.Sqrt((0.5f * Physics.gravity.magnitude * Mathf.Pow(horizontalDistance, 2))
            / (horizontalDistance * Mathf.Tan(ShotAngleInRadian) + height));

        Vector3 localVelocity = new Vector3(0f, initialVelocity * Mathf.Sin(ShotAngleInRadian), initialVelocity * Mathf.Cos(ShotAngleInRadian));
        float angle = Vector3.SignedAngle(Vector3.forward, targetPosition - ballPosition, Vector3.up);
        Vector3 globalVelocity = Quaternion.AngleAxis(angle, Vector3.up) * localVelocity;

        _rigidbody.useGravity = true;
        // An impulse changes velocity by impulse divided by mass, so the computed velocity is
        // reached only with a mass of 1.
        _rigidbody.AddForce(globalVelocity, ForceMode.Impulse);
    }

    public void ResetBall()
    {
        StopBall();

        _rigidbody.useGravity = false;
        _rigidbody.transform.eulerAngles = CharacterBall.eulerAngles;
        _rigidbody.transform.position = CharacterBall.position;
        _rigidbody.gameObject.SetActive(false);
        _isBackboardShot = false;
    }

    private void StopBall()
    {
        _rigidbody.velocity = Vector3.zero;
        _rigidbody.rotation = Quaternion.Euler(0, 0, 0);
        _rigidbody.angularVelocity = Vector3.zero;
    }

    private void OnCollisionEnter(Collision _other)
    {
        if(_isBackboardShot && _other.gameObject.name.Equals("Backboard"))
        {
            StopBall();

            // Speed scales with the remaining distance: 1.5 m from the offset target at a factor
            // of 2 gives 3 m/s, and gravity stays on.
            _rigidbody.velocity = (_gameParametersInstance.GetBasketTargetPosition() + new Vector3(-0.1f, 0, 0) - transform.position) * SpeedAfterBackboardBounce;
        }
    }
}
