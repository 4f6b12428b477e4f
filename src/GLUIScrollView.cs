/*
 * A clipped viewport that hosts one container node and moves it so that part of the container
 * shows through, with drag, pinch zoom, inertia and spring bounce-back. Touch handlers drive it:
 * one claimed touch drags, two touches pinch-zoom around their midpoint, and releasing all touches
 * sets an inertia or bounce-back flag that OnUpdate advances each frame. Every movement goes
 * through the protected ScrollTo(Vector2, bool, bool), which places the container, stores the
 * scroll position and raises Scrolled only when the position changed. The scroll range and the
 * wider spring range are recomputed whenever the container or the view changes size. Public
 * ScrollTo, ScrollBy and SetZoom stop any running animation before acting.
 */
using UnityEngine;

public class GLUIScrollView : GLUILayer {
    /// <summary>
    /// Bounds for inertiaSensitivity, the per-frame multiplier on the inertia step: at 0.9 each
    /// frame keeps 90% of the previous step.
    /// </summary>
    public const float kInertiaSensitivityMin                   = 0.0f;
    public const float kInertiaSensitivityMax                   = 1.0f;
    public const float kInertiaSensitivityDefualt               = 0.9f;
    /// <summary>
    /// Inertia ends once both components of the decayed per-frame step are at or below this
    /// distance.
    /// </summary>
    public const float kInertiaValidDistance                    = 1.0f;
    
    /// <summary>
    /// Bounds for the fraction of the view's contentSize that the spring range extends past each
    /// edge of the scroll range.
    /// </summary>
    public const float kSpringRangeIncrementRateMin             = 0.0f;
    public const float kSpringRangeIncrementRateMax             = 1.0f;
    public const float kSpringRangeIncrementRateDefault         = 0.2f;
    
    /// <summary>
    /// Bounds for the fraction of the remaining distance to the scroll range that bounce-back
    /// covers each frame.
    /// </summary>
    public const float kBounceBackSensitivityMin                = 0.0f;
    public const float kBounceBackSensitivityMax                = 1.0f;
    public const float kBounceBackSensitivityDefault            = 0.2f;
    /// <summary>
    /// Bounce-back ends and snaps exactly into range once both components of the remaining distance
    /// are within this value.
    /// </summary>
    public const float kBounceBackValidDistance                 = 1.0f;
    
    /// <summary>
    /// Once a single touch has moved this far from where it began, a child that claimed it is sent
    /// a cancel and the view takes over as a drag.
    /// </summary>
    private const float fChildProcessTouchCancelDistance        = 20.0f;
    
    /// <summary>
    /// Scrolled comes from ScrollTo only when the position changed and events were requested;
    /// Zoomed comes from SetZoom only when the clamped zoom differs from the current one.
    /// </summary>
    public event System.EventHandler Scrolled;
    public event System.EventHandler Zoomed;
    
    public virtual float BounceBackSensitivity
    {
        get
        {
            return m_fBounceBackSensitivity;
        }
        set
        {
            m_fBounceBackSensitivity = Mathf.Clamp(value, kBounceBackSensitivityMin, kBounceBackSensitivityMax);
        }
    }
    
    /// <summary>
    /// Replacing the container stops animations, swaps the child, resets scroll to zero and zoom to
    /// 1, and recomputes the ranges; assigning the same instance again does nothing.
    /// </summary>
    public virtual GLUINode container
    {
        get
        {
            return m_container;
        }
        set
        {
            if (value == null) {
                throw new System.ArgumentNullException();
            }
            
            if (m_container == value) {
                return;
            }
            
            // Running animations are aimed at the old container's ranges, so they are stopped
            // first.
            StopAllAnimations();
            
            RemoveChild(m_container, true);
            
            m_container = value;
            // Keeps the ranges in step with later size changes of the container through
            // OnContainer_BoundingSizeChanged.
            m_container.BoundingSizeChanged += OnContainer_BoundingSizeChanged;
            // ToContainerPosition computes the container's corner position, so the anchor is set
            // to zero before the container is placed.
            m_container.anchor = Vector2.zero;
            AddChild(m_container);
            
            m_tScrollPosition = Vector2.zero;
            // The container's current scale becomes the base that zoom multiplies in
            // UpdateContainerScale.
            m_tContainerOriginalScale = m_container.scale;
            m_fZoom = 1.0f;
            
            SetContainerPosition(Vector2.zero);
            UpdateScrollRange();
        }
    }
    
