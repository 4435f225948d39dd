using UnityEngine;

/// <summary>
/// The player's controller on the body: reads walking, jumping, dashing and climbing input in
/// Update and moves the body through CharacterController2D in FixedUpdate.
/// </summary>
public class Movement : MonoBehaviour
{
    public float speed = 40f;
    public int defaultAdditionalJumps = 1;
    public bool dashUnlocked = false;
    public bool controllerActive = true;
    public float jumpForce = 400f;
    public float dashSpeed = 20f;

    [Space]
    [Header("Sound Controller")]
    public AudioHandler audioHandler;

    CharacterController2D controller;
    PlayerInteraction interaction;
    Rigidbody2D rb;
    float horizontalMove;
    float verticalMove;
    bool jump;
    bool dash;
    bool canDash;
    bool wasGrounded;
    int additionalJumps;

    void Awake()
    {
        controller = GetComponent<CharacterController2D>();
        interaction = GetComponent<PlayerInteraction>();
        rb = GetComponent<Rigidbody2D>();
    }

    // Start runs after GameController has applied the power-ups to the new player.
    void Start()
    {
        additionalJumps = defaultAdditionalJumps;
    }

    void Update()
    {
        if (!controllerActive)
        {
            horizontalMove = 0;
            verticalMove = 0;
            jump = false;
            dash = false;
            return;
        }
        horizontalMove = Input.GetAxisRaw("Horizontal") * speed;
        verticalMove = Input.GetAxisRaw("Vertical") * speed;
        // The same keys BetterJumping treats as holding the jump.
        if (Input.GetKeyDown(KeyCode.C) || Input.GetKeyDown(KeyCode.Space))
        {
            jump = true;
        }
        if (Input.GetKeyDown(KeyCode.X) && dashUnlocked)
        {
            dash = true;
        }
        interaction.isClimbing = interaction.canClimb && verticalMove != 0;
    }

    void FixedUpdate()
    {
        bool grounded = controller.IsGrounded();
        if (grounded)
        {
            if (!wasGrounded)
            {
                audioHandler.PlayEffect("land");
            }
            additionalJumps = defaultAdditionalJumps;
            canDash = true;
        }
        wasGrounded = grounded;

        if (!controllerActive)
        {
            return;
        }

        if (jump)
        {
            if (grounded)
            {
                audioHandler.PlayEffect("jump");
            }
            else if (additionalJumps > 0)
            {
                // An air jump pushes up as a ground jump does, from a standstill.
                additionalJumps--;
                rb.velocity = new Vector2(rb.velocity.x, 0);
                rb.AddForce(new Vector2(0f, jumpForce));
                audioHandler.PlayEffect("jump");
            }
        }

        if (dash && canDash)
        {
            // A burst along the facing direction; the body faces left while its x scale is negative.
            canDash = false;
            float facing = transform.localScale.x < 0 ? -1 : 1;
            rb.velocity = new Vector2(facing * dashSpeed, rb.velocity.y);
            audioHandler.PlayEffect("dash");
        }

        controller.Move((interaction.isClimbing ? verticalMove : horizontalMove) * Time.fixedDeltaTime, false, jump, interaction.isClimbing);
        jump = false;
        dash = false;
    }
}
