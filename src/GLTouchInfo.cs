/*
 * Mutable holder that pairs a touch with a local position and with a layer that may claim the
 * touch. The shorter constructors chain to the full one with a zero local position. The field
 * initializers run before the full constructor's body, which then overwrites them.
 */
using UnityEngine;


public class GLTouchInfo
{
    public GLTouchInfo() : this(new GLTouch(), Vector2.zero)
    {
    }
    
    
    public GLTouchInfo(GLTouch tTouch) : this(tTouch, Vector2.zero)
    {
    }
    
    
    protected GLTouch m_tTouch = new GLTouch();
	protected Vector2 m_tLocalPosition = Vector2.zero;
    /// <summary>
    /// Starts null; nothing in this class assigns it except the setter.
    /// </summary>
    protected GLUILayer m_childToClaimTouch;
	
    public GLTouchInfo(GLTouch tTouch, Vector2 tLocalPosition)
    {
        m_tTouch = tTouch;
        m_tLocalPosition = tLocalPosition;
    }
    
    
    public virtual GLUILayer childToClaimTouch
    {
        get
        {
            return m_childToClaimTouch;
        }
        set
        {
            m_childToClaimTouch = value;
        }
    }


    public virtual Vector2 localPosition
    {
        get
        {
            return m_tLocalPosition;
        }
        set
        {
            m_tLocalPosition = value;
        }
    }

    
    public virtual GLTouch touch
    {
        get
        {
            return m_tTouch;
        }
        set
        {
            m_tTouch = value;
        }
    }
}
