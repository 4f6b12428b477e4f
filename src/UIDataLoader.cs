/*
 * Runs the start-up loading sequence one step per frame. m_nLoadingState selects the step, and
 * each step shows a tip text, resizes the tip backdrop to fit it, performs one load, records a
 * progress value and advances the state. Once the state reaches LOADINGSTATE_END, the next Update
 * opens the login screen and sets m_bCompleted, and every later Update returns at once. Steps
 * depend on their order: the text specs load first so tip lookups resolve, and the scene is built
 * before config is loaded.
 */
using LitJson;
using UnityEngine;
using System.IO;

public class UIDataLoader : GLUIPopup
{
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;

	/// <summary>
	/// The states run in ascending order from 0 up to LOADINGSTATE_END, one per Update.
	/// </summary>
	public const int LOADINGSTATE_FAILED = -1;
	public const int LOADINGSTATE_LOADALLSPRITECOLLECTION = 0;
	public const int LOADINGSTATE_LOAD_SPEC = 1;
	public const int LOADINGSTATE_CREATE_ADD_SCENE = 2;
	public const int LOADINGSTATE_CREATE_CONFIG = 3;
	public const int LOADINGSTATE_LOAD_FX = 4;
	public const int LOADINGSTATE_END = 5;
	
	public string m_strLog;			// 웹플레이어 로그 출력용도..
	private Rect m_BackgroundRect;
	private GUISkin m_guiSkin;
	public string m_strUserID;
	private GLUISprite m_sprUserIDField;

	public GLUIButton  m_btnLogin;
	private GLUILabel m_labelNotice;
	private GLUISprite m_sprLoadingBG;
	private GLUILabel m_labelLoadingText;

	private GLUILabel m_labelDesText;

	public string strUserID
	{
		get { return m_strUserID; }
	}

	/// <summary>
	/// Progress value that the steps set to 30, 60, 70, 80 and 100.
	/// </summary>
	int m_nLoadingPercent;
	/// <summary>
	/// Starting at the first state means the first Update loads the string specs and sprite
	/// collections.
	/// </summary>
	int m_nLoadingState = LOADINGSTATE_LOADALLSPRITECOLLECTION;
	private GLUISprite m_sprDesBG;
	/// <summary>
	/// Set once the login screen has been opened; it stops all further work in Update.
	/// </summary>
	bool m_bCompleted;
	private bool m_IsDrawTextField = true;
	public UIDataLoader() : base()
	{
	}

	protected override void OnAwake()
	{
		base.OnAwake();

		m_strUserID = string.Empty;

		m_bCompleted = false;

		SetContentSize( kContentWidth, kContentHeight );
		SetAnchor( 0.5f, 0.5f );
		position = GLScreen.virtualSize * 0.5f;


		if(m_sprLoadingBG == null)
		{
			m_sprLoadingBG = GLUISprite.Create();
			m_sprLoadingBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_title");
			m_sprLoadingBG.SetScale(kContentWidth / m_sprLoadingBG.contentSize.x, kContentHeight / m_sprLoadingBG.contentSize.y );
			AddChild(m_sprLoadingBG);
		}
		
		// The background's bounding rect is cached after the sprite exists, so it reflects the
		// scaled full-screen size.
		m_BackgroundRect = m_sprLoadingBG.boundingRect;

		if(m_labelLoadingText == null)
		{
			m_labelLoadingText = GLUILabel.Create();
			m_labelLoadingText.font =  DGUTIL.CommonFont( "m_fontNotoSansCJKkr_Medium" );
			// Placed at this popup's own position, the screen centre.
			m_labelLoadingText.position = position;
			m_labelLoadingText.SetAnchor(0.5f,0.5f);
			m_labelLoadingText.fontSize = 100;
			AddChild(m_labelLoadingText);
		}

		if (m_sprDesBG == null)
		{
			m_sprDesBG = GLUISprite.Create();
			m_sprDesBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "board_massege_simple");
			m_sprDesBG.SetAnchor(0.5F, 0.5F);
			// The tip backdrop starts at 960x128, centred at the bottom of the content; each step
			// then resizes its width to fit the tip.
			m_sprDesBG.SetPosition(kContentWidth/2, 80);
			m_sprDesBG.SetScale(960 / m_sprDesBG.contentSize.x, 128 / m_sprDesBG.contentSize.y);
			AddChild(m_sprDesBG);
		}

