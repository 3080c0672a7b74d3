using UnityEngine;
using VacuumShaders.CurvedWorld;

/// <summary>
/// A simple runner movement script with tilt steering, jump, slide and gravity.
/// </summary>
[AddComponentMenu("VacuumShaders/Curved World/Example/Runner/Player")]
public class _PlayerMovement : MonoBehaviour
{
    public float forwardSpeed;                              // can be changed from editor
    public float jumpSpeed;

    public float gravity;



    private CharacterController controller;
    private Vector3 moveDirection = Vector3.zero;


    [SerializeField]
    float maxSpeedWithoutBooster = 25f;
    [SerializeField]
    float maxSpeedWithBooster = 35f;
    Animator animator;
    void Awake()
    {
        animator = GetComponent<Animator>();
        controller = GetComponent<CharacterController>();

    }

    void Update()
    {
        Movement();
    }

    /// <summary>
    /// Steering, gravity and the controller move are all scaled by deltaTime, so they stop while
    /// time is frozen.
    /// </summary>
    void Movement()
    {
        ForWordMovement();
        moveDirection.y -= gravity * Time.deltaTime;
        controller.Move(moveDirection * Time.deltaTime);
    }
    void ForWordMovement()
    {
        // Tilt is halved and turned into world space, so sideways steering follows the player's
        // facing. The vertical speed of a jump and of gravity is kept from frame to frame.
        moveDirection = new Vector3(Input.acceleration.x / 2, moveDirection.y, 0);
        moveDirection = transform.TransformDirection(moveDirection);
    }

    /// <summary>
    /// Adds 2% of the current speed per second while at or below the cap. Example: at 25 that is
    /// +0.5 per second.
    /// </summary>
    void InceaseSpeedWithTime()
    {
        if (forwardSpeed <= maxSpeedWithoutBooster)
        {
            forwardSpeed += forwardSpeed/ 50 * Time.deltaTime;
        }
    }
    /// <summary>
    /// The Slide flag stays set for 0.2 s of scaled time before ResetSlide clears it.
    /// </summary>
    public void Slide()
    {
        animator.SetBool("Slide", true);
        Invoke("ResetSlide", 0.2f);
    }
    void ResetSlide()
    {
        animator.SetBool("Slide", false);
    }


    public void Jump()
    {
        moveDirection.y = jumpSpeed;
        animator.SetBool("Jump", true);
        Invoke("JumpReset",0.2f);
    }
    void JumpReset()
    {
        animator.SetBool("Jump", false);
    }

    /// <summary>
    /// Restores the round defaults: speed 40, jump 1000 and upright rotation.
    /// </summary>
    public void Reset()
    {
        forwardSpeed = 40f;
        jumpSpeed = 1000f;
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
    }

    /// <summary>
    /// Stops the player where it is and restores the round defaults.
    /// </summary>
    public void GameOver()
    {
        moveDirection = Vector3.zero;
        Reset();
    }

    public void SpeedUp()
    {
        forwardSpeed = maxSpeedWithBooster;
    }


    /// <summary>
    /// Half the booster cap. With the default of 35 that is 17.5.
    /// </summary>
    public void NormalSpeed()
    {
        forwardSpeed = maxSpeedWithBooster / 2;
    }
}
