/*
 * Builds a full-screen popup that shows the outcome of a stage sweep and lets the player sweep the
 * same stage again. OnAwake lays out the sprites, labels, buttons and a horizontal reward scroll
 * view. InitSweepResult must then be called with the stage spec, the player's stage record and the
 * clear data to fill in level, gains, counts and reward thumbnails. The replay button runs
 * AbleBattle's inventory, stamina and stage-entry gates and a ticket check, then sends a clear
 * command whose completion deducts tickets and calls InitSweepResult again with the server's data.
 * Purchase and store prompts opened along the way route their buttons back to handlers here, which
 * send further commands and update m_tStage and the labels.
 */
using UnityEngine;
using System;

public class UISweepResult : GLUIPopup
{
	/// <summary>
	/// The popup's content size, in the same coordinate space every SetPosition below uses.
	/// Together with the centre anchor set in OnAwake, this space is centred on the screen.
	/// </summary>
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;

	private GLUILabel m_labelMainTitle1;
	private GLUILabel m_labelMainTitle2;
	private GLUILabel m_labelUserLevel;
	private GLUILabel m_labelUserExp;
	private GLUILabel m_labelGetUserExp;
	private GLUILabel m_labelUserGold;
	private GLUILabel m_labelRewardTitle;

	private GLUILabel m_labelAbleCountTitle;
	private GLUILabel m_labelAbleCount;
	
	private GLUILabel m_labelStaminaCountTitle;
	private GLUILabel m_labelStaminaCount;

	private GLUILabel m_labelSweepCountTitle;
	private GLUILabel m_labelSweepCount;
	
	private GLUIButton m_btnRestart;
	private GLUILabel m_labelNeedStamina;
	private GLUILabel m_labelNeedSweep;

	private GLUILabel m_labelRestart1;
	private GLUILabel m_labelRestart2;

	private GLUIButton m_btnClose;
	private GLUIScrollView m_scrollDropData;

	private GLUILayer m_layerDropData;

	/// <summary>
	/// Stage definition and the player's record for that stage, both stored by InitSweepResult. The
	/// replay, purchase and refill handlers all read them, so InitSweepResult must have run with
	/// valid data before the replay button is pressed.
	/// </summary>
	SPEC_STAGE m_specStage;
	STRUCT_STAGE m_tStage;

	/// <summary>
	/// Number of sweep tickets owned when InitSweepResult last ran. OnQuickClearButtonClicked
	/// compares it with the per-grade requirement, and the purchase handlers do not refresh it.
	/// </summary>
	int m_nSweepItemCount;
	UISpriteRotate 	m_sprEffect;

	/// <summary>
	/// Origin of the result board. The board sprite is placed at (490, 170), and most elements add
	/// these offsets to board-relative coordinates. For example, the titles at x 470 land at 960,
	/// the horizontal centre of the 1920-wide content.
	/// </summary>
	private float m_fMainOffsetX = 490f;
	private float m_fMainOffsetY = 170f;

	/// <summary>
	/// Public flag set to true only by OnGoStore and OnGoHeroInvenTory, just before they close this
	/// popup. Nothing in this class reads it.
	/// </summary>
	public bool m_bParentClose = false;

	/// <summary>
	/// Builds the whole layout. Each member widget is created only while its field is still null.
	/// The background, board and icon sprites are locals without that guard, so they are created on
	/// every call.
	/// </summary>
	protected override void OnAwake()
	{
		base.OnAwake();

		SetContentSize(kContentWidth, kContentHeight);
		SetAnchor(0.5f, 0.5f);
		// With the anchor at the centre, placing the popup at half the virtual screen size centres
		// it on screen.
		position = GLScreen.virtualSize * 0.5f;
		
		//! background
		GLUISprite sprBackground = GLUISprite.Create();
		sprBackground.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
		sprBackground.SetScale(1920f, 1080f);
		AddChild(sprBackground);
		
		//! background  star effect
		if(m_sprEffect == null)
		{
			m_sprEffect = UISpriteRotate.Create();

			m_sprEffect.SetPosition(960f, 870f);
			m_sprEffect.SetAnchor(0.5f, 0.5f);

			m_sprEffect.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), "sprite_ani_back_light");
			// Dividing the target size by the frame's own size makes the sprite display at 512 by
			// 512 whatever the source frame is. A 256-pixel frame, for instance, gets a scale of
			// 2. The same pattern sizes the board, icons and buttons below.
			m_sprEffect.SetScale(512f/m_sprEffect.contentSize.x, 512f/m_sprEffect.contentSize.y);
			m_sprEffect.InitSpriteRotate(true, 1f);