    /// <summary>
    /// Base scale of the container before zoom: a base of (2,2) at zoom 1.5 gives a container scale
    /// of (3,3).
    /// </summary>
    public virtual Vector2 containerScale
    {
        get
        {
            return m_tContainerOriginalScale;
        }
        set
        {
            if (m_tContainerOriginalScale == value) {
                return;
            }
            
            m_tContainerOriginalScale = value;
            UpdateContainerScale();
        }
    }
    
    public virtual bool horizontalScrollEnabled
    {
        get
        {
            return m_bHorizontalScrollEnabled;
        }
        set
        {
            m_bHorizontalScrollEnabled = value;
        }
    }
    
    public virtual bool inertiaEnabled
    {
        get
        {
            return m_bInertiaEnabled;
        }
        set
        {
            m_bInertiaEnabled = value;
        }
    }
    
    public virtual float inertiaSensitivity
    {
        get
        {
            return m_fInertiaSensitivity;
        }
        set
        {
            m_fInertiaSensitivity = Mathf.Clamp(value, kInertiaSensitivityMin, kInertiaSensitivityMax);
        }
    }
    
    /// <summary>
    /// OnTouchBegan reads this to stop a moving view instead of passing the touch to the base
    /// handler.
    /// </summary>
    public virtual bool isAnimating
    {
        get
        {
            return m_bPlayingInertia || m_bPlayingBounceBack;
        }
    }
    
    /// <summary>
    /// The setter goes through the public ScrollTo, so it stops animations, clamps to the hard
    /// scroll range and raises Scrolled.
    /// </summary>
    public virtual Vector2 scrollPosition
    {
        get
        {
            return m_tScrollPosition;
        }
        set
        {
            ScrollTo(value);
        }
    }
    
    public virtual bool springEnabled
    {
        get
        {
            return m_bSpringEnabled;
        }
        set
        {
            m_bSpringEnabled = value;
        }
    }
    
    /// <summary>
    /// A changed rate is applied to the spring range at once; setting the same clamped value does
    /// nothing.
    /// </summary>
    public virtual float springRangeIncrementRate
    {
        get
        {
            return m_fSpringRangeIncrementRate;
        }
        set
        {
            float newRate = Mathf.Clamp(value, kSpringRangeIncrementRateMin, kSpringRangeIncrementRateMax);
            if (m_fSpringRangeIncrementRate == newRate) {
                return;
            }
            
            m_fSpringRangeIncrementRate = newRate;
            
            UpdateSpringRange();
        }
    }
    
    public virtual bool verticalScrollEnabled
    {
        get
        {
            return m_bVerticalScrollEnabled;
        }
        set
        {
            m_bVerticalScrollEnabled = value;
        }
    }
    
    public virtual float zoom
    {
        get
        {
            return m_fZoom;
        }
        set
        {
            SetZoom(value);
        }
    }
    
    public virtual bool zoomEnabled
    {
        get
        {
            return m_bZoomEnabled;
        }
        set
        {
            m_bZoomEnabled = value;
        }
    }
    
    /// <summary>
    /// zoomMax and zoomMin are only floored at 0, and both default to 1, so SetZoom holds every
    /// request at 1 until the range is widened.
    /// </summary>
    public virtual float zoomMax
    {
        get
        {
            return m_fZoomMax;
        }
        set
        {
            m_fZoomMax = (value < 0.0f) ? 0.0f : value;
        }
    }
    
    public virtual float zoomMin
    {
        get
        {
            return m_fZoomMin;
        }
        set
        {
            m_fZoomMin = (value < 0.0f) ? 0.0f : value;
        }
    }
    
    /// <summary>
    /// Scales how much of a pinch's change in finger distance becomes zoom: 1 follows the fingers
    /// exactly and 0 freezes zoom.
    /// </summary>
    public virtual float zoomSensitivity
    {
        get
        {
            return m_fZoomSensitivity;
        }
        set
        {
            m_fZoomSensitivity = (value < 0.0f) ? 0.0f : value;
        }
    }
    
