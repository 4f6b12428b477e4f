/*
 * Draws one 180 × 180 daily-reward cell: background, reward icon, a "claimed" overlay and a
 * transparent button covering the whole cell. InitLayer_DailyBar compares the cell's day number
 * with the player's claim count and reset time to choose one of three states: claimable, already
 * claimed, or not yet reached. Only a claimable cell takes touches. A click sends a daily-check
 * reward command, and its completion shows the reward popup and then either locks the cell or
 * recomputes its state.
 */
using System;
using UnityEngine;

public class UILayerDailyBar : GLUILayer
{
    GLUISprite          m_sprMainBG;
    GLUISprite          m_sprChecked;
    public GLUIButton   m_btnClick;

    GLUILabel           m_labelCreateDate;
    GLUILabel           m_labelDeleteDate;

    /// <summary>
    /// Starts as an empty spec, so the click handlers have an object to read even before a valid
    /// spec has been passed in.
    /// </summary>
    SPEC_DAILY          m_specDaily;

    UILayerGoodsIcon    m_layerGoodsIcon;
    // =========================================================
    protected override void OnAwake()
    {
        base.OnAwake();

        this.SetContentSize(180f, 180f);

        m_specDaily = new SPEC_DAILY();


        if (m_sprMainBG == null)
        {
            m_sprMainBG = GLUISprite.Create();
            m_sprMainBG.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCSubpage"), "button_daily_normal");
            m_sprMainBG.SetAnchor(0.5f, 0.5f);
            m_sprMainBG.SetPosition(contentSize.x / 2, contentSize.y / 2);
            m_sprMainBG.SetScale(contentSize.x / m_sprMainBG.contentSize.x, contentSize.y / m_sprMainBG.contentSize.y);

            this.AddChild(m_sprMainBG);
        }

        if (m_layerGoodsIcon == null)
        {
            m_layerGoodsIcon = UILayerGoodsIcon.Create();

            m_layerGoodsIcon.SetAnchor(0.5f, 0.5f);
            m_layerGoodsIcon.SetPosition(contentSize.x / 2, contentSize.y / 2);

            this.AddChild(m_layerGoodsIcon);
        }

        if (m_labelCreateDate == null)
        {
            m_labelCreateDate = GLUILabel.Create();
            m_labelCreateDate.SetAnchor(0, 0.5f);
            m_labelCreateDate.SetPosition(300, 160 / 2);
            m_labelCreateDate.fontSize = 24;            
            m_labelCreateDate.font = DGUTIL.CommonFont("CWCL");
            m_labelCreateDate.isOutline = true;
            m_labelCreateDate.outlineColor = DGUTIL.ToColor("000000");
            m_labelCreateDate.outlineOffset = 1;
            this.AddChild(m_labelCreateDate);
        }

        if (m_labelDeleteDate == null)
        {
            m_labelDeleteDate = GLUILabel.Create();
            m_labelDeleteDate.SetAnchor(0, 0.5f);
            m_labelDeleteDate.SetPosition(300, 60 / 2);
            m_labelDeleteDate.fontSize = 24;
            m_labelDeleteDate.font = DGUTIL.CommonFont("CWCL");
            m_labelDeleteDate.isOutline = true;
            m_labelDeleteDate.outlineColor = DGUTIL.ToColor("000000");
            m_labelDeleteDate.outlineOffset = 1;
            this.AddChild(m_labelDeleteDate);
        }

        if (m_sprChecked == null)
        {
            m_sprChecked = GLUISprite.Create();
            m_sprChecked.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCSubpage"), "sprite_daily_dasable");
            m_sprChecked.SetAnchor(0.5f, 0.5f);
            m_sprChecked.SetPosition(contentSize.x / 2, contentSize.y / 2);

            this.AddChild(m_sprChecked);

            // The claimed overlay is hidden until InitLayer_DailyBar or a successful claim marks
            // the day as taken.
            m_sprChecked.visible = false;
        }

        if (m_btnClick == null)
        {
            m_btnClick = GLUIButton.Create();
            m_btnClick.SetRegularSpriteFrame(0, TK2DSCManager.Instance.GetData("SCDGCommon"), "Transparency");
            m_btnClick.SetRegularSpriteFrame(1, TK2DSCManager.Instance.GetData("SCDGCommon"), "Transparency");
            m_btnClick.SetAnchor(0.5f, 0.5f);
            m_btnClick.SetPosition(contentSize.x / 2, contentSize.y / 2);
            // The button uses a transparent frame sized to the whole cell, so a touch anywhere on
            // the cell counts as a click.
            m_btnClick.SetContentSize(contentSize.x, contentSize.y);
            m_btnClick.Clicked += new EventHandler(OnClickButton_Clicked);
            this.AddChild(m_btnClick);

            // Cells start untouchable; only the claimable branch of InitLayer_DailyBar turns touch
            // on.
            m_btnClick.touchEnabled = false;
        }

    }

