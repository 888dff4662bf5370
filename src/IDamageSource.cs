/// <summary>
/// Anything that hurts the player on contact.
/// </summary>
public interface IDamageSource
{
    float GetDamageValue();
}