			AddChild(m_sprEffect);
		}
		
		GLUISprite sprBoard = GLUISprite.Create();
		sprBoard.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCStage"), "board_reult_quick_popup");
		sprBoard.SetPosition(490f, 170f);
		sprBoard.SetScale(940f/sprBoard.contentSize.x, 740f/sprBoard.contentSize.y);
		AddChild(sprBoard);

		// The title is drawn twice with the same text. This label carries the darker colour and
		// outline at y 696. The second label, added after it, uses the light colour at y 698, two
		// units higher.
		if(m_labelMainTitle1 == null)
		{
			m_labelMainTitle1 = GLUILabel.Create();
			m_labelMainTitle1.fontSize = 60;
			m_labelMainTitle1.SetPosition(470f + m_fMainOffsetX, 696f + m_fMainOffsetY);

			m_labelMainTitle1.SetAnchor(0.5f, 0.5f);
			m_labelMainTitle1.color = DGUTIL.ToColor("d97133");
			m_labelMainTitle1.isOutline = true;
			m_labelMainTitle1.outlineColor = DGUTIL.ToColor("9d4b1a");
			m_labelMainTitle1.outlineOffset = 2f;

			m_labelMainTitle1.text = Singleton<SpecManager>.Instance.GetText_Value("ui_sweep_title");
			AddChild(m_labelMainTitle1);
		}

		if(m_labelMainTitle2 == null)
		{
			m_labelMainTitle2 = GLUILabel.Create();
			m_labelMainTitle2.fontSize = 60;
			m_labelMainTitle2.SetPosition(470f + m_fMainOffsetX, 698f + m_fMainOffsetY);
			
			m_labelMainTitle2.SetAnchor(0.5f, 0.5f);
			m_labelMainTitle2.color = DGUTIL.ToColor("ffee93"); 
			
			m_labelMainTitle2.text = Singleton<SpecManager>.Instance.GetText_Value("ui_sweep_title");
			AddChild(m_labelMainTitle2);
		}

		// The reward heading sits at y 690 in content coordinates, just above the scroll window,
		// which is created further down and reaches up to y 640.
		if(m_labelRewardTitle == null)
		{
			m_labelRewardTitle = GLUILabel.Create();
			m_labelRewardTitle.fontSize = 28;
			m_labelRewardTitle.SetPosition(470f + m_fMainOffsetX, 520f + m_fMainOffsetY);
			
			m_labelRewardTitle.SetAnchor(0.5f, 0.5f);
			m_labelRewardTitle.color = DGUTIL.ToColor("154e6d");
			m_labelRewardTitle.isOutline = true;
			m_labelRewardTitle.outlineColor = DGUTIL.ToColor("7dc1e6");
			m_labelRewardTitle.outlineOffset = 2f;

			m_labelRewardTitle.text = Singleton<SpecManager>.Instance.GetText_Value("ui_sweep_reward_item");
			AddChild(m_labelRewardTitle);
		}

		// Level, exp and gold share the row at y 760 in content coordinates. InitSweepResult
		// overwrites all of their text.
		if(m_labelUserLevel == null)
		{
			m_labelUserLevel = GLUILabel.Create();
			m_labelUserLevel.fontSize = 30;
			m_labelUserLevel.SetPosition(90f + m_fMainOffsetX, 590f + m_fMainOffsetY);
			
			m_labelUserLevel.SetAnchor(0, 0.5f);
			m_labelUserLevel.color = DGUTIL.ToColor("fdac2d");
			m_labelUserLevel.isOutline = true;
			m_labelUserLevel.outlineColor = DGUTIL.ToColor("663d14");
			m_labelUserLevel.outlineOffset = 1f;
			
			m_labelUserLevel.text = "LV 99";
			AddChild(m_labelUserLevel);
		}
		
		GLUISprite sprExp = GLUISprite.Create();
		sprExp.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_exp");
		sprExp.SetPosition(230f + m_fMainOffsetX, 556f + m_fMainOffsetY);
		sprExp.SetScale(70f/sprExp.contentSize.x, 70f/sprExp.contentSize.y);
		AddChild(sprExp);

		// The gain label starts at x 810 and the remaining-exp label at x 860. InitSweepResult
		// writes the gained amount into the first and the distance to the next level into the
		// second.
		if(m_labelGetUserExp == null)
		{
			m_labelGetUserExp = GLUILabel.Create();
			m_labelGetUserExp.fontSize = 30;
			m_labelGetUserExp.SetPosition(320f + m_fMainOffsetX, 590f + m_fMainOffsetY);
			
			m_labelGetUserExp.SetAnchor(0, 0.5f);
			m_labelGetUserExp.color = DGUTIL.ToColor("ffffff");
			
			m_labelGetUserExp.text = "+99 (555/5555)";
			AddChild(m_labelGetUserExp);
		}

		if(m_labelUserExp == null)
		{
			m_labelUserExp = GLUILabel.Create();
			m_labelUserExp.fontSize = 24;
			m_labelUserExp.SetPosition(370f + m_fMainOffsetX, 590f + m_fMainOffsetY);
			
			m_labelUserExp.SetAnchor(0, 0.5f);
			m_labelUserExp.color = DGUTIL.ToColor("ffffff");
			
			m_labelUserExp.text = "+99 (555/5555)";
			AddChild(m_labelUserExp);
		}
		
		GLUISprite sprSilver = GLUISprite.Create();
		sprSilver.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_gold");
		sprSilver.SetPosition(650f + m_fMainOffsetX, 556f + m_fMainOffsetY);
		sprSilver.SetScale(70f/sprSilver.contentSize.x, 70f/sprSilver.contentSize.y);
		AddChild(sprSilver);

		if(m_labelUserGold == null)
		{
			m_labelUserGold = GLUILabel.Create();
			m_labelUserGold.fontSize = 30;
			m_labelUserGold.SetPosition(740f + m_fMainOffsetX, 590f + m_fMainOffsetY);
			
			m_labelUserGold.SetAnchor(0, 0.5f);
			m_labelUserGold.color = DGUTIL.ToColor("ffffff");
			
			m_labelUserGold.text = "+8999999";
			AddChild(m_labelUserGold);
		}

		// The three title and value pairs on the row at y 370 show remaining stage entries,
		// current stamina and owned sweep tickets. Only the value labels are rewritten by
		// InitSweepResult.
		if(m_labelAbleCountTitle == null)
		{
			m_labelAbleCountTitle = GLUILabel.Create();
			m_labelAbleCountTitle.fontSize = 28;
			m_labelAbleCountTitle.SetPosition(80f + m_fMainOffsetX, 200f + m_fMainOffsetY);
			
			m_labelAbleCountTitle.SetAnchor(0, 0.5f);
			m_labelAbleCountTitle.color = DGUTIL.ToColor("fdeabc");
			m_labelAbleCountTitle.isOutline = true;
			m_labelAbleCountTitle.outlineColor = DGUTIL.ToColor("2c1700");
			m_labelAbleCountTitle.outlineOffset = 2f;

			m_labelAbleCountTitle.text = Singleton<SpecManager>.Instance.GetText_Value("ui_sweep_stage_point");
			AddChild(m_labelAbleCountTitle);
		}
		
		if(m_labelStaminaCountTitle == null)
		{
			m_labelStaminaCountTitle = GLUILabel.Create();
			m_labelStaminaCountTitle.fontSize = 28;
			m_labelStaminaCountTitle.SetPosition(350f + m_fMainOffsetX, 200f + m_fMainOffsetY);
			
			m_labelStaminaCountTitle.SetAnchor(0, 0.5f);
			m_labelStaminaCountTitle.color = DGUTIL.ToColor("fdeabc");
			m_labelStaminaCountTitle.isOutline = true;
			m_labelStaminaCountTitle.outlineColor = DGUTIL.ToColor("2c1700");
			m_labelStaminaCountTitle.outlineOffset = 2f;
			
			m_labelStaminaCountTitle.text = Singleton<SpecManager>.Instance.GetText_Value("ui_sweep_stamina");
			AddChild(m_labelStaminaCountTitle);
		}
		
		if(m_labelSweepCountTitle == null)
		{
			m_labelSweepCountTitle = GLUILabel.Create();
			m_labelSweepCountTitle.fontSize = 28;
			m_labelSweepCountTitle.SetPosition(660f + m_fMainOffsetX, 200f + m_fMainOffsetY);
			
			m_labelSweepCountTitle.SetAnchor(0, 0.5f);
			m_labelSweepCountTitle.color = DGUTIL.ToColor("fdeabc");
			m_labelSweepCountTitle.isOutline = true;
			m_labelSweepCountTitle.outlineColor = DGUTIL.ToColor("2c1700");
			m_labelSweepCountTitle.outlineOffset = 2f;
			
			m_labelSweepCountTitle.text = Singleton<SpecManager>.Instance.GetText_Value("ui_sweep_sweep");
			AddChild(m_labelSweepCountTitle);
		}
		if(m_labelAbleCount == null)
		{
			m_labelAbleCount = GLUILabel.Create();
			m_labelAbleCount.fontSize = 30;
			m_labelAbleCount.SetPosition(240f + m_fMainOffsetX,200f+m_fMainOffsetY);
			
			m_labelAbleCount.SetAnchor(0, 0.5f);
			m_labelAbleCount.color = DGUTIL.ToColor("ffffff");
			
			m_labelAbleCount.text = "99";
			AddChild(m_labelAbleCount);
		}
		
		if(m_labelStaminaCount == null)
		{
			m_labelStaminaCount = GLUILabel.Create();
			m_labelStaminaCount.fontSize = 30;
			m_labelStaminaCount.SetPosition(510f + m_fMainOffsetX, 200f + m_fMainOffsetY);
			
			m_labelStaminaCount.SetAnchor(0, 0.5f);
			m_labelStaminaCount.color = DGUTIL.ToColor("ffffff");
			
			m_labelStaminaCount.text = "888";
			AddChild(m_labelStaminaCount);
		}
		
		if(m_labelSweepCount == null)
		{
			m_labelSweepCount = GLUILabel.Create();
			m_labelSweepCount.fontSize = 30;
			m_labelSweepCount.SetPosition(800f + m_fMainOffsetX, 200f + m_fMainOffsetY);
			
			m_labelSweepCount.SetAnchor(0, 0.5f);
			m_labelSweepCount.color = DGUTIL.ToColor("ffffff"); 
			
			m_labelSweepCount.text = "7777";
			AddChild(m_labelSweepCount);
		}

		// Icons for the cost row: stamina needed for one run, then sweep tickets needed. The
		// matching numbers go into m_labelNeedStamina and m_labelNeedSweep, centred beside each
		// icon.
		GLUISprite sprNeedStamina = GLUISprite.Create();
		sprNeedStamina.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_stamina");
		sprNeedStamina.SetPosition(70f + m_fMainOffsetX, 50f + m_fMainOffsetY);
		sprNeedStamina.SetScale(64f/sprNeedStamina.contentSize.x, 64f/sprNeedStamina.contentSize.y);
		AddChild(sprNeedStamina);
		
		GLUISprite sprNeedSweep =GLUISprite.Create();
		sprNeedSweep.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_clear");
		sprNeedSweep.SetPosition(330f + m_fMainOffsetX, 50f + m_fMainOffsetY);
		sprNeedSweep.SetScale(64f/sprNeedSweep.contentSize.x, 64f/sprNeedSweep.contentSize.y);
		AddChild(sprNeedSweep);

		if(m_labelNeedSweep == null)
		{
			m_labelNeedSweep = GLUILabel.Create();
			m_labelNeedSweep.fontSize = 36;
			m_labelNeedSweep.SetPosition(480f + m_fMainOffsetX, 76f + m_fMainOffsetY);
			
			m_labelNeedSweep.SetAnchor(0.5f, 0.5f);
			m_labelNeedSweep.color = DGUTIL.ToColor("ffffff");
			
			m_labelNeedSweep.text = "7777";
			AddChild(m_labelNeedSweep);
		}
		
		if(m_labelNeedStamina == null)
		{
			m_labelNeedStamina = GLUILabel.Create();
			m_labelNeedStamina.fontSize = 36;
			m_labelNeedStamina.SetPosition(220f + m_fMainOffsetX, 76f + m_fMainOffsetY);
			
			m_labelNeedStamina.SetAnchor(0.5f, 0.5f);
			m_labelNeedStamina.color = DGUTIL.ToColor("ffffff");
			
			m_labelNeedStamina.text = "7777";
			AddChild(m_labelNeedStamina);
		}
		
		if(m_btnRestart == null)
		{
			m_btnRestart = GLUIButton.Create();

			m_btnRestart.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_normal");
			m_btnRestart.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_press");
			
			m_btnRestart.SetAnchor(0, 0);
			// Anchored at its lower-left corner, the replay button occupies 270 by 110, starting
			// at (1090, 194) in content coordinates.
			m_btnRestart.SetPosition(600 + m_fMainOffsetX, 24 + m_fMainOffsetY);
			m_btnRestart.SetScale(270/m_btnRestart.contentSize.x, 110/m_btnRestart.contentSize.y);
			
			// Clicks start the replay path in OnQuickClearButtonClicked, which reads m_specStage
			// and m_tStage without checking them, so it depends on InitSweepResult having stored
			// them.
			m_btnRestart.Clicked += OnQuickClearButtonClicked;
			m_btnRestart.SetSound("btn_play_1");
			AddChild(m_btnRestart);
		}
		// The replay caption is layered like the main title: a dark outlined label at y 74, then a
		// light one at y 78. Both are centred at x 1226, which is about the middle of the 1090 to
		// 1360 span of the button.
		if(m_labelRestart1 == null)
		{
			m_labelRestart1 = GLUILabel.Create();
			m_labelRestart1.fontSize = 60;
			m_labelRestart1.SetPosition(736f + m_fMainOffsetX, 74f + m_fMainOffsetY);

			m_labelRestart1.SetAnchor(0.5f, 0.5f);
			m_labelRestart1.color = DGUTIL.ToColor("d97133");
			m_labelRestart1.isOutline = true;
			m_labelRestart1.outlineColor = DGUTIL.ToColor("9d4b1a");
			m_labelRestart1.outlineOffset = 2f;

			m_labelRestart1.text = Singleton<SpecManager>.Instance.GetText_Value("ui_sweep_replay");
			AddChild(m_labelRestart1);
		}
		
		if(m_labelRestart2 == null)
		{
			m_labelRestart2 = GLUILabel.Create();
			m_labelRestart2.fontSize = 60;
			m_labelRestart2.SetPosition(736f + m_fMainOffsetX, 78f + m_fMainOffsetY);

			m_labelRestart2.SetAnchor(0.5f, 0.5f);
			m_labelRestart2.color = DGUTIL.ToColor("fff4e9"); 

			m_labelRestart2.text = Singleton<SpecManager>.Instance.GetText_Value("ui_sweep_replay");
			AddChild(m_labelRestart2);
		}

		// This layer is the scroll view's moving content. InitSweepResult resets its width to fit
		// the reward thumbnails, while the view keeps a fixed 860 by 210 window.
		if(m_layerDropData == null)
		{
			m_layerDropData = GLUILayer.Create();
			m_layerDropData.SetContentSize(860f, 210f);
		}

		// This block must follow the layer block because it assigns m_layerDropData as the
		// container. If the order were swapped, the container would be null.
		if(m_scrollDropData == null)
		{
			m_scrollDropData = GLUIScrollView.Create();
			// The scroll window starts at (530, 430) in content coordinates and spans 860 by 210
			// from there.
			m_scrollDropData.SetPosition(m_fMainOffsetX + 40f, m_fMainOffsetY + 260f);
			
			m_scrollDropData.container = m_layerDropData;
			m_scrollDropData.contentSize = new Vector2(860f, 210f);
			m_scrollDropData.useGUILayout = true;
			
			m_scrollDropData.springEnabled = false;
			m_scrollDropData.inertiaEnabled = true;
			
			AddChild(m_scrollDropData);
		}

		if(m_btnClose == null)
		{
			m_btnClose = GLUIButton.Create();

			m_btnClose.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_normal");
			m_btnClose.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_press");
			
			m_btnClose.SetAnchor(0, 0);
			// The close button sits at (1410, 890), the top-right edge of the board area. Both it
			// and the hardware back key in Update go through OnBackButtonClicked.
			m_btnClose.SetPosition(920 + m_fMainOffsetX, 720 + m_fMainOffsetY);
			m_btnClose.SetScale(120/m_btnClose.contentSize.x, 120/m_btnClose.contentSize.y);
			m_btnClose.Clicked += OnBackButtonClicked;
			m_btnClose.SetSound("btn_common_2");
			AddChild(m_btnClose);
		}
	}

	/// <summary>
	/// Stores the stage data and refreshes every dynamic label and the reward strip. The opener
	/// calls it with the first result, and OnHEROStageClearCommandCompleted calls it again after
	/// each replay, so it must fully overwrite what an earlier call left. It relies on the labels
	/// and layer built in OnAwake. If any argument is null, it logs and returns without touching
	/// fields or labels.
	/// </summary>
	public void InitSweepResult(SPEC_STAGE specStage, STRUCT_STAGE tStage, STURCT_STAGECLEARDATA tBattleclear)
	{
		if( specStage == null || tStage == null || tBattleclear == null)
		{
			DGDEFINE.LOG(" InitSweepResult Data IS NULL ");
			return;
		}

		m_specStage = specStage;
		m_tStage = tStage;
		m_labelNeedStamina.text = specStage.nStamina.ToString();
		// Tickets shown as needed fall as the clear grade rises: grade 3 shows 1, grade 2 shows 2,
		// and grade 1 shows 3.
		m_labelNeedSweep.text = (4 - tStage.nClearGrade).ToString();

		int nCurExp = MainApp.instance.GamePlayer.tUserData.nExp;
		// Remaining exp is the next level's nNeedExp minus the current exp. With nNeedExp 500 and
		// nExp 320, the label shows the localized exp text followed by 180.
		int nNeedExp = Singleton<SpecManager>.Instance.GetSpec_Level(MainApp.instance.GamePlayer.GetUserLevel()+1).nNeedExp;

		m_labelGetUserExp.text = string.Format("+{0}", tBattleclear.nAddExp);
		m_labelUserExp.text = string.Format("({0} {1})", Singleton<SpecManager>.Instance.GetText_Value("ui_sweep_exp"), (nNeedExp - nCurExp));
		m_labelUserGold.text = "+" + tBattleclear.nAddSilver;
		m_labelUserLevel.text = "LV " + MainApp.instance.GamePlayer.GetUserLevel();

		//! 입장 가능 횟수 
		
		int nClearCount = m_specStage.nLimit - tStage.nClearCount;
		// Once the stage reset time has passed, the displayed remaining entries is the full limit.
		// AbleBattle treats the same case alike, resetting the used count to 0 so the full limit
		// is available.
		if(tStage.nNextResetTime < MainApp.instance.GamePlayer.GetTimeSecond())
		{
			nClearCount = m_specStage.nLimit;
		}
		
		m_labelAbleCount.text = string.Format("{0}", nClearCount);
		
		//! 현재 스테미나
		m_labelStaminaCount.text = string.Format("{0}", MainApp.instance.GamePlayer.GetUserStamina());   
		
		//! 보유 청소 아이템 수
		m_nSweepItemCount = MainApp.instance.GamePlayer.GetItemCount(DGDEFINE.GOODS_TYPE_STAGE_SWEEP);
		m_labelSweepCount.text = string.Format("{0}", m_nSweepItemCount);

		if(m_layerDropData != null)
		{
			// Walks from the last child to the first so that removing a child never shifts an
			// index still to be visited. This empties the strip before the new rewards are placed.
			for(int i = m_layerDropData.childrenCount - 1; i >= 0; i--)
			{
				m_layerDropData.ChildAt(i).Destroy();
				m_layerDropData.RemoveChild(m_layerDropData.ChildAt(i), true);
			}
		}
		
		
		// The argument check at the top already returned on a null tBattleclear, so this block
		// always runs once execution gets here.
		if(tBattleclear != null)
		{
			// Missing reward arrays count as zero, so a sweep with no rewards gives the layer a
			// width of 0.
			int nHeroCount = tBattleclear.nRewardHeroID != null ? tBattleclear.nRewardHeroID.Length : 0;
			int nItemCount = tBattleclear.nRewardItemID != null ? tBattleclear.nRewardItemID.Length : 0;
			// Width is 170 per raw reward entry, counted before missing specs are skipped and
			// before duplicate item IDs are merged. With two heroes and item IDs 7, 7 and 9, the
			// width is 170 × 5 = 850, though only four thumbnails are placed.
			m_layerDropData.SetContentSize(170 * (nHeroCount + nItemCount), 210f);
			
			// Slot counter shared by heroes and items, so item thumbnails continue right after the
			// last hero. It advances only when a thumbnail is actually added.
			int nItemIndex = 0;
			
			if(tBattleclear.nRewardHeroID != null)
			{
				for( int i = 0; i < tBattleclear.nRewardHeroID.Length; i++)
				{
					SPEC_HERO specHero = Singleton<SpecManager>.Instance.GetSpec_Hero(tBattleclear.nRewardHeroID[i]);
					
					if( specHero != null)
					{
						STRUCT_CARDDATA card = new STRUCT_CARDDATA();
						card.SetHero(specHero);
						
						UIlayerHeroThumbnail thumbnail = UIlayerHeroThumbnail.Create();
						thumbnail.initLayer_HeroThumbnail(card, false, 0, 98);
						
						// Each slot is 170 wide with a 10-unit left margin: slot 0 sits at x 10,
						// slot 1 at 180 and slot 2 at 350.
						thumbnail.SetPosition(170 * (0 + nItemIndex) + 10f, 0);
						m_layerDropData.AddChild(thumbnail);
						
						nItemIndex++;
					}
				}
			}
			
			if(tBattleclear.nRewardItemID != null)
			{
				// Groups the reward item IDs into one STRUCT_ITEM per distinct ID, counting
				// repeats, in order of first appearance. IDs with no spec are dropped. For
				// example, IDs 5, 5 and 8 give an entry for 5 with count 2 and one for 8 with
				// count 1.
				System.Collections.Generic.List<STRUCT_ITEM> listItem = new System.Collections.Generic.List<STRUCT_ITEM>();

				for( int i = 0; i < tBattleclear.nRewardItemID.Length; i++)
				{
					SPEC_ITEM specItem = Singleton<SpecManager>.Instance.GetSpec_Item(tBattleclear.nRewardItemID[i]);
					
					if( specItem != null)
					{
						bool bExist = false;
						// Linear scan over the entries built so far. The list never holds two
						// entries for one ID, because a new entry is added only when none matched.
						for(int j = 0; j < listItem.Count; j++)
						{
							if(listItem[j].specItem.nItemID == tBattleclear.nRewardItemID[i])
							{
								listItem[j].nItemCount = listItem[j].nItemCount+1;
								bExist = true;
							}
						}
						if(bExist == false)
						{
							STRUCT_ITEM item = new STRUCT_ITEM();
							item.specItem = specItem;
							item.nItemCount = 1;
							listItem.Add(item);
						}
					}
				}

				for(int i = 0; i < listItem.Count; i++)
				{
					// One UILayerItem per merged entry, so a repeated ID shows once, carrying its
					// count.
					UILayerItem thumbnail = UILayerItem.Create();
					thumbnail.initLayer_Item(listItem[i], false);
					
					thumbnail.SetPosition(170 * (0 + nItemIndex) + 10f, 0);
					m_layerDropData.AddChild(thumbnail);
					
					nItemIndex++;
				}
			}
		}

	}
	/// <summary>
	/// Returns the stage record currently held. After a successful replay, this is the updated
	/// record from the clear response, not the one first passed in.
	/// </summary>
	public STRUCT_STAGE GetStructStageData()
	{
		return m_tStage; 
	}

	/// <summary>
	/// Handles the hardware back key. Escape is used on Android and Backspace on other platforms
	/// except iPhone, where nothing happens. In either case the popup closes only when its parent
	/// is a GLUIColorLayer.
	/// </summary>
	public void Update()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			if(Input.GetKeyUp(KeyCode.Escape))
			{
				if(parent is GLUIColorLayer)
				{
					GLUIColorLayer color = parent as GLUIColorLayer;
					// Returns without closing if any visible sibling has a smaller z than this
					// popup, so only the visible child with the lowest z reacts. The popup itself
					// is visited too, but its equal z never triggers the return.
					for(int i = 0; i < color.childrenCount; ++i)
					{
						if(color.ChildAt(i).visible == false)
							continue;
						
						if( transform.position.z > color.ChildAt(i).transform.position.z )
							return;
					}
					
					// The close button plays btn_common_2 through SetSound, so the key path plays
					// the same sound by hand after closing.
					OnBackButtonClicked(null, null);
					
					AudioManager.instance.PlaySfx("btn_common_2");
				}
			}
		}
		else
		{
			if(Application.platform != RuntimePlatform.IPhonePlayer)
			{
				if(Input.GetKeyUp(KeyCode.Backspace))
				{
					if(parent is GLUIColorLayer)
					{
						GLUIColorLayer color = parent as GLUIColorLayer;
						for(int i = 0; i < color.childrenCount; ++i)
						{
							if(color.ChildAt(i).visible == false)
								continue;
							
							if( transform.position.z > color.ChildAt(i).transform.position.z )
								return;
						}
						
						OnBackButtonClicked(null, null);
						
						AudioManager.instance.PlaySfx("btn_common_2");
					}
				}
			}
		}
	}
	/// <summary>
	/// Gate for a repeat sweep. AbleBattle runs first and may open an inventory or purchase prompt
	/// instead. The stage's recorded clear grade then picks the ticket requirement: grade 0 shows
	/// one notice, grade 1 needs 5 tickets, grade 2 needs 2, grade 3 needs 1, and any other grade
	/// shows a third notice. Only when every check passes is the clear command sent.
	/// </summary>
	private void OnQuickClearButtonClicked(object sender, EventArgs e)
	{
		if(sender is GLUIButton)
		{
			if(AbleBattle() == false)
			{
				return;
			}
			
			if(m_tStage.nClearGrade == 0)
			{
				MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_stage_information_des_1"));
				return;
			}
			else if(m_tStage.nClearGrade == 1)
			{
				// This 5 ticket requirement for grade 1 matches the stage screen's, and differs from
				// the 3 deducted after success.
				if( m_nSweepItemCount < 5)
				{
					MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_stage_information_des_2"));
					return;
				}
			}
			else if(m_tStage.nClearGrade == 2)
			{
				if( m_nSweepItemCount < 2)
				{
					MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_stage_information_des_2"));
					return;
				}
			}
			else if(m_tStage.nClearGrade == 3)
			{
				if( m_nSweepItemCount < 1)
				{
					MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_stage_information_des_2"));
					return;
				}
			}
			else
			{
				MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_stage_information_des_3"));
				return;
			}
			
			// The response is handled later in OnHEROStageClearCommandCompleted. Nothing here
			// changes labels or tickets, so the screen stays as it is until that callback runs.
			HEROStageClearCommand command = new HEROStageClearCommand();
			command.SetClearStage(m_specStage.nStageID, m_tStage.nClearGrade, 0, 1);			// 소탕
			command.Completed += OnHEROStageClearCommandCompleted;
			command.Send();
			
		}
	}
	
	/// <summary>
	/// On success, deducts tickets by the best clear grade in the returned clear data: 3 uses 1, 2
	/// uses 2, 1 uses 3, and any other grade uses 0. It then rebuilds this popup from the returned
	/// stage and clear data. On failure, it opens a UIBattleResult carrying the server's error code
	/// instead.
	/// </summary>
	private void OnHEROStageClearCommandCompleted(object sender, EventArgs e)
	{
		HEROStageClearCommand command = (HEROStageClearCommand)sender;
		Response response = command.response;
		HEROStageClearResponse battleClearResponse = response as HEROStageClearResponse;
		
		if(battleClearResponse.strSuccess == "true")
		{
			int useCount = 0;
			if(battleClearResponse.tClearData.nBestClearGrade == 3)
				useCount = 1;
			else if(battleClearResponse.tClearData.nBestClearGrade == 2)
				useCount = 2;
			else if(battleClearResponse.tClearData.nBestClearGrade == 1)
				useCount = 3;
			
			MainApp.instance.GamePlayer.DeleteItem(DGDEFINE.GOODS_TYPE_STAGE_SWEEP, useCount);
			
			// Passing the server's tStage replaces m_tStage, so later checks in AbleBattle and the
			// grade switch use the post-sweep counts.
			InitSweepResult(m_specStage, battleClearResponse.tStage, battleClearResponse.tClearData);
			
			// A two-button store-page prompt is offered while the user flag is still 0 and the
			// daily clear count has reached 10. OnSkipReview handles its first button and
			// OnReviewClicked its second.
			if(MainApp.instance.GamePlayer.tUserData.nReviewFlag == 0 && 
			   MainApp.instance.GamePlayer.tUserData.nDailyStageClearCount >= 10)
			{
				UIQuickStorePopup reviewReply = UIQuickStorePopup.Create();
				reviewReply.InitTwoButtonQuickStorePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_review_title_1"), 
				                                         Singleton<SpecManager>.Instance.GetText_Value("ui_review_btn_1"), 
				                                         Singleton<SpecManager>.Instance.GetText_Value("ui_review_btn_2"),
				                                         0, 0, 
				                                         String.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_review_des_1")),
				                                         new System.EventHandler(OnSkipReview), 
				                                         new System.EventHandler(OnReviewClicked) );
				reviewReply.Open();
			}
		}
		else
		{
			UIBattleResult errorResult = UIBattleResult.Create();
			errorResult.InitBattleResuit(false, null, battleClearResponse.nErrorCode, true);
			errorResult.Open();
		}
	}
	
	/// <summary>
	/// Opens the store page and then a follow-up popup whose first button goes to
	/// OnCommunityButton_Clicked and whose second has no handler. It sends the flag command with 99
	/// and closes the prompt that held the pressed button.
	/// </summary>
	private void OnReviewClicked( object sender, EventArgs e)
	{
		if( sender is GLUIButton)
		{
			Application.OpenURL( "https://play.google.com/store/apps/details?id=APP_PACKAGE_ID");
			
			UIQuickStorePopup communityLink = UIQuickStorePopup.Create();
			communityLink.InitTwoButtonQuickStorePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_review_title_2"), 
			                                           Singleton<SpecManager>.Instance.GetText_Value("ui_review_btn_3"), 
			                                           Singleton<SpecManager>.Instance.GetText_Value("ui_review_btn_4"),
			                                           0, 0, 
			                                           String.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_review_des_2")),
			                                           new System.EventHandler(OnCommunityButton_Clicked), null);
			communityLink.Open();
			
			HEROUSERRivewFlagCommand command = new HEROUSERRivewFlagCommand();
			command.InitReviewCommand(99);
			command.Completed += OnReviewUpdateCommandCompleted;
			command.Send();
			
			if((sender as GLUIButton).parent is UIQuickStorePopup)
			{
				((sender as GLUIButton).parent as UIQuickStorePopup).Close(10);
			}
		}
	}
	
	/// <summary>
	/// Opens the external community page and closes the popup that held the button. If the button's
	/// parent is not a UIQuickStorePopup, nothing happens.
	/// </summary>
	private void OnCommunityButton_Clicked( object sender, EventArgs e)
	{
		if((sender as GLUIButton).parent is UIQuickStorePopup)
		{
			Application.OpenURL( "http://community.example/board/202");
			((sender as GLUIButton).parent as UIQuickStorePopup).Close(10);
		}
	}

	/// <summary>
	/// Sends the flag command with 2 and closes the prompt without opening any page.
	/// </summary>
	private void OnSkipReview(object sender, EventArgs e)
	{
		if((sender as GLUIButton).parent is UIQuickStorePopup)
		{
			HEROUSERRivewFlagCommand command = new HEROUSERRivewFlagCommand();
			command.InitReviewCommand(2);
			command.Completed += OnReviewUpdateCommandCompleted;
			command.Send();
			
			((sender as GLUIButton).parent as UIQuickStorePopup).Close(10);	
		}
	}

	/// <summary>
	/// Unpacks the flag response. Its success branch is empty, so neither outcome changes local
	/// state or the screen.
	/// </summary>
	private void OnReviewUpdateCommandCompleted( object sender, EventArgs e)
	{
		HEROUSERRivewFlagCommand res = (HEROUSERRivewFlagCommand)sender;
		Response response = res.response;
		HEROUSERRivewFlagResponse ReviewUpdateResponse = response as HEROUSERRivewFlagResponse;
		
		if(ReviewUpdateResponse.strSuccess == "true")
		{
			
		}
	}	

	/// <summary>
	/// Shared target for the store buttons in AbleBattle and OnNeedRubyPopup. It sets
	/// m_bParentClose, closes this popup, then opens the store.
	/// </summary>
	private void OnGoStore(object sender, System.EventArgs e)
	{
		m_bParentClose = true;
		
		Close(10);
		MainApp.instance.GamePlayer.OpenStore(2); 
	}
	
	/// <summary>
	/// Target of the inventory-full prompt. It sets m_bParentClose, closes this popup, and opens
	/// the hero screen.
	/// </summary>
	private void OnGoHeroInvenTory(object sender, System.EventArgs e)
	{
		m_bParentClose = true;
		
		Close(10);
		
		MainApp.instance.GamePlayer.OpenHero();
	}
	
	/// <summary>
	/// Checks hero inventory space, then stamina, then remaining stage entries. It returns true
	/// only when space remains, stamina covers the stage cost, and either no stage record is held
	/// or at least one entry is left. Every other path opens a prompt and returns false, including
	/// paths that offer a purchase, so after buying the player must press replay again.
	/// </summary>
	private bool AbleBattle()
	{
		int ableInventory = MainApp.instance.GamePlayer.IsAbleHeroInventory();
		// A result of 0 or less means no free slot. The prompt's second button leads to
		// OnGoHeroInvenTory.
		if(ableInventory <= 0)
		{
			UIQuickStorePopup noticeBuyHeroInven = UIQuickStorePopup.Create();
			noticeBuyHeroInven.InitTwoButtonQuickStorePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_shortcut_inventory_title"), 
			                                                Singleton<SpecManager>.Instance.GetText_Value("ui_close"), 
			                                                Singleton<SpecManager>.Instance.GetText_Value("ui_inventory_shortcut_button"),
			                                                0, 0, 
			                                                String.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_shortcut_inventory")),
			                                                null, new System.EventHandler(OnGoHeroInvenTory));
			noticeBuyHeroInven.Open();
			
			return false;
		}
		
		// Stamina is checked before stage entries, so a player short on both sees only the stamina
		// prompt.
		if(m_specStage.nStamina > MainApp.instance.GamePlayer.GetUserStamina())
		{
			//! 구매 카운트 가져옴
			int buyStaminaCount = 0;
			// Today's purchase count applies only while the reset time is still ahead. Once it has
			// passed, purchases count as 0 and the full VIP allowance is available again.
			if(MainApp.instance.GamePlayer.GetTimeSecond() < MainApp.instance.GamePlayer.tUserData.nNextBuyItemResetTime)
			{
				buyStaminaCount = MainApp.instance.GamePlayer.tUserData.nDailyBuyStaminaCount;
			}
			
			//! 최대 구매 횟수
			int maxBuyStaminaCount = MainApp.instance.GamePlayer.GetSpecVip().nBuyStamina;
			
			// With the VIP allowance used up, for example allowance 3 with 3 already bought, only
			// a store prompt is shown. VIP grade 0 gets its own text.
			if( maxBuyStaminaCount <= buyStaminaCount )
			{
				if(MainApp.instance.GamePlayer.GetSpecVip().nVipGrade == 0)
				{
					UIQuickStorePopup buyStaminaNowVip0 = UIQuickStorePopup.Create();
					buyStaminaNowVip0.InitTwoButtonQuickStorePopup(	Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_title"), 
					                                               Singleton<SpecManager>.Instance.GetText_Value("ui_close"), 
					                                               Singleton<SpecManager>.Instance.GetText_Value("ui_cashbuy"),
					                                               0, 0, 
					                                               String.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_buy_limit_stamina_vip0")),
					                                               null, new System.EventHandler(OnGoStore));
					buyStaminaNowVip0.Open();
				}
				else
				{
					UIQuickStorePopup buyStaminaNow = UIQuickStorePopup.Create();
					buyStaminaNow.InitTwoButtonQuickStorePopup(	Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_title"), 
					                                               Singleton<SpecManager>.Instance.GetText_Value("ui_close"), 
					                                               Singleton<SpecManager>.Instance.GetText_Value("ui_cashbuy"),
					                                               0, 0, 
					                                               String.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_buy_limit_stamina")),
					                                               null, new System.EventHandler(OnGoStore));
					buyStaminaNow.Open();
				}
			}
			else
			{
				// The price row is looked up by the next purchase number, so after 1 purchase
				// today, row 2 prices the next one.
				SPEC_SIMPLESHOP specBuyStamina = Singleton<SpecManager>.Instance.GetSpec_SimpleSHop( buyStaminaCount + 1 );
				if( specBuyStamina == null)
				{
					Debug.Log("error");
					return false;
				}
				
				int buyPrice = specBuyStamina.nStaminaPrice;
				
				// When rubies fall short, the buy button goes to OnNeedRubyPopup instead of
				// sending a purchase. Otherwise, the same text is shown with OnBuyStaminaCommand
				// behind the button. The text lists the price, the amount, and purchases so far
				// out of the allowance.
				if(buyPrice > MainApp.instance.GamePlayer.GetUserRuby())
				{
					UIQuickStorePopup buyStamina = UIQuickStorePopup.Create();
					buyStamina.InitTwoButtonQuickStorePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_title"), 
					                                        Singleton<SpecManager>.Instance.GetText_Value("ui_close"), 
					                                        Singleton<SpecManager>.Instance.GetText_Value("ui_buy"),
					                                        54, buyPrice, 
					                                        String.Format("{0}{1}\n{2}{3}\n{4}{5}/{6}\n",
					                                                      Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_pay"), buyPrice,
					                                                      Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_value"), 150,
					                                                      Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_number"), buyStaminaCount, maxBuyStaminaCount),
					                                        null, new System.EventHandler(OnNeedRubyPopup));
					buyStamina.Open();
					
					return false;
				}
				UIQuickStorePopup buyStamina2 = UIQuickStorePopup.Create();
				buyStamina2.InitTwoButtonQuickStorePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_title"), 
				                                         Singleton<SpecManager>.Instance.GetText_Value("ui_close"), 
				                                         Singleton<SpecManager>.Instance.GetText_Value("ui_buy"),
				                                         54, buyPrice, 
				                                         String.Format("{0}{1}\n{2}{3}\n{4}{5}/{6}\n",
				                                                       Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_pay"), buyPrice,
				                                                       Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_value"), 150,
				                                                       Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_number"), buyStaminaCount, maxBuyStaminaCount),
				                                         null, new System.EventHandler(OnBuyStaminaCommand));
				buyStamina2.Open();
			}
		}
		else if(m_tStage != null)
		{
			int nClearCount = m_tStage.nClearCount;
			// As in InitSweepResult, a passed reset time makes the used count 0. Remaining entries
			// are nLimit minus that count. With nLimit 5 and 5 used, the result is 0 and the
			// refill path runs.
			if(m_tStage.nNextResetTime < MainApp.instance.GamePlayer.GetTimeSecond())
			{
				nClearCount = 0;
			}
			int nRefilCount = m_tStage.nRefillCount;
			
			int nStagePoint = m_specStage.nLimit - nClearCount;
			if(nStagePoint <= 0)
			{
				//! 충전
				int chargeCount = MainApp.instance.GamePlayer.GetSpecVip().nBuyStagePoint;
				// The VIP refill allowance is compared with refills already made on this stage.
				// Once the allowance is reached, only a store prompt is shown.
				if(chargeCount <= m_tStage.nRefillCount)
				{
					if(MainApp.instance.GamePlayer.GetSpecVip().nVipGrade == 0)
					{
						UIQuickStorePopup buyStagePointNowVip0 = UIQuickStorePopup.Create();
						buyStagePointNowVip0.InitTwoButtonQuickStorePopup(	Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stagepoint_title"), 
						                                                  Singleton<SpecManager>.Instance.GetText_Value("ui_close"), 
						                                                  Singleton<SpecManager>.Instance.GetText_Value("ui_cashbuy"),
						                                                  0, 0, 
						                                                  String.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_buy_limit_stagepoint_vip0")),
						                                                  null, new System.EventHandler(OnGoStore));
						buyStagePointNowVip0.Open();
					}
					else
					{
						UIQuickStorePopup buyStagePointNow = UIQuickStorePopup.Create();
						buyStagePointNow.InitTwoButtonQuickStorePopup(	Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stagepoint_title"), 
						                                               Singleton<SpecManager>.Instance.GetText_Value("ui_close"), 
						                                               Singleton<SpecManager>.Instance.GetText_Value("ui_cashbuy"),
						                                               0, 0, 
						                                               String.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_buy_limit_stagepoint")),
						                                               null, new System.EventHandler(OnGoStore));
						buyStagePointNow.Open();
					}
				}
				else
				{
					// The refill price comes from the shop row after the refills already made, in
					// the same way as the stamina price above.
					SPEC_SIMPLESHOP specChargeStagePoint = Singleton<SpecManager>.Instance.GetSpec_SimpleSHop(m_tStage.nRefillCount + 1);
				
					if(specChargeStagePoint.nStagePointPrice > MainApp.instance.GamePlayer.GetUserRuby())
					{
						UIQuickStorePopup needRubyPopup = UIQuickStorePopup.Create();
						needRubyPopup.InitTwoButtonQuickStorePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stagepoint_title"), 
						                                           Singleton<SpecManager>.Instance.GetText_Value("ui_close"), 
						                                           Singleton<SpecManager>.Instance.GetText_Value("ui_buy"),
						                                           54, specChargeStagePoint.nStagePointPrice, 
						                                           String.Format("{0}{1}\n{2}{3}\n{4}{5}/{6}\n",
						                                                         Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stagepoint_pay"), specChargeStagePoint.nStagePointPrice,
						                                                         Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stagepoint_value"), m_specStage.nLimit,
						                                                         Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stagepoint_number"), m_tStage.nRefillCount, chargeCount),
						                                           null, new System.EventHandler(OnNeedRubyPopup));
						needRubyPopup.Open();
						
						return false;
					}
					
					// With enough rubies, the confirm button calls OnQuickStoreBuyEvent, which
					// sends the refill command for this stage.
					UIQuickStorePopup chargePoint = UIQuickStorePopup.Create();
					chargePoint.InitTwoButtonQuickStorePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stagepoint_title"), 
					                                         Singleton<SpecManager>.Instance.GetText_Value("ui_close"), 
					                                         Singleton<SpecManager>.Instance.GetText_Value("ui_buy"),
					                                         54, specChargeStagePoint.nStagePointPrice, 
					                                         String.Format("{0}{1}\n{2}{3}\n{4}{5}/{6}\n",
					                                                       Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stagepoint_pay"), specChargeStagePoint.nStagePointPrice,
					                                                       Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stagepoint_value"), m_specStage.nLimit,
					                                                       Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stagepoint_number"), m_tStage.nRefillCount, chargeCount),
					                                         null, new System.EventHandler(OnQuickStoreBuyEvent));
					chargePoint.Open();
				}
			}
			else
			{
				return true;
			}
		}
		else
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Closes the purchase prompt that held the button, then offers the store through OnGoStore.
	/// </summary>
	private void OnNeedRubyPopup(object sender, System.EventArgs e)
	{
		if(sender is GLUIButton)
		{
			((sender as GLUIButton).parent as GLUIPopup).Close(1);
			
			UIQuickStorePopup needRubyPopup = UIQuickStorePopup.Create();
			needRubyPopup.InitTwoButtonQuickStorePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_notice_need_ruby_title"), 
			                                           Singleton<SpecManager>.Instance.GetText_Value("ui_close"), 
			                                           Singleton<SpecManager>.Instance.GetText_Value("ui_cashbuy"),
			                                           0, 0, 
			                                           String.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_notice_need_ruby")),
			                                           null, new System.EventHandler(OnGoStore));
			needRubyPopup.Open();
		}
	}
	
	/// <summary>
	/// Closes the purchase prompt and sends the stamina purchase. The completion only shows a
	/// confirmation and does not touch m_labelStaminaCount, so the stamina shown stays the same
	/// until InitSweepResult runs again.
	/// </summary>
	private void OnBuyStaminaCommand(object sender, System.EventArgs e)
	{
		if(sender is GLUIButton)
		{
			((sender as GLUIButton).parent as GLUIPopup).Close(1);
			
			HEROStaminaPointBuyCommand command = new HEROStaminaPointBuyCommand();
			command.Completed += OnHeroStaminaBuyCommandCompleted;
			command.Send();	
		}
	}
	
	public void OnHeroStaminaBuyCommandCompleted(object sender, System.EventArgs e)
	{
		HEROStaminaPointBuyCommand command = (HEROStaminaPointBuyCommand)sender;
		Response response = command.response;
		HEROStaminaPointBuyResponse herostaminapointChargeResponse = response as HEROStaminaPointBuyResponse;
		
		if(herostaminapointChargeResponse.strSuccess == "true")
		{
			MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_simpleshop_confirm"));
		}
	}
	
	/// <summary>
	/// Closes the prompt and sends the refill for the current stage ID. A sender that is not a
	/// GLUIButton closes this result popup instead.
	/// </summary>
	public void OnQuickStoreBuyEvent(object sender, EventArgs e)
	{
		if(sender is GLUIButton)
		{
			((sender as GLUIButton).parent as GLUIPopup).Close(10);
			
			HEROStagePointChargeCommand command = new HEROStagePointChargeCommand();
			command.InitStagePointChargeCommand(m_specStage.nStageID);
			command.Completed += OnHeroStagePointChargeCommandCompleted;
			command.Send();		
		}	
		else
		{	
			Close(10);
		}
	}
	
	/// <summary>
	/// On success, mirrors the refill locally: used entries drop to 0 and the refill count rises by
	/// 1. The next AbleBattle call therefore sees a full nLimit and counts this refill against the
	/// VIP allowance without waiting for new stage data.
	/// </summary>
	public void OnHeroStagePointChargeCommandCompleted(object sender, System.EventArgs e)
	{
		HEROStagePointChargeCommand command = (HEROStagePointChargeCommand)sender;
		Response response = command.response;
		HEROStagePointChargeResponse herostagepointchargeResponse = response as HEROStagePointChargeResponse;
		
		
		if(herostagepointchargeResponse.strSuccess == "true")
		{	
			m_tStage.nClearCount = 0;
			m_tStage.nRefillCount += 1;
			m_labelAbleCount.text = m_specStage.nLimit.ToString();
			MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_simpleshop_confirm"));
		}
	}
	
	/// <summary>
	/// Closes this popup. Update also calls it with null arguments, which it ignores.
	/// </summary>
	private void OnBackButtonClicked(object sender, EventArgs e)
	{
		Close(10);
		
	}
	
	private void OnCloseAniFinished(object sender, System.EventArgs e)
	{
		Close(10);
	}

	/// <summary>
	/// Creates the popup through GLUtil.CreateComponent. InitSweepResult still has to be called
	/// before the replay button can work.
	/// </summary>
	public static UISweepResult Create()
	{
		return GLUtil.CreateComponent<UISweepResult>();
	}
	
}
