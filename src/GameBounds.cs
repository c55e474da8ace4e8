/*
 * Reads the size of its collider once during Awake and exposes the four edge coordinates around
 * the object's current position.
 */
using UnityEngine;

/// <summary>
/// Contains an object resizable to the bounds of the screen.
/// </summary>
public class GameBounds : Singleton<GameBounds>
{
    //==========================================================================
    // PROPERTIES
    //==========================================================================
    public float leftEdge
    {
        // Extents are half sizes, so a box 10 wide centred at x = 2 gives a left edge of -3 and a
        // right edge of 7.
        get{ return transform.position.x - bounds.extents.x; }
    }

    public float rightEdge
    {
        get { return transform.position.x + bounds.extents.x; }
    }

    public float topEdge
    {
        get { return transform.position.y + bounds.extents.y; }
    }

    public float bottomEdge
    {
        get { return transform.position.y - bounds.extents.y; }
    }

    //==========================================================================
    // EVENT HANDLING
    //==========================================================================
    public override void Awake()
    {
        base.Awake();
        Collider collider = gameObject.GetComponent<Collider>();
        bounds = collider.bounds;
        // The bounds are copied before the collider is destroyed, and the edges keep using that
        // stored copy, so moving the object shifts the edges while their spacing stays fixed.
        Destroy(collider);
    }

    //==========================================================================
    // FIELDS
    //==========================================================================
    Bounds bounds;
}
