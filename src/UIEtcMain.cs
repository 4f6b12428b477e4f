/*
 * A full-screen popup that shows only a green background. Its init and per-frame update are empty,
 * and its close handler slides it one screen width to the left before calling Close(10).
 */
using UnityEngine;
using System;

public class UIEtcMain : GLUIPopup
{
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;

    public UIEtcMain()
        : base()
    {

    }

    protected override void OnAwake()
    {
        base.OnAwake();
        SetContentSize(1920, 1080);
        SetAnchor(0.5f, 0.5f);
        position = GLScreen.virtualSize * 0.5f;

        GLUISprite sprGreen = GLUISprite.Create();
        sprGreen.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_green");
        // These factors are applied as they are, not divided by contentSize, so the drawn size is
        // the frame's size times 1920 by 1080.
        sprGreen.SetScale(1920, 1080);
        AddChild(sprGreen);
    }

    public void InitEtcMain()
    {
    }

    public void Update()
    {
    }

    void OnCloseAniFinished(object sender, EventArgs e)
    {
        Close(10);
    }

    void OnCloseButton_Clicked(object sender, EventArgs e)
    {
        GLMoveBy action = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0.0f));
        action.Finished += OnCloseAniFinished;
        RunAction(action);
    }

    void OnSubPopup_Closed(object sender, EventArgs e)
    {
        if (sender is GLUIPopup)
            visible = true;
    }

    public static UIEtcMain Create() { return GLUtil.CreateComponent<UIEtcMain>(); }
}
