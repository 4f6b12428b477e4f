/*
 * Builds a full-screen modal with a dimmed backdrop, a board, a two-layer title, a close button
 * and a scrolling description, then fills it from text keys. OnAwake creates each widget once,
 * guarded by null checks. InitBigPopup must follow it, since it writes into those widgets and
 * sizes the scroll content from the description label. Closing goes through Close(10), either from
 * the close button or from a back key that Update handles on Android and on platforms other than
 * iOS.
 */
using UnityEngine;
using System;

/// <summary>
/// 확인 팝업.
/// </summary>
public class UIPopupBig : GLUIPopup
{
	private GLUISprite	m_sprBG;
	
	// Content
	private GLUISprite	m_sprBG_2;
	private GLUIButton	m_btnClose;
	private GLUILabel	m_labelTitle1;
	private GLUILabel	m_labelTitle2;
	private GLUIScrollView			m_scrollIText;
	private GLUILabel				m_labelDes;
	private GLUILayer				m_layerDes;

	public UIPopupBig()
	{
	}
	
	protected override void OnAwake ()
	{
		base.OnAwake ();
		SetContentSize(1920, 1080);
		
		if(m_sprBG == null)
		{
			m_sprBG = GLUISprite.Create();
			m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
			// Stretches the backdrop to exactly 1920x1080 whatever the frame's native size; a
			// 960x540 frame gets scale (2,2).
			m_sprBG.SetScale(1920 / m_sprBG.contentSize.x, 1080 / m_sprBG.contentSize.y);
			AddChild(m_sprBG);
		}
		
		if(m_sprBG_2 == null)
		{
			m_sprBG_2 = GLUISprite.Create();
			m_sprBG_2.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "board_vip");
			m_sprBG_2.SetScale(960 / m_sprBG_2.contentSize.x, 936 / m_sprBG_2.contentSize.y);
			m_sprBG_2.SetPosition(480, 72);
			AddChild(m_sprBG_2);
		}
		
		// Title1 sits 2 units below Title2 and has an outline and a darker colour, so the two
		// identical texts stack into one shaded title.
		if(m_labelTitle1 == null)
		{
			m_labelTitle1 = GLUILabel.Create();
			m_labelTitle1.fontSize = 40;
			m_labelTitle1.SetAnchor(0, 0.5f);
			m_labelTitle1.SetPosition(560, 940);
			m_labelTitle1.color = DGUTIL.ToColor("8e673c");
			m_labelTitle1.outlineColor = DGUTIL.ToColor("5d4224");
			m_labelTitle1.isOutline = true;
			m_labelTitle1.outlineOffset = 2;
			AddChild(m_labelTitle1);
		}
		