    /// <summary>
    /// Does nothing when the position is already inside the scroll range; otherwise it either
    /// starts the per-frame animation or jumps straight to the clamped point.
    /// </summary>
    protected virtual void BounceBackScrollPosition(bool bAnimate, bool bRaiseEvent)
    {
        Vector2 v2CurScroll = scrollPosition;
        Vector2 v2ClampScroll = ClampToScrollRange(v2CurScroll);
        if (v2CurScroll == v2ClampScroll) {
            return;
        }
        
        if (bAnimate) {
            StartBounceBack();
        } else {
            // The target is already clamped, so the unclamped ScrollTo is used.
            ScrollTo(v2ClampScroll, false, bRaiseEvent);
        }
    }
    
    protected virtual Vector2 ClampToScrollRange(Vector2 tScrollPos)
    {
        tScrollPos.x = Mathf.Clamp(tScrollPos.x, m_tScrollRangeMin.x, m_tScrollRangeMax.x);
        tScrollPos.y = Mathf.Clamp(tScrollPos.y, m_tScrollRangeMin.y, m_tScrollRangeMax.y);
        
        return tScrollPos;
    }
    
    /// <summary>
    /// The spring range lies outside the scroll range, so drags and inertia can overshoot an edge
    /// while springEnabled is set.
    /// </summary>
    protected virtual Vector2 ClampToSpringRange(Vector2 tScrollPos)
    {
        tScrollPos.x = Mathf.Clamp(tScrollPos.x, m_tSpringRangeMin.x, m_tSpringRangeMax.x);
        tScrollPos.y = Mathf.Clamp(tScrollPos.y, m_tSpringRangeMin.y, m_tSpringRangeMax.y);
        
        return tScrollPos;
    }
    
    protected override void OnAwake()
    {
        base.OnAwake();
        
        // Logical processing.
        clipped = true;
        // Gives the view a default empty container, so m_container is set before any method that
        // dereferences it runs.
        container = GLUILayer.Create();
    }
    
    /// <summary>
    /// A container size change moves the ranges, so animations stop, the ranges are recomputed and
    /// the position is pulled into the new range, raising Scrolled if it moved.
    /// </summary>
    protected virtual void OnContainer_BoundingSizeChanged(object sender, System.EventArgs e)
    {
        StopAllAnimations();
        
        UpdateScrollRange();
        ScrollTo(ClampToScrollRange(scrollPosition), false, true);
    }
    
    /// <summary>
    /// A resize of the view changes the visible size used by both ranges, so it is handled the same
    /// way as a container size change.
    /// </summary>
    protected override void OnContentResize()
    {
        base.OnContentResize();
        
        // Logical processing.
        StopAllAnimations();
        
        UpdateScrollRange();
        
        ScrollTo(ClampToScrollRange(scrollPosition), false, true);
    }
    
    /// <summary>
    /// Hook for subclasses, called on every real position change even when bRaiseEvent is false.
    /// </summary>
    protected virtual void OnScrolled()
    {
    }
    
    protected override bool OnTouchBegan(GLTouchInfo touchInfo)
    {
        // Count + 1 treats the arriving touch as already claimed.
        int nTouchCount = m_claimedTouchInfoes.Count + 1;
        
        // A touch that lands while inertia or bounce-back runs only stops the motion and skips the
        // base handler; otherwise only a first touch goes to the base handler.
        if (isAnimating) {
            StopAllAnimations();
        } else if (nTouchCount == 1) {
            base.OnTouchBegan(touchInfo);
        }
        
        if (nTouchCount == 1) {
            // A first touch clears the inertia seed and becomes the reference point for drag
            // deltas.
            m_tInertiaDistance.Set(0.0f, 0.0f);
            m_tTouchPosition = touchInfo.localPosition;
        } else if (nTouchCount == 2) {
            GLTouchInfo firstTouchInfo = m_claimedTouchInfoes[0];
            if (firstTouchInfo.childToClaimTouch != null) {
                GLTouch firstTouch = firstTouchInfo.touch;
                firstTouch.phase = TouchPhase.Canceled;
                firstTouchInfo.childToClaimTouch.ProcessTouchCanceled(firstTouch);
                firstTouchInfo.childToClaimTouch = null;
            }
            
            m_fTouchDistance = Vector2.Distance(firstTouchInfo.localPosition, touchInfo.localPosition);
        }
        
        // Updated on every touch began, so the child-cancel distance is measured from the most
        // recent touch down.
        m_vTouchBegin = touchInfo.localPosition;
        
        return true;
    }
    
