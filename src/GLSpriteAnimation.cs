/*
 * Holds an ordered list of animation frames with a playback rate and a loop count, and builds such
 * animations from sprite frames or from prepared animation frames. AddFrame stamps each frame with
 * its owning animation and its list position, and it refuses a frame that is already bound to an
 * animation. For that reason Clone and reverse copy every frame before adding it. The static
 * Create overloads add the frames first, then set rate and loop count, with the loop count
 * defaulting to 1.
 */
using System;
using System.Collections.Generic;


public class GLSpriteAnimation
{
    protected float m_fFps;
    protected List<GLSpriteAnimationFrame> m_frames = new List<GLSpriteAnimationFrame>();
    /// <summary>
    /// Defaults to 1. The setter rejects negative values but accepts 0.
    /// </summary>
    protected int m_nLoopCount = 1;
    
    
    public GLSpriteAnimation()
    {
    }
    
    
    public virtual float fps
    {
        get
        {
            return m_fFps;
        }
        set
        {
            // Zero is accepted; only a negative rate throws.
            if (value < 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            
            m_fFps = value;
        }
    }


    public virtual int frameCount
    {
        get
        {
            return m_frames.Count;
        }
    }


    public virtual int loopCount
    {
        get
        {
            return m_nLoopCount;
        }
        set
        {
            if (value < 0)
            {
                throw new ArgumentOutOfRangeException();
            }

            m_nLoopCount = value;
        }
    }


    public virtual GLSpriteAnimation reverse
    {
        get
        {
            GLSpriteAnimation ret = new GLSpriteAnimation();
            
            ret.fps = m_fFps;
            ret.loopCount = m_nLoopCount;
            
            // Walks backward so the last frame gets index 0. Each frame is cloned because AddFrame
            // refuses frames that are already bound. For example, frames A,B,C come out as copies
            // C,B,A with indices 0,1,2.
            for (int i = m_frames.Count - 1; i >= 0; i--)
            {
                ret.AddFrame(m_frames[i].Clone());
            }
            
            return ret;
        }
    }


    public virtual void AddFrame(GLSpriteAnimationFrame frame)
    {
        if (frame == null)
        {
            throw new ArgumentNullException();
        }
        // Refuses any bound frame, including one bound to this animation, so the same frame object
        // cannot be added twice.
        if (frame.animation != null)
        {
            throw new ArgumentException();
        }

        frame.animation = this;
        // Uses the count before the add, so frames are numbered 0,1,2 in insertion order.
        frame.frameIndex = m_frames.Count;
        m_frames.Add(frame);
    }
    
    
    public virtual void AddFrame(GLSpriteFrame spriteFrame)
    {
        AddFrame(spriteFrame, false);
    }
    
    
    public virtual void AddFrame(GLSpriteFrame spriteFrame, bool bDisplayedEventEnabled)
    {
        AddFrame(spriteFrame, bDisplayedEventEnabled, null);
    }
    
    
    public virtual void AddFrame(GLSpriteFrame spriteFrame, bool bDisplayedEventEnabled, object userData)
    {
        AddFrame(GLSpriteAnimationFrame.Create(spriteFrame, bDisplayedEventEnabled, userData));
    }
    
    
    public virtual void AddFrames(IEnumerable<GLSpriteAnimationFrame> frames)
    {
        if (frames == null)
        {
            throw new ArgumentNullException();
        }
        
        // Frames before a failing item stay added. A null item or an already bound frame throws
        // partway through the loop.
        foreach (GLSpriteAnimationFrame i in frames)
        {
            AddFrame(i);
        }
    }


    public virtual void AddFrames(IEnumerable<GLSpriteFrame> spriteFrames)
    {
        if (spriteFrames == null)
        {
            throw new ArgumentNullException();
        }

        foreach (GLSpriteFrame i in spriteFrames)
        {
            // Wraps each sprite frame with the displayed event off and no user data. A null item
            // throws from the spriteFrame setter.
            AddFrame(i);
        }
    }
    
    
    public virtual GLSpriteAnimation Clone()
    {
        GLSpriteAnimation ret = new GLSpriteAnimation();
        
        ret.fps = m_fFps;
        ret.loopCount = m_nLoopCount;

        foreach (GLSpriteAnimationFrame j in m_frames)
        {
            ret.AddFrame(j.Clone());
        }

        return ret;
    }
    
    
    public virtual void ClearFrames()
    {
        // Removed frames keep their animation reference and index, so AddFrame will still refuse
        // them.
        m_frames.Clear();
    }
    
    
    public virtual GLSpriteAnimationFrame FrameAt(int nIndex)
    {
        // An index outside 0..frameCount-1 throws, as List indexing does.
        return m_frames[nIndex];
    }
    
    
    public static GLSpriteAnimation Create(IEnumerable<GLSpriteAnimationFrame> frames, float fFps)
    {
        return Create(frames, fFps, 1);
    }
    
    
    public static GLSpriteAnimation Create(IEnumerable<GLSpriteAnimationFrame> frames, float fFps, int nLoopCount)
    {
        GLSpriteAnimation ret = new GLSpriteAnimation();
        
        // Frames are added before rate and loop count are validated, so a negative value throws
        // only after the list is built.
        ret.AddFrames(frames);
        ret.fps = fFps;
        ret.loopCount = nLoopCount;
        
        return ret;
    }
    
    
    public static GLSpriteAnimation Create(IEnumerable<GLSpriteFrame> spriteFrames, float fFps)
    {
        return Create(spriteFrames, fFps, 1);
    }


    public static GLSpriteAnimation Create(IEnumerable<GLSpriteFrame> spriteFrames, float fFps, int nLoopCount)
    {
        GLSpriteAnimation ret = new GLSpriteAnimation();

        ret.AddFrames(spriteFrames);
        ret.fps = fFps;
        ret.loopCount = nLoopCount;

        return ret;
    }
}
