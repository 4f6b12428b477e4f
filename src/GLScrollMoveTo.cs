/*
 * Scrolls a GLUIScrollView linearly from its scroll position at start to an absolute position; it
 * has no reverse.
 */
using UnityEngine;


public class GLScrollMoveTo : GLTargetedIntervalAction
{

    #region Variables

    protected Vector2 m_tPositionFrom = Vector2.zero;
    protected Vector2 m_tPositionTo = Vector2.zero;

    protected Vector2 m_tOffset = Vector2.zero;

    #endregion

    #region Protected methods

    protected override void OnStart()
    {
        base.OnStart();

        // Both Create overloads accept only a GLUIScrollView, which is what gives the target this
        // type here.
        var scrollView = m_target as GLUIScrollView;

        m_tPositionFrom = scrollView.scrollPosition;

        // With scrollPosition (0, 0) at start and positionTo (0, -200), factor 0.25 scrolls to (0,
        // -50).
        m_tOffset = m_tPositionTo - m_tPositionFrom;
    }

    protected override void Tween(float fFactor)
    {
        // If the target is not a scroll view, the tween does nothing instead of writing a
        // position.
        if (!(m_target is GLUIScrollView)) return;

        var scrollView = m_target as GLUIScrollView;

        scrollView.scrollPosition = m_tPositionFrom + m_tOffset * fFactor;
    }

    #endregion

    #region Public properties

    public virtual Vector2 positionTo
    {
        get
        {
            return m_tPositionTo;
        }
        set
        {

            if (running || paused)
            {
                throw new System.InvalidOperationException();
            }

            // The destination is read in OnStart, so it is locked while the action is running or
            // paused.
            m_tPositionTo = value;
        }
    }

    public override GLAction reverse
    {
        get
        {
            throw new System.NotSupportedException();
        }
    }

    #endregion

    #region Public methods

    public static GLScrollMoveTo Create(GLUIScrollView target, float fDuration, Vector2 tPositionTo)
    {
        return Create(target, fDuration, tPositionTo, null);
    }

    public static GLScrollMoveTo Create(GLUIScrollView target, float fDuration, Vector2 tPositionTo, IGLActionFactorModulator afm)
    {
        GLScrollMoveTo smt = new GLScrollMoveTo();

        smt.target = target;
        smt.duration = fDuration;
        smt.positionTo = tPositionTo;
        smt.actionFactorModulator = afm;

        return smt;
    }

    #endregion
}