    /// <summary>
    /// Works from the touches still claimed after the base handler: none snaps into range without
    /// animation, one restarts dragging from that touch so the view does not jump, and two
    /// re-measure the pinch baseline.
    /// </summary>
    protected override void OnTouchCanceled(GLTouchInfo touchInfo)
    {
        base.OnTouchCanceled(touchInfo);
        
        int nTouchCount = m_claimedTouchInfoes.Count;
        if (nTouchCount == 0) {
            BounceBackScrollPosition(false, true);
        } else if (nTouchCount == 1) {
            m_tInertiaDistance.Set(0.0f, 0.0f);
            m_tTouchPosition = m_claimedTouchInfoes[0].localPosition;
        } else if (nTouchCount == 2) {
            GLTouchInfo firstTouchInfo = m_claimedTouchInfoes[0];
            GLTouchInfo secondTouchInfo = m_claimedTouchInfoes[1];
            m_fTouchDistance = Vector2.Distance(firstTouchInfo.localPosition, secondTouchInfo.localPosition);
        }
    }
    
    /// <summary>
    /// When the last touch lifts, inertia starts from the last drag step if enabled, and it bounces
    /// back on its own when it ends; without inertia an animated bounce-back starts.
    /// </summary>
    protected override void OnTouchEnded(GLTouchInfo touchInfo)
    {
        base.OnTouchEnded(touchInfo);
        
        int nTouchCount = m_claimedTouchInfoes.Count;
        if (nTouchCount == 0) {
            if (m_bInertiaEnabled) {
                StartInertia();
            } else {
                BounceBackScrollPosition(true, true);
            }
        } else if (nTouchCount == 1) {
            m_tInertiaDistance.Set(0.0f, 0.0f);
            m_tTouchPosition = m_claimedTouchInfoes[0].localPosition;
        } else if (nTouchCount == 2) {
            GLTouchInfo firstTouchInfo = m_claimedTouchInfoes[0];
            GLTouchInfo secondTouchInfo = m_claimedTouchInfoes[1];
            m_fTouchDistance = Vector2.Distance(firstTouchInfo.localPosition, secondTouchInfo.localPosition);
        }
    }
    
    protected override void OnTouchMoved(GLTouchInfo touchInfo)
    {
        int nTouchCount = m_claimedTouchInfoes.Count;
        if (nTouchCount == 1) {
            // While one touch drags, a claiming child is sent a cancel once the touch is far
            // enough from its starting point, and only once because the child is then cleared.
            if (touchInfo.childToClaimTouch != null && IsChildProcessTouchCanceled(touchInfo)) {
                GLTouch touch = touchInfo.touch;
                touch.phase = TouchPhase.Canceled;
                touchInfo.childToClaimTouch.ProcessTouchCanceled(touch);
                touchInfo.childToClaimTouch = null;
            }
            
            Vector2 v2LastTouchPosition = m_tTouchPosition;
            Vector2 v2CurTouchPosition = touchInfo.localPosition;
            m_tTouchPosition = v2CurTouchPosition;
            
            Vector2 tScrollPosOriginal = scrollPosition;
            Vector2 tDirection;
            // Moving the touch left raises scroll x and moving it up raises scroll y; a disabled
            // axis adds 0. From (100,50) to (90,60) the step is (10,10).
            tDirection.x = m_bHorizontalScrollEnabled ? v2LastTouchPosition.x - v2CurTouchPosition.x : 0.0f;
            tDirection.y = m_bVerticalScrollEnabled ? v2CurTouchPosition.y - v2LastTouchPosition.y : 0.0f;
            // Clamps to the spring range when springEnabled is set, otherwise to the scroll range,
            // so a drag can overshoot the edge only with spring on.
            ScrollTo(tScrollPosOriginal + tDirection, true, true);
            
            Vector2 tScrollPosCurrent = scrollPosition;
            // The inertia seed is the step actually applied after clamping, so pushing against an
            // edge gives little or no inertia.
            m_tInertiaDistance = tScrollPosCurrent - tScrollPosOriginal;
        } else if (nTouchCount == 2) {
            Vector2 v2FirstTouchPos = m_claimedTouchInfoes[0].localPosition;
            Vector2 v2SecondTouchPos = m_claimedTouchInfoes[1].localPosition;
            
            float fLastDistance = m_fTouchDistance;
            float fCurDistance = Vector2.Distance(v2FirstTouchPos, v2SecondTouchPos);
            m_fTouchDistance = fCurDistance;
            
            if (m_bZoomEnabled) {
                float fRate = 0.0f;
                
                // A spreading pinch scales up by the added distance times sensitivity: baseline
                // 100, now 120, sensitivity 0.5 gives 110/100 = 1.1. A closing pinch gives 80/(80
                // + 20 * 0.5) ≈ 0.889. At sensitivity 1 both reduce to the current distance over
                // the baseline.
                if (fCurDistance >= fLastDistance) {
                    fRate = (fLastDistance + (fCurDistance - fLastDistance) * m_fZoomSensitivity) / fLastDistance;
                } else {
                    fRate = fCurDistance / (fCurDistance + (fLastDistance - fCurDistance) * m_fZoomSensitivity);
                }
                
                // The midpoint between the touches is the zoom anchor, so the content under the
                // fingers stays under them.
                SetZoom(m_fZoom * fRate, (v2FirstTouchPos + v2SecondTouchPos) / 2.0f, true);
            }
        }
    }
    
