/*
 * Shows one server message as a tappable mailbox row and hands that message to the UIMessageMain
 * above it when tapped. OnAwake makes the children once. InitLayer_MessageBar fills them and keeps
 * the message, which the click handler passes on later, so a tap before a successful
 * InitLayer_MessageBar passes null.
 */
using UnityEngine;
using System;

/// <summary>
/// One mailbox row, 912x150: goods icon, title, sender and arrival time. A tap on the row opens
/// the message on UIMessageMain, whose letter takes the goods.
/// </summary>
public class UILayerMessageBar : GLUILayer
{
	public const int kContentWidth = 912;
	public const int kContentHeight = 150;

	GLUIButton m_btnClick;
	GLUISprite m_sprEnclose;
	UILayerGoodsIcon m_xGoodIcon;
	GLUILabel m_labelTitle;
	GLUILabel m_labelSendUser;
	GLUILabel m_labelCreateDate;

	STRUCT_SERVERMESSAGE m_tMessage;

	protected override void OnAwake()
	{
		base.OnAwake();

		SetContentSize(kContentWidth, kContentHeight);

		// The row itself is the button, so its frames are the row background.
		if (m_btnClick == null)
		{
			m_btnClick = GLUIButton.Create();
			m_btnClick.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "button_massege_active_normal");
			m_btnClick.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "button_massege_active_press");
			// The button is as large as the row, so a tap anywhere on the row counts.
			m_btnClick.SetContentSize(kContentWidth, kContentHeight);
			m_btnClick.Clicked += OnClickButton_Clicked;
			AddChild(m_btnClick);
		}

		if (m_xGoodIcon == null)
		{
			m_xGoodIcon = UILayerGoodsIcon.Create();
			m_xGoodIcon.SetPosition(10f, 10f);
			AddChild(m_xGoodIcon);
		}

		if (m_sprEnclose == null)
		{
			m_sprEnclose = GLUISprite.Create();
			m_sprEnclose.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_massege_enclose");
			// Scales the mark to 50x50 whatever its frame size; a 100x100 frame gets 0.5 on both
			// axes.
			m_sprEnclose.SetScale(50f / m_sprEnclose.contentSize.x, 50f / m_sprEnclose.contentSize.y);
			m_sprEnclose.SetPosition(100f, 100f);
			AddChild(m_sprEnclose);
		}

		if (m_labelTitle == null)
		{
			m_labelTitle = GLUILabel.Create();
			m_labelTitle.SetAnchor(0.0f, 0.5f);
			m_labelTitle.SetPosition(160f, 110f);
			m_labelTitle.fontSize = 34;
			m_labelTitle.color = DGUTIL.ToColor("325d84");
			AddChild(m_labelTitle);
		}

		if (m_labelSendUser == null)
		{
			m_labelSendUser = GLUILabel.Create();
			m_labelSendUser.SetAnchor(0.0f, 0.5f);
			m_labelSendUser.SetPosition(160f, 66f);
			m_labelSendUser.fontSize = 26;
			m_labelSendUser.color = DGUTIL.ToColor("325d84");
			AddChild(m_labelSendUser);
		}

		if (m_labelCreateDate == null)
		{
			m_labelCreateDate = GLUILabel.Create();
			m_labelCreateDate.SetAnchor(0.0f, 0.5f);
			m_labelCreateDate.SetPosition(160f, 28f);
			m_labelCreateDate.fontSize = 24;
			m_labelCreateDate.isOutline = true;
			m_labelCreateDate.outlineColor = DGUTIL.ToColor("000000");
			m_labelCreateDate.outlineOffset = 1;
			AddChild(m_labelCreateDate);
		}
	}

	/// <summary>
	/// A null message leaves the row as it was. Goods type -1 means nothing to take, so the goods
	/// icon and the enclosure mark hide.
	/// </summary>
	public void InitLayer_MessageBar(STRUCT_SERVERMESSAGE tMessage)
	{
		if (tMessage == null)
		{
			Debug.Log("InitLayer_MessageBar tMessage error.");
			return;
		}

		m_tMessage = tMessage;

		// strMessage is a text key for SpecManager, not the title shown as it is.
		m_labelTitle.text = Singleton<SpecManager>.Instance.GetText_Value(tMessage.strMessage);
		DGUTIL.StringResize(m_labelTitle, 500f);
		m_labelSendUser.text = tMessage.strSendUser;
		m_labelCreateDate.text = DGUTIL.ToLocalDateTimeString(tMessage.nCreateTime, 0);

		// Any goods type other than -1, 0 included, counts as a reward and fills the icon.
		bool bReward = tMessage.nAddGoodsType != -1;
		m_xGoodIcon.visible = bReward;
		m_sprEnclose.visible = bReward;
		if (bReward)
		{
			m_xGoodIcon.initLayer_GoodsIcon(tMessage.nAddGoodsType, tMessage.nAddGoodsValue, tMessage.nAddGoodsCount);
		}
	}

	UIMessageMain GetMessageMain()
	{
		// Starts at the parent and climbs until it finds a UIMessageMain or reaches the top. A row
		// inside a scroll layer inside UIMessageMain is still found this way, and null comes back
		// when no ancestor is one.
		for (GLUINode node = parent; node != null; node = node.parent)
		{
			if (node is UIMessageMain)
			{
				return node as UIMessageMain;
			}
		}
		return null;
	}

	void OnClickButton_Clicked(object sender, EventArgs e)
	{
		UIMessageMain xMain = GetMessageMain();
		if (xMain != null)
		{
			xMain.OnMessageBarClicked(m_tMessage);
		}
		else
		{
			// Without a UIMessageMain above the row, a tap only logs.
			Debug.Log("OnClickButton_Clicked Parent Error");
		}
	}

	public static new UILayerMessageBar Create()
	{
		return GLUtil.CreateComponent<UILayerMessageBar>();
	}
}
