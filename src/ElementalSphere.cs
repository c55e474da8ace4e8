using System;
using UnityEngine;

/// <summary>
/// The sphere visually displays the elmenet of the element it's bearing, and its aspect.
/// Once triggered, the element will call its associated action at set intervals for
/// as long as it's triggering.
/// </summary>
public class ElementalSphere : MonoBehavclops
{
    //==========================================================================
    // EVENTS
    //==========================================================================
    public event Action<ElementalSphere> WasPickedUp;
    public event Action<ElementalSphere> WasDropped;
    public event Action<ElementalSphere> WillEnd;

    //==========================================================================
    // PROPERTIES
    //==========================================================================
    public float scaleFactor
    {
        get
        {
            return _scaleFactor;
        }
        set
        {
            _scaleFactor = value;
            // Scale depends on both energy and this factor, so it is refreshed on every change.
            RefreshScale();
        }
    }

    /// <summary>
    /// Fetch the active shape.
    /// </summary>
    private GameObject ActiveShape
    {
        get
        {
            if (Shape == ElementalAspect.Attack)
            {
                return pyramid;
            }
            if (Shape == ElementalAspect.Defense)
            {
                return cube;
            }
            // Movement and any other value fall back to the torus.
            return torus;
        }
    }

	private Transform shrinkTarget;


    /// <summary>
    /// If true, the ElementalSphere will respond to tap/mouse events and work as intended as the
    /// primary app entry point.
    /// </summary>
    /// <value><c>true</c> if this instance is triggerable; otherwise, <c>false</c>.</value>
    public bool IsTriggerable
    {
        get
        {
            return _isTriggerable;
        }
        set
        {
            _isTriggerable = value;
            // Dragging is disabled whenever this is set, whether to true or false.
            Cached<Draggable>().enabled = false;
        }
    }

    public ElementalAspect Shape
    {
        get
        {
            return _shape;
        }
        set
        {
            _shape = value;
            // Exactly one of the three shapes is active at a time.
            cube.SetActive(_shape == ElementalAspect.Defense);
            pyramid.SetActive(_shape == ElementalAspect.Attack);
            torus.SetActive(_shape == ElementalAspect.Movement);
        }
    }

    /// <summary>
    /// Adjust the shape's scale according to its energy as it lerps towards its current value.
    /// </summary>
    void RefreshScale()
    {
        //Make cubes and spheres appear the same size (must be same scale as the spheres)
		var trans = Cached<Transform>();
		// Scale is energy times factor, so a half-full sphere at 0.8 is 0.4 on each axis.
		Vector3 vec = new Vector3(Energy * _scaleFactor, Energy * _scaleFactor, Energy * _scaleFactor);
		// While triggering with a copy present, only the copy shrinks, scaled by this object's
		// size.
		if(_isTriggering && shrinkTarget != null){
			shrinkTarget.localScale = vec * trans.localScale.magnitude;
		}else{
			trans.localScale = vec;
		}
    }

    public Element Element
    {
        set
        {
            _element = value;
            LayoutForElement();        
        }
        get
        {
            return _element;
        }
    }