    protected bool IsChildProcessTouchCanceled(GLTouchInfo touchInfo)
    {
        // The Vector2 positions convert to Vector3 with z = 0, so this is the plain 2D distance;
        // it returns true at 20 or more.
        float dist = Vector3.Distance( m_vTouchBegin, touchInfo.localPosition);
        if (dist < fChildProcessTouchCancelDistance) return false;
        
        return true;
    }
    
    protected override void OnUpdate()
    {
        base.OnUpdate();
        
        // Bounce-back runs before inertia, so a bounce-back that ProcessInertia starts on its last
        // frame first moves on the next frame.
        if (m_bPlayingBounceBack) {
            ProcessBounceBack();
        }
        
        if (m_bPlayingInertia) {
            ProcessInertia();
        }
    }
    
    protected virtual void OnZoomed()
    {
    }
    
    /// <summary>
    /// Each frame moves a fixed fraction of the remaining distance to the scroll range: at
    /// sensitivity 0.2 a gap of 50 closes by 10, then 8, then 6.4, until both axes are within 1.
    /// </summary>
    protected virtual void ProcessBounceBack()
    {
        Vector2 v2Current = scrollPosition;
        Vector2 v2ScrollToZero = ClampToScrollRange(v2Current);
        Vector2 v2Distance = v2ScrollToZero - v2Current;
        
        if (Mathf.Abs(v2Distance.x) <= kBounceBackValidDistance &&
            Mathf.Abs(v2Distance.y) <= kBounceBackValidDistance)    { // Bounce back completed.
            StopBounceBack();
            // Fix the scroll position to correct position.
            ScrollTo(v2ScrollToZero, false, true);
        } else {
            // Unclamped, because the current position may still be in the spring overshoot area.
            ScrollTo(v2Current + v2Distance * m_fBounceBackSensitivity, false, true);
        }
    }
    
    /// <summary>
    /// Decays the last drag step geometrically before each move, so the first step is already
    /// scaled: 20 at 0.9 becomes 18, 16.2 and so on until both axes are at or below 1.
    /// </summary>
    protected virtual void ProcessInertia()
    {
        m_tInertiaDistance.x *= m_fInertiaSensitivity;
        m_tInertiaDistance.y *= m_fInertiaSensitivity;
        
        if (Mathf.Abs(m_tInertiaDistance.x) <= kInertiaValidDistance &&
            Mathf.Abs(m_tInertiaDistance.y) <= kInertiaValidDistance) { // Inertia animation completed.
            StopInertia();
            BounceBackScrollPosition(true, true);
        } else {
            Vector2 v2CurScroll = scrollPosition;
            
            // With springEnabled set, inertia may run into the spring area and bounce-back pulls
            // it home afterwards.
            Vector2 tScrollRangeMin = (m_bSpringEnabled) ? m_tSpringRangeMin : m_tScrollRangeMin;
            Vector2 tScrollRangeMax = (m_bSpringEnabled) ? m_tSpringRangeMax : m_tScrollRangeMax;
            // Inertia keeps going while, on some axis, it moves toward a bound more than 1 unit
            // away; otherwise it stops and bounces back.
            if (((m_tInertiaDistance.x > 0.0f) && (v2CurScroll.x < tScrollRangeMax.x - kInertiaValidDistance)) ||
                ((m_tInertiaDistance.x < 0.0f) && (v2CurScroll.x > tScrollRangeMin.x + kInertiaValidDistance)) ||
                ((m_tInertiaDistance.y > 0.0f) && (v2CurScroll.y < tScrollRangeMax.y - kInertiaValidDistance)) ||
                ((m_tInertiaDistance.y < 0.0f) && (v2CurScroll.y > tScrollRangeMin.y + kInertiaValidDistance))) {
                ScrollTo(v2CurScroll + m_tInertiaDistance, true, true);
            } else {
                StopInertia();
                BounceBackScrollPosition(true, true);
            }
        }
    }
    
