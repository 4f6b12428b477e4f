/*
 * Builds a full-screen level-up popup and fills it with a hero's before-and-after numbers. OnAwake
 * creates every sprite, label, button and star animation once and adds them as children, placing
 * most of them relative to the inner board sprite. A caller must then call InitLevelUp, which
 * plays a sound, starts the three star animations and writes the old and new level, equipment
 * limit and stamina into the value labels. The close button only hides the popup, so the same
 * instance and its children stay in place for a later InitLevelUp call.
 */
using System;

public class UIPopupLevelup : GLUIPopup
{

    #region Layout
    /// <summary>
    /// Full-screen dimmed backdrop, stretched to 1920x1080 in OnAwake.
    /// </summary>
    private GLUISprite m_sprBG;
    /// <summary>
    /// Inner board; its position is the origin for almost every other element, so it must be
    /// created before them.
    /// </summary>
    private GLUISprite m_sprBG2;
    private GLUISprite m_sprTitle;
    private GLUIButton m_btnClose;
    /// <summary>
    /// Rotating glow placed behind the title at the same center point.
    /// </summary>
    private UISpriteRotate m_sprEffect;

    /// <summary>
    /// Each caption exists as a pair (…1 and …2) with the same text, offset by 4 units in y and
    /// drawn in different fill colors, so the caption shows twice with a slight offset.
    /// </summary>
    private GLUILabel m_labelLevelUp1;
    private GLUILabel m_labelLevelUp2;
    private GLUILabel m_labelMaxEquip1;
    private GLUILabel m_labelMaxEquip2;
    private GLUILabel m_labelMaxStamina1;
    private GLUILabel m_labelMaxStamina2;


    /// <summary>
    /// Old values sit in the middle column (board x + 460), new values in the right column (board x
    /// + 730).
    /// </summary>
    private GLUILabel m_labelOldLevel;
    private GLUILabel m_labelOldMaxEquip;
    private GLUILabel m_labelOldMaxStamina;


    private GLUILabel m_labelNewLevel;
    private GLUILabel m_labelNewMaxEquip;
    private GLUILabel m_labelnewMaxStamina;

    /// <summary>
    /// Each star uses three fields: the frame list, the action that plays it, and the empty sprite
    /// the action draws into.
    /// </summary>
    private GLSpriteAnimation m_animationStar1;
    private GLSpriteAnimate m_aniStar1;
    private GLUISprite m_sprStar1;

    private GLSpriteAnimation m_animationStar2;
    private GLSpriteAnimate m_aniStar2;
    private GLUISprite m_sprStar2;

    private GLSpriteAnimation m_animationStar3;
    private GLSpriteAnimate m_aniStar3;
    private GLUISprite m_sprStar3;
    #endregion

    private UILayerHeroInfo[] xHeroInfo = new UILayerHeroInfo[2];


    public UIPopupLevelup()
    {
        
    }

