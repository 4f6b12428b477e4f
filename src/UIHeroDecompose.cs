/*
 * Shows a confirmation panel for decomposing one hero card, with the soul stones it would yield,
 * the number the player owns, and cancel and decompose buttons. InitHeroDecompose stores the card
 * and fills both counts. The decompose button sends one request for that card's UID, and a
 * successful response plays an effect and closes the popup. The back button, and the back key
 * polled in Update, close it without sending anything.
 */
using UnityEngine;
using System;

public class UIHeroDecompose : GLUIPopup
{
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;

	GLUILabel	 	m_labelGetSoulStone;
	GLUILabel	 	m_labelGetSoulStoneCount;
	GLUILabel	 	m_labelSoulStoneCount;
	GLUILabel	 	m_labelWarning;

	GLUIButton	 	m_btnBack;
	GLUIButton	 	m_btnDecompose;

	public float 	m_fOffsetX;
	public float 	m_fOffsetY;

	/// <summary>
	/// Card to decompose; starts as a new empty card so it is non-null before InitHeroDecompose,
	/// and keeps its previous value when that call rejects its input.
	/// </summary>
	STRUCT_CARDDATA m_tCardData;

	protected override void OnAwake()
	{
		base.OnAwake();
		SetContentSize(kContentWidth, kContentHeight);
		SetAnchor(0.5f, 0.5f);
		position = GLScreen.virtualSize * 0.5f;

		m_tCardData = new STRUCT_CARDDATA();

		// Origin of the centred panel; every sprite, label and button below is placed relative to
		// it.
		m_fOffsetX = 580;
		m_fOffsetY = 90;

		{
			GLUISprite spriteBackground = GLUISprite.Create();
			spriteBackground.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");	
			spriteBackground.SetAnchor(0.5f, 0.5f);
			spriteBackground.SetPosition(contentSize.x / 2, contentSize.y / 2);
			spriteBackground.SetScale(1920/spriteBackground.contentSize.x, 1080 / spriteBackground.contentSize.y);
			AddChild(spriteBackground);
		}

		{
			GLUISprite spriteBg = GLUISprite.Create();
			spriteBg.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "board_friend_list");
			spriteBg.SetPosition(m_fOffsetX, m_fOffsetY);
			spriteBg.SetScale(710/spriteBg.contentSize.x, 920 / spriteBg.contentSize.y);
			AddChild(spriteBg);
		}