    protected virtual void RaiseScrolled()
    {
        if (Scrolled != null) {
            Scrolled(this, System.EventArgs.Empty);
        }
    }
    
    protected virtual void RaiseZoomed()
    {
        if (Zoomed != null) {
            Zoomed(this, System.EventArgs.Empty);
        }
    }
    
    /// <summary>
    /// The ScrollBy overloads go through the public ScrollTo, so they stop animations and clamp to
    /// the scroll range.
    /// </summary>
    public virtual void ScrollBy(Vector2 tDistance)
    {
        ScrollTo(scrollPosition + tDistance);
    }
    
    public virtual void ScrollBy(float fDistanceX, float fDistanceY)
    {
        ScrollBy(new Vector2(fDistanceX, fDistanceY));
    }
    
    public virtual void ScrollBy(Vector2 tDistance, bool bRaiseEvent)
    {
        ScrollTo(scrollPosition + tDistance, bRaiseEvent);
    }
    
    public virtual void ScrollBy(float fDistanceX, float fDistanceY, bool bRaiseEvent)
    {
        ScrollBy(new Vector2(fDistanceX, fDistanceY), bRaiseEvent);
    }
    
    /// <summary>
    /// Single path for every position change; bClamp picks the spring range or the scroll range as
    /// in OnTouchMoved.
    /// </summary>
    protected virtual void ScrollTo(Vector2 tScrollPos, bool bClamp, bool bRaiseEvent)
    {
        Vector2 tScrollPosOriginal = scrollPosition;
        Vector2 tScrollPosCurrent = tScrollPos;
        if (bClamp) {
            tScrollPosCurrent = (m_bSpringEnabled) ? ClampToSpringRange(tScrollPosCurrent) : ClampToScrollRange(tScrollPosCurrent);
        }
        
        // The container is placed before the equality check because its placement also depends on
        // the view and container sizes, so resize handlers refresh it even when the scroll
        // position stays the same.
        SetContainerPosition(tScrollPosCurrent);
        // An unchanged position returns here, so neither OnScrolled nor Scrolled fires.
        if (tScrollPosOriginal == tScrollPosCurrent) {
            return;
        }
        m_tScrollPosition = tScrollPosCurrent;
        
        OnScrolled();
        if (bRaiseEvent) {
            RaiseScrolled();
        }
    }
    
    protected virtual void ScrollTo(float fScrollPosX, float fScrollPosY, bool bClamp, bool bRaiseEvent)
    {
        ScrollTo(new Vector2(fScrollPosX, fScrollPosY), bClamp, bRaiseEvent);
    }
    
    public virtual void ScrollTo(Vector2 tScrollPos)
    {
        ScrollTo(tScrollPos, true);
    }
    
    public virtual void ScrollTo(float fScrollPosX, float fScrollPosY)
    {
        ScrollTo(new Vector2(fScrollPosX, fScrollPosY));
    }
    
    /// <summary>
    /// Public scrolling always clamps to the hard scroll range, so callers cannot leave the view in
    /// the spring area.
    /// </summary>
    public virtual void ScrollTo(Vector2 tScrollPos, bool bRaiseEvent)
    {
        StopAllAnimations();
        ScrollTo(ClampToScrollRange(tScrollPos), false, bRaiseEvent);
    }
    
    public virtual void ScrollTo(float fScrollPosX, float fScrollPosY, bool bRaiseEvent)
    {
        ScrollTo(new Vector2(fScrollPosX, fScrollPosY), bRaiseEvent);
    }
    
    protected virtual void SetContainerPosition(Vector2 tScrollPos)
    {
        m_container.position = ToContainerPosition(tScrollPos);
    }
    
