using UnityEngine;

[RequireComponent(typeof(ElementalSphere))]
[RequireComponent(typeof(ShapeOnRing))]
/*
 *  This class will attach the shape to the ring according to which ring manager the object collides with.
 *  It requires that the object be rendered onto a collider as a trigger. This collider which renders the
 *  shape will collide with the ring collider, which runs the OnTriggerEnter function.
 * 
 */
public class AttachableShape : MonoBehaviour 
{
	//A flag to mark that the object is currently being dragged by the mouse.
	protected bool beingDragged;
	//The ring collider this shape is currently colliding with.
	protected RingManager ring;
	//Implements the actual mechanics of shape rendering on a ring.
	protected ShapeOnRing shapeOnRing;
	//The elemental sphere that this shape controls.
	protected ElementalSphere elemental;

	//A factor to scale the sphere when the shape is onto a ring.
	public float scaleFactor = 1;
	
	/*
	 * On intialization, retrieve the references to the attached components.
	 */  
	protected void Awake () {
		// RequireComponent on this class guarantees both lookups find a component.
		shapeOnRing = this.gameObject.GetComponent<ShapeOnRing>();
		elemental = this.gameObject.GetComponent<ElementalSphere>();
	}

	/*
	 * Called when the mouse is pressed on the object's collider.
	 */
	protected void OnMouseDown(){
		// Unparenting here detaches the shape from any ring it was attached to.
		beingDragged = true;

		//Take the shape off the the current ring.
		this.transform.parent = null;
	}

	protected void OnTriggerEnter(Collider col) {
		if(col.CompareTag("Ring")) {
			// Only the most recently entered ring is kept; overlapping rings replace each other.
			ring = col.gameObject.GetComponent<RingManager>();
		}
	}

	protected void OnTriggerExit(Collider col) {
		if(col.CompareTag("Ring")) {
			// Leaving any ring clears the reference, even if another ring is still overlapped.
			ring = null;
		}
	}

	protected void OnMouseUp(){
		// Dropping outside a ring leaves the shape unparented, with no direction or scale change.
		if(beingDragged && ring != null) {
			Direction colDir = ring.AttachObjectToNearestRing(this.transform);
			shapeOnRing.direction = colDir;
			// The sphere hands its direction to the command it runs.
			elemental.direction = colDir;
			elemental.scaleFactor = scaleFactor;
		}
	}
}
