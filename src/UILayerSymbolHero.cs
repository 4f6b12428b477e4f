/*
 * Shows one hero card on a fixed 414 by 560 panel: a grade-specific background, a scenario mark in
 * the upper right and a hero layer. OnAwake builds the three parts with a default background.
 * initData must follow it, since it restyles those parts from a card's data and does nothing when
 * the card is null.
 */
using UnityEngine;

public class UILayerSymbolHero : GLUILayer
{
    public const int kContentWidth = 414;
    public const int kContentHeight = 560;

    private GLUISprite m_sprBG = null;
    private UILayerHero m_layerHero = null;
    private GLUISprite m_sprScenarioMark = null;
    private UILayerHeroStar m_layerStars = null;

    public UILayerSymbolHero()
    {
    }

   
    protected override void OnAwake()
    {
        base.OnAwake();

        SetContentSize(kContentWidth, kContentHeight);

        if(m_sprBG == null)
        {
            m_sprBG = GLUISprite.Create();
            m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCshop"), "sprite_shop_hero_2");
            // The scale ratios stretch the frame to exactly fill the panel, whatever the frame's
            // own size.
            m_sprBG.SetScale(contentSize.x / m_sprBG.contentSize.x, contentSize.y / m_sprBG.contentSize.y);  
            AddChild(m_sprBG);
        }

        if (m_sprScenarioMark == null)
        {
            m_sprScenarioMark = GLUISprite.Create();
            m_sprScenarioMark.SetPosition(300, 484);
           

            AddChild(m_sprScenarioMark);

        }

        if (m_layerHero == null)
        {
            m_layerHero = UILayerHero.Create();
            m_layerHero.SetAnchor(0.5f, 0.5f);
            m_layerHero.SetPosition(210, 312);

            AddChild(m_layerHero);
        }


    }

    public void initData(STRUCT_CARDDATA tCardData)
    {
        if (tCardData != null)
        {
            m_sprScenarioMark.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), DGDEFINE.GetHeroThumbScenarioMarkFileName(tCardData.specHero.nScenarioID));
            // Rescaled after the frame is set because the factor depends on the new frame's size;
            // this fits the mark to 80 by 80.
            m_sprScenarioMark.SetScale(80 / m_sprScenarioMark.contentSize.x, 80 / m_sprScenarioMark.contentSize.y);


            // The background follows the hero grade, e.g. grade 3 selects "sprite_shop_hero_3",
            // and is then stretched to the panel again.
            m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCshop"), string.Format("sprite_shop_hero_{0}", tCardData.specHero.nHeroGrade));
            m_sprBG.SetScale(contentSize.x / m_sprBG.contentSize.x, contentSize.y / m_sprBG.contentSize.y);  

            m_layerHero.initHeroLayer(tCardData, 0, 0);
            m_layerHero.SetButtonState(2);
            m_layerHero.SetScale(1.8f, 1.8f);
        }
    }

    public static UILayerSymbolHero Create()
    {
        return GLUtil.CreateComponent<UILayerSymbolHero>();
    }
}
