/*
 * Unity application root that keeps a static reference to itself and ticks the game player every
 * frame. On awake it stores that reference, picks a text encoding by device type and creates the
 * singletons in a fixed order. It then loads the default sprite collection, builds the main scene,
 * opens the base loader and starts Play Games and in-app billing setup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class MainApp : GLApplication
{
	private static MainApp s_AppInstance = null;
	int m_nBingoPointChargeSecond = 0; // 리워드 충전시간
	public int nBingoPointChargeSecond { get{ return m_nBingoPointChargeSecond; } }

    public void SetBingoPointChargeSecond(int nSecond)
    {
        m_nBingoPointChargeSecond = nSecond;
    }

    DGGamePlayer m_xGamePlayer = null;
    public DGGamePlayer GamePlayer { get{ return m_xGamePlayer; } }
    
	void Update()
	{
		base.Update();

		// The player is created in OnAwake, so until then this check skips its update.
		if(m_xGamePlayer != null)
		{
			m_xGamePlayer.Update();
		}
	}

    void Start()
    {
    }

    private void PlayVideo(string videoPath)
    {
        StartCoroutine(PlayVideoCoroutine(videoPath));
    }

    protected IEnumerator PlayVideoCoroutine(string videoPath)
    {
        Handheld.PlayFullScreenMovie(videoPath, DGUTIL.ToColor("ffd900"), FullScreenMovieControlMode.Hidden);
        yield return new WaitForEndOfFrame();
    }

	protected override void OnAwake()
	{
		base.OnAwake();
		// This must be set before the scene and loader steps below, which read it through
		// instance.
		s_AppInstance = this;
		m_xGamePlayer = new DGGamePlayer();

		// Handheld devices get ASCII; every other device type gets code page 949.
		if(SystemInfo.deviceType == DeviceType.Handheld)
		{
			xEncoding = System.Text.Encoding.ASCII;
		}
		else
		{
			xEncoding = System.Text.Encoding.GetEncoding("cp949");
		}


		// Singleton Init
		InitializeSingleton();

        Singleton<TK2DSCManager>.Instance.LoadDeafultSpriteCollection();

        instance.scene = MainScene.Create();
		
        instance.GamePlayer.OpenBaseLoader();


		Singleton<GooglePlayManager>.Instance.InitializeGPGS();
		Singleton<InAppBillingManager>.Instance.InAppBillingInit(false);
    }

	protected override void OnDestroyed()
	{

	}

	private void InitializeSingleton()
	{
		Singleton< SpecManager >.GetInstance();
		Singleton< SpecLoader >.GetInstance();
		Singleton< GCMMainScene >.GetInstance();
		Singleton< GooglePlayManager >.GetInstance();
		Singleton<InAppBillingManager>.GetInstance();
		Singleton<DGUserImageDataManager>.GetInstance();
		Singleton< TK2DSCManager >.GetInstance();
		Singleton< DGFXManager >.GetInstance();
	}

    public System.Text.Encoding xEncoding = null;

    public int m_nPatchStep = 0;


    /// <summary>
    /// This hides the base class instance member, so callers get this type.
    /// </summary>
    public new static MainApp instance
	{
		get
		{
			return s_AppInstance;
		}
	}
    public LoadedAssetBundle xAssetBundle = null;
    public object[] AssetBundleObject = null;
}
