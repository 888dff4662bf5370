/*
 * Each frame, copies movement state from PlayerMovementRe into a MaskContext and hands it to
 * MaskController, which passes it on to the worn mask. Nothing is sent if either component is
 * missing from this GameObject.
 */
using UnityEngine;

[RequireComponent(typeof(MaskController))]
public class MaskAbilityDriver : MonoBehaviour
{
    private MaskController controller;
    private PlayerMovementRe movement;

    private void Awake()
    {
        controller = GetComponent<MaskController>();
        movement = GetComponent<PlayerMovementRe>();
    }

    private void Update()
    {
        if (controller == null)
            return;

        if (movement == null)
            return;

        MaskContext context = new MaskContext
        {
            DeltaTime = Time.deltaTime,
            IsMoving = movement.IsMoving,
            IsGrounded = movement.IsGrounded,
            HorizontalInput = movement.HorizontalInput,
            VerticalVelocity = movement.VerticalVelocity
        };

        controller.NotifyUpdate(context);
    }
}