    /// <summary>
    /// The amount of energy the sphere has. Defaults to max value = 1. Make it smaller to make
    /// the sphere spawn smaller.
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
            // Energy is kept between 0 and 1.
            _energy = Mathf.Clamp(value, 0, 1);
            RefreshScale();
            // Reaching zero raises WillEnd first, then destroys the sphere.
            if (_energy <= 0)
            {
                if (WillEnd != null)
                {
                    WillEnd(this);
                }
                Destroy(gameObject);
            }
        }
    }

    //==========================================================================
    // EVENT HANDLING
    //==========================================================================
    public void Start()
    {
        // Start with a small amount of power
        Energy = 0.01f;
        // New spheres start as the attack shape.
        Shape = ElementalAspect.Attack;
        Cached<Draggable>().DidStartDragging += DidStartDragging;
        Cached<Draggable>().DidStopDragging += DidStopDragging;
        
    }

    /// <summary>
    /// When so triggered while in a triggering state, will call a command upon the specified
    /// target, causing that target to enact its effect.
    /// </summary>
    /// <param name="ship">Ship.</param>
    /// <param name="direction">Direction.</param>
    public void CallCommand(ShipController ship, Direction direction)
    {
        if (command == null) { return; }
        command.Execute(ship, direction);
        // At 0.03 per call every 0.5 seconds, a full sphere lasts about 33 calls, or 16.5 seconds.
        Energy -= energyLoss;
    }

    public void DidStartDragging()
    {
        // Once dragged, a release no longer cycles the shape.
        _hasBeenDragged = true;
        if (WasPickedUp != null)
        {
            WasPickedUp(this);
        }
        // Shrinks the sphere while it is carried.
        scaleFactor = 0.75f;
    }

    /// <summary>
    /// Set the elemental sphere to the appropriate color upon changing or initialzing the type.
    /// </summary>
    void LayoutForElement()
    {
        RefreshMaterial(cube.renderer);
        RefreshMaterial(pyramid.renderer);
        RefreshMaterial(torus.renderer);
    }

    void RefreshMaterial(Renderer renderer)
    {
        if (Element.Material != null)
        {
            // Assigning the material instance replaces any colour set earlier.
            renderer.material = Element.Material;
            return;
        }
        // The plain color is used only when no material exists for the element.
        renderer.material.color = Element.Color;
    }

    // Switches between shapes
    public void OnMouseUp()
    {
        if (!_hasBeenDragged)
        {
            // Taps cycle Defense, Attack, Movement, then back to Defense.
            Shape = Shape == ElementalAspect.Defense ? ElementalAspect.Attack : (Shape == ElementalAspect.Attack ? ElementalAspect.Movement : ElementalAspect.Defense);
        }


    }
    /// <summary>
    /// On tap down triggers the command if triggerable, or stops it if it's triggering.
    /// </summary>
    public void OnMouseDown()
    {
        if (_isTriggerable)
        {
            StartTriggering();
        }
        else if (_isTriggering)
        {
            // A second tap stops triggering and makes the sphere triggerable again.
            _isTriggering = false;
            _isTriggerable = true;
            // The shrinking copy goes and the shape takes its element's colour again, so a
            // restart starts from the same look as the first start.
            if (shrinkTarget != null)
            {
                Destroy(shrinkTarget.gameObject);
                shrinkTarget = null;
                RefreshMaterial(ActiveShape.renderer);
            }
        }
        
    }

    /// <summary>
    /// Starts the triggering process, calling its assigned ElementalCommand on the player
    /// at set intervals.
    /// </summary>
    protected void StartTriggering(){
		_isTriggering = true;
		_isTriggerable = false;

        // The command is rebuilt on each start, so it matches the current element and shape.
        command = Singleton<ElementalCommandFactory>.Instance.CommandForElement(Element, Shape);
        // Void and Null have no command.
        if (command != null && command.clip != null)
        {
            audio.PlayOneShot(command.clip);
        }

		if(useWhiteBackground){
			RefreshScale();
			// The copy sits in front and shrinks with energy over the active shape, which is
			// turned white.
			shrinkTarget = (Instantiate(ActiveShape, transform.position, Quaternion.identity) as GameObject).transform;
			shrinkTarget.transform.position = new Vector3(shrinkTarget.transform.position.x, 
			                              shrinkTarget.transform.position.y, 
			                              shrinkTarget.transform.position.z - 1);
			// Parented to the spinning transform so the copy spins with the sphere.
			shrinkTarget.parent = shapeTransform;
			
            RefreshMaterial(shrinkTarget.renderer);
            
            ActiveShape.renderer.material.color = Color.white;
			RefreshScale();
		}

		


	}

    public void DidStopDragging()
    {
        if (WasDropped != null)
        {
            WasDropped(this);
        }
    }

    public void Update() {
		float spinRate = 4f;
		// Sine and cosine at 4 rad/s wobble the shape by up to 20 degrees on two axes.
		float spinDegree = Mathf.Sin(Time.time*spinRate)*20;
		float spinDegree2 = Mathf.Cos (Time.time*spinRate)*20;

		shapeTransform.localEulerAngles = new Vector3(spinDegree, spinDegree2, 0);
		
		if(_isTriggering){
			curTime += Time.deltaTime;
			// Commands fire every callTime seconds; leftover time is dropped when the timer
			// resets.
			if(curTime >= callTime){
				curTime = 0;
				CallCommand(Game.Instance.player1, this.direction);
			}
		}
        
    }
    //==========================================================================
    // SERIALIZED FIELDS
    //==========================================================================
    public Direction direction;
    public float callTime = .5f;
    public float energyLoss = .03f;
    public GameObject cube;
    public GameObject pyramid;
    public GameObject torus;
	public Transform shapeTransform;
	public bool useWhiteBackground;

    //==========================================================================
    // FIELDS
    //==========================================================================
    IElementalCommand command;
    /// <summary>
    /// Starts as Void until a spawner assigns an element.
    /// </summary>
    Element _element = Element.Void;
    ElementalAspect _shape;
    float _energy;
    float _scaleFactor = .8f;
    bool _isTriggerable;
    bool _hasBeenDragged;
    float curTime;
    bool _isTriggering;
}
