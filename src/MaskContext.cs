/// <summary>
/// Per-frame movement state that MaskAbilityDriver hands to the worn mask's runtime.
/// </summary>
public class MaskContext
{
    public float DeltaTime { get; set; }
    public bool IsMoving { get; set; }
    public bool IsGrounded { get; set; }
    public float HorizontalInput { get; set; }
    public float VerticalVelocity { get; set; }
}
