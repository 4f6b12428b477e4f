/*
 * Value type holding a touch phase, finger id and position. Built from a Unity touch, it converts
 * the physical position to virtual screen coordinates through GLScreen.
 */
using UnityEngine;


public struct GLTouch
{
    public const int kMousePointerFingerId = 9999;
    
    
    public TouchPhase phase;
    public int fingerId;
    public Vector2 position;
	
	
    public GLTouch(Touch tTouch) : this(tTouch.phase, tTouch.fingerId, GLScreen.PhysicalToVirtual(tTouch.position))
    {
    }
    
    
    public GLTouch(TouchPhase ePhase, int nFingerId, Vector2 tPosition)
    {
        phase = ePhase;
        fingerId = nFingerId;
        position = tPosition;
    }
	
	
    public override string ToString()
    {
        return "phase : " + phase + ", fingerId : " + fingerId + ", position : " + position;
    }
}
