using UnityEngine;

/// <summary>
/// A clockwise and a counterclockwise ring under one trigger collider tagged "Ring".
/// </summary>
public class RingManager : MonoBehavclops
{
    /// <summary>
    /// Parents the shape to the ring whose centre is nearer and returns that ring's direction.
    /// </summary>
    public Direction AttachObjectToNearestRing(Transform shape)
    {
        bool clockwise = (shape.position - clockwiseRing.position).magnitude <= (shape.position - counterClockwiseRing.position).magnitude;
        shape.parent = clockwise ? clockwiseRing : counterClockwiseRing;
        return clockwise ? Direction.Clockwise : Direction.CounterClockwise;
    }

    //==========================================================================
    // SERIALIZED FIELDS
    //==========================================================================
    public Transform clockwiseRing;
    public Transform counterClockwiseRing;
}
