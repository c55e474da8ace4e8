/*
 * Moves a transform with the pointer, but only once the press has travelled far enough to count as
 * a drag. OnMouseDown records the press point. Update watches the distance and then makes the
 * object follow the pointer. OnMouseUp ends the press. DidStartDragging and DidStopDragging
 * bracket each real drag, so a tap that never moves raises neither.
 */
using System;
using UnityEngine;

/// <summary>
/// Lets an object be dragged around with the mouse or a finger.
/// </summary>
public class Draggable : MonoBehavclops 
{

    //==========================================================================
    // EVENTS
    //==========================================================================
    public event Action DidStartDragging;
    public event Action DidStopDragging;

    //==========================================================================
    // HELPER FUNCTIONS
    //==========================================================================

    /// <summary>
    /// Finds the position the ship is dragged to
    /// </summary>
    Vector2 MouseWorldPosition
    {
        get
        {
            // The cast to Vector2 drops the depth of the converted mouse position, so all drag
            // distances are measured in the x-y plane.
            return (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
    }

    //==========================================================================
    // SERIALIZED FIELDS
    //==========================================================================
    public Transform transformToDrag;

    //==========================================================================
    // FIELDS
    //==========================================================================
    bool _isDragging;
    Vector2 _mouseOffset;
    Vector2 _startPos;
    bool _isDown;
    
    public void Awake()
    {
        if (transformToDrag == null)
        {
            // With no target set in the inspector, the object drags itself.
            transformToDrag = transform;
        }
    }

    public void OnMouseDown()
    {
        _isDown = true;
        _startPos = MouseWorldPosition;
    }

    public void OnMouseUp()
    {
        _isDown = false;
        
        // A press that never passed the threshold ends here, so DidStopDragging only ever follows
        // a DidStartDragging.
        if (!_isDragging) { return; }
        _isDragging = false;
        if (DidStopDragging != null)
        {
            DidStopDragging();
        }
    }

    public void Update()
    {
        if (!_isDragging)
        {
            if (_isDown)
            {
                // The 0.2 world-unit threshold separates a tap from a drag: moving 0.1 units and
                // releasing leaves the object where it was.
                if ((MouseWorldPosition - _startPos).magnitude > .2f)
                {
                    if (DidStartDragging != null)
                    {
                        DidStartDragging();
                        
                    }
                    
                    _isDragging = true;
                    // The offset is captured when dragging begins, so the object keeps its place
                    // relative to the pointer instead of snapping its pivot under it.
                    _mouseOffset = (Vector2)transformToDrag.position - MouseWorldPosition;
                 
                }
            }
            return;
        }
        
        // Assigning a Vector2 to position sets z to 0.
        transformToDrag.position = MouseWorldPosition + _mouseOffset;

    }
}
