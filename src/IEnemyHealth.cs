/// <summary>
/// Anything a player attack can hurt.
/// </summary>
public interface IEnemyHealth
{
    void TakeDamage(float damage);
}
