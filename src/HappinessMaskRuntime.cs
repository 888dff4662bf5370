using UnityEngine;

/// <summary>
/// Wall-climb runtime: while airborne and pressing into a wall, caps the fall speed and allows a
/// jump away from it.
/// </summary>
public class HappinessMaskRuntime : MaskAbilityRuntime
{
    private LayerMask wallLayers;
    private float checkDistance;
    private float slideSpeed;
    private float wallJumpHForce;
    private float wallJumpVForce;

    public void Configure(LayerMask layers, float distance, float slideSpeed, float hForce, float vForce)
    {
        wallLayers = layers;
        checkDistance = distance;
        this.slideSpeed = slideSpeed;
        wallJumpHForce = hForce;
        wallJumpVForce = vForce;
    }

    public override void OnUpdate(MaskContext context)
    {
        if (Body == null)
            return;

        if (Mask == null || !Mask.IsUsable())
            return;

        // The wall check only looks in the direction of input, so releasing the key ends the climb
        // even against a wall.
        bool touchingWall = IsTouchingWall(context.HorizontalInput);
        bool isWallClimbing = !context.IsGrounded && touchingWall;
        if (Movement != null)
            Movement.SetIsWallClimbing(isWallClimbing);

        if (isWallClimbing)
        {
            // Clamps vertical speed to at least slideSpeed; with a negative slideSpeed such as -2,
            // a fall at -8 becomes -2 while upward motion is kept.
            Body.velocity = new Vector2(Body.velocity.x, Mathf.Max(Body.velocity.y, slideSpeed));

            // Wall jump: tap jump while climbing walls.
            if (Input.GetKeyDown(KeyCode.Space))
            {
                // Sign of the input, which is never zero here: the wall check needs input.
                float wallDir = Mathf.Sign(context.HorizontalInput);
                if (Mathf.Approximately(wallDir, 0f))
                    wallDir = transform.localScale.x >= 0f ? 1f : -1f;

                // Jump away from the wall (opposite to where we're trying to move).
                // Replaces the whole velocity, so horizontal speed from before the jump is
                // discarded.
                Body.velocity = new Vector2(-wallDir * wallJumpHForce, wallJumpVForce);
            }
        }
    }

    private bool IsTouchingWall(float horizontalInput)
    {
        float direction = Mathf.Sign(horizontalInput);
        if (Mathf.Approximately(horizontalInput, 0f))
            return false;

        // Casts from the transform pivot, so checkDistance must reach past the collider's
        // half-width to hit anything.
        Vector2 start = transform.position;
        RaycastHit2D hit = Physics2D.Raycast(start, new Vector2(direction, 0f), checkDistance, wallLayers);
        return hit.collider != null;
    }
}
