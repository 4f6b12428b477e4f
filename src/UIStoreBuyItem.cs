/*
 * Builds a centered panel that lists the costs of a hero card enhancement and shows whether the
 * player can pay them. OnAwake lays out a soul-stone slot, three element-stone slots with count
 * labels, a silver cost, an upgrade button and a back button around the offset (640, 140), and
 * fills the labels with fixed text. InitHeroEnhance looks up enhancement and material specs by the
 * card's hero grade, elemental type and card grade, then writes each required amount. Amounts the
 * player is short of are colored red, and the upgrade button accepts touch only when every
 * requirement is met. Both buttons only close the popup.
 */
using System;
using UnityEngine;
using LitJson;

public class UIStoreBuyItem : GLUIPopup
{
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;
	

	/// <summary>
	/// Slot icons and count labels run in parallel. m_layerMaterial[i] and m_labelMaterialCount[i]
	/// describe the same material and are shown or hidden together.
	/// </summary>
	private UILayerSimpleInfo m_layerSoulStone;
	private GLUILabel m_labelSoulStoneCount;

	private UILayerSimpleInfo[] m_layerMaterial;
	private GLUILabel[] m_labelMaterialCount;

	private GLUIButton m_btnBack;
	private GLUIButton m_btnUpgrade;
	private GLUILabel m_labelUpgrade;

	private GLUISprite m_sprSilver;
	private GLUILabel m_labelNeedSilver;

	public float m_fOffsetX; 
	public float m_fOffsetY; 
	
	/// <summary>
	/// The card whose costs are displayed. It starts as an empty STRUCT_CARDDATA and is replaced
	/// only by a card that passes InitHeroEnhance's checks.
	/// </summary>
	private STRUCT_CARDDATA m_tEnhanceCardData;


	public UIStoreBuyItem()
	{
		
	}
	
