/*
 * Turns left mouse clicks into mask-based melee hits. A hit needs an equipped mask and positive
 * damage from MaskEffect. It then sets the attack animation, notifies MaskEffect and
 * MaskController, and damages each IEnemyHealth found in a circle around attackPoint. The sibling
 * components are fetched in Start.
 */
using UnityEngine;

public class PlayerAttack : MonoBehaviour
{
    [Header("Debug")]
    [SerializeField] private bool debugLogs = true;

    [Header("Attack Settings")]
    public Transform attackPoint;
    public LayerMask enemyLayers;
    public float attackRate = 0.5f;

    /// <summary>
    /// Gates clicks: an attack at time 2.0 with attackRate 0.5 blocks clicks until 2.5. The
    /// cooldown starts even when Attack returns early for lack of a mask.
    /// </summary>
    private float nextAttackTime;
    private MaskEffect maskEffect;
    private MaskController maskController;
    private PlayerMovementRe movement;

    void Start()
    {
        maskEffect = GetComponent<MaskEffect>();
        maskController = GetComponent<MaskController>();
        movement = GetComponent<PlayerMovementRe>();
    }

    void Update()
    {
        if (Time.time >= nextAttackTime)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Attack();
                nextAttackTime = Time.time + attackRate;
            }
        }
    }

    void Attack()
    {
        // Check if player has a mask equipped
        bool hasMask = maskController != null && maskController.GetCurrentMask() != null;
        // Damage is captured before maskEffect.OnAttack runs, while range is read after it, so
        // each uses its value at that point.
        float damage = maskEffect != null ? maskEffect.currentDamage : 0f;

        if (!hasMask || damage <= 0f)
        {
            Debug.Log("Cannot attack: no mask equipped!");
            return;
        }

        // Play attack animation
        if (movement != null)
        {
            movement.SetIsAttacking(true);
            StartCoroutine(ResetAttackBool());
        }

        maskEffect.OnAttack();

        if (maskController != null)
        {
            maskController.NotifyAttack();
        }

        float range = maskEffect.currentRange;

        if (debugLogs)
        {
            string maskId = (maskController != null && maskController.GetCurrentMask() != null) ? maskController.GetCurrentMask().ID : "None";
            Debug.Log($"[PlayerAttack] Attack executed. Mask={maskId} Damage={damage} Range={range}", this);
        }

        // attackPoint must be assigned; enemyLayers limits which colliders are returned.
        Collider2D[] hits = Physics2D.OverlapCircleAll(attackPoint.position, range, enemyLayers);
        if (debugLogs)
        {
            Debug.Log($"[PlayerAttack] OverlapCircle hit {hits.Length} enemies.", this);
        }

        foreach (Collider2D hit in hits)
        {
            // Detect any object that implements IEnemyHealth and apply damage
            IEnemyHealth health = hit.GetComponent<IEnemyHealth>() ?? hit.GetComponentInParent<IEnemyHealth>();
            if (health != null)
            {
                health.TakeDamage(damage);
            }
        }
    }

    System.Collections.IEnumerator ResetAttackBool()
    {
        // With attackRate 0.5 the attacking animation bool is cleared after 0.25 seconds.
        yield return new WaitForSeconds(attackRate * 0.5f); // Reset halfway through cooldown
        if (movement != null)
        {
            movement.SetIsAttacking(false);
        }
    }

    void OnDrawGizmosSelected()
    {
        if (attackPoint == null) return;

        // Outside play mode Start has not run and maskEffect is null, so the gizmo uses a radius
        // of 1.
        float range = maskEffect != null ? maskEffect.currentRange : 1f;
        Gizmos.DrawWireSphere(attackPoint.position, range);
    }
}
