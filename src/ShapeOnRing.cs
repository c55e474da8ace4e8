using UnityEngine;

/// <summary>
/// Moves a shape round the centre of the ring it is attached to, in the ring's direction.
/// </summary>
public class ShapeOnRing : MonoBehavclops
{
    public void Update()
    {
        Transform trans = Cached<Transform>();
        // Only a ring parents a shape; one on no ring stays where it fell.
        if (trans.parent == null) { return; }
        // Seen from the camera, a positive turn about z is counterclockwise.
        float angle = (direction == Direction.Clockwise ? -speed : speed) * Time.deltaTime;
        trans.localPosition = Quaternion.Euler(0, 0, angle) * trans.localPosition;
    }

    //==========================================================================
    // SERIALIZED FIELDS
    //==========================================================================
    public Direction direction;
    /// <summary>
    /// Degrees a second round the ring's centre.
    /// </summary>
    public float speed = 30;
}
