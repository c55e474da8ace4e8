using UnityEngine;

/// <summary>
/// A shot, or the explosion it leaves: carries its damage and flies up the screen.
/// </summary>
public class Projectile : MonoBehavclops
{
    public void Update()
    {
        // Up the screen, away from the ship at the bottom.
        Cached<Transform>().position += Vector3.up * speed * Time.deltaTime;
    }

    //==========================================================================
    // SERIALIZED FIELDS
    //==========================================================================
    public float damage;
    public float speed = 4;
}
