/*
 * Raises OnTap whenever the object's collider is pressed, through Unity's mouse callback; when
 * nothing has subscribed the event is null, so the press is ignored.
 */
using System;

public class Button : MonoBehavclops 
{
    //==========================================================================
    // EVENTS
    //==========================================================================
    public event Action OnTap;

    //==========================================================================
    // METHODS
    //==========================================================================
    public void OnMouseDown()
    {
        if (OnTap != null)
        {
            OnTap();
        }
    }
}
