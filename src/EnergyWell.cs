using System;
using UnityEngine;

/// <summary>
/// Implements the mechanics of an energy well: provides element, does the play interaction when held, vanishes when empty and fills
/// at a constant rate.
/// </summary>
public class EnergyWell : MonoBehavclops 
{
    //==========================================================================
    // EVENTS
    //==========================================================================
    public event Action<EnergyWell> OnTapDown;
    public event Action<EnergyWell> OnTapHold;
    public event Action<EnergyWell> OnTapUp;

    //==========================================================================
    // PROPERTIES
    //==========================================================================
    public Element Element
    {
        get
        {
            return _element;
        }
        set
        {
            _element = value;
            LayoutForElement();
        }
    }

    /// <summary>
    /// How filled the energy well is, 0-1
    /// </summary>
    /// <value>The energy.</value>
    public float Energy
    {
        get
        {
            return _energy;
        }
        set
        {
            // Running dry ends any hold, so the spawner stops drawing from this well.
            if (value <= 0)
            {
                StopTap();
            }
            _energy = Mathf.Clamp(value, 0, 1);
            LayoutForEnergy();
        }
    }

    //==========================================================================
    // EVENT HANDLING
    //==========================================================================
    public void Awake()
    {
        // The start position is recorded once so energy layout is always relative to it.
        _startPos = Cached<Transform>().localPosition;
        
    }
    public void Start()
    {
        // Wells start full.
        Energy = 1; // full energy at the start
    }

    /// <summary>
    /// Color this element according to its type.
    /// </summary>
    void LayoutForElement()
    {
        Cached<SpriteRenderer>().color = Element.Color;    
        
    }

    /// <summary>
    /// Lower the well's sprite according to how much energy is left.
    /// </summary>
    void LayoutForEnergy()
    {
        Vector3 pos = _startPos;

        // An empty well sinks by 90% of the sprite's height.
        pos.y -= (1-_energy)*(Cached<SpriteRenderer>().sprite.bounds.size.y*0.9f);
        Cached<Transform>().localPosition = pos;
    }

    public void OnMouseDown()
    {
        _isHoldingTap = true;
        if(OnTapDown != null)
        {
            OnTapDown(this);
        }
    }

    public void OnMouseExit()
    {
        // Do not stop tap since the user can wander while holding a finger down
    }

    public void OnMouseUp()
    {
        StopTap();
    }
    void StopTap()
    {
        // Guarded so OnTapUp fires once per hold, whether by release or by emptying.
        if (!_isHoldingTap) { return; }
        _isHoldingTap = false;
        if (OnTapUp != null)
        {
            OnTapUp(this);
        }
    }

    /// <summary>
    /// Constantly refill energy and if held calls an event.
    /// </summary>
    public void Update()
    {
        // At 0.02 per second an empty well refills in 50 seconds.
        Energy += rechargeRate * Time.deltaTime;
        if (_isHoldingTap && OnTapHold != null)
        {
            // Raised every frame while held, so the spawner's rates are per second.
            OnTapHold(this);
        }

    }

    //==========================================================================
    // SERIALIZED FIELDS
    //==========================================================================
    public float rechargeRate = .02f;

    //==========================================================================
    // FIELDS
    //==========================================================================
    bool _isHoldingTap;
    Vector3 _startPos;
    Element _element = Element.Void;
    float _energy;
}
