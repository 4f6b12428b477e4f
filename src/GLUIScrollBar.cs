using System;
using UnityEngine;
/// <summary>
/// Class for a scroll bar.
/// simple scroll bar for GLUIScrollView.
/// </summary>
public class GLUIScrollBar : GLUIColorLayer
{
    private GLUIColorLayer  m_Layer_Thumb = null;

    private GLUIScrollView  m_ScrollView;

    private float           m_fScrollRate;

    /// <summary>
    /// Exactly one axis is active at a time, because each setter also clears the other flag.
    /// </summary>
    private bool            m_VerticalScrollEnabled = true;
    private bool            m_HorizontalScrollEnabled = false;

    /// <summary>
    /// Constructor.
    /// </summary>
    public GLUIScrollBar() { }

    /// <summary>
    /// Gets or sets the background color.
    /// </summary>
    public Color backGroundColor
    {
        get { return fillColor; }
        set { fillColor = value; }
    }

    /// <summary>
    /// Gets or sets the scroll bar color.
    /// </summary>
    public Color ThumbColor
    {
        get { return m_Layer_Thumb.fillColor; }
        set { m_Layer_Thumb.fillColor = value; }
    }

    /// <summary>
    /// Indicates whether vertical scroll enabled.
    /// </summary>
    public bool verticalScrollEnabled { get { return m_VerticalScrollEnabled;} 
        set { m_VerticalScrollEnabled = value; m_HorizontalScrollEnabled = !value; } }

    /// <summary>
    /// Indicates whether horizontal scroll enabled.
    /// </summary>
    public bool horizontalScrollEnabled { get { return m_HorizontalScrollEnabled; } 
        set { m_HorizontalScrollEnabled = value; m_VerticalScrollEnabled = !value; } }

    /// <summary>
    /// Gets scroll view.
    /// </summary>
    public GLUIScrollView scrollView { get { return m_ScrollView; } 
        set 
        {
            // The bar reads container.boundingRect every frame, so a scroll view without a
            // container is refused here.
            if (value.container == null)
            {
                throw new InvalidOperationException();
            }
            m_ScrollView = value;
            // The handler is added on each assignment and never removed, so assigning the same
            // view twice makes OnScrolled run twice per scroll.
            m_ScrollView.Scrolled += OnScrolled;
        } 
     }

    public override Vector2 contentSize 
    { 
        get 
        { 
            return m_tContentSize; 
        } 
        set 
        { 
            base.contentSize = value;

            // The thumb starts one unit tall; UpdateThumbRect resizes it every frame to match the
            // visible share of the content.
            m_Layer_Thumb.contentSize = new Vector2(value.x, 1.0f);
        } 
    }

    protected override void OnAwake()
    {
        base.OnAwake();

        // Logical processing.
        clipped = true;
        fillColor = Color.gray;

        m_Layer_Thumb = GLUIColorLayer.Create();
        m_Layer_Thumb.fillColor = Color.black;
        AddChild(m_Layer_Thumb);
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();

        UpdateThumbRect();
    }

    /// <summary>
    /// Updates the thumb rectangle.
    /// </summary>
    private void UpdateThumbRect()
    {
        // The ratio is the bar's length divided by the content's length. For a bar 200 tall over
        // content 800 tall it is 0.25, so the thumb is 50 tall.
        float thumbScrollRatio = 0f;

        if (m_VerticalScrollEnabled)
        {
            thumbScrollRatio = boundingRect.height / m_ScrollView.container.boundingRect.height;
        }
        else if (m_HorizontalScrollEnabled)
        {
            thumbScrollRatio = boundingRect.width / m_ScrollView.container.boundingRect.width;
        }
        else
        {
            throw new InvalidOperationException();
        }

        // When the content is shorter than the bar, nothing can scroll, so both the bar and the
        // thumb are hidden.
        if (thumbScrollRatio > 1.0f)
        {
            Show(false);
            return;
        }
        Show(true);

        Vector2 v2NewPosition = Vector2.zero;
        Vector2 v2NewContentSize = Vector2.zero;
        if (m_VerticalScrollEnabled)
        {
            var newHeight = boundingRect.height * thumbScrollRatio;
            // The top of the bar is at y = height, so the thumb sits flush at the top at rate 0
            // and moves down newHeight per unit of rate. With height 200, newHeight 50 and rate
            // 0.5, newY = 200 - 50 - 25 = 125.
            var newY = boundingRect.height - newHeight - newHeight * m_fScrollRate;
            v2NewPosition = new Vector2(m_Layer_Thumb.position.x, newY);
            v2NewContentSize = new Vector2(boundingRect.width, newHeight);
        }
        else
        {
            var newWidth = boundingRect.width * thumbScrollRatio;
            // The start of the bar is at x = 0, so the thumb sits flush at the start at rate 0
            // and moves right newWidth per unit of rate.
            var newX = newWidth * m_fScrollRate;
            v2NewPosition = new Vector2(newX, m_Layer_Thumb.position.y);
            v2NewContentSize = new Vector2(newWidth, boundingRect.height);
        }
        m_Layer_Thumb.position = v2NewPosition;
        m_Layer_Thumb.contentSize = v2NewContentSize;
    }

    /// <summary>
    /// Shows the specified isShow.
    /// </summary>
    /// <param name="isShow">If set to <c>true</c> is show.</param>
    private void Show(bool isShow)
    {
        // Visibility is written only when it changes, so the setters do not run every frame.
        if (m_Layer_Thumb.visible != isShow)
        {
            m_Layer_Thumb.visible = isShow;
        }
        if (visible != isShow)
        {
            visible = isShow;
        }
    }

    /// <summary>
    /// Raises the scrolled event.
    /// </summary>
    /// <param name="obj">Object.</param>
    /// <param name="e">E.</param>
    private void OnScrolled(object obj, EventArgs e)
    {
        if (obj == null)
        {
            return;
        }

        // Only a GLUIScrollView sender is used; any other sender leaves the last rate in place.
        if (!(obj is GLUIScrollView))
        {
            return;
        }

        var sv = obj as GLUIScrollView;

        float scrollRate = 0f;

        if(m_VerticalScrollEnabled)
        {
            // The rate is the scroll offset divided by the view's own height, not by the
            // scrollable range. With a view 200 tall scrolled by 100, the rate is 0.5.
            scrollRate = sv.scrollPosition.y / sv.boundingRect.height; 
        }   
        else if (m_HorizontalScrollEnabled)
        {
            scrollRate = sv.scrollPosition.x / sv.boundingRect.width; 
        }
        else
        {
            throw new InvalidOperationException();
        }

        m_fScrollRate = scrollRate;
    }

    /// <summary>
    /// Create the specified scrollView.
    /// </summary>
    /// <param name="scrollView">Scroll view.</param>
    public static GLUIScrollBar Create(GLUIScrollView scrollView)
    {
        if (scrollView == null)
        {
            throw new ArgumentNullException();
        }

        // The scrollView setter runs after the component is created, so OnAwake must already have
        // built the thumb.
        GLUIScrollBar newScrollBar = GLUtil.CreateComponent<GLUIScrollBar>();

        newScrollBar.scrollView = scrollView;

        return newScrollBar;
    }
}
