using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the spheres in play: each one dragged away from the spawner, until it ends.
/// </summary>
public class InfintyQueue : MonoBehavclops
{
    /// <summary>
    /// Takes in a sphere the spawner has let go of.
    /// </summary>
    public void SphereWasPickedUp(ElementalSphere sphere)
    {
        spheres.Add(sphere);
        sphere.WasDropped += SphereWasDropped;
        sphere.WillEnd += SphereWillEnd;
    }

    void SphereWasDropped(ElementalSphere sphere)
    {
        // Once dropped, a tap triggers the sphere's command instead of dragging it.
        sphere.IsTriggerable = true;
    }

    void SphereWillEnd(ElementalSphere sphere)
    {
        spheres.Remove(sphere);
    }

    //==========================================================================
    // SERIALIZED FIELDS
    //==========================================================================
    public List<ElementalSphere> spheres = new List<ElementalSphere>();
}
