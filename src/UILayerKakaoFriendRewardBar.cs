/// <summary>
/// A 780 by 180 reward row for one daily gift goal, laid out like the invite reward row but driven
/// by the player's give reward flag, a give reward command and the daily give count. The Init
/// method stores the spec that ReCheckAbleReward and the click handler read, so it must run first.
/// After a successful claim the row re-initialises itself and asks an enclosing
/// UILayerKakaoFriendRewardBoard to recheck all rows.
/// </summary>
public class UILayerKakaoFriendRewardBar : GLUILayer
{
	private GLUISprite m_sprMainBG;
	
	private UILayerGoodsIcon[] m_layerGoodsIcon;
	
	private GLUIButton m_btnActionButton;
	private GLUILabel m_labelAction;
	
	private GLUILabel m_labelTitle;
	
	private GLUILabel m_labelRanking;
	
	private bool m_bUserImageSetting;
	private GLUISprite m_sprUserImage;
	private GLUILabel m_labelRegDate;
	
	//KakaoInvite
	private SPEC_KAKAO m_specKakao;
	
	public UILayerKakaoFriendRewardBar() : base()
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
			// Scales the background frame to fill the 780 by 180 row exactly.
			m_sprMainBG.SetScale(780/ m_sprMainBG.contentSize.x, 180 / m_sprMainBG.contentSize.y);
			AddChild(m_sprMainBG);
		}
		
		//Item Intial
		m_layerGoodsIcon = new UILayerGoodsIcon[3];
		for(int i = 0; i < m_layerGoodsIcon.Length; i++){
			if(m_layerGoodsIcon[i] == null){
				m_layerGoodsIcon[i] = UILayerGoodsIcon.Create();
				// Icons sit at x 12, 142 and 272 and are later scaled to 120 square, leaving 10
				// between.
				m_layerGoodsIcon[i].SetPosition(12 + 130 * i, 14);
				AddChild(m_layerGoodsIcon[i]);
			}
		}
		
		//Title text
		if(m_labelTitle == null){
			m_labelTitle = GLUILabel.Create();
			m_labelTitle.SetAnchor(0,0.5f);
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
			
			
			// Sizes the button to 220 by 90; each touchEnabled change in ReCheckAbleReward
			// reapplies this scale.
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
			// Offsets of 110 and 45 are half the 220 by 90 button size, placing the centred label
			// at (644, 91).
			m_labelAction.SetPosition(m_btnActionButton.position.x + 110, m_btnActionButton.position.y + 45);
			AddChild(m_labelAction);
		}		
	}

	public void ReCheckAbleReward(int nCount)
	{
		// At or above the goal the button is enabled unless this reward's bit in the give reward
		// flag is set; below it, disabled.
		if(m_specKakao.nFriendGoalValue <= nCount){
			m_btnActionButton.touchEnabled = true;
			m_btnActionButton.SetScale(220/m_btnActionButton.contentSize.x, 90 / m_btnActionButton.contentSize.y);
			
			//값을 가지고 비교해서 받았는지 받지 않았는지 체크한다.
			int nRewardFlag = MainApp.instance.GamePlayer.tUserData.nKakaoGiveRewardFlag;
			// Reads the flag's bit at the spec's type number: for flag 6 (binary 110) and type
			// number 0, 1 <= 6 and index 3 - 0 - 1 = 2 holds 0, so unclaimed; type number 2 reads
			// index 0, a 1, so claimed.
			string strRewardFlag = System.Convert.ToString(nRewardFlag, 2);
			int nJudgeFlag = 1;
			if(System.Math.Pow(2, m_specKakao.nFriendKakaoTypeNumber) <= nRewardFlag){
				if(strRewardFlag.Length > 0){
					nJudgeFlag = int.Parse(strRewardFlag.Substring(strRewardFlag.Length - m_specKakao.nFriendKakaoTypeNumber - 1, 1));
				}
			}else{
				// A flag smaller than 2 to the type number has no such bit, so the reward counts
				// as unclaimed.
				nJudgeFlag = 0;
			}
			
			if(nJudgeFlag == 1){
				m_btnActionButton.touchEnabled = false;
				m_btnActionButton.SetScale(220/m_btnActionButton.contentSize.x, 90 / m_btnActionButton.contentSize.y);
				// A claimed reward keeps the button disabled and shows the completed text.
				m_labelAction.text = Singleton<SpecManager>.Instance.GetText_Value("ui_kakao_give_reward_completed");
			}
		}else{
			m_btnActionButton.touchEnabled = false;
			m_btnActionButton.SetScale(220/m_btnActionButton.contentSize.x, 90 / m_btnActionButton.contentSize.y);
		}
	}
	
	//친구 일일 선물 보상 타입은 2
	public void InitKakao_FriendRewardBar(SPEC_KAKAO specKakao)
	{
		m_specKakao = specKakao;
		m_labelTitle.text = string.Format("친구{0}명 선물", specKakao.nFriendGoalValue);
		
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
	
	private void OnRewardClicked(object sender, System.EventArgs e)
	{
		HEROKakaoGiveRewardCommand cmd = new HEROKakaoGiveRewardCommand();
		cmd.Completed += OnCmdGiveRewardCompleted;
		// Sends this row's spec id; OnCmdGiveRewardCompleted handles the reply.
		cmd.intGiveRewardCmd(m_specKakao.nFriendKakaoId);
		cmd.Send ();
	}
	
	private void OnCmdGiveRewardCompleted(object sender, System.EventArgs e)
	{
		HEROKakaoGiveRewardCommand cmd = (HEROKakaoGiveRewardCommand)sender;
		Response response = cmd.response;
		var data = response as HEROKakaoGiveRewardResponse;
		
		// Only a success string of "true" shows the reward popup and refreshes the row; anything
		// else changes nothing.
		if(data.strSuccess == "true"){
			MainApp.instance.GamePlayer.OpenSimpleNoticePopup (data.arrayRewardGoods);
			InitKakao_FriendRewardBar(m_specKakao);
			// The recheck runs only when three parent steps up from the row reach the board, and
			// it passes the player's daily give count.
			if(parent.parent.parent is UILayerKakaoFriendRewardBoard){
				(parent.parent.parent as UILayerKakaoFriendRewardBoard).ReCheckAbleReward(MainApp.instance.GamePlayer.GetDailyKakaoGiveCount());
			}
		}
		
	}
	
	public static UILayerKakaoFriendRewardBar Create()
	{
		return GLUtil.CreateComponent<UILayerKakaoFriendRewardBar>();
	}
}