    public void InitLayer_DailyBar(SPEC_DAILY specDaily)
    {
        // A null spec or a spec with ID 0 is only logged, and the cell keeps its previous look and
        // state.
        if (specDaily != null && specDaily.nDailyID != 0)
        {
            m_specDaily = specDaily;
            m_layerGoodsIcon.initLayer_GoodsIcon(specDaily.nRewardGoodsType, specDaily.nRewardGoodsValue1, specDaily.nRewardGoodsValue2);

            // The claimable day is the one right after the last claimed day. With a claim count of
            // 3, day 4 is that day, days 1–3 show as claimed and day 5 onward look normal.
            if (MainApp.instance.GamePlayer.GetUserDailyCount() + 1 == specDaily.nDailyNumber)
            {
                // Day 4 is only unlocked once the stored reset time has passed the current time.
                // Otherwise none of the cell's fields are touched here.
                if (MainApp.instance.GamePlayer.GetUserDailyResetTime() < MainApp.instance.GamePlayer.GetTimeSecond())
                {
                    m_btnClick.touchEnabled = true;
                    m_sprChecked.visible = false;
                    m_sprMainBG.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCSubpage"), "sprite_daily_active");
                }
            }
            else if (MainApp.instance.GamePlayer.GetUserDailyCount() >= specDaily.nDailyNumber)
            {
                m_btnClick.touchEnabled = false;
                m_sprMainBG.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCSubpage"), "button_daily_normal");
                m_sprChecked.visible = true;
            }
            else
            {
                m_btnClick.touchEnabled = false;
                m_sprChecked.visible = false;
                m_sprMainBG.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCSubpage"), "button_daily_normal");
            }
        }
        else
        {
            Debug.Log("InitLayer_AdventBar tStage error.");
        }
    }

    /// <summary>
    /// UILayerDailyBoard reads this right after initialising the cell to decide whether any reward
    /// can be claimed.
    /// </summary>
    public bool IsClickAble()
    {
        return m_btnClick.touchEnabled;
    }

    private void OnClickButton_Clicked(object sender, EventArgs e)
    {
        HeroDailyCheckRewardCommand cmd = new HeroDailyCheckRewardCommand();
        cmd.Completed += new EventHandler(OnCmdCheckRewardCompleted);
        cmd.Send();
    }


    void OnCmdCheckRewardCompleted(object sender, EventArgs e)
    {
        HeroDailyCheckRewardCommand cmd = (HeroDailyCheckRewardCommand)sender;
        Response rsp = cmd.response;

        HeroDailyCheckRewardResponse checkRewardRsp = rsp as HeroDailyCheckRewardResponse;

        if (checkRewardRsp.strSuccess == "true")
        {
            // When this returns true the cell is locked and marked as claimed in place.
            if (SpecManager.Instance.IsResetDaily(m_specDaily.nDailyID ,m_specDaily.nDailyNumber))
            {
                MainApp.instance.GamePlayer.OpenSimpleNoticePopup(checkRewardRsp.arrayRewardGoods);

                m_btnClick.touchEnabled = false;
                m_sprChecked.visible = true;
            }
            else
            {
                MainApp.instance.GamePlayer.OpenSimpleNoticePopup(checkRewardRsp.arrayRewardGoods);
                // Otherwise the cell's state is recomputed from the player's updated count and
                // reset time.
                InitLayer_DailyBar(m_specDaily);
            }
        }
        else
        {
            // A failed claim disables the button, and no popup is shown.
            m_btnClick.touchEnabled = false;
        }


    }

    public static UILayerDailyBar Create()
    {
        return GLUtil.CreateComponent<UILayerDailyBar>();
    }
}
