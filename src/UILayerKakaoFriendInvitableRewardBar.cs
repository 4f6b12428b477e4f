/// <summary>
/// A 780 by 180 reward row for one invite goal, with up to three reward icons, a title showing the
/// goal count, and a claim button that sends an invite reward command. The Init method stores the
/// spec that ReCheckAbleReward and the click handler read, so it must run first. ReCheckAbleReward
/// compares the goal with a count and tests this reward's bit in the player's invite reward flag.
/// After a successful claim the row re-initialises itself and asks the enclosing board to recheck
/// every row.
/// </summary>
public class UILayerKakaoFriendInvitableRewardBar : GLUILayer
{
	private GLUISprite m_sprMainBG;

	private UILayerGoodsIcon[] m_layerGoodsIcon;

	private GLUIButton m_btnActionButton;
	private GLUILabel m_labelAction;

	private GLUILabel m_labelTitle;
	private bool m_bUserImageSetting;
	private GLUISprite m_sprUserImage;
	private GLUILabel m_labelRegDate;

	private GLUILabel m_labelRanking;


	//KakaoInvite
	private SPEC_KAKAO m_specKakao;

	public UILayerKakaoFriendInvitableRewardBar() : base()
	{
		
	}

	/** 
	 * Called when object is created.
	 */
	protected override void OnAwake()
	{
		base.OnAwake();

		SetContentSize(780, 180);
		m_bUserImageSetting = false;

		//create background
		if(m_sprMainBG == null){
			m_sprMainBG = GLUISprite.Create();
			m_sprMainBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCEvent"), "board_event_panel_active");
			m_sprMainBG.SetScale(780/ m_sprMainBG.contentSize.x, 180 / m_sprMainBG.contentSize.y);
			AddChild(m_sprMainBG);
		}

		//Item Intial
		m_layerGoodsIcon = new UILayerGoodsIcon[3];
		for(int i = 0; i < m_layerGoodsIcon.Length; i++){
			if(m_layerGoodsIcon[i] == null){
				m_layerGoodsIcon[i] = UILayerGoodsIcon.Create();
				// Icons sit at x 12, 142 and 272; the Init method scales each to 120 by 120,
				// leaving 10 between them.
				m_layerGoodsIcon[i].SetPosition(12 + 130 * i, 14);
				AddChild(m_layerGoodsIcon[i]);
			}
		}
		
		//Title text
		if(m_labelTitle == null){
			m_labelTitle = GLUILabel.Create();
			m_labelTitle.SetAnchor(0,0.5f);
			// Anchor (0, 0.5) puts the title's left edge at x 14 and its middle 22 below the row's
			// top.
			m_labelTitle.SetPosition(14, 180 - 22);
			m_labelTitle.fontSize = 24;
			m_labelTitle.color = DGUTIL.ToColor("ffffff");
			m_labelTitle.isOutline = true;
			m_labelTitle.outlineColor = DGUTIL.ToColor("000000");
			m_labelTitle.outlineOffset = 2;
			
			AddChild(m_labelTitle);
		}
		
		if(m_btnActionButton == null){
			m_btnActionButton = GLUIButton.Create();
			m_btnActionButton.SetPosition(534, 46);
			m_btnActionButton.SetRegularSpriteFrame((int)GLUIButton.ButtonState.Up, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_normal");
			m_btnActionButton.SetRegularSpriteFrame((int)GLUIButton.ButtonState.Down, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_press");
			m_btnActionButton.SetRegularSpriteFrame((int)GLUIButton.ButtonState.Disabled, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_disabel_normal");
			
			
			// Scales the button frames to 220 by 90; ReCheckAbleReward reapplies the same scale
			// whenever it changes touchEnabled.
			m_btnActionButton.SetScale(220 / m_btnActionButton.contentSize.x, 90 / m_btnActionButton.contentSize.y);
			m_btnActionButton.Clicked += OnRewardClicked;
			
			AddChild(m_btnActionButton);
		}

		if(m_labelAction == null){
			m_labelAction = GLUILabel.Create();
			m_labelAction.SetAnchor(0.5f,0.5f);
			m_labelAction.fontSize = 40;
			m_labelAction.color = DGUTIL.ToColor("ffffff");
			m_labelAction.isOutline = true;
			m_labelAction.outlineOffset = 1;
			m_labelAction.outlineColor = DGUTIL.ToColor("000000");
			m_labelAction.text = Singleton<SpecManager>.Instance.GetText_Value("ui_kakao_give_reward_get_button");
			// Offsets of 110 and 45 are half of 220 and 90, placing the centred label at (644,
			// 91).
			m_labelAction.SetPosition(m_btnActionButton.position.x + 110, m_btnActionButton.position.y + 45);
			AddChild(m_labelAction);
		}		
	}

	private void OnRewardClicked(object sender, System.EventArgs e)
	{
		// The command carries this row's spec id; the result arrives through Completed.
		HEROKakaoInviteRewardCommand cmd = new HEROKakaoInviteRewardCommand();
		cmd.Completed += OnCmdInviteRewardCompleted;
		cmd.initInviteRewardCmd(m_specKakao.nFriendKakaoId);
		cmd.Send ();
	}

	private void OnCmdInviteRewardCompleted(object sender, System.EventArgs e)
	{
		HEROKakaoInviteRewardCommand cmd = (HEROKakaoInviteRewardCommand)sender;
		Response response = cmd.response;
		var data = response as HEROKakaoInviteRewardResponse;

		// Success is a string field compared with "true"; any other value leaves the row
		// unchanged.
		if(data.strSuccess == "true"){
			MainApp.instance.GamePlayer.OpenSimpleNoticePopup (data.arrayRewardGoods);
			InitKakao_FriendInvitableRewardBar(m_specKakao);
			// The board adds each row to the layer its scroll view uses as container; the recheck
			// runs only when three parent steps up from the row reach such a board, and it then
			// refreshes every row with the player's invite count.
			if(parent.parent.parent is UILayerKakaoFriendInvitableRewardBoard){
				(parent.parent.parent as UILayerKakaoFriendInvitableRewardBoard).ReCheckAbleReward(MainApp.instance.GamePlayer.GetKakaoInviteCount());
			}
		}

	}

	//친구 초대보상 타입은 1
	public void InitKakao_FriendInvitableRewardBar(SPEC_KAKAO specKakao)
	{
		m_specKakao = specKakao;
		m_labelTitle.text = string.Format("친구{0}명 초대", specKakao.nFriendGoalValue);

		for(int i = 0; i < 3; i++){
			// Slots with a reward type of 0 or less are hidden.
			if(specKakao.nFriendKakaoRewardType[i] > 0){
				m_layerGoodsIcon[i].initLayer_GoodsIcon(specKakao.nFriendKakaoRewardType[i], specKakao.nFriendKakaoRewardValue1[i], specKakao.nFriendKakaoRewardValue2[i]);
				m_layerGoodsIcon[i].SetScale(120/m_layerGoodsIcon[i].contentSize.x, 120/m_layerGoodsIcon[i].contentSize.y);
			}else{
				m_layerGoodsIcon[i].visible = false;
			}
		}
	}

	public void ReCheckAbleReward(int nCount)
	{
		// Below the goal the button is disabled; at or above it, enabled unless this reward's bit
		// is already set.
		if(m_specKakao.nFriendGoalValue <= nCount){
			m_btnActionButton.touchEnabled = true;
			m_btnActionButton.SetScale(220/m_btnActionButton.contentSize.x, 90 / m_btnActionButton.contentSize.y);

			//값을 가지고 비교해서 받았는지 받지 않았는지 체크한다.
			int nRewardFlag = MainApp.instance.GamePlayer.tUserData.nKakaoInviteRewardFlag;
			// nJudgeFlag ends as the flag's bit at the spec's type number. With flag 5 (binary
			// 101) and type number 2, 4 <= 5 and index 3 - 2 - 1 = 0 holds 1, so claimed; type
			// number 1 reads index 1, a 0; type number 3 fails 8 <= 5 and gives 0.
			string strRewardFlag = System.Convert.ToString(nRewardFlag, 2);
			int nJudgeFlag = 1;
			if(System.Math.Pow(2, m_specKakao.nFriendKakaoTypeNumber) <= nRewardFlag){
				if(strRewardFlag.Length > 0){
					nJudgeFlag = int.Parse(strRewardFlag.Substring(strRewardFlag.Length - m_specKakao.nFriendKakaoTypeNumber - 1, 1));
				}
			}else{
				nJudgeFlag = 0;
			}
			
			// A set bit disables the button and swaps the label to the completed text.
			if(nJudgeFlag == 1){
				m_btnActionButton.touchEnabled = false;
				m_btnActionButton.SetScale(220/m_btnActionButton.contentSize.x, 90 / m_btnActionButton.contentSize.y);
				m_labelAction.text = Singleton<SpecManager>.Instance.GetText_Value("ui_kakao_give_reward_completed");
			}
		}else{
			m_btnActionButton.touchEnabled = false;
			m_btnActionButton.SetScale(220/m_btnActionButton.contentSize.x, 90 / m_btnActionButton.contentSize.y);
		}
	}	
	
	public static UILayerKakaoFriendInvitableRewardBar Create()
	{
		return GLUtil.CreateComponent<UILayerKakaoFriendInvitableRewardBar>();
	}
}