    /// <summary>
    /// Each element is created only while its field is still null, so running this again does not
    /// add duplicate children.
    /// </summary>
    protected override void OnAwake()
    {
        base.OnAwake();

        // The 1920x1080 size matches the reference screen that the absolute positions and scales
        // below assume.
        this.SetContentSize(1920.0f, 1080.0f);

        #region Layout
        if(m_sprBG == null)
        {
            m_sprBG = GLUISprite.Create();
            m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
            // Scaling by target / contentSize makes the sprite exactly 1920x1080 whatever the
            // source frame's size; for example, a 960-wide frame gets an x scale of 2.
            m_sprBG.SetScale(1920.0f / m_sprBG.contentSize.x, 1080.0f / m_sprBG.contentSize.y);
            this.AddChild(m_sprBG);
        }
        if(m_sprBG2 == null)
        {
            m_sprBG2 = GLUISprite.Create();
            m_sprBG2.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "board_levelup_window");
            m_sprBG2.SetScale(960.0f / m_sprBG2.contentSize.x, 460.0f / m_sprBG2.contentSize.y);
            // With the board at (490, 300), later offsets give absolute points; the title at +480,
            // +430 lands at (970, 730).
            m_sprBG2.SetPosition(490.0f, 300.0f);
            this.AddChild(m_sprBG2);
        }
        if(m_sprEffect ==null)
        {
            m_sprEffect = UISpriteRotate.Create();
            // Reads m_sprBG2.position, so this block depends on the board having been created
            // first.
            m_sprEffect.SetPosition(m_sprBG2.position.x + 480.0f, m_sprBG2.position.y + 430.0f);
            m_sprEffect.SetAnchor(0.5f, 0.5f);
            m_sprEffect.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), "sprite_ani_back_light");
            m_sprEffect.SetScale(512.0f / m_sprEffect.contentSize.x, 512.0f / m_sprEffect.contentSize.y);
            // Added before the title, so the title is a later child at the same point (970, 730).
            m_sprEffect.InitSpriteRotate(true, 1.0f);
            
            this.AddChild(m_sprEffect);
        }
        if(m_sprTitle == null)
        {
            m_sprTitle = GLUISprite.Create();
            m_sprTitle.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_levelup_name");
            m_sprTitle.SetScale(470.0f / m_sprTitle.contentSize.x, 90.0f / m_sprTitle.contentSize.y);
            m_sprTitle.SetAnchor(0.5f, 0.5f);
            m_sprTitle.SetPosition(m_sprBG2.position.x + 480.0f, m_sprBG2.position.y + 430.0f);
            this.AddChild(m_sprTitle);
        }
        if(m_btnClose == null)
        {
            m_btnClose = GLUIButton.Create();
            m_btnClose.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_normal");
            m_btnClose.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_press");
            m_btnClose.SetScale(120.0f / m_btnClose.contentSize.x, 120.0f / m_btnClose.contentSize.y);
            // Absolute coordinates, not relative to the board, unlike the other elements.
            m_btnClose.SetPosition(1430.0f, 730.0f);
            // Subscribed once, because the button is only created while its field is null.
            m_btnClose.Clicked += new EventHandler(this.OnCloseButtonClick);
            m_btnClose.SetSound("btn_common_2");
            this.AddChild(m_btnClose);
            
        }
        if(m_labelLevelUp1 == null)
        {
            m_labelLevelUp1 = GLUILabel.Create();
            // Rows are spaced 80 units apart: level at +270, equipment at +190, stamina at +110,
            // each shared by the caption, old-value and new-value labels.
            m_labelLevelUp1.SetPosition(m_sprBG2.position.x + 220.0f, m_sprBG2.position.y + 270.0f);
            m_labelLevelUp1.SetAnchor(0.5f, 0.5f);
            m_labelLevelUp1.fontSize = 36;
            m_labelLevelUp1.color = DGUTIL.ToColor("c19165");
            m_labelLevelUp1.isOutline = true;
            m_labelLevelUp1.outlineOffset = 2.0f;
            m_labelLevelUp1.outlineColor = DGUTIL.ToColor("5f432e");
            m_labelLevelUp1.text = Singleton<SpecManager>.Instance.GetText_Value("ui_levelup_level");
            this.AddChild(m_labelLevelUp1);
        }
        if(m_labelLevelUp2 == null)
        {
            m_labelLevelUp2 = GLUILabel.Create();
            // Same x as m_labelLevelUp1 but 4 units higher, with a lighter fill color; the outline
            // settings are identical.
            m_labelLevelUp2.SetPosition(m_sprBG2.position.x + 220.0f, m_sprBG2.position.y + 274.0f);
            m_labelLevelUp2.SetAnchor(0.5f, 0.5f);
            m_labelLevelUp2.fontSize = 36;
            m_labelLevelUp2.color = DGUTIL.ToColor("ffefe2");
            m_labelLevelUp2.isOutline = true;
            m_labelLevelUp2.outlineOffset = 2.0f;
            m_labelLevelUp2.outlineColor = DGUTIL.ToColor("5f432e");
            m_labelLevelUp2.text = Singleton<SpecManager>.Instance.GetText_Value("ui_levelup_level");
            this.AddChild(m_labelLevelUp2);
        }

        if (m_labelMaxEquip1 == null)
        {
            m_labelMaxEquip1 = GLUILabel.Create();
            m_labelMaxEquip1.SetPosition(m_sprBG2.position.x + 220.0f, m_sprBG2.position.y + 190.0f);
            m_labelMaxEquip1.SetAnchor(0.5f, 0.5f);
            m_labelMaxEquip1.fontSize = 36;
            m_labelMaxEquip1.color = DGUTIL.ToColor("c19165");
            m_labelMaxEquip1.isOutline = true;
            m_labelMaxEquip1.outlineOffset = 2.0f;
            m_labelMaxEquip1.outlineColor = DGUTIL.ToColor("5f432e");
            m_labelMaxEquip1.text = Singleton<SpecManager>.Instance.GetText_Value("ui_levelup_max_equip");
            this.AddChild(m_labelMaxEquip1);
        }
        if (m_labelMaxEquip2 == null)
        {
            m_labelMaxEquip2 = GLUILabel.Create();
            m_labelMaxEquip2.SetPosition(m_sprBG2.position.x + 220.0f, m_sprBG2.position.y + 194.0f);
            m_labelMaxEquip2.SetAnchor(0.5f, 0.5f);
            m_labelMaxEquip2.fontSize = 36;
            m_labelMaxEquip2.color = DGUTIL.ToColor("ffefe2");
            m_labelMaxEquip2.isOutline = true;
            m_labelMaxEquip2.outlineOffset = 2.0f;
            m_labelMaxEquip2.outlineColor = DGUTIL.ToColor("5f432e");
            m_labelMaxEquip2.text = Singleton<SpecManager>.Instance.GetText_Value("ui_levelup_max_equip");
            this.AddChild(m_labelMaxEquip2);
        }
        if(m_labelMaxStamina1 == null)
        {
            m_labelMaxStamina1 = GLUILabel.Create();
            m_labelMaxStamina1.SetPosition(m_sprBG2.position.x + 220.0f, m_sprBG2.position.y + 110.0f);
            m_labelMaxStamina1.SetAnchor(0.5f, 0.5f);
            m_labelMaxStamina1.fontSize = 36;
            m_labelMaxStamina1.color = DGUTIL.ToColor("c19165");
            m_labelMaxStamina1.isOutline = true;
            m_labelMaxStamina1.outlineOffset = 2.0f;
            m_labelMaxStamina1.outlineColor = DGUTIL.ToColor("5f432e");
            m_labelMaxStamina1.text = Singleton<SpecManager>.Instance.GetText_Value("ui_levelup_max_stamina");
            this.AddChild(m_labelMaxStamina1);
        }
        if(m_labelMaxStamina2 == null)
        {
            m_labelMaxStamina2 = GLUILabel.Create();
            m_labelMaxStamina2.SetPosition(m_sprBG2.position.x + 220.0f, m_sprBG2.position.y + 114.0f);
            m_labelMaxStamina2.SetAnchor(0.5f, 0.5f);
            m_labelMaxStamina2.fontSize = 36;
            m_labelMaxStamina2.color = DGUTIL.ToColor("ffefe2");
            m_labelMaxStamina2.isOutline = true;
            m_labelMaxStamina2.outlineOffset = 2.0f;
            m_labelMaxStamina2.outlineColor = DGUTIL.ToColor("5f432e");
            m_labelMaxStamina2.text = Singleton<SpecManager>.Instance.GetText_Value("ui_levelup_max_stamina");
            this.AddChild(m_labelMaxStamina2);
        }
        // Value labels get only position, size and color here; their text stays unset until
        // InitLevelUp fills it.
        if(m_labelOldLevel == null)
        {
            m_labelOldLevel = GLUILabel.Create();
            m_labelOldLevel.SetPosition(m_sprBG2.position.x + 460.0f, m_sprBG2.position.y + 270.0f);
            m_labelOldLevel.SetAnchor(0.5f, 0.5f);
            m_labelOldLevel.fontSize = 36;
            m_labelOldLevel.color = DGUTIL.ToColor("ffffff");
            this.AddChild(m_labelOldLevel);
        }
        if(m_labelOldMaxEquip == null)
        {
            m_labelOldMaxEquip = GLUILabel.Create();
            m_labelOldMaxEquip.SetPosition(m_sprBG2.position.x + 460.0f, m_sprBG2.position.y + 190.0f);
            m_labelOldMaxEquip.SetAnchor(0.5f, 0.5f);
            m_labelOldMaxEquip.fontSize = 36;
            m_labelOldMaxEquip.color = DGUTIL.ToColor("ffffff");

            this.AddChild(m_labelOldMaxEquip);

        }
        if(m_labelOldMaxStamina == null)
        {
            m_labelOldMaxStamina = GLUILabel.Create();
            m_labelOldMaxStamina.SetPosition(m_sprBG2.position.x + 460.0f, m_sprBG2.position.y + 110.0f);
            m_labelOldMaxStamina.SetAnchor(0.5f, 0.5f);
            m_labelOldMaxStamina.fontSize = 36;
            m_labelOldMaxStamina.color = DGUTIL.ToColor("ffffff");
            this.AddChild(m_labelOldMaxStamina);
        }
        if(m_labelNewLevel == null)
        {
            m_labelNewLevel = GLUILabel.Create();
            m_labelNewLevel.SetPosition(m_sprBG2.position.x + 730.0f, m_sprBG2.position.y + 270.0f);
            m_labelNewLevel.SetAnchor(0.5f, 0.5f);
            m_labelNewLevel.fontSize = 36;
            m_labelNewLevel.color = DGUTIL.ToColor("ffffff");
            this.AddChild(m_labelNewLevel);
        }
        if(m_labelNewMaxEquip == null)
        {
            m_labelNewMaxEquip = GLUILabel.Create();
            m_labelNewMaxEquip.SetPosition(m_sprBG2.position.x + 730.0f, m_sprBG2.position.y + 190.0f);
            m_labelNewMaxEquip.SetAnchor(0.5f, 0.5f);
            m_labelNewMaxEquip.fontSize = 36;
            m_labelNewMaxEquip.color = DGUTIL.ToColor("ffffff");
            this.AddChild(m_labelNewMaxEquip);
        }
        if(m_labelnewMaxStamina == null)
        {
            m_labelnewMaxStamina = GLUILabel.Create();
            m_labelnewMaxStamina.SetPosition(m_sprBG2.position.x + 730.0f, m_sprBG2.position.y + 110.0f);
            m_labelnewMaxStamina.SetAnchor(0.5f, 0.5f);
            m_labelnewMaxStamina.fontSize = 36;
            m_labelnewMaxStamina.color = DGUTIL.ToColor("ffffff");
            this.AddChild(m_labelnewMaxStamina);
        }


        // Twelve frames at 10 fps, so one pass lasts 1.2 s; the six-frame cycle is listed twice.
        if(m_animationStar1 ==null)
        {
            m_animationStar1 = new GLSpriteAnimation();
            m_animationStar1.loopCount = 1;
            m_animationStar1.fps = 10.0f;
            m_animationStar1.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_ani_small_light_1"));
            m_animationStar1.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_ani_small_light_2"));
            m_animationStar1.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_ani_small_light_3"));
            m_animationStar1.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_ani_small_light_4"));
            m_animationStar1.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_ani_small_light_5"));
            m_animationStar1.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_ani_small_light_6"));
            m_animationStar1.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_ani_small_light_1"));
            m_animationStar1.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_ani_small_light_2"));
            m_animationStar1.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_ani_small_light_3"));
            m_animationStar1.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_ani_small_light_4"));
            m_animationStar1.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_ani_small_light_5"));
            m_animationStar1.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_ani_small_light_6"));


        }
        // Created with no sprite frame of its own; it only shows frames supplied by m_aniStar1.
        if(m_sprStar1 == null)
        {
            m_sprStar1 = GLUISprite.Create();
            m_sprStar1.SetPosition(m_sprBG2.position.x + 250.0f, m_sprBG2.position.y + 480.0f);
            m_sprStar1.SetAnchor(0.5f, 0.5f);
            
            this.AddChild(m_sprStar1);
        }
        // Ten frames at 8 fps (1.25 s), starting at frame 3. Star 1 starts at frame 1, so the two
        // stars cycle out of step.
        if(m_animationStar2 == null)
        {
            m_animationStar2 = new GLSpriteAnimation();
            m_animationStar2.loopCount = 1;
            m_animationStar2.fps = 8.0f;
            m_animationStar2.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_ani_small_light_3"));
            m_animationStar2.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_ani_small_light_4"));
            m_animationStar2.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_ani_small_light_5"));
            m_animationStar2.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_ani_small_light_6"));
            m_animationStar2.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_ani_small_light_1"));
            m_animationStar2.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_ani_small_light_2"));
            m_animationStar2.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_ani_small_light_3"));
            m_animationStar2.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_ani_small_light_4"));
            m_animationStar2.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_ani_small_light_5"));
            m_animationStar2.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_ani_small_light_6"));
        }
        if(m_sprStar2 == null)
        {
            m_sprStar2 = GLUISprite.Create();
            m_sprStar2.SetPosition(m_sprBG2.position.x + 300.0f, m_sprBG2.position.y + 400.0f);
            m_sprStar2.SetAnchor(0.5f, 0.5f);
            
            this.AddChild(m_sprStar2);
        }
        // Eight frames at 6 fps, about 1.33 s, starting at frame 5, which offsets it from the
        // other two stars.
        if(m_animationStar3 == null)
        {
            m_animationStar3 = new GLSpriteAnimation();
            m_animationStar3.loopCount = 1;
            m_animationStar3.fps = 6.0f;
            m_animationStar3.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_ani_small_light_5"));
            m_animationStar3.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_ani_small_light_6"));
            m_animationStar3.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_ani_small_light_1"));
            m_animationStar3.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_ani_small_light_2"));
            m_animationStar3.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_ani_small_light_3"));
            m_animationStar3.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_ani_small_light_4"));
            m_animationStar3.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_ani_small_light_5"));
            m_animationStar3.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_ani_small_light_6"));
        }
        if(m_sprStar3 == null)
        {
            m_sprStar3 = GLUISprite.Create();
            m_sprStar3.SetPosition(m_sprBG2.position.x + 720.0f, m_sprBG2.position.y + 460.0f);
            m_sprStar3.SetAnchor(0.5f, 0.5f);
            
            this.AddChild(m_sprStar3);
        }
        // The animate actions pair each target sprite with its frame list, so they must come after
        // both are built; they are only created here and started in InitLevelUp.
        if(m_aniStar1 == null)
        {
            m_aniStar1 = GLSpriteAnimate.Create(m_sprStar1, m_animationStar1);
        }
        if(m_aniStar2 == null)
        {
            m_aniStar2 = GLSpriteAnimate.Create(m_sprStar2, m_animationStar2);
        }
        if(m_aniStar3 == null)
        {
            m_aniStar3 = GLSpriteAnimate.Create(m_sprStar3, m_animationStar3);
        }


        #endregion
    }

    /// <summary>
    /// Expects OnAwake to have run, because every label and action used here is created there. The
    /// equipment limit is not a parameter; it is read as localized text keyed by level.
    /// </summary>
    public void InitLevelUp(int nOldLevel,int nNewLevel,int nOldMaxStamina,int nNewMaxStamina)
    {
        AudioManager.instance.PlaySfx("ui_levelup_1");

        // The star actions start only when the popup is initialized, not when it is built.
        RunAction(m_aniStar1);
        RunAction(m_aniStar2);
        RunAction(m_aniStar3);
        // string.Format with "{0}" only turns the int into text; for example, 5 becomes "5".
        m_labelOldLevel.text = string.Format("{0}", nOldLevel);
        // The key is built from the level; for example, nOldLevel 4 looks up "ui_levelup_equip_4",
        // and the returned text is shown as is.
        m_labelOldMaxEquip.text = string.Format("{0}", Singleton<SpecManager>.Instance.GetText_Value(string.Format("ui_levelup_equip_{0}", nOldLevel)));
        m_labelOldMaxStamina.text = string.Format("{0}", nOldMaxStamina);

        m_labelNewLevel.text = string.Format("{0}", nNewLevel);
        m_labelNewMaxEquip.text = string.Format("{0}", Singleton<SpecManager>.Instance.GetText_Value(string.Format("ui_levelup_equip_{0}", nNewLevel)));
        m_labelnewMaxStamina.text = string.Format("{0}", nNewMaxStamina);

    }


    /// <summary>
    /// Only hides the popup; nothing is removed or destroyed, so the children and the button
    /// subscription stay attached.
    /// </summary>
    void OnCloseButtonClick(object sender, EventArgs e)
    {
        this.visible = false;
    }





    /// <summary>
    /// Factory entry point; the popup's children come from OnAwake rather than from the empty
    /// constructor.
    /// </summary>
    public static UIPopupLevelup Create()
    {
        return GLUtil.CreateComponent<UIPopupLevelup>();
    }



}
