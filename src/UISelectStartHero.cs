/*
 * Builds the start-hero selection popup with the scenario map's layout: a centered 1920×1080 root,
 * a scroll view over a layer holding the stretched background and one button per scenario spec
 * entry, and a title. The buttons are initialized with true instead of false, and the title text
 * comes from the spec text lookup. There is no back button, back-key handling or star request, and
 * InitSelectStartHero does nothing.
 */
using UnityEngine;
using System;

public class UISelectStartHero : GLUIPopup
{
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;
	
	private GLUIScrollView m_scrollScenarioBG;
    private GLUILayer m_layerScenarioBG;
    private GLUISprite m_sprScenarioBG;
	private GLUILabel m_labelTitle;
	
	public GLUIButton[] m_btnStartHeroSet;
	
	private float m_fBGSizeX;
	private float m_fBGSizeY;

    private UILayerScenarioButton[] m_layerScenarioButton;
	
    // Default function.
    protected override void OnAwake()
    {
        base.OnAwake();

        // 기본 변수 세팅.
        SetContentSize(kContentWidth, kContentHeight);
        SetAnchor(0.5f, 0.5f);
        position = GLScreen.virtualSize * 0.5f;

		m_fBGSizeX = 1920.0f;
		m_fBGSizeY = 1080.0f;
		
		if (m_layerScenarioBG == null) 
		{
			m_layerScenarioBG = GLUILayer.Create();
			m_layerScenarioBG.SetContentSize( m_fBGSizeX , m_fBGSizeY );
		}
		
		if (m_scrollScenarioBG == null) 
		{
			m_scrollScenarioBG = GLUIScrollView.Create ();
			// As the container, the layer carries the background and the buttons when the view
			// scrolls.
			m_scrollScenarioBG.container = m_layerScenarioBG;
			m_scrollScenarioBG.contentSize = new Vector2 (1920.0f, 1080.0f);
			m_scrollScenarioBG.useGUILayout = true;
			m_scrollScenarioBG.springEnabled = false;
			m_scrollScenarioBG.inertiaEnabled = true;
			AddChild (m_scrollScenarioBG);
		}

		if (m_sprScenarioBG == null) 
		{
			m_sprScenarioBG = GLUISprite.Create();
			m_sprScenarioBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCBackground"), "BG_scenario");
			// Stretches the frame to the layer size; a 960×540 frame gives a scale of 2 on each
			// axis.
			m_sprScenarioBG.SetScale(m_fBGSizeX / m_sprScenarioBG.contentSize.x, m_fBGSizeY / m_sprScenarioBG.contentSize.y);
			m_layerScenarioBG.AddChild(m_sprScenarioBG);
		}
		
		int index = 0;
		// Indexes follow the dictionary's value enumeration order, not scenario IDs.
		m_layerScenarioButton = new UILayerScenarioButton[Singleton<SpecManager>.Instance.GetSpec_ScenarioList().Count];
		foreach (SPEC_SCENARIO sp in Singleton<SpecManager>.Instance.GetSpec_ScenarioList().Values)
		{
			m_layerScenarioButton[index] = UILayerScenarioButton.Create();
			m_layerScenarioButton [index].SetPosition (sp.vecPosition.x, sp.vecPosition.y);
			// Passing true is the only setup difference from the scenario map's buttons.
			m_layerScenarioButton [index].initLayer_ScenarioButton (sp, true);
			m_layerScenarioBG.AddChild (m_layerScenarioButton[index]);
			index++;
		}
		
		if (m_labelTitle == null) 
		{
			m_labelTitle = GLUILabel.Create ();
			m_labelTitle.SetAnchor (0.0f, 0.5f);
			m_labelTitle.SetPosition (34.0f, 1016.0f);
			m_labelTitle.fontSize = 60;
			m_labelTitle.color = DGUTIL.ToColor ("FFEE93");
			m_labelTitle.isOutline = true;
			m_labelTitle.outlineOffset = 2;
			m_labelTitle.outlineColor = DGUTIL.ToColor ("000000");
			// The title is looked up by key from the spec text table instead of being fixed text.
			m_labelTitle.text = Singleton<SpecManager>.Instance.GetText_Value("ui_select_start_hero");

			AddChild (m_labelTitle);
		}
    }

	public void InitSelectStartHero()
	{
	}
	
    private void OnCloseAniFinished(object sender, System.EventArgs e)
    {
        Close(10);
    }

    private void OnCloseButton_Clicked(object sender, System.EventArgs e)
    {
        // Slides left by a screen width over 0.2 seconds, then closes when the move finishes.
        GLMoveBy l_moveBy = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0.0f));
        l_moveBy.Finished += new EventHandler(OnCloseAniFinished);
        RunAction(l_moveBy);
    }

    private void OnSubPopup_Closed(object sender, System.EventArgs e)
    {
        // Only a GLUIPopup sender makes this popup visible again.
        if (sender is GLUIPopup)
        {
            visible = true;
        }
    }

    public static UISelectStartHero Create()
    {
        return GLUtil.CreateComponent<UISelectStartHero>();
    }
}
