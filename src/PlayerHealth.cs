using UnityEngine;

/// <summary>
/// The player's health, from 0 (dead) to 1 (full).
/// </summary>
public class PlayerHealth : Singleton<PlayerHealth>
{
    /// <summary>
    /// Takes the amount off the player's health; a negative amount heals.
    /// </summary>
    public void DamageAll(float amount)
    {
        health = Mathf.Clamp(health - amount, 0, 1);
        if (health <= 0)
        {
            Game.Instance.PlayerDied();
        }
    }

    //==========================================================================
    // SERIALIZED FIELDS
    //==========================================================================
    public float health = 1;
}
