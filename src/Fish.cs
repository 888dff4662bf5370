using UnityEngine;

/// <summary>
/// Enemy that the player's attacks hurt and that hurts the player on contact.
/// </summary>
public class Fish : MonoBehaviour, IEnemyHealth, IDamageSource
{
    [SerializeField] private float health = 30f;
    [SerializeField] private float contactDamage = 10f;

    public void TakeDamage(float damage)
    {
        health -= damage;
        if (health <= 0f)
            Destroy(gameObject);
    }

    public float GetDamageValue()
    {
        return contactDamage;
    }
}
