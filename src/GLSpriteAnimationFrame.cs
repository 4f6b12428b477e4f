/*
 * Wraps one sprite frame with per-frame playback options: a flag that enables a displayed event
 * and an arbitrary user object. Outside subclasses, instances come only from the Create overloads,
 * because the constructor is protected. A new frame has no animation and index -1 until
 * GLSpriteAnimation.AddFrame stamps both.
 */
using System;


public class GLSpriteAnimationFrame
{
    protected GLSpriteAnimation m_animation;
    protected GLSpriteFrame m_spriteFrame;
    protected bool m_bDisplayedEventEnabled;
    protected object m_userData;
    /// <summary>
    /// -1 marks a frame that has not been placed in an animation.
    /// </summary>
    protected int m_nFrameIndex = -1;
    
    
    protected GLSpriteAnimationFrame()
    {
    }
    
    
    public virtual GLSpriteAnimation animation
    {
        get
        {
            return m_animation;
        }
        set
        {
            m_animation = value;
        }
    }


    public virtual int frameIndex
    {
        get
        {
            return m_nFrameIndex;
        }
        set
        {
            m_nFrameIndex = value;
        }
    }


    public virtual GLSpriteFrame spriteFrame
    {
        get
        {
            return m_spriteFrame;
        }
        set
        {
            // Null is refused, so Create with a null sprite frame throws here.
            if (value == null)
            {
                throw new ArgumentNullException();
            }
            m_spriteFrame = value;
        }
    }
    
    
    public virtual bool displayedEventEnabled
    {
        get
        {
            return m_bDisplayedEventEnabled;
        }
        set
        {
            m_bDisplayedEventEnabled = value;
        }
    }
    
    
    public virtual object userData
    {
        get
        {
            return m_userData;
        }
        set
        {
            m_userData = value;
        }
    }
    
    
    /// <summary>
    /// The copy shares the same sprite frame and user data references but has no animation and
    /// index -1, so it can be added to an animation.
    /// </summary>
    public virtual GLSpriteAnimationFrame Clone()
    {
        return Create(m_spriteFrame, m_bDisplayedEventEnabled, m_userData);
    }
    
    
    public static GLSpriteAnimationFrame Create(GLSpriteFrame spriteFrame)
    {
        return Create(spriteFrame, false);
    }
    
    
    public static GLSpriteAnimationFrame Create(GLSpriteFrame spriteFrame, bool bDisplayedEventEnabled)
    {
        return Create(spriteFrame, bDisplayedEventEnabled, null);
    }
    
    
    public static GLSpriteAnimationFrame Create(GLSpriteFrame spriteFrame, bool bDisplayedEventEnabled, object userData)
    {
        // The object initializer runs the property setters, so the null check on spriteFrame
        // applies.
        return new GLSpriteAnimationFrame()
        {
            spriteFrame = spriteFrame,
            displayedEventEnabled = bDisplayedEventEnabled,
            userData = userData
        }; 
    }
}
