using UnityEngine;

/// <summary>
/// Creates the spheres used by the player. There are 3 wells associated with soul, plasma or mercury.
/// The Player sends power to empty wells by holding on it.
/// </summary>
public class ElementalSpawner : MonoBehavclops
{
    //==========================================================================
    // EVENT HANDLING
    //==========================================================================
    public void Start()
    {
        // Element values are assigned here, after wells have initialized, rather than in the
        // inspector.
        soulWell.Element = Element.Soul;
        plasmaWell.Element = Element.Plasma;
        mercuryWell.Element = Element.Mercury;
    }

    public void OnEnable()
    {
        // Subscriptions are paired with the removals in OnDisable so re-enabling does not double
        // them.
        soulWell.OnTapDown += EnergyWellTapDown;
        plasmaWell.OnTapDown += EnergyWellTapDown;
        mercuryWell.OnTapDown += EnergyWellTapDown;

        soulWell.OnTapHold += EnergyWellTapHold;
        plasmaWell.OnTapHold += EnergyWellTapHold;
        mercuryWell.OnTapHold += EnergyWellTapHold;

    }

    public void OnDisable()
    {
        soulWell.OnTapDown -= EnergyWellTapDown;
        plasmaWell.OnTapDown -= EnergyWellTapDown;
        mercuryWell.OnTapDown -= EnergyWellTapDown;

        soulWell.OnTapHold -= EnergyWellTapHold;
        plasmaWell.OnTapHold -= EnergyWellTapHold;
        mercuryWell.OnTapHold -= EnergyWellTapHold;

    }

    /// <summary>
    ///  Starts the process of adding energy and element to the contained sphere.
    ///  Will spawn a sphere if one doesn't exit.
    /// </summary>
    /// <param name="well">Well.</param>
    public void EnergyWellTapDown(EnergyWell well)
    {
        // Only one sphere exists at a time; tapping another well while one exists just feeds it.
        if (_currentSphere == null)
        {
            CreateSphere(well.Element);
        }
    }

    /// <summary>
    /// Transfers energ and element to the sphere until either the sphere has been depleted or the 
    /// power well can't add anymore.
    /// </summary>
    /// <param name="well">Well.</param>
    public void EnergyWellTapHold(EnergyWell well)
    {
        if (_currentSphere == null) { return; }

        // Energy is clamped to 1, so a full sphere stops draining the well.
        if (_currentSphere.Energy >= 1)
        {
            // the sphere is full
            return;
        }


        // Holding a well mixes its component into the sphere; soul then plasma gives Electricity.
        _currentSphere.Element = _currentSphere.Element.AddElement(well.Element);
        // At 0.3 per second a sphere fills from empty in about 3.3 seconds.
        _currentSphere.Energy += sphereFillRate * Time.deltaTime;
        well.Energy -= wellEmptyRate * Time.deltaTime;
        
        
    }

    /// <summary>
    /// Removes the sphere from this spawner, and adds it to the queue.
    /// </summary>
    /// <param name="sphere">Sphere.</param>
    public void SphereWasPickedUp(ElementalSphere sphere)
    {
        // Uses the stored sphere rather than the argument; they are the same since only that one
        // is subscribed.
        infinityQueue.SphereWasPickedUp(_currentSphere);
        // Unsubscribing stops a later pickup from reaching this spawner after the sphere leaves.
        _currentSphere.WasPickedUp -= SphereWasPickedUp;
        _currentSphere = null;

    }

    private void CreateSphere(Element element)
    {
        GameObject sphereObject = Instantiate(spherePrefab, Cached<Transform>().position, Quaternion.identity) as GameObject;
        Vector3 spherePos = sphereObject.transform.localPosition;
        // One unit toward the camera keeps the sphere drawn in front of the wells.
        spherePos.z += -1;
        sphereObject.transform.localPosition = spherePos;
        _currentSphere = sphereObject.GetComponent<ElementalSphere>();
        // Setting Element also refreshes the materials, so the shapes must already exist on the
        // prefab.
        _currentSphere.Element = element;
        _currentSphere.WasPickedUp += SphereWasPickedUp;

    }
    //==========================================================================
    // SERIALIZED FIELDS
    //==========================================================================
    public GameObject spherePrefab;
    public EnergyWell soulWell;
    public EnergyWell plasmaWell;
    public EnergyWell mercuryWell;
	public InfintyQueue infinityQueue;

    public float sphereFillRate = .3f;
    public float wellEmptyRate = .3f;

    //==========================================================================
    // FIELDS
    //==========================================================================
    ElementalSphere _currentSphere;
}