		if(m_labelDesText == null)
		{
			m_labelDesText = GLUILabel.Create();
			m_labelDesText.font = DGUTIL.CommonFont( "m_fontNotoSansCJKkr_Medium" );
			m_labelDesText.SetPosition(kContentWidth/2, 80);
			m_labelDesText.SetAnchor(0.5F, 0.5F);
			m_labelDesText.fontSize = 50;
			AddChild(m_labelDesText);
		}
	}

	public void Update()
	{
		if(m_bCompleted)
		{
			return;
		}
		
		if(m_nLoadingState < LOADINGSTATE_END)
		{
			switch(m_nLoadingState)
			{
			case LOADINGSTATE_LOADALLSPRITECOLLECTION:
				{
					// 스펙출력.. 텍스트 스펙이 로딩되지 전이라 강제로 처리함.
					Singleton<SpecLoader>.Instance.Spec_LoadString();
					// The text specs loaded just above make this lookup resolvable.
					m_labelDesText.text = Singleton<SpecManager>.Instance.GetText_Value("loding_tip_1");
					// The backdrop width follows the text with 100 units of padding, so a 700-wide
					// tip gives an 800-wide backdrop, while the height stays 128.
					m_sprDesBG.SetScale((m_labelDesText.contentSize.x + 100) / m_sprDesBG.contentSize.x, 128 / m_sprDesBG.contentSize.y);
					Singleton<TK2DSCManager>.Instance.LoadAllSpriteCollection();
					m_nLoadingPercent = 30;
					m_nLoadingState = LOADINGSTATE_LOAD_SPEC;
					break;
				}					
			case LOADINGSTATE_LOAD_SPEC:
				{
					m_labelDesText.text = Singleton<SpecManager>.Instance.GetText_Value("loding_tip_2");
					m_sprDesBG.SetScale((m_labelDesText.contentSize.x + 100) / m_sprDesBG.contentSize.x, 128 / m_sprDesBG.contentSize.y);
					Singleton<SpecLoader>.Instance.Spec_LoadAll();
					m_nLoadingPercent = 60;
					m_nLoadingState = LOADINGSTATE_CREATE_ADD_SCENE;
					break;
				}
			case LOADINGSTATE_CREATE_ADD_SCENE:
				{
					m_labelDesText.text = Singleton<SpecManager>.Instance.GetText_Value("loding_tip_3");
					m_sprDesBG.SetScale((m_labelDesText.contentSize.x + 100) / m_sprDesBG.contentSize.x, 128 / m_sprDesBG.contentSize.y);
					// CreateDefaultMainScene needs the current scene to be a MainScene.
					MainScene ss = MainApp.instance.scene as MainScene;
					ss.CreateDefaultMainScene();
					m_nLoadingPercent = 70;
					m_nLoadingState = LOADINGSTATE_CREATE_CONFIG;
					break;
				}
			case LOADINGSTATE_CREATE_CONFIG:
				{
					m_labelDesText.text = Singleton<SpecManager>.Instance.GetText_Value("loding_tip_4");
					m_sprDesBG.SetScale((m_labelDesText.contentSize.x + 100) / m_sprDesBG.contentSize.x, 128 / m_sprDesBG.contentSize.y);
					// Config data is loaded before InitConfig uses it.
					Singleton<ConfigLoader>.Instance.Config_Load();
					Singleton<ConfigManager>.Instance.InitConfig();
					m_nLoadingPercent = 80;
					m_nLoadingState = LOADINGSTATE_LOAD_FX;
					break;
				}
			case LOADINGSTATE_LOAD_FX:
				{
					m_labelDesText.text = Singleton<SpecManager>.Instance.GetText_Value("loding_tip_5");
					m_sprDesBG.SetScale((m_labelDesText.contentSize.x + 100) / m_sprDesBG.contentSize.x, 128 / m_sprDesBG.contentSize.y);
					Singleton<DGFXManager>.Instance.LoadAllFXObject();
					m_nLoadingPercent = 100;
					m_nLoadingState = LOADINGSTATE_END;		
					break;
				}
			default:
				{
					break;
				}
			}
		}
		else
		{
			// Runs on the frame after the FX step; setting m_bCompleted makes sure login is opened
			// only once.
			MainApp.instance.GamePlayer.OpenLogin();
			m_bCompleted = true;
		}		
	}

	public static UIDataLoader Create()
	{
		return GLUtil.CreateComponent<UIDataLoader>();
	}
}