    /// <summary>
    /// Keeps tZoomAnchor, given in view coordinates, over the same container point. The anchor is
    /// mapped into container space before scaling and back after, and the container is shifted by
    /// the difference.
    /// </summary>
    protected virtual void SetZoom(float fZoom, Vector2 tZoomAnchor, bool bRaiseEvent)
    {
        fZoom = Mathf.Clamp(fZoom, m_fZoomMin, m_fZoomMax);
        // Zoom is clamped first; an unchanged result leaves scale and events alone.
        if (m_fZoom == fZoom) {
            return;
        }
        
        // 锁定zoom中心点
        Vector2 v2ContainerLocalZoomAnchor = m_container.ParentToLocal(tZoomAnchor);
        m_fZoom = fZoom;
        UpdateContainerScale();
        v2ContainerLocalZoomAnchor = m_container.LocalToParent(v2ContainerLocalZoomAnchor);
        
        Vector2 v2ContainerOriginalPos = m_container.position;
        v2ContainerOriginalPos.x += tZoomAnchor.x - v2ContainerLocalZoomAnchor.x;
        v2ContainerOriginalPos.y += tZoomAnchor.y - v2ContainerLocalZoomAnchor.y;
        
        // The shifted position is clamped to the scroll range, so near an edge the anchor point
        // may drift.
        ScrollTo(ClampToScrollRange(ToScrollPosition(v2ContainerOriginalPos)), false, bRaiseEvent);
        
        OnZoomed();
        if (bRaiseEvent) {
            RaiseZoomed();
        }
    }
    
    public virtual void SetZoom(float fZoom)
    {
        SetZoom(fZoom, true);
    }
    
    public virtual void SetZoom(float fZoom, bool bRaiseEvent)
    {
        StopAllAnimations();
        // Public zoom anchors at the centre of the view.
        SetZoom(fZoom, contentSize * 0.5f, bRaiseEvent);
    }
    
    /// <summary>
    /// Start and Stop only set flags; OnUpdate does the per-frame work.
    /// </summary>
    protected virtual void StartBounceBack()
    {
        m_bPlayingBounceBack = true;
    }
    
    protected virtual void StartInertia()
    {
        m_bPlayingInertia = true;
    }
    
    protected virtual void StopAllAnimations()
    {
        StopBounceBack();
        StopInertia();
    }
    
    protected virtual void StopBounceBack()
    {
        m_bPlayingBounceBack = false;
    }
    
    protected virtual void StopInertia()
    {
        m_bPlayingInertia = false;
    }
    
    /// <summary>
    /// Maps scroll to container position: x is negated, and y is offset by view height minus
    /// container height. With view height 100 and container 300, scroll y 0 gives container y -200
    /// and scroll y 200 gives 0.
    /// </summary>
    protected virtual Vector2 ToContainerPosition(Vector2 tScrollPos)
    {
        Vector2 tContentSize = contentSize;
        Vector2 tContainerBoundingSize = m_container.boundingSize;

        Vector2 v2Position = Vector2.zero;
        
        v2Position.x = -tScrollPos.x;
        v2Position.y = tContentSize.y - tContainerBoundingSize.y + tScrollPos.y;
        
        return v2Position;
    }
    
    /// <summary>
    /// Inverse of ToContainerPosition, measured from the container position at scroll zero. With
    /// that offset at -200, container y -150 gives scroll y 50.
    /// </summary>
    protected virtual Vector2 ToScrollPosition(Vector2 tContainerPos)
    {
        Vector2 v2ToContainerPositionZero = ToContainerPosition(Vector2.zero);
        return new Vector2(-(tContainerPos.x - v2ToContainerPositionZero.x), tContainerPos.y - v2ToContainerPositionZero.y);
    }
    
    protected virtual void UpdateContainerScale()
    {
        m_container.scale = m_tContainerOriginalScale * m_fZoom;
    }
    
    /// <summary>
    /// The scroll range runs from 0 to container size minus view size, floored at 0. A 300-tall
    /// container in a 100-tall view scrolls 0..200, and a container smaller than the view cannot
    /// scroll. The spring range is derived afterward because it depends on this range.
    /// </summary>
    protected virtual void UpdateScrollRange()
    {
        Vector2 tContentSize = contentSize;
        Vector2 tContainerBoundingSize = m_container.boundingSize;
        
        m_tScrollRangeMin.x = 0.0f;
        m_tScrollRangeMin.y = 0.0f;
        m_tScrollRangeMax.x = Mathf.Max(0.0f, tContainerBoundingSize.x - tContentSize.x);
        m_tScrollRangeMax.y = Mathf.Max(0.0f, tContainerBoundingSize.y - tContentSize.y);
        
        UpdateSpringRange();
    }
    
