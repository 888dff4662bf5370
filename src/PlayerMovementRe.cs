using UnityEngine;

public class PlayerMovementRe : MonoBehaviour
{
    [Header("Movement")]
    public float speed = 7f;
    public float sprintMultiplier = 1.5f; 
    public float jumpForce = 15f;
    public float normalGravity = 3f;

    [Header("Coyote Time")]
    public float groundCoyoteTime = 0.12f;

    [Header("Sprint Burst")]
    public float sprintForce = 20f;        // Extra propulsion
    public float sprintDuration = 0.15f;
    public float sprintCooldown = 0.5f;

    [Header("Animation")]
    public Animator animator; // assign manually in inspector

    private Rigidbody2D rb;
    private SpriteRenderer sprite;

    private bool isSprinting = false;
    private float sprintEndTime = 0f;
    
    // Tracks the last time sprint was actually used to handle "Instant" input
    private float lastSprintTime = -10f; 
    
    private bool facingRight = true;
    private float horizontal;
    private bool isGrounded = false;
    private float lastGroundedTime = -10f;
    
    // Public properties for AI tutorial and other systems
    public bool IsGrounded => isGrounded;
    public float VerticalVelocity => rb != null ? rb.velocity.y : 0f;
    public float HorizontalInput => horizontal;
    public bool IsMoving => Mathf.Abs(horizontal) > 0.1f;

    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        sprite = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        horizontal = Input.GetAxisRaw("Horizontal");

        HandleJumpInput();
        HandleFlip();
        UpdateAnimator();

        HandleSprintInput();
    }

    void FixedUpdate()
    {
        // Gravity is reset every physics step, so changes made elsewhere to gravityScale do not
        // last.
        rb.gravityScale = normalGravity;

        if (isSprinting)
        {
            // Apply the burst force in FixedUpdate for smooth propulsion
            float dir = facingRight ? 1f : -1f;
            rb.AddForce(new Vector2(dir * sprintForce, 0f), ForceMode2D.Force);

            // Sprint ends when timer runs out
            if (Time.time >= sprintEndTime)
                isSprinting = false;
        }
        else
        {
            // Normal movement
            rb.velocity = new Vector2(horizontal * speed, rb.velocity.y);
        }
    }

    void HandleJumpInput()
    {
        if (!Input.GetKeyDown(KeyCode.Space)) return;
        // Coyote time allows a jump up to 0.12 seconds after last touching Floor.
        if (isGrounded || Time.time - lastGroundedTime <= groundCoyoteTime)
        {
            rb.velocity = new Vector2(rb.velocity.x, jumpForce);
            // Clears the coyote window so one ground contact cannot give two jumps.
            lastGroundedTime = -10f;
        }
    }

    /// <summary>
    /// Allows an external system (like a bounce pad) to apply an upward force.
    /// </summary>
    public void ExternalJump(float force)
    {
        if (rb == null) return;
        // We use the force directly without checking "isGrounded" so it works on fast falls
        rb.velocity = new Vector2(rb.velocity.x, force);
    }

    void HandleSprintInput()
    {
        // 1. Detect the key press
        if (!Input.GetKeyDown(KeyCode.LeftShift)) return;

        // 2. Check Cooldown (Instant detection, but respects delay)
        // If the time since the LAST sprint is less than the delay, ignore input
        if (Time.time < lastSprintTime + sprintCooldown) return;

        // 3. Only sprint if moving (horizontal input)
        // No "isGrounded" check here, which allows for AIR SPRINTING!
        if (Mathf.Abs(horizontal) < 0.1f) return;

        // 4. Activate sprint
        isSprinting = true;
        sprintEndTime = Time.time + sprintDuration;
        lastSprintTime = Time.time;
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag("Floor"))
        {
            // Grounding relies on a trigger touching objects tagged Floor; leaving any one Floor
            // marks the player airborne even if still standing on another.
            isGrounded = true;
            lastGroundedTime = Time.time;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Floor"))
        {
            isGrounded = false;
        }
    }

    void HandleFlip()
    {
        if (facingRight && horizontal < -0.1f || !facingRight && horizontal > 0.1f)
        {
            facingRight = !facingRight;
            // Flip is tracked separately from the sprite, so both must change together to stay in
            // step.
            sprite.flipX = !sprite.flipX;
        }
    }

    void UpdateAnimator()
    {
        if (animator == null) return;

        // A rising player touching Floor counts as neither jumping nor falling.
        animator.SetBool("IsJumping", rb.velocity.y > 0f && !isGrounded);
        animator.SetBool("IsFalling", rb.velocity.y < 0f && !isGrounded);
        animator.SetBool("IsRunning", Mathf.Abs(rb.velocity.x) > 0.1f && isGrounded);
        animator.SetBool("IsSprinting", isSprinting);
    }
    
    /// <summary>
    /// Public method to set IsAttacking from external scripts.
    /// </summary>
    public void SetIsAttacking(bool value)
    {
        if (animator != null)
            animator.SetBool("IsAttacking", value);
    }
    
    /// <summary>
    /// Public method to set IsWallClimbing from external scripts.
    /// </summary>
    public void SetIsWallClimbing(bool value)
    {
        if (animator != null)
            animator.SetBool("IsWallClimbing", value);
    }
    
    /// <summary>
    /// Public method to set IsHurt from external scripts.
    /// </summary>
    public void SetIsHurt(bool value)
    {
        if (animator != null)
            animator.SetBool("IsHurt", value);
    }
}
