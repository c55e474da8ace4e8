using UnityEngine;

/// <summary>
/// The player's ship: the spheres' commands move it along x and fire its weapons.
/// </summary>
public class ShipController : MonoBehavclops
{
    //==========================================================================
    // METHODS
    //==========================================================================
    /// <summary>
    /// Moves the ship left by its step times the factor, no further than the screen's edge.
    /// </summary>
    public void Left(float factor)
    {
        MoveTo(Cached<Transform>().position.x - step * factor);
    }

    public void Right(float factor)
    {
        MoveTo(Cached<Transform>().position.x + step * factor);
    }

    /// <summary>
    /// Fires weapon number weaponType from the ship, showing the element.
    /// </summary>
    public void FireWeapon(int weaponType, Element element)
    {
        GameObject shot = Instantiate(weapons[weaponType], Cached<Transform>().position, Cached<Transform>().rotation) as GameObject;
        // As on the spheres: the element's material, else its plain colour.
        if (element.Material != null)
        {
            shot.renderer.material = element.Material;
        }
        else
        {
            shot.renderer.material.color = element.Color;
        }
    }

    void MoveTo(float x)
    {
        Vector3 pos = Cached<Transform>().position;
        pos.x = Mathf.Clamp(x, GameBounds.Instance.leftEdge, GameBounds.Instance.rightEdge);
        Cached<Transform>().position = pos;
    }

    //==========================================================================
    // SERIALIZED FIELDS
    //==========================================================================
    public float step = .5f;
    public GameObject[] weapons;
}