	protected override void OnAwake()
	{
		base.OnAwake();
		SetContentSize(UIStoreBuyItem.kContentWidth, UIStoreBuyItem.kContentHeight);
		SetAnchor(0.5f, 0.5f);
		position = GLScreen.virtualSize * 0.5f;
		m_tEnhanceCardData = new STRUCT_CARDDATA();
		// These offsets place the 640x800 panel at (640, 140), so it spans x 640 to 1280, centered
		// in the 1920-wide content.
		m_fOffsetX = 640; 
		m_fOffsetY = 140; 

		GLUISprite bg_0 = GLUISprite.Create();
        bg_0.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
        bg_0.SetAnchor(0.5f, 0.5f);
        // The backdrop is centered by its own anchor and stretched to the full 1920x1080 content.
        bg_0.SetPosition(contentSize.x / 2, contentSize.y / 2);
        bg_0.SetScale(1920 / bg_0.contentSize.x, 1080 / bg_0.contentSize.y);
		AddChild(bg_0);
		
		GLUISprite m_sprEnhanceBG = GLUISprite.Create();
        m_sprEnhanceBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_darkgray");
        m_sprEnhanceBG.SetPosition(m_fOffsetX, m_fOffsetY);
        m_sprEnhanceBG.SetScale(640 / m_sprEnhanceBG.contentSize.x, 800 / m_sprEnhanceBG.contentSize.y);
		AddChild(m_sprEnhanceBG);
		
		GLUISprite m_sprEnhanceBG_Pannel = GLUISprite.Create();
        m_sprEnhanceBG_Pannel.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
        // offset+540-364 gives y = 316 for the inner panel, 40 units inside the left edge of the
        // outer one.
        m_sprEnhanceBG_Pannel.SetPosition(m_fOffsetX + 40, m_fOffsetY + 540 - 364); 
        m_sprEnhanceBG_Pannel.SetScale(560 / m_sprEnhanceBG_Pannel.contentSize.x, 600 / m_sprEnhanceBG_Pannel.contentSize.y);
		AddChild(m_sprEnhanceBG_Pannel);

		if (m_layerSoulStone == null)
		{
			m_layerSoulStone = UILayerSimpleInfo.Create();
			// The soul-stone slot sits at (895, 696) with the default offsets. Its count label is
			// 120 to the right and right-anchored, so extra digits grow leftward.
			m_layerSoulStone.SetPosition(m_fOffsetX + 40 + 215, m_fOffsetY + 176 + 380);
			AddChild(m_layerSoulStone);
		}
		
		if(m_labelSoulStoneCount == null)
		{
			m_labelSoulStoneCount = GLUILabel.Create();
			m_labelSoulStoneCount.SetAnchor(1f, 0f);
			m_labelSoulStoneCount.SetPosition(m_fOffsetX + 40 + 215 + 120, m_fOffsetY + 176 + 380 + 5);
			m_labelSoulStoneCount.fontSize = 30;
			m_labelSoulStoneCount.font = DGUTIL.CommonFont("CWCL");
			m_labelSoulStoneCount.text = "99";
			m_labelSoulStoneCount.isOutline = true;
			m_labelSoulStoneCount.outlineColor = DGUTIL.ToColor("000000");
			m_labelSoulStoneCount.outlineOffset = 2f;
			
			AddChild(m_labelSoulStoneCount);
		}
		
		if (m_layerMaterial == null)
		{
			m_layerMaterial = new UILayerSimpleInfo[3];
			
			// Three material slots spaced 160 apart sit at x = 735, 895 and 1055 with the default
			// offsets, all at y = 466.
			for (int i=0; i<m_layerMaterial.Length; ++i)
			{
				m_layerMaterial[i] = UILayerSimpleInfo.Create();
				
				m_layerMaterial[i] = UILayerSimpleInfo.Create();
				m_layerMaterial[i].SetPosition(m_fOffsetX + 40 + 55 + 160*i, m_fOffsetY + 176 + 150); 
				AddChild(m_layerMaterial[i]);
			}
		}
		
		if(m_labelMaterialCount == null)
		{
			m_labelMaterialCount = new GLUILabel[3];
			
			for (int i=0; i<m_labelMaterialCount.Length; ++i)
			{
				m_labelMaterialCount[i] = GLUILabel.Create();
				m_labelMaterialCount[i].SetAnchor(1f, 0f);
				// Each count label is right-aligned 120 to the right of its slot and 5 above its
				// base, matching the soul-stone label.
				m_labelMaterialCount[i].SetPosition(m_fOffsetX + 40 + 55 + 160*i + 120, m_fOffsetY + 176 + 150 + 5);
				m_labelMaterialCount[i].fontSize = 30;
				m_labelMaterialCount[i].font = DGUTIL.CommonFont("CWCL");
				m_labelMaterialCount[i].text = "99";
				m_labelMaterialCount[i].isOutline = true;
				m_labelMaterialCount[i].outlineColor = DGUTIL.ToColor("000000");
				m_labelMaterialCount[i].outlineOffset = 2f;
				
				AddChild(m_labelMaterialCount[i]);
			}
		}
		
		// Shared origin for the upgrade button and its cost widgets, (958, 162) with the default
		// offsets. The back button uses the same y.
		float x = m_fOffsetX + 318;
		float y = m_fOffsetY + 540 - 518;
		
		if (m_btnUpgrade == null)
		{
			m_btnUpgrade = GLUIButton.Create();
            m_btnUpgrade.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "butten_character_enchant_normal");
            m_btnUpgrade.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "butten_character_enchant_press");
            m_btnUpgrade.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "butten_character_enchant_disable");
            m_btnUpgrade.SetPosition(x, y); 
            m_btnUpgrade.SetScale(300 / m_btnUpgrade.contentSize.x, 130 / m_btnUpgrade.contentSize.y);
			m_btnUpgrade.Clicked += OnEnhanceButton_Clicked;
			AddChild(m_btnUpgrade);
		}
		
		if (m_labelUpgrade == null)
		{
			m_labelUpgrade = GLUILabel.Create();
			m_labelUpgrade.SetAnchor(0.5f, 0f);
			// The upgrade caption is centered 152 right of the button origin and 80 up, over the
			// button's upper part.
			m_labelUpgrade.SetPosition(x + 152, y + 80);
			m_labelUpgrade.fontSize = 28;
			m_labelUpgrade.font = DGUTIL.CommonFont("CWCL");
			m_labelUpgrade.text = "강화";
			m_labelUpgrade.color = DGUTIL.ToColor("FFFFFF");
			m_labelUpgrade.isOutline = true;
			m_labelUpgrade.outlineColor = DGUTIL.ToColor("000000");
			m_labelUpgrade.outlineOffset = 2f;
			AddChild(m_labelUpgrade);
		}
		
		if (m_sprSilver == null)
		{
			m_sprSilver = GLUISprite.Create();
            m_sprSilver.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_silver");
			m_sprSilver.SetAnchor(0, 0);
			m_sprSilver.SetPosition(x + 26, y + 22);
			m_sprSilver.SetScale(58 / m_sprSilver.contentSize.x, 58 / m_sprSilver.contentSize.y);
			AddChild(m_sprSilver);
		}
		
		if (m_labelNeedSilver == null)
		{
			m_labelNeedSilver = GLUILabel.Create();
			m_labelNeedSilver.SetAnchor(0.5f, 0.5f);
            // The silver amount is centered at x+176, to the right of the silver icon placed at
            // x+26.
            m_labelNeedSilver.SetPosition(x + 176, y + 45);
			m_labelNeedSilver.font = DGUTIL.CommonFont("CWCL");
			m_labelNeedSilver.fontSize = 28;
			m_labelNeedSilver.text = "99999999";
			m_labelNeedSilver.isOutline = true;
			m_labelNeedSilver.outlineColor = DGUTIL.ToColor("000000");
			m_labelNeedSilver.outlineOffset = 2f;
			AddChild(m_labelNeedSilver);
		}
		
		if (m_btnBack == null)
		{
			m_btnBack = GLUIButton.Create();
            m_btnBack.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_blue_normal");
            m_btnBack.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_blue_press");
            m_btnBack.SetPosition(m_fOffsetX + 18, m_fOffsetY + 540 - 518); 
            m_btnBack.SetScale(300 / m_btnBack.contentSize.x, 130 / m_btnBack.contentSize.y);
			m_btnBack.Clicked += OnBackButton_Clicked;
			m_btnBack.text = Singleton<SpecManager>.Instance.GetText_Value("ui_botton_1");
			m_btnBack.fontSize = 40; 
			AddChild(m_btnBack);
		}
		 
	}
	
	/// <summary>
	/// Does nothing when the card or its hero spec is null or the hero ID is 0, leaving every label
	/// as it was. nCardGrade indexes the per-grade cost arrays, so it must lie inside their bounds.
	/// </summary>
	public void InitHeroEnhance(STRUCT_CARDDATA tCardData)
	{
		if(tCardData != null)
		{
			if(tCardData.specHero != null)
			{
				if(tCardData.specHero.nHeroID != 0)
				{
					// The card is stored before the specs are checked, so it is kept even when a
					// spec lookup returns null and no label changes.
					m_tEnhanceCardData = tCardData;

					SPEC_HEROENHANCE specEnhance = Singleton<SpecManager>.Instance.GetSpec_Enhance(m_tEnhanceCardData.specHero.nHeroGrade);
					SPEC_ENHANCEMATERIAL specMaterial = Singleton<SpecManager>.Instance.GetSpec_EnhanceMaterial(
						m_tEnhanceCardData.specHero.nHeroGrade,
						m_tEnhanceCardData.specHero.nElementalType,
						m_tEnhanceCardData.nCardGrade);
					
					if (specEnhance != null
					    && specMaterial != null)
					{
						// Starts true and is cleared by any shortfall, so the upgrade button is
						// enabled only when soul stones, every shown material and silver are all
						// sufficient.
						bool bCheck = true;
						
						m_layerSoulStone.initLayer_SimpleInfo(2, (int)specEnhance.nSoulStoneID);
						m_labelSoulStoneCount.text = string.Format("{0}", specEnhance.nEnhanceSoulStoneCount[m_tEnhanceCardData.nCardGrade]);
						
						// The comparison is strictly less-than, so owning exactly the required
						// count passes. For example, needing 5 and owning 5 leaves the label
						// white, while owning 4 turns it red.
						if (MainApp.instance.GamePlayer.GetItemCount((int)specEnhance.nSoulStoneID) < specEnhance.nEnhanceSoulStoneCount[m_tEnhanceCardData.nCardGrade])
						{
							m_labelSoulStoneCount.color = DGUTIL.ToColor("FF0000");
							bCheck = false;
						}
						else
						{
							m_labelSoulStoneCount.color = DGUTIL.ToColor("FFFFFF");
						}
						
						// The loop is fixed at 3 to match the three slots, so the spec's
						// element-stone ID and count arrays must hold at least 3 entries.
						for(int i=0; i<3; i++)
						{
							// An element-stone ID of 0 marks an unused slot. That slot is hidden
							// with its label and is not part of the check.
							if(specMaterial.nElementStoneID[i] != 0)
							{
								m_layerMaterial[i].visible = true;
								m_labelMaterialCount[i].visible = true;
								m_layerMaterial[i].initLayer_SimpleInfo(2, (int)specMaterial.nElementStoneID[i]);
								m_labelMaterialCount[i].text = string.Format("{0}", specMaterial.nElementStoneCount[i]);
								
								if (MainApp.instance.GamePlayer.GetItemCount((int)specMaterial.nElementStoneID[i]) < specMaterial.nElementStoneCount[i])
								{
									m_labelMaterialCount[i].color = DGUTIL.ToColor("FF0000");
									bCheck = false;
								}
								else
								{
									m_labelMaterialCount[i].color = DGUTIL.ToColor("FFFFFF");
								}
							}
							else
							{
								m_layerMaterial[i].visible = false;
								m_labelMaterialCount[i].visible = false;
							}
						}
						
						m_labelNeedSilver.text = string.Format("{0}", specEnhance.nEnhanceSilver[m_tEnhanceCardData.nCardGrade]);
						
						// The silver cost is compared against GetUserGold(), again with strict
						// less-than.
						if (MainApp.instance.GamePlayer.GetUserGold() < specEnhance.nEnhanceSilver[m_tEnhanceCardData.nCardGrade])
						{
							m_labelNeedSilver.color = DGUTIL.ToColor("FF0000");
							bCheck = false;
						}else
						{
							m_labelNeedSilver.color = DGUTIL.ToColor("FFFFFF");
						}
						
						// Touch is toggled instead of switching the button's frames, and the
						// caption color mirrors the state.
						if (bCheck)
						{
							m_labelUpgrade.color = DGUTIL.ToColor("FFFFFF");
							m_btnUpgrade.touchEnabled = true;
						}else
						{
							m_labelUpgrade.color = DGUTIL.ToColor("FF0000");
							m_btnUpgrade.touchEnabled = false;
						}
					}
				}

			}
		}
		
	}
	
	public void Update()
	{
	}
	
	/// <summary>
	/// The enhance click only closes the popup. The cost check only controls whether it can be
	/// clicked.
	/// </summary>
	private void OnEnhanceButton_Clicked(object sender, EventArgs e)
	{

		Close(10);
	}
	
	private void OnBackButton_Clicked(object sender, EventArgs e)
	{

		Close(10);
	}
	
	private void OnCloseAniFinished(object sender, EventArgs e)
	{
		Close(10);
	}
	
	private void OnCloseButton_Clicked(object sender, EventArgs e)
	{
		
		// Slides the popup left by the virtual screen width over 0.2 seconds, after which
		// OnCloseAniFinished closes it with Close(10).
		GLMoveBy mb = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0f));
		mb.Finished += OnCloseAniFinished;
		RunAction(mb);
	}

	
	private void OnSubPopup_Closed(object sender, EventArgs e)
	{
		// Makes this popup visible again when the closing sender is a popup.
		if (sender is GLUIPopup)
		{
			visible = true;
		}
	}
	
	
	public static UIStoreBuyItem Create()
	{
		// Creates the panel through GLUtil.CreateComponent. The widgets are built in OnAwake, and
		// InitHeroEnhance must be called afterwards to show real costs.
		return GLUtil.CreateComponent<UIStoreBuyItem>();
	}
}