		if(m_labelTitle2 == null)
		{
			m_labelTitle2 = GLUILabel.Create();
			m_labelTitle2.fontSize = 40;
			m_labelTitle2.SetAnchor(0, 0.5f);
			m_labelTitle2.SetPosition(560, 942);
			m_labelTitle2.color = DGUTIL.ToColor("ffe9cb");
			AddChild(m_labelTitle2);
		}
		if(m_btnClose == null)
		{
			m_btnClose = GLUIButton.Create();
			m_btnClose.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_normal");
			m_btnClose.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_press");
			m_btnClose.SetScale(120 / m_btnClose.contentSize.x, 120 / m_btnClose.contentSize.y);
			m_btnClose.SetPosition(1420, 958);
			m_btnClose.Clicked += OnCloseButtonClick;
			m_btnClose.SetSound("btn_common_2");
			AddChild(m_btnClose);
		}
		
		
		if (m_layerDes == null)
		{
			m_layerDes = GLUILayer.Create();
		}
		if(m_scrollIText == null)
		{
			m_scrollIText = GLUIScrollView.Create();
			// The layer created just above becomes the scrolled content, and its size, set later
			// in InitBigPopup, decides how far the 800x700 view can scroll.
			m_scrollIText.container = m_layerDes;
			m_scrollIText.contentSize = new Vector2(800, 700);
			m_scrollIText.SetPosition(560, 852);
			m_scrollIText.SetAnchor(0, 1);
			m_scrollIText.useGUILayout = true;
			m_scrollIText.springEnabled = false;
			m_scrollIText.inertiaEnabled = true;
			
			AddChild(m_scrollIText);
		}
		if(m_labelDes == null)
		{
			m_labelDes = GLUILabel.Create();
			m_labelDes.SetAnchor(0, 1);
			m_labelDes.fontSize = 34;
			m_labelDes.color = DGUTIL.ToColor("8e673c");
			// The label is added to m_layerDes rather than to the popup, so its text moves with
			// the scroll view's container.
			m_layerDes.AddChild(m_labelDes);
		}
	}
	void	OnCloseButtonClick(object sender, EventArgs e)
	{
		Close(10);
	}
	
	void Update()
	{
		// Android listens for Escape and other platforms except iOS listen for Backspace; iOS has
		// no key close.
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				if (parent is GLUIColorLayer)
				{
					GLUIColorLayer parentLayer = parent as GLUIColorLayer;
					// Scans the parent's visible children and ignores the key if any has a smaller
					// z than this popup. This popup's own z is not greater than itself, so it
					// never blocks; a visible sibling at z 5 blocks a popup at z 10.
					for (int i = 0; i < parentLayer.childrenCount; ++i)
					{
						if (!parentLayer.ChildAt(i).visible)
							continue;
						if (this.transform.position.z > parentLayer.ChildAt(i).transform.position.z)
							return;
					}
					
					OnCloseButtonClick(null, null);
					AudioManager.instance.PlaySfx("btn_common_2");
				}
			}
		}
		else if (Application.platform != RuntimePlatform.IPhonePlayer)	// neither android nor ios
		{
			if (Input.GetKeyUp(KeyCode.Backspace))
			{
				if (parent is GLUIColorLayer)
				{
					GLUIColorLayer parentLayer = parent as GLUIColorLayer;
					for (int i = 0; i < parentLayer.childrenCount; ++i)
					{
						if (!parentLayer.ChildAt(i).visible)
							continue;
						if (this.transform.position.z > parentLayer.ChildAt(i).transform.position.z)
							return;
					}
					
					OnCloseButtonClick(null, null);
					AudioManager.instance.PlaySfx("btn_common_2");
				}
			}
		}
	}
	public void InitBigPopup(string strTitle, string strDes, EventHandler xPopupEvent = null)
	{
		// Both title labels get the same localized text so the layered title stays in step.
		m_labelTitle1.text = Singleton<SpecManager>.Instance.GetText_Value(strTitle);
		m_labelTitle2.text = Singleton<SpecManager>.Instance.GetText_Value(strTitle);
		m_labelDes.text = Singleton<SpecManager>.Instance.GetText_Value(strDes);
		
		// DGUTIL.StringSetSize is given width 800, the scroll view's width, and the label's
		// resulting size then becomes the scroll container's size.
		DGUTIL.StringSetSize(m_labelDes, 800);
		m_layerDes.contentSize	= m_labelDes.contentSize;
		// With a top-left anchor, placing the label at its own height puts its top edge at the
		// container's top; a 1200-tall label sits at (0,1200) and spans 0 to 1200.
		m_labelDes.SetPosition(0, m_labelDes.contentSize.y);
		
		// A caller's handler is attached to the close button; without one, OnCloseButtonClick is
		// subscribed here.
		if(xPopupEvent != null)
		{
			m_btnClose.Clicked += xPopupEvent;
		}
		else
		{
			m_btnClose.Clicked += OnCloseButtonClick;	
		}
	}
	

	
	static public UIPopupBig Create()
	{
		return GLUtil.CreateComponent<UIPopupBig>();
	}
}