    /// <summary>
    /// Widens the scroll range by rate times view size on every side: view height 100 at rate 0.2
    /// turns 0..200 into -20..220.
    /// </summary>
    protected virtual void UpdateSpringRange()
    {
        Vector2 tContentSize = contentSize;
        float fSpringRangeIncrementX = tContentSize.x * m_fSpringRangeIncrementRate;
        float fSpringRangeIncrementY = tContentSize.y * m_fSpringRangeIncrementRate;
        
        m_tSpringRangeMin.x = m_tScrollRangeMin.x - fSpringRangeIncrementX;
        m_tSpringRangeMin.y = m_tScrollRangeMin.y - fSpringRangeIncrementY;
        m_tSpringRangeMax.x = m_tScrollRangeMax.x + fSpringRangeIncrementX;
        m_tSpringRangeMax.y = m_tScrollRangeMax.y + fSpringRangeIncrementY;
    }
    
    public static GLUIScrollView Create()
    {
        return GLUtil.CreateComponent<GLUIScrollView>();
    }
    
    //
    // Fields.
    //
    protected GLUINode                  m_container;
    
    /// <summary>
    /// Finger distance at the previous pinch step; each zoom step is based on the change since this
    /// value.
    /// </summary>
    protected float                     m_fTouchDistance;
    
    /// <summary>
    /// Both flags are set by the Start methods and read by OnUpdate each frame.
    /// </summary>
    protected bool                      m_bPlayingInertia;
    
    protected bool                      m_bPlayingBounceBack;
    
    protected bool                      m_bInertiaEnabled;
    
    protected bool                      m_bSpringEnabled;
    
    protected bool                      m_bZoomEnabled;
    
    /// <summary>
    /// Base scale that zoom multiplies; taken from the container when it is assigned.
    /// </summary>
    protected Vector2                   m_tContainerOriginalScale       = Vector2.one;
    
    protected bool                      m_bVerticalScrollEnabled        = true;
    
    protected bool                      m_bHorizontalScrollEnabled      = true;
    
    /// <summary>
    /// Hard scroll limits; the minimum stays at zero and the maximum comes from UpdateScrollRange.
    /// </summary>
    protected Vector2                   m_tScrollRangeMin               = Vector2.zero;
    
    protected Vector2                   m_tScrollRangeMax               = Vector2.zero;
    
    /// <summary>
    /// Current scroll position, written only by the protected ScrollTo and by the container
    /// setter's reset.
    /// </summary>
    protected Vector2                   m_tScrollPosition               = Vector2.zero;
    
    /// <summary>
    /// Touch position at the previous drag step, used to compute each drag delta.
    /// </summary>
    protected Vector2                   m_tTouchPosition                = Vector2.zero;
    
    protected float                     m_fInertiaSensitivity           = kInertiaSensitivityDefualt;
    
    /// <summary>
    /// Scroll step actually applied by the last drag move; ProcessInertia decays and reapplies it.
    /// </summary>
    protected Vector2                   m_tInertiaDistance              = Vector2.zero;
    
    protected float                     m_fSpringRangeIncrementRate     = kSpringRangeIncrementRateDefault;
    
    /// <summary>
    /// Overshoot limits, recomputed whenever the scroll range or the increment rate changes.
    /// </summary>
    protected Vector2                   m_tSpringRangeMin               = Vector2.zero;
    
    protected Vector2                   m_tSpringRangeMax               = Vector2.zero;
    
    protected float                     m_fBounceBackSensitivity        = kBounceBackSensitivityDefault;
    
    protected float                     m_fZoomSensitivity              = 1.0f;
    
    protected float                     m_fZoomMin                      = 1.0f;
    
    protected float                     m_fZoomMax                      = 1.0f;
    
    protected float                     m_fZoom                         = 1.0f;

    /// <summary>
    /// Where the most recent touch began, used to decide when a child's claim on a touch is
    /// cancelled.
    /// </summary>
    protected Vector2                   m_vTouchBegin                   = Vector2.zero;
}