		{
			GLUISprite sprite = GLUISprite.Create();
			sprite.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "sprite_character_disassemble_image");
			sprite.SetPosition(m_fOffsetX+4, m_fOffsetY+24);
			sprite.SetScale(702/sprite.contentSize.x, 872 / sprite.contentSize.y);
			AddChild(sprite);
		}

		if (m_labelGetSoulStone == null)
		{
			m_labelGetSoulStone = GLUILabel.Create();
			m_labelGetSoulStone.SetAnchor(0.5f, 0.5f);
			m_labelGetSoulStone.SetPosition(m_fOffsetX+352, m_fOffsetY+810+24);
			m_labelGetSoulStone.fontSize = 30;
			m_labelGetSoulStone.color = DGUTIL.ToColor("FFEE93");
			m_labelGetSoulStone.isOutline = true;
			m_labelGetSoulStone.outlineOffset = 2;
			m_labelGetSoulStone.outlineColor = DGUTIL.ToColor("000000");
			m_labelGetSoulStone.text = Singleton<SpecManager>.Instance.GetText_Value("ui_hero_decompose_des1");
			AddChild(m_labelGetSoulStone);
		}

		if(m_labelGetSoulStoneCount == null)
		{
			m_labelGetSoulStoneCount = GLUILabel.Create();
			m_labelGetSoulStoneCount.SetAnchor(0.5f, 0.5f);
			m_labelGetSoulStoneCount.SetPosition(m_fOffsetX+352, m_fOffsetY+746+28);
			m_labelGetSoulStoneCount.fontSize = 30;
			m_labelGetSoulStoneCount.text = string.Format("{0}", 0);
			AddChild(m_labelGetSoulStoneCount);
		}

		if(m_labelSoulStoneCount == null)
		{
			m_labelSoulStoneCount = GLUILabel.Create();
			m_labelSoulStoneCount.SetAnchor(0.5f, 0.5f);
			m_labelSoulStoneCount.SetPosition(m_fOffsetX+352, m_fOffsetY+270);
			m_labelSoulStoneCount.fontSize = 30;
			m_labelSoulStoneCount.color = DGUTIL.ToColor("FFEE93");
			m_labelSoulStoneCount.isOutline = true;
			m_labelSoulStoneCount.outlineOffset = 2;
			m_labelSoulStoneCount.outlineColor = DGUTIL.ToColor("000000");
			AddChild(m_labelSoulStoneCount);
		}

		if(m_labelWarning == null)
		{
			m_labelWarning = GLUILabel.Create();
			m_labelWarning.SetAnchor(0.5f, 0.5f);
			m_labelWarning.SetPosition(m_fOffsetX+352, m_fOffsetY+210);
			m_labelWarning.fontSize = 30;
			m_labelWarning.text = Singleton<SpecManager>.Instance.GetText_Value("ui_hero_information_enhance_des");
			AddChild(m_labelWarning);
		}

		if (m_btnBack == null)
		{
			m_btnBack = GLUIButton.Create();
			m_btnBack.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_normal");
			m_btnBack.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_press");
			m_btnBack.SetPosition(m_fOffsetX+35, m_fOffsetY+50);
			m_btnBack.Clicked += OnBackButton_Clicked;
			m_btnBack.SetSound("btn_common_2");
			m_btnBack.text = Singleton<SpecManager>.Instance.GetText_Value("ui_botton_1");
			m_btnBack.fontSize = 40;
			AddChild(m_btnBack);
		}

		if (m_btnDecompose == null)
		{
			m_btnDecompose = GLUIButton.Create();
			m_btnDecompose.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_normal");
			m_btnDecompose.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_press");
			m_btnDecompose.SetPosition(m_fOffsetX+410, m_fOffsetY+50);
			m_btnDecompose.Clicked += OnDecomposeButton_Clicked;
			m_btnDecompose.text = Singleton<SpecManager>.Instance.GetText_Value("ui_hero_information_decompose");
			m_btnDecompose.fontSize = 40;
			AddChild(m_btnDecompose);
		}
	}

	/// <summary>
	/// Ignores a null card, a card without a hero spec, or a hero ID of 0, leaving the stored card
	/// and labels unchanged. The yield is the table entry for the card grade plus entry 0 times the
	/// compose count, the same formula the batch popup uses. The owned count comes from the spec's
	/// nSoulStoneID.
	/// </summary>
	public void InitHeroDecompose(STRUCT_CARDDATA tCardData)
	{
		if (tCardData != null && tCardData.specHero != null && tCardData.specHero.nHeroID != 0)
		{
			m_tCardData = tCardData;

			SPEC_HEROENHANCE specEnhancee = Singleton<SpecManager>.Instance.GetSpec_Enhance(m_tCardData.specHero.nHeroGrade);
			if (specEnhancee != null)
			{
				m_labelGetSoulStoneCount.text = string.Format("{0}", (specEnhancee.nDecomposeSoulStoneCount[m_tCardData.nCardGrade] + (specEnhancee.nDecomposeSoulStoneCount[0]*m_tCardData.nCardComposeCount)));
				m_labelSoulStoneCount.text = string.Format("{0} : {1}", Singleton<SpecManager>.Instance.GetText_Value("ui_hero_decompose_des2"), MainApp.instance.GamePlayer.GetItemCount(specEnhancee.nSoulStoneID));
			}
		}
	}

	/// <summary>
	/// Polls the back key every frame: Escape on Android, Backspace on every other platform except
	/// iPhone. It acts only when the parent is a GLUIColorLayer and no visible child of it has a
	/// smaller z than this popup, then closes like the back button and plays its sound.
	/// </summary>
	public void Update()
	{
		// 안드로이드 뒤로 버튼 처리
		if(Application.platform == RuntimePlatform.Android)
		{
			if(Input.GetKeyUp(KeyCode.Escape))
			{
				if(parent is GLUIColorLayer)
				{
					GLUIColorLayer parentColor = parent as GLUIColorLayer;
					for(int i = 0; i < parentColor.childrenCount; i++)
					{
						if(parentColor.ChildAt(i).visible && transform.position.z > parentColor.ChildAt(i).transform.position.z) return;
					}
					OnBackButton_Clicked(null, null);
					AudioManager.instance.PlaySfx("btn_common_2");
				}
			}
		}
		else if(Application.platform != RuntimePlatform.IPhonePlayer)
		{
			if(Input.GetKeyUp(KeyCode.Backspace))
			{
				if(parent is GLUIColorLayer)
				{
					GLUIColorLayer parentColor = parent as GLUIColorLayer;

					for(int i = 0; i < parentColor.childrenCount; i++)
					{
						if(parentColor.ChildAt(i).visible && transform.position.z > parentColor.ChildAt(i).transform.position.z) return;
					}
					OnBackButton_Clicked(null, null);
					AudioManager.instance.PlaySfx("btn_common_2");
				}
			}
		}
	}

	/// <summary>
	/// Sends the UID of the card stored by InitHeroDecompose; the popup stays open until the
	/// response arrives.
	/// </summary>
	void OnDecomposeButton_Clicked(object sender, EventArgs e)
	{
		HEROCardDecomposeCommand command = new HEROCardDecomposeCommand();
		command.nCardUID = m_tCardData.nCardUID;
		command.Completed += OnDecompose_Completed;
		command.Send();
	}

	/// <summary>
	/// Only a "true" success plays the effect and closes the popup; any other result leaves it open
	/// and shows nothing.
	/// </summary>
	void OnDecompose_Completed(object sender, EventArgs e)
	{
		HEROCardDecomposeCommand command = (HEROCardDecomposeCommand)sender;
		Response response = command.response;
		HEROCardDecomposeResponse result = response as HEROCardDecomposeResponse;

		if(result.strSuccess == "true")
		{
			Singleton<DGFXManager>.Instance.PlayFX("ui_hero_decompose_2", new Vector2(kContentWidth/2, kContentHeight/2), false);
			Close(10);
		}
	}

	void OnBackButton_Clicked(object sender, EventArgs e)
	{
		// Closes with 2, while a successful decompose and the slide-out close with 10; Close
		// decides what each value does.
		Close(2);
	}

	void OnCloseAniFinished(object sender, EventArgs e)
	{
		Close(10);
	}

	/// <summary>
	/// Slides the popup left by one full virtual screen width over 0.2 seconds; when the move
	/// finishes, OnCloseAniFinished closes it with 10.
	/// </summary>
	void OnCloseButton_Clicked(object sender, EventArgs e)
	{
		GLMoveBy action = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0f));
		action.Finished += OnCloseAniFinished;
		RunAction(action);
	}

	/// <summary>
	/// Makes this popup visible again when the closing sender is a GLUIPopup.
	/// </summary>
	void OnSubPopup_Closed(object sender, EventArgs e)
	{
		if(sender is GLUIPopup) visible = true;
	}

	/// <summary>
	/// Callers then pass the card to InitHeroDecompose to fill the counts.
	/// </summary>
	public static UIHeroDecompose Create()
	{
		return GLUtil.CreateComponent<UIHeroDecompose>();
	}
}
