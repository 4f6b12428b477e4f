using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIBattleMain : GLUIPopup
{
    public const int kContentWidth  = 1920;
    public const int kContentHeight = 1080;

    public GLUIButton   m_btnBack;
    public GLUIButton   m_btnBattle;

    public UILayerHero[]    m_layerHero;
    public UILayerHero[]    m_layerEnemy;

    //OnAwake
    //
    protected override void OnAwake ()
    {
        base.OnAwake ();

        name = "battle_main";
        SetContentSize ( kContentWidth, kContentHeight );
        SetAnchor( 0.5f, 0.5f );
        position = GLScreen.virtualSize * 0.5f;

        m_n64GetTutorialStartTick = 0;
        m_nTutorialLastSpwan = 0;
        m_n64PauseTick = 0;
        m_n64TutorialPauseTick = 0;

        m_bStartBattle = false;
        m_bChangeHero = false;

        m_nTutorialID = 0;
        m_fEnemyOffsetX = 1310f;
        m_fEnemyOffsetY = 680f;

        m_nEndFlag = 0;

        m_fHeroGapX = 230f;
        m_fHeroGapY = 250f;
        m_fHeroOffsetX = 610f;
        m_fHeroOffsetY = 680f;

        m_n64EndTick = 0;
        m_fHeroFormationCenter = m_fHeroOffsetX - m_fHeroGapX * 2 / 2;
        m_fEnemyFormationCenter = m_fEnemyOffsetX + m_fHeroGapX * 2 / 2;

        m_nClearGrade = 0;
        m_nDeadHeroCount = 0;

        m_tStageData = new SPEC_STAGE();

        if(m_tStateOld == null) m_tStateOld = new STRUCT_FORMATION_STATE();
        if(m_tStateNew == null) m_tStateNew = new STRUCT_FORMATION_STATE();

        m_sprMainBG = GLUISprite.Create();
        m_sprMainBG.SetSpriteFrame ( Singleton<TK2DSCManager>.Instance.GetData("SCBackground"), "BG_inplay_101" );
        m_sprMainBG.SetAnchor(0.5f,0.5f);
        m_sprMainBG.SetPosition( contentSize.x / 2f, contentSize.y / 2f );
        m_sprMainBG.SetScale( UIBattleMain.kContentWidth / m_sprMainBG.contentSize.x , UIBattleMain.kContentHeight / m_sprMainBG.contentSize.y );
        AddChild( m_sprMainBG );

        if(m_layerEnemy == null )
        {
            m_layerEnemy = new UILayerHero[9];

            for (int i = 0; i < 9; i++)
            {
                m_layerEnemy[i] = UILayerHero.Create();
                m_layerEnemy[i].SetAnchor(0.5f, 0f);
                m_layerEnemy[i].SetPosition(m_fEnemyOffsetX + i % 3 * m_fHeroGapX, m_fEnemyOffsetY - (i / 3) * m_fHeroGapY);
                AddChild(m_layerEnemy[i]);
                m_layerEnemy[i].visible = false;
            }
        }

        if(m_layerHero == null )
        {
            m_layerHero = new UILayerHero[9];

            for (int i = 0; i < 9; i++)
            {
                m_layerHero[i] = UILayerHero.Create();
                m_layerHero[i].SetAnchor(0.5f, 0f);
                m_layerHero[i].SetPosition(m_fHeroOffsetX - i % 3 * m_fHeroGapX, m_fHeroOffsetY - (i / 3) * m_fHeroGapY);
                AddChild(m_layerHero[i]);
            }
        }

        if( m_btnBack == null )
        {
            m_btnBack = GLUIButton.Create();
            m_btnBack.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_normal" );
            m_btnBack.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_press" );
            m_btnBack.SetAnchor(0.5f,0.5f);
            m_btnBack.SetPosition( 1823, 1033 );
            m_btnBack.SetScale(100 / m_btnBack.contentSize.x, 100 / m_btnBack.contentSize.y);
            m_btnBack.Clicked += new EventHandler( OnBackButton_Clicked);
			m_btnBack.SetSound("btn_common_2");
            m_btnBack.visible = false;
            AddChild( m_btnBack );
        }

        if( m_btnBattle == null )
        {
            m_btnBattle = GLUIButton.Create();
            m_btnBattle.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_2_normal" );
            m_btnBattle.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_2_press" );
            m_btnBattle.SetAnchor(0f,0f);
            m_btnBattle.SetPosition( 1480, 10 );
            m_btnBattle.SetScale( 290f / m_btnBattle.contentSize.x, 140f / m_btnBattle.contentSize.y );
            m_btnBattle.Clicked += new EventHandler( OnBattleButton_Clicked);
            m_btnBattle.fontSize = 84;
			m_btnBattle.SetSound("btn_play_1");
            m_btnBattle.text = SpecManager.Instance.GetText_Value("ui_advent_play");
            AddChild( m_btnBattle );
        }

        if( m_labelStageName1 == null )
        {
            m_labelStageName1 = GLUILabel.Create();
            m_labelStageName1.fontSize = 36;
            m_labelStageName1.color = DGUTIL.ToColor("000000");
            m_labelStageName1.SetAnchor(0.5f,0.5f);
            m_labelStageName1.SetPosition(960,1050);
			m_labelStageName1.isOutline = true;
			m_labelStageName1.outlineOffset = 2;
			m_labelStageName1.outlineColor = DGUTIL.ToColor("000000");
            AddChild( m_labelStageName1 );
        }

        if( m_labelStageName2 == null )
        {
            m_labelStageName2 = GLUILabel.Create();
            m_labelStageName2.fontSize = 36;
            m_labelStageName2.color = DGUTIL.ToColor("ffffff");
            m_labelStageName2.SetAnchor(0.5f,0.5f);
            m_labelStageName2.SetPosition(960,1048);
            AddChild( m_labelStageName2 );
        }

        if (m_btnLeft == null)
        {
            m_btnLeft = GLUIButton.Create();
            m_btnLeft.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "button_left_normal");
            m_btnLeft.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "button_left_press");
            m_btnLeft.SetAnchor(0f, 0.5f);
            m_btnLeft.SetScale( 1, 1);
            m_btnLeft.SetPosition(115, 1000);
            m_btnLeft.Clicked += new EventHandler(OnLeftButtonClicked );
            AddChild(m_btnLeft);
        }

        if (m_sprFormationBG == null)
        {
            m_sprFormationBG = GLUISprite.Create();
            m_sprFormationBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "board_common_group");
            m_sprFormationBG.SetAnchor(0.5f, 0.5f);
            m_sprFormationBG.SetPosition(320, 1000);
            m_sprFormationBG.SetScale( 260f / m_sprFormationBG.contentSize.x , 72f / m_sprFormationBG.contentSize.y );
            AddChild(m_sprFormationBG);
        }

        if (m_labelFormationStatic == null)
        {
            m_labelFormationStatic = GLUILabel.Create();
            m_labelFormationStatic.SetAnchor(0.5f, 0.5f);
            m_labelFormationStatic.SetPosition(240, 1000);
            m_labelFormationStatic.fontSize = 30;
            m_labelFormationStatic.color = DGUTIL.ToColor("FFEFE2");
            m_labelFormationStatic.isOutline = true;
            m_labelFormationStatic.outlineOffset = 2;
            m_labelFormationStatic.outlineColor = DGUTIL.ToColor("5F432E");
            m_labelFormationStatic.text = SpecManager.Instance.GetText_Value("ui_fomation");
            AddChild(m_labelFormationStatic);
        }
        if (m_labelFormation == null)
        {
            m_labelFormation = GLUILabel.Create();
            m_labelFormation.SetAnchor(0.5f, 0.5f);
            m_labelFormation.SetPosition(367, 1000);
            m_labelFormation.fontSize = 30;
            m_labelFormation.color = DGUTIL.ToColor("FFFFFF");
            m_labelFormation.isOutline = true;
            m_labelFormation.outlineOffset = 2;
            m_labelFormation.outlineColor = DGUTIL.ToColor("000000");
            m_labelFormation.text = SpecManager.Instance.GetText_Value("ui_fomation");
            AddChild(m_labelFormation);
        }


        if (m_btnRight == null)
        {
            m_btnRight = GLUIButton.Create();
            m_btnRight.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "button_right_normal");
            m_btnRight.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "button_right_press");
            m_btnRight.SetAnchor(0f, 0.5f);
            m_btnRight.SetScale( 1, 1);
            m_btnRight.SetPosition(465, 1000);
            m_btnRight.Clicked += new EventHandler(OnRightButtonClicked);
            AddChild(m_btnRight);
        }

        m_sprClearStar = new GLUISprite[3];

        for (int i = 0; i < m_sprClearStar.Length; i++)
        {
            m_sprClearStar[i] = GLUISprite.Create();
            m_sprClearStar[i].SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_star");
            m_sprClearStar[i].SetScale(60 / m_sprClearStar[i].contentSize.x, 60 / m_sprClearStar[i].contentSize.y);
            m_sprClearStar[i].SetPosition(860 + i * 70, 1020);
            m_sprClearStar[i].visible = false;
            AddChild(m_sprClearStar[i]);
        }

        if(m_layerFormationStateBoard == null )
        {
            m_layerFormationStateBoard = UILayerFormationStateBoard.Create();
            m_layerFormationStateBoard.SetAnchor(0f,0f);
            m_layerFormationStateBoard.SetPosition(730,56);
            AddChild( m_layerFormationStateBoard );
        }

        if(m_labelState == null )
        {
            m_labelState = GLUILabel.Create();
            m_labelState.SetAnchor(0.5f, 0.5f);
            m_labelState.SetPosition(970, 935);
            m_labelState.fontSize = 34;
            m_labelState.color = DGUTIL.ToColor("FFFFFF");
            m_labelState.isOutline = true;
            m_labelState.outlineOffset = 2;
            m_labelState.outlineColor = DGUTIL.ToColor("000000");
            m_labelState.text = SpecManager.Instance.GetText_Value("ui_hero_formation_stat");
            AddChild(m_labelState);
        }

        if(m_labelHP == null )
        {
            m_labelHP = GLUILabel.Create();
            m_labelHP.SetAnchor(0.5f, 0.5f);
            m_labelHP.SetPosition(970, 875);
            m_labelHP.fontSize = 34;
            m_labelHP.color = DGUTIL.ToColor("FFF1DC");
            m_labelHP.isOutline = true;
            m_labelHP.outlineOffset = 2;
            m_labelHP.outlineColor = DGUTIL.ToColor("5E3726");
            m_labelHP.text = SpecManager.Instance.GetText_Value("ui_stat_hp");
            AddChild(m_labelHP);
        }

        if(m_labelHPOld == null )
        {
            m_labelHPOld = GLUILabel.Create();
            m_labelHPOld.SetAnchor(0, 0.5f);
            m_labelHPOld.SetPosition(750, 875);
            m_labelHPOld.fontSize = 34;
            m_labelHPOld.color = DGUTIL.ToColor("FFFFFF");
            m_labelHPOld.isOutline = true;
            m_labelHPOld.outlineOffset = 2;
            m_labelHPOld.outlineColor = DGUTIL.ToColor("3158C6");
            m_labelHPOld.text = "99999";
            AddChild(m_labelHPOld);
        }
        if(m_labelHPNew == null )
        {
            m_labelHPNew = GLUILabel.Create();
            m_labelHPNew.SetAnchor( 1, 0.5f);
            m_labelHPNew.SetPosition(1190, 875);
            m_labelHPNew.fontSize = 30;
            m_labelHPNew.color = DGUTIL.ToColor("FFFFFF");
            m_labelHPNew.isOutline = true;
            m_labelHPNew.outlineOffset = 2;
            m_labelHPNew.outlineColor = DGUTIL.ToColor("CE4848");
            m_labelHPNew.text = "99999";
            AddChild(m_labelHPNew);
        }

        if(m_labelAttack == null )
        {
            m_labelAttack = GLUILabel.Create();
            m_labelAttack.SetAnchor(0.5f, 0.5f);
            m_labelAttack.SetPosition(970, 805);
            m_labelAttack.fontSize = 34;
            m_labelAttack.color = DGUTIL.ToColor("FFF1DC");
            m_labelAttack.isOutline = true;
            m_labelAttack.outlineOffset = 2;
            m_labelAttack.outlineColor = DGUTIL.ToColor("5E3726");
            m_labelAttack.text = SpecManager.Instance.GetText_Value("ui_stat_damage");
            AddChild(m_labelAttack);
        }

        if(m_labelAttackOld == null )
        {
            m_labelAttackOld = GLUILabel.Create();
            m_labelAttackOld.SetAnchor(0, 0.5f);
            m_labelAttackOld.SetPosition(750, 805);
            m_labelAttackOld.fontSize = 34;
            m_labelAttackOld.color = DGUTIL.ToColor("FFFFFF");
            m_labelAttackOld.isOutline = true;
            m_labelAttackOld.outlineOffset = 2;
            m_labelAttackOld.outlineColor = DGUTIL.ToColor("3158C6");
            m_labelAttackOld.text = "99999";
            AddChild(m_labelAttackOld);
        }
        if(m_labelAttackNew == null )
        {
            m_labelAttackNew = GLUILabel.Create();
            m_labelAttackNew.SetAnchor( 1, 0.5f);
            m_labelAttackNew.SetPosition(1190, 805);
            m_labelAttackNew.fontSize = 30;
            m_labelAttackNew.color = DGUTIL.ToColor("FFFFFF");
            m_labelAttackNew.isOutline = true;
            m_labelAttackNew.outlineOffset = 2;
            m_labelAttackNew.outlineColor = DGUTIL.ToColor("CE4848");
            m_labelAttackNew.text = "99999";
            AddChild(m_labelAttackNew);
        }
        if(m_labelFTypeAttack == null )
        {
            m_labelFTypeAttack = GLUILabel.Create();
            m_labelFTypeAttack.SetAnchor(0.5f, 0.5f);
            m_labelFTypeAttack.SetPosition(970, 765);
            m_labelFTypeAttack.fontSize = 26;
            m_labelFTypeAttack.color = DGUTIL.ToColor("FFF1DC");
            m_labelFTypeAttack.isOutline = true;
            m_labelFTypeAttack.outlineOffset = 2;
            m_labelFTypeAttack.outlineColor = DGUTIL.ToColor("5E3726");
            m_labelFTypeAttack.text = SpecManager.Instance.GetText_Value("ui_stat_damage_fight");
            AddChild(m_labelFTypeAttack);
        }

        if(m_labelFTypeAttackOld == null )
        {
            m_labelFTypeAttackOld = GLUILabel.Create();
            m_labelFTypeAttackOld.SetAnchor(0, 0.5f);
            m_labelFTypeAttackOld.SetPosition(750, 765);
            m_labelFTypeAttackOld.fontSize = 26;
            m_labelFTypeAttackOld.color = DGUTIL.ToColor("FFFFFF");
            m_labelFTypeAttackOld.isOutline = true;
            m_labelFTypeAttackOld.outlineOffset = 2;
            m_labelFTypeAttackOld.outlineColor = DGUTIL.ToColor("3158C6");
            m_labelFTypeAttackOld.text = "99999";
            AddChild(m_labelFTypeAttackOld);
        }
        if(m_labelFTypeAttackNew == null )
        {
            m_labelFTypeAttackNew = GLUILabel.Create();
            m_labelFTypeAttackNew.SetAnchor( 1, 0.5f);
            m_labelFTypeAttackNew.SetPosition(1190, 765);
            m_labelFTypeAttackNew.fontSize = 26;
            m_labelFTypeAttackNew.color = DGUTIL.ToColor("FFFFFF");
            m_labelFTypeAttackNew.isOutline = true;
            m_labelFTypeAttackNew.outlineOffset = 2;
            m_labelFTypeAttackNew.outlineColor = DGUTIL.ToColor("CE4848");
            m_labelFTypeAttackNew.text = "99999";
            AddChild(m_labelFTypeAttackNew);
        }
        if(m_labelElementAttack == null )
        {
            m_labelElementAttack = GLUILabel.Create();
            m_labelElementAttack.SetAnchor(0.5f, 0.5f);
            m_labelElementAttack.SetPosition(970, 725);
            m_labelElementAttack.fontSize = 26;
            m_labelElementAttack.color = DGUTIL.ToColor("FFF1DC");
            m_labelElementAttack.isOutline = true;
            m_labelElementAttack.outlineOffset = 2;
            m_labelElementAttack.outlineColor = DGUTIL.ToColor("5E3726");
            m_labelElementAttack.text = SpecManager.Instance.GetText_Value("ui_stat_damage_elemental");
            AddChild(m_labelElementAttack);
        }

        if(m_labelElementAttackOld == null )
        {
            m_labelElementAttackOld = GLUILabel.Create();
            m_labelElementAttackOld.SetAnchor(0, 0.5f);
            m_labelElementAttackOld.SetPosition(750, 725);
            m_labelElementAttackOld.fontSize = 26;
            m_labelElementAttackOld.color = DGUTIL.ToColor("FFFFFF");
            m_labelElementAttackOld.isOutline = true;
            m_labelElementAttackOld.outlineOffset = 2;
            m_labelElementAttackOld.outlineColor = DGUTIL.ToColor("3158C6");
            m_labelElementAttackOld.text = "99999";
            AddChild(m_labelElementAttackOld);
        }
        if(m_labelElementAttackNew == null )
        {
            m_labelElementAttackNew = GLUILabel.Create();
            m_labelElementAttackNew.SetAnchor( 1, 0.5f);
            m_labelElementAttackNew.SetPosition(1190, 725);
            m_labelElementAttackNew.fontSize = 26;
            m_labelElementAttackNew.color = DGUTIL.ToColor("FFFFFF");
            m_labelElementAttackNew.isOutline = true;
            m_labelElementAttackNew.outlineOffset = 2;
            m_labelElementAttackNew.outlineColor = DGUTIL.ToColor("CE4848");
            m_labelElementAttackNew.text = "99999";
            AddChild(m_labelElementAttackNew);
        }

        if(m_labelDefense == null )
        {
            m_labelDefense = GLUILabel.Create();
            m_labelDefense.SetAnchor(0.5f, 0.5f);
            m_labelDefense.SetPosition(970, 665);
            m_labelDefense.fontSize = 34;
            m_labelDefense.color = DGUTIL.ToColor("FFF1DC");
            m_labelDefense.isOutline = true;
            m_labelDefense.outlineOffset = 2;
            m_labelDefense.outlineColor = DGUTIL.ToColor("5E3726");
            m_labelDefense.text = SpecManager.Instance.GetText_Value("ui_stat_defence");
            AddChild(m_labelDefense);
        }

        if(m_labelDefenseOld == null )
        {
            m_labelDefenseOld = GLUILabel.Create();
            m_labelDefenseOld.SetAnchor(0, 0.5f);
            m_labelDefenseOld.SetPosition(750, 665);
            m_labelDefenseOld.fontSize = 34;
            m_labelDefenseOld.color = DGUTIL.ToColor("FFFFFF");
            m_labelDefenseOld.isOutline = true;
            m_labelDefenseOld.outlineOffset = 2;
            m_labelDefenseOld.outlineColor = DGUTIL.ToColor("3158C6");
            m_labelDefenseOld.text = "99999";
            AddChild(m_labelDefenseOld);
        }
        if(m_labelDefenseNew == null )
        {
            m_labelDefenseNew = GLUILabel.Create();
            m_labelDefenseNew.SetAnchor( 1, 0.5f);
            m_labelDefenseNew.SetPosition(1190, 665);
            m_labelDefenseNew.fontSize = 30;
            m_labelDefenseNew.color = DGUTIL.ToColor("FFFFFF");
            m_labelDefenseNew.isOutline = true;
            m_labelDefenseNew.outlineOffset = 2;
            m_labelDefenseNew.outlineColor = DGUTIL.ToColor("CE4848");
            m_labelDefenseNew.text = "99999";
            AddChild(m_labelDefenseNew);
        }


        if(m_labelFTypeDefense == null )
        {
            m_labelFTypeDefense = GLUILabel.Create();
            m_labelFTypeDefense.SetAnchor(0.5f, 0.5f);
            m_labelFTypeDefense.SetPosition(970, 625);
            m_labelFTypeDefense.fontSize = 26;
            m_labelFTypeDefense.color = DGUTIL.ToColor("FFF1DC");
            m_labelFTypeDefense.isOutline = true;
            m_labelFTypeDefense.outlineOffset = 2;
            m_labelFTypeDefense.outlineColor = DGUTIL.ToColor("5E3726");
            m_labelFTypeDefense.text = SpecManager.Instance.GetText_Value("ui_stat_defence_fight");
            AddChild(m_labelFTypeDefense);
        }

        if(m_labelFTypeDefenseOld == null )
        {
            m_labelFTypeDefenseOld = GLUILabel.Create();
            m_labelFTypeDefenseOld.SetAnchor(0, 0.5f);
            m_labelFTypeDefenseOld.SetPosition(750, 625);
            m_labelFTypeDefenseOld.fontSize = 26;
            m_labelFTypeDefenseOld.color = DGUTIL.ToColor("FFFFFF");
            m_labelFTypeDefenseOld.isOutline = true;
            m_labelFTypeDefenseOld.outlineOffset = 2;
            m_labelFTypeDefenseOld.outlineColor = DGUTIL.ToColor("3158C6");
            m_labelFTypeDefenseOld.text = "99999";
            AddChild(m_labelFTypeDefenseOld);
        }
        if(m_labelFTypeDefenseNew == null )
        {
            m_labelFTypeDefenseNew = GLUILabel.Create();
            m_labelFTypeDefenseNew.SetAnchor( 1, 0.5f);
            m_labelFTypeDefenseNew.SetPosition(1190, 625);
            m_labelFTypeDefenseNew.fontSize = 26;
            m_labelFTypeDefenseNew.color = DGUTIL.ToColor("FFFFFF");
            m_labelFTypeDefenseNew.isOutline = true;
            m_labelFTypeDefenseNew.outlineOffset = 2;
            m_labelFTypeDefenseNew.outlineColor = DGUTIL.ToColor("CE4848");
            m_labelFTypeDefenseNew.text = "99999";
            AddChild(m_labelFTypeDefenseNew);
        }
        if(m_labelElementDefense == null )
        {
            m_labelElementDefense = GLUILabel.Create();
            m_labelElementDefense.SetAnchor(0.5f, 0.5f);
            m_labelElementDefense.SetPosition(970, 585);
            m_labelElementDefense.fontSize = 26;
            m_labelElementDefense.color = DGUTIL.ToColor("FFF1DC");
            m_labelElementDefense.isOutline = true;
            m_labelElementDefense.outlineOffset = 2;
            m_labelElementDefense.outlineColor = DGUTIL.ToColor("5E3726");
            m_labelElementDefense.text = SpecManager.Instance.GetText_Value("ui_stat_defence_elemental");
            AddChild(m_labelElementDefense);
        }

        if(m_labelElementDefenseOld == null )
        {
            m_labelElementDefenseOld = GLUILabel.Create();
            m_labelElementDefenseOld.SetAnchor(0, 0.5f);
            m_labelElementDefenseOld.SetPosition(750, 585);
            m_labelElementDefenseOld.fontSize = 26;
            m_labelElementDefenseOld.color = DGUTIL.ToColor("FFFFFF");
            m_labelElementDefenseOld.isOutline = true;
            m_labelElementDefenseOld.outlineOffset = 2;
            m_labelElementDefenseOld.outlineColor = DGUTIL.ToColor("3158C6");
            m_labelElementDefenseOld.text = "99999";
            AddChild(m_labelElementDefenseOld);
        }
        if(m_labelElementDefenseNew == null )
        {
            m_labelElementDefenseNew = GLUILabel.Create();
            m_labelElementDefenseNew.SetAnchor( 1, 0.5f);
            m_labelElementDefenseNew.SetPosition(1190, 585);
            m_labelElementDefenseNew.fontSize = 26;
            m_labelElementDefenseNew.color = DGUTIL.ToColor("FFFFFF");
            m_labelElementDefenseNew.isOutline = true;
            m_labelElementDefenseNew.outlineOffset = 2;
            m_labelElementDefenseNew.outlineColor = DGUTIL.ToColor("CE4848");
            m_labelElementDefenseNew.text = "99999";
            AddChild(m_labelElementDefenseNew);
        }

        if(m_layerEnemyStateBoard == null )
        {
            m_layerEnemyStateBoard = UILayerFormationStateBoard.Create();
            m_layerEnemyStateBoard.SetAnchor(0,1);
            m_layerEnemyStateBoard.SetPosition(700,450);
            AddChild( m_layerEnemyStateBoard );
            m_layerEnemyStateBoard.visible = false;
        }

        if( m_btnPause == null )
        {
            m_btnPause = GLUIButton.Create();
            m_btnPause.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_normal" );
            m_btnPause.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_press" );
            m_btnPause.SetAnchor(1f,1f);
            m_btnPause.SetPosition( 1890f, 1050f );
            m_btnPause.Clicked += new EventHandler( OnPauseClicked);
			m_btnPause.SetSound("btn_common_2");
            AddChild( m_btnPause );
        }

        if (m_xFightAni == null)
        {
            m_xFightAni = UILayerFightAnimation.Create();

            m_xFightAni.visible = false;
            AddChild(m_xFightAni);
        }

        if (m_btnAuto == null)
        {
            m_btnAuto = GLUIButton.Create();
            m_btnAuto.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), "button_inplay_auto_desable_normal");
            m_btnAuto.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), "button_inplay_auto_desable_press");
            m_btnAuto.SetSelectedSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), "button_inplay_auto_active_normal");
            m_btnAuto.SetSelectedSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), "button_inplay_auto_active_press");
            m_btnAuto.SetPosition(880, 20);
            m_btnAuto.SetScale(160 / m_btnAuto.contentSize.x, 160 / m_btnAuto.contentSize.y);
            m_btnAuto.Clicked += new EventHandler(OnClickAutoButton);
            m_btnAuto.visible = false;

            AddChild(m_btnAuto);
        }

        if (m_sprAutoAnimateTarget == null)
        {
            m_sprAutoAnimateTarget = GLUISprite.Create();
            m_sprAutoAnimateTarget.SetPosition(880, 20);
            m_sprAutoAnimateTarget.SetScale(1.45f,1.45f);
            m_sprAutoAnimateTarget.visible = false;

            AddChild(m_sprAutoAnimateTarget);
        }

        if (m_animationAuto == null)
        {
            m_animationAuto = new GLSpriteAnimation();
            m_animationAuto.fps = 10;
            m_animationAuto.loopCount = 0;
            m_animationAuto.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), string.Format("sprite_inplay_auto_active_ani_{0}", 1)));
            m_animationAuto.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), string.Format("sprite_inplay_auto_active_ani_{0}", 2)));
            m_animationAuto.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), string.Format("sprite_inplay_auto_active_ani_{0}", 3)));
            m_animationAuto.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), string.Format("sprite_inplay_auto_active_ani_{0}", 4)));
        }

        if (m_aniAuto == null)
        {
            m_aniAuto = GLSpriteAnimate.Create(m_sprAutoAnimateTarget, m_animationAuto);
            RunAction(m_aniAuto);
        }
    }

    private void OnClickAutoButton(System.Object sender, System.EventArgs e)
    {
        if (m_btnAuto.selected == true)
        {
            m_btnAuto.selected = false;
            m_sprAutoAnimateTarget.visible = false;

            //게임중 오토 버튼을 껏을때 모든 캐릭터의 자동 스킬을 체크 해제
            for (int i = 0; i < m_layerHero.Length; i++)
            {
                if (m_layerHero[i].visible == true)
                {
                    m_layerHero[i].SetAutoSkill(false);
                }
            }
        }
        else
        {
            m_btnAuto.selected = true;
            m_sprAutoAnimateTarget.visible = true;

            //게임중 오토 버튼을 켰을때 모든 캐릭터의 자동 스킬을 체크 
            for (int i = 0; i < m_layerHero.Length; i++)
            {
                if (m_layerHero[i].visible == true)
                {
                    m_layerHero[i].SetAutoSkill(true);
                }
            }
        }
    }

    public void InitBattleMain(int nTutorialStageID = 0)
    {
        m_tStateOld.ClearData();
        m_tStateNew.ClearData();

        string strFlag = Singleton<ConfigManager>.Instance.GetAutoFlag().ToUpper();

        if (strFlag == "TRUE" && nTutorialStageID == 0)
        {
            m_btnAuto.selected = true;

            for (int i = 0; i < m_layerHero.Length; i++)
            {
                if (m_layerHero[i].visible == true)
                {
                    m_layerHero[i].SetAutoSkill(true);
                }
            }
        }
        else
        {
            m_btnAuto.selected = false;

            for (int i = 0; i < m_layerHero.Length; i++)
            {
                if (m_layerHero[i].visible == true)
                {
                    m_layerHero[i].SetAutoSkill(false);
                }
            }
        }

        if (MainApp.instance.GamePlayer.GetPrevPlayerState() != 10 && MainApp.instance.GamePlayer.GetPrevPlayerState() != 7)
        {
            MainApp.instance.GamePlayer.InitBattleFormationList(MainApp.instance.GamePlayer.GetSelectFormation());
        }



        m_nTutorialID = nTutorialStageID;

        if(nTutorialStageID == 0 )
        {
            m_bChangeHero = true;
            m_labelFormation.text = string.Format("{0} / {1}", MainApp.instance.GamePlayer.GetSelectFormation(), MainApp.instance.GamePlayer.GetSpecVip().nFormationCount);
            m_tStageData = MainApp.instance.GamePlayer.tCurrentStage;

            if (m_tStageData.nScenarioID == 101 || m_tStageData.nScenarioID == 106)
            {
                AudioManager.instance.PlayBgm("music_battle_1");
                m_sprMainBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCBackground"), "BG_inplay_" + m_tStageData.nScenarioID);
            }
            else if (m_tStageData.nScenarioID == 102 || m_tStageData.nScenarioID == 103)
            {
                AudioManager.instance.PlayBgm("music_battle_2");
                m_sprMainBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCBackground"), "BG_inplay_" + m_tStageData.nScenarioID);
            }
            else if (m_tStageData.nScenarioID == 107 || m_tStageData.nScenarioID == 104)
            {
                AudioManager.instance.PlayBgm("music_battle_3");
                m_sprMainBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCBackground"), "BG_inplay_" + m_tStageData.nScenarioID);
            }
            else if (m_tStageData.nScenarioID == 105)
            {
                AudioManager.instance.PlayBgm("music_battle_4");
                m_sprMainBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCBackground"), "BG_inplay_" + m_tStageData.nScenarioID);
            }
            else if (m_tStageData.nScenarioID == 0)
            {
                AudioManager.instance.PlayBgm("music_battle_5");
                m_sprMainBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCBackground"), "BG_inplay_" + 2);
            }
            else if (m_tStageData.nScenarioID == 1000)
            {
                AudioManager.instance.PlayBgm("music_battle_5");
                m_sprMainBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCBackground"), "BG_inplay_" + 1000);
            }
            else if (m_tStageData.nScenarioID == 2)
            {
                AudioManager.instance.PlayBgm("music_battle_6");
                m_sprMainBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCBackground"), "BG_inplay_" + 2);
            }

            m_labelStageName1.text = SpecManager.Instance.GetText_Value(m_tStageData.strTitleTextID);
            m_labelStageName2.text = SpecManager.Instance.GetText_Value(m_tStageData.strTitleTextID);

            if (m_tStageData.nStageID == 2001)
            {
                if (MainApp.instance.GamePlayer.GetSelectLeagueFormation() == 0)
                {
                    m_labelFormation.text = string.Format(SpecManager.Instance.GetText_Value("ui_league_formation_default"));
                }
                else
                {
                    m_labelFormation.text = string.Format("{0}/{1}", MainApp.instance.GamePlayer.GetSelectLeagueFormation(), MainApp.instance.GamePlayer.GetSpecVip().nLeagueForamtionCount);
                }

                for (int i = 0; i < 9; i++)
                {
                    if (MainApp.instance.GamePlayer.tBattleUserDeckData[i].nCardShareID != 0)
                    {
                        STRUCT_CARDDATA tCardData = new STRUCT_CARDDATA();
                        tCardData.SetHero(SpecManager.Instance.GetSpec_Hero(MainApp.instance.GamePlayer.tBattleUserDeckData[i].nCardShareID));

                        if (tCardData.specHero != null && tCardData.specHero.nHeroID != 0)
                        {
                            for (int j = 0; j < 6; j++)
                            {
                                tCardData.nItemID[j] = MainApp.instance.GamePlayer.tBattleUserDeckData[i].nItemID[j];
                                tCardData.specItem[j] = SpecManager.Instance.GetSpec_Item(MainApp.instance.GamePlayer.tBattleUserDeckData[i].nItemID[j]);
                            }

                            tCardData.nCardUID = MainApp.instance.GamePlayer.tBattleUserDeckData[i].nCardUID;
                            tCardData.nCardGrade = MainApp.instance.GamePlayer.tBattleUserDeckData[i].nCardGrade;
                            tCardData.nCardComposeCount = MainApp.instance.GamePlayer.tBattleUserDeckData[i].nCardComposeCount;
                            tCardData.InitBaseInfo();

                            m_layerEnemy[i].visible = true;
                            m_layerEnemy[i].initHeroLayer(tCardData);
                            m_layerEnemy[i].SetReverse(true);
                        }
                    }
                }

            }
            else
            {
                for (int i = 0; i < 9; i++)
                {
                    if (m_tStageData.nSpawnIDList[i] != 0)
                    {
                        SPEC_SPAWN tSpec = SpecManager.Instance.GetSpec_Spawn(m_tStageData.nSpawnIDList[i]);

                        if (tSpec != null && tSpec.nSpawnID != 0)
                        {
                            STRUCT_CARDDATA tCardData = new STRUCT_CARDDATA();
                            tCardData.SetHero(SpecManager.Instance.GetSpec_Hero(tSpec.nHeroID));

                            if (tCardData.specHero != null && tCardData.specHero.nHeroID != 0)
                            {
                                tCardData.nCardUID = 1;
                                tCardData.nNPCCardLevel = m_tStageData.nSpawnLevel;
                                m_layerEnemy[i].visible = true;
                                m_layerEnemy[i].initHeroLayer(tCardData);
                                m_layerEnemy[i].SetReverse(true);

                                for (int j = 0; j < 6; j++)
                                {
                                    tCardData.specItem[j] = SpecManager.Instance.GetSpec_Item(tSpec.nItemID[j]);
                                }
                            }
                        }
                    }
                }
            }

            for(int i = 0; i < m_layerHero.Length; i++ )
            {
                int nCardUID = 0;
                nCardUID = MainApp.instance.GamePlayer.nBattleFormationList[i];

                if (nCardUID != 0)
                {
                    if (MainApp.instance.GamePlayer.IsUserCard(nCardUID) == true)
                    {
                        m_layerHero[i].visible = true;
                        m_layerHero[i].initHeroLayer(MainApp.instance.GamePlayer.GetUserCardData(nCardUID), 99, i + 1);
                        m_layerHero[i].SetDragFlag(true);
                    }
                    else if (MainApp.instance.GamePlayer.tCurrentBattleFriend.IsFriendCardData(nCardUID) == true)
                    {
                        m_layerHero[i].visible = true;
                        m_layerHero[i].initHeroLayer(MainApp.instance.GamePlayer.tCurrentBattleFriend.GetCardData(nCardUID), 99, i + 1);
                        m_layerHero[i].SetDragFlag(true);
                    }
                    else
                    {
                        m_layerHero[i].visible = true;
                        m_layerHero[i].initHeroLayer(null, 99, i + 1);
                        m_layerHero[i].SetDragFlag(false);
                    }
                }
                else
                {
                    m_layerHero[i].visible = true;
                    m_layerHero[i].initHeroLayer(null, 99, i + 1);
                    m_layerHero[i].SetDragFlag(false);
                }
            }
        }
        else if( nTutorialStageID == 1001 )
        {
            InitTurorialStage_1001();
            m_btnBack.visible = false;
            m_btnPause.visible = false;
        }
        else if( nTutorialStageID == 1002 )
        {
            InitTurorialStage_1002();
            m_btnBack.visible = false;
            m_btnPause.visible = false;
        }
        else if( nTutorialStageID == 1003 )
        {
            InitTurorialStage_1003();
            m_btnBack.visible = false;
            m_btnPause.visible = false;
        }
        else if ( nTutorialStageID == 1004)
        {
            InitTurorialStage_1004();
            m_btnBack.visible = false;
            m_btnPause.visible = false;
        }

        STRUCT_CARDDATA[] tCurHerocardDataList = new STRUCT_CARDDATA[9];

        for(int i = 0; i < m_layerHero.Length; i++)
        {
            tCurHerocardDataList[i] = new STRUCT_CARDDATA();

            if( m_layerHero[i] != null && m_layerHero[i].tCardData != null )
            {
                tCurHerocardDataList[i] = m_layerHero[i].tCardData;
            }
        }

        m_layerFormationStateBoard.SetFormationState(tCurHerocardDataList);

        m_tStateOld.CalcStateData(tCurHerocardDataList, m_layerFormationStateBoard.tTeamBuffData, MainApp.instance.GamePlayer.tChallengeData);

        m_labelHPOld.text = string.Format("{0}", m_tStateOld.nHP);
        m_labelAttackOld.text = string.Format("{0}", m_tStateOld.nAttack);
        m_labelFTypeAttackOld.text = string.Format("{0}", m_tStateOld.nFTypeAttack);
        m_labelElementAttackOld.text = string.Format("{0}", m_tStateOld.nElementAttack);
        m_labelDefenseOld.text = string.Format("{0}", m_tStateOld.nDefense);
        m_labelFTypeDefenseOld.text = string.Format("{0}", m_tStateOld.nFTypeDefense);
        m_labelElementDefenseOld.text = string.Format("{0}", m_tStateOld.nElementDefense);

        if (m_tStageData.nStageID == 2001)
        {
            STRUCT_CARDDATA[] tEnemyCardDataList = new STRUCT_CARDDATA[9];

            for (int i = 0; i < m_layerEnemy.Length; i++)
            {
                tEnemyCardDataList[i] = new STRUCT_CARDDATA();

                if (m_layerEnemy[i].tCardData != null)
                {
                    tEnemyCardDataList[i] = m_layerEnemy[i].tCardData;
                }
            }

            m_layerEnemyStateBoard.SetFormationState(tEnemyCardDataList);
            m_tStateNew.CalcStateData(tEnemyCardDataList, m_layerEnemyStateBoard.tTeamBuffData, MainApp.instance.GamePlayer.GetBattleUserChallengeData());

            m_labelHPNew.text = string.Format("{0}", m_tStateNew.nHP);
            m_labelAttackNew.text = string.Format("{0}", m_tStateNew.nAttack);
            m_labelFTypeAttackNew.text = string.Format("{0}", m_tStateNew.nFTypeAttack);
            m_labelElementAttackNew.text = string.Format("{0}", m_tStateNew.nElementAttack);
            m_labelDefenseNew.text = string.Format("{0}", m_tStateNew.nDefense);
            m_labelFTypeDefenseNew.text = string.Format("{0}", m_tStateNew.nFTypeDefense);
            m_labelElementDefenseNew.text = string.Format("{0}", m_tStateNew.nElementDefense);
        }
        else
        {
            STRUCT_CARDDATA[] tEnemyCardDataList = new STRUCT_CARDDATA[9];
            STRUCT_TEAMBUFFDATA[] tTeamBuffData = new STRUCT_TEAMBUFFDATA[9];

            for (int i = 0; i < m_layerEnemy.Length; i++)
            {
                tEnemyCardDataList[i] = new STRUCT_CARDDATA();
                tTeamBuffData[i] = new STRUCT_TEAMBUFFDATA();

                if (m_layerEnemy[i].tCardData != null)
                {
                    tEnemyCardDataList[i] = m_layerEnemy[i].tCardData;
                }
            }

            STRUCT_CHALLENGE tChallenge = new STRUCT_CHALLENGE();

            m_tStateNew.CalcStateData(tEnemyCardDataList, tTeamBuffData, tChallenge);

            m_labelHPNew.text = string.Format("{0}", m_tStateNew.nHP);
            m_labelAttackNew.text = string.Format("{0}", m_tStateNew.nAttack);
            m_labelFTypeAttackNew.text = string.Format("{0}", m_tStateNew.nFTypeAttack);
            m_labelElementAttackNew.text = string.Format("{0}", m_tStateNew.nElementAttack);
            m_labelDefenseNew.text = string.Format("{0}", m_tStateNew.nDefense);
            m_labelFTypeDefenseNew.text = string.Format("{0}", m_tStateNew.nFTypeDefense);
            m_labelElementDefenseNew.text = string.Format("{0}", m_tStateNew.nElementDefense);
        }
    }

    //튜토리얼 스테이지
    //
    public void InitTurorialStage_1001()
    {
        m_n64GetTutorialStartTick = MainApp.instance.GamePlayer.GetTickTime();

        m_btnLeft.visible = false;
        m_sprFormationBG.visible = false;
        m_labelFormationStatic.visible = false;
        m_labelFormation.visible = false;
        m_btnRight.visible = false;
        m_btnBattle.visible = false;

        m_bStartBattle = false;

        AudioManager.instance.PlayBgm("music_battle1");

        m_tStageData = SpecManager.Instance.GetSpec_Stage(1001);

        m_labelStageName1.text = SpecManager.Instance.GetText_Value( m_tStageData.strTitleTextID );
        m_labelStageName2.text = SpecManager.Instance.GetText_Value( m_tStageData.strTitleTextID );

        for( int i = 0; i < 9; ++i )
        {
            if( m_tStageData.nSpawnIDList[ i ] != 0 )
            {
                SPEC_SPAWN      spwanSpec = SpecManager.Instance.GetSpec_Spawn( m_tStageData.nSpawnIDList[ i ] );

                if( spwanSpec != null && spwanSpec.nSpawnID != 0 )
                {
                    STRUCT_CARDDATA     cardData = new STRUCT_CARDDATA();
                    cardData.SetHero(SpecManager.Instance.GetSpec_Hero(spwanSpec.nHeroID));
                    if (cardData.specHero != null && cardData.specHero.nHeroID != 0)
                    {
                        cardData.nCardUID = 1;
                        cardData.nNPCCardLevel = m_tStageData.nSpawnLevel;

                        m_layerEnemy[i].visible = false;
                        m_layerEnemy[i].initHeroLayer(cardData);
                        m_layerEnemy[i].SetReverse( true );

                        for( int itemCount = 0; itemCount < 6; itemCount++ )
                        {
                            cardData.specItem[ itemCount ] = SpecManager.Instance.GetSpec_Item( spwanSpec.nItemID[ itemCount ] );
                        }
                    }
                }
            }
        }

        for(int i = 0; i < m_layerHero.Length; i++ )
        {
            SPEC_SPAWN      spwanSpec = SpecManager.Instance.GetSpec_Spawn(1001 + i);

            if( spwanSpec != null && spwanSpec.nSpawnID != 0 )
            {
                STRUCT_CARDDATA     cardData = new STRUCT_CARDDATA();
                cardData.SetHero(SpecManager.Instance.GetSpec_Hero(spwanSpec.nHeroID));
                if (cardData.specHero != null && cardData.specHero.nHeroID != 0)
                {
                    cardData.nCardUID = 1;
                    cardData.nNPCCardLevel = m_tStageData.nSpawnLevel;

                    m_layerHero[i].visible = false;
                    m_layerHero[i].initHeroLayer(cardData);

                    for( int itemCount = 0; itemCount < 6; itemCount++ )
                    {
                        cardData.specItem[ itemCount ] = SpecManager.Instance.GetSpec_Item( spwanSpec.nItemID[ itemCount ] );
                    }
                }
            }
        }
    }

    //튜토리얼 스테이지
    //
    public void InitTurorialStage_1002()
    {
        m_n64GetTutorialStartTick = MainApp.instance.GamePlayer.GetTickTime();

        m_btnLeft.visible = false;
        m_sprFormationBG.visible = false;
        m_labelFormationStatic.visible = false;
        m_labelFormation.visible = false;
        m_btnRight.visible = false;
        m_btnBattle.visible = false;

        m_bStartBattle = false;

        AudioManager.instance.PlayBgm("music_battle1");

        m_tStageData = SpecManager.Instance.GetSpec_Stage(1002);

        m_labelStageName1.text = SpecManager.Instance.GetText_Value( m_tStageData.strTitleTextID );
        m_labelStageName2.text = SpecManager.Instance.GetText_Value( m_tStageData.strTitleTextID );

        for( int i = 0; i < 9; ++i )
        {
            if( m_tStageData.nSpawnIDList[ i ] != 0 )
            {
                SPEC_SPAWN      spwanSpec = SpecManager.Instance.GetSpec_Spawn( m_tStageData.nSpawnIDList[ i ] );

                if( spwanSpec != null && spwanSpec.nSpawnID != 0 )
                {
                    STRUCT_CARDDATA     cardData = new STRUCT_CARDDATA();
                    cardData.SetHero(SpecManager.Instance.GetSpec_Hero(spwanSpec.nHeroID));
                    if (cardData.specHero != null && cardData.specHero.nHeroID != 0)
                    {
                        cardData.nCardUID = 1;
                        cardData.nNPCCardLevel = m_tStageData.nSpawnLevel;

                        m_layerEnemy[i].visible = false;
                        m_layerEnemy[i].initHeroLayer(cardData);
                        m_layerEnemy[i].SetReverse( true );

                        for( int itemCount = 0; itemCount < 6; itemCount++ )
                        {
                            cardData.specItem[ itemCount ] = SpecManager.Instance.GetSpec_Item( spwanSpec.nItemID[ itemCount ] );
                        }
                    }
                }
            }
        }

        for(int i = 0; i < m_layerHero.Length; i++ )
        {
            SPEC_SPAWN      spwanSpec = SpecManager.Instance.GetSpec_Spawn(1001 + i);

            if( spwanSpec != null && spwanSpec.nSpawnID != 0 )
            {
                STRUCT_CARDDATA     cardData = new STRUCT_CARDDATA();
                cardData.SetHero(SpecManager.Instance.GetSpec_Hero(spwanSpec.nHeroID));
                if (cardData.specHero != null && cardData.specHero.nHeroID != 0)
                {
                    cardData.nCardUID = 1;
                    cardData.nNPCCardLevel = m_tStageData.nSpawnLevel;

                    m_layerHero[i].visible = false;
                    m_layerHero[i].initHeroLayer(cardData);

                    for( int itemCount = 0; itemCount < 6; itemCount++ )
                    {
                        cardData.specItem[ itemCount ] = SpecManager.Instance.GetSpec_Item( spwanSpec.nItemID[ itemCount ] );
                    }
                }
            }
        }
    }

    //튜토리얼 스테이지
    //
    public void InitTurorialStage_1003()
    {
        m_n64GetTutorialStartTick = MainApp.instance.GamePlayer.GetTickTime();

        m_btnLeft.visible = false;
        m_sprFormationBG.visible = false;
        m_labelFormationStatic.visible = false;
        m_labelFormation.visible = false;
        m_btnRight.visible = false;
        m_btnBattle.visible = true;

        m_bStartBattle = false;

        AudioManager.instance.PlayBgm("music_battle1");

        m_tStageData = SpecManager.Instance.GetSpec_Stage(1003);

        m_labelStageName1.text = SpecManager.Instance.GetText_Value( m_tStageData.strTitleTextID );
        m_labelStageName2.text = SpecManager.Instance.GetText_Value( m_tStageData.strTitleTextID );

        for( int i = 0; i < 9; ++i )
        {
            if( m_tStageData.nSpawnIDList[ i ] != 0 )
            {
                SPEC_SPAWN      spwanSpec = SpecManager.Instance.GetSpec_Spawn( m_tStageData.nSpawnIDList[ i ] );

                if( spwanSpec != null && spwanSpec.nSpawnID != 0 )
                {
                    STRUCT_CARDDATA     cardData = new STRUCT_CARDDATA();
                    cardData.SetHero(SpecManager.Instance.GetSpec_Hero(spwanSpec.nHeroID));
                    if (cardData.specHero != null && cardData.specHero.nHeroID != 0)
                    {
                        cardData.nCardUID = 1;
                        cardData.nNPCCardLevel = m_tStageData.nSpawnLevel;

                        m_layerEnemy[i].visible = true;
                        m_layerEnemy[i].initHeroLayer(cardData);
                        m_layerEnemy[i].SetReverse( true );

                        for( int itemCount = 0; itemCount < 6; itemCount++ )
                        {
                            cardData.specItem[ itemCount ] = SpecManager.Instance.GetSpec_Item( spwanSpec.nItemID[ itemCount ] );
                        }
                    }
                }
            }
        }

        for(int i = 0; i < m_layerHero.Length; i++ )
        {
            SPEC_SPAWN      spwanSpec = SpecManager.Instance.GetSpec_Spawn(1010 + i);

            if( spwanSpec != null && spwanSpec.nSpawnID != 0 )
            {
                STRUCT_CARDDATA     cardData = new STRUCT_CARDDATA();
                cardData.SetHero(SpecManager.Instance.GetSpec_Hero(spwanSpec.nHeroID));
                if (cardData.specHero != null && cardData.specHero.nHeroID != 0)
                {
                    cardData.nCardUID = 1;
                    cardData.nNPCCardLevel = m_tStageData.nSpawnLevel;

                    m_layerHero[i].visible = true;
                    m_layerHero[i].initHeroLayer(cardData);

                    for( int itemCount = 0; itemCount < 6; itemCount++ )
                    {
                        cardData.specItem[ itemCount ] = SpecManager.Instance.GetSpec_Item( spwanSpec.nItemID[ itemCount ] );
                    }
                }
            }
        }
    }

    //튜토리얼 스테이지
    //
    public void InitTurorialStage_1004()
    {
        m_n64GetTutorialStartTick = MainApp.instance.GamePlayer.GetTickTime();

        m_btnLeft.visible = false;
        m_sprFormationBG.visible = false;
        m_labelFormationStatic.visible = false;
        m_labelFormation.visible = false;
        m_btnRight.visible = false;
        m_btnBattle.visible = true;

        m_bStartBattle = false;

        AudioManager.instance.PlayBgm("music_battle1");

        m_tStageData = SpecManager.Instance.GetSpec_Stage(1004);

        m_labelStageName1.text = SpecManager.Instance.GetText_Value( m_tStageData.strTitleTextID );
        m_labelStageName2.text = SpecManager.Instance.GetText_Value( m_tStageData.strTitleTextID );

        for( int i = 0; i < 9; ++i )
        {
            if( m_tStageData.nSpawnIDList[ i ] != 0 )
            {
                SPEC_SPAWN      spwanSpec = SpecManager.Instance.GetSpec_Spawn( m_tStageData.nSpawnIDList[ i ] );

                if( spwanSpec != null && spwanSpec.nSpawnID != 0 )
                {
                    STRUCT_CARDDATA     cardData = new STRUCT_CARDDATA();
                    cardData.SetHero(SpecManager.Instance.GetSpec_Hero(spwanSpec.nHeroID));
                    if (cardData.specHero != null && cardData.specHero.nHeroID != 0)
                    {
                        cardData.nCardUID = 1;
                        cardData.nNPCCardLevel = m_tStageData.nSpawnLevel;

                        m_layerEnemy[i].visible = true;
                        m_layerEnemy[i].initHeroLayer(cardData);
                        m_layerEnemy[i].SetReverse( true );

                        for( int itemCount = 0; itemCount < 6; itemCount++ )
                        {
                            cardData.specItem[ itemCount ] = SpecManager.Instance.GetSpec_Item( spwanSpec.nItemID[ itemCount ] );
                        }
                    }
                }
            }
        }

        for(int i = 0; i < m_layerHero.Length; i++ )
        {
            SPEC_SPAWN      spwanSpec = SpecManager.Instance.GetSpec_Spawn(1019 + i);

            if( spwanSpec != null && spwanSpec.nSpawnID != 0 )
            {
                STRUCT_CARDDATA     cardData = new STRUCT_CARDDATA();
                cardData.SetHero(SpecManager.Instance.GetSpec_Hero(spwanSpec.nHeroID));
                if (cardData.specHero != null && cardData.specHero.nHeroID != 0)
                {
                    cardData.nCardUID = 1;
                    cardData.nNPCCardLevel = m_tStageData.nSpawnLevel;

                    m_layerHero[i].visible = true;
                    m_layerHero[i].initHeroLayer(cardData);

                    for( int itemCount = 0; itemCount < 6; itemCount++ )
                    {
                        cardData.specItem[ itemCount ] = SpecManager.Instance.GetSpec_Item( spwanSpec.nItemID[ itemCount ] );
                    }
                }
            }
        }
    }

    //전투 시작 준비
    //
    public bool InitBattleData()
    {
        if (m_tStageData.nStageID == 2001)
        {
            STRUCT_CARDDATA[] tEnemyCardData = new STRUCT_CARDDATA[9];

            for (int i = 0; i < m_layerEnemy.Length; i++)
            {
                tEnemyCardData[i] = new STRUCT_CARDDATA();

                if (m_layerEnemy[i] != null && m_layerEnemy[i].tCardData != null)
                {
                    tEnemyCardData[i] = m_layerEnemy[i].tCardData;
                }
            }

            //패시브 체크를 위해 잠시 visible을 true로 설정
            m_layerEnemyStateBoard.visible = true;
            m_layerEnemyStateBoard.SetFormationState(tEnemyCardData);
            m_layerEnemyStateBoard.visible = false;
        }

        long n64CurrentTick = MainApp.instance.GamePlayer.GetTickTime();

        for (int i = 0; i < m_layerHero.Length; i++)
        {
            if (m_layerHero[i].visible == true)
            {
                m_layerHero[i].InitBattleData(n64CurrentTick, i, 0, m_layerFormationStateBoard.tTeamBuffData[i], MainApp.instance.GamePlayer.tChallengeData);
            }

            if (m_layerEnemy[i].visible == true)
            {
                if (m_tStageData.nStageID == 2001)
                {
                    m_layerEnemy[i].InitBattleData(n64CurrentTick, i, 0, m_layerEnemyStateBoard.tTeamBuffData[i], MainApp.instance.GamePlayer.GetBattleUserChallengeData());
                }
                else
                {
                    m_layerEnemy[i].InitBattleData(n64CurrentTick, i, m_tStageData.nSpawnLevel);
                }
            }
        }

        return false;
    }

    //타겟 찾는 함수
    public int GetAttackTarget( int nIndex, int nEnemyFlag )
    {
        int nTargetIndex = -1;
        
        if ( nEnemyFlag == 0)
        {
            for (int i = 0; i < 9; i++)
            {
                //공격할 대상자는 같은 가로열에 살아있는 몬스터를 선택
                int nTempIndex = ((nIndex / 3) * 3 + i) % 9;

                if (m_layerEnemy[nTempIndex].visible == true)
                {
                    nTargetIndex = nTempIndex;
                    break;
                }
                else
                {
                    continue;
                }
            }
        }
        else
        {
            for (int i = 0; i < 9; i++)
            {
                //공격할 대상자는 같은 가로열에 살아있는 몬스터를 선택
                int nTempIndex = ((nIndex / 3) * 3 + i) % 9;

                if (m_layerHero[nTempIndex].visible == true)
                {
                    nTargetIndex = nTempIndex;
                    break;
                }
                else
                {
                    continue;
                }
            }
        }

        return nTargetIndex;
    }

    //카드 이동
    //
    private void OnHeroDrag()
    {
        if(m_obj == null)
        { 
            return;
        }

        if(UnityEngine.Application.platform == RuntimePlatform.Android)
        {
            if( m_fStartValueX == 0f && m_fStartValueY == 0f )
            {
                m_fStartValueX = Input.mousePosition.x;
                m_fStartValueY = Input.mousePosition.y;
            }

            if (UnityEngine.Input.touchCount > 0 && (UnityEngine.Input.GetTouch(0).phase == TouchPhase.Moved || UnityEngine.Input.GetTouch(0).phase == TouchPhase.Stationary))
            {
                Vector2 start = UnityEngine.Input.GetTouch(0).position;

                m_fMoveValueX = start.x - m_fStartValueX;
                m_fMoveValueY = start.y - m_fStartValueY;

                m_fStartValueX = start.x;
                m_fStartValueY = start.y;

                m_obj.SetPosition(m_obj.position.x + m_fMoveValueX, m_obj.position.y + m_fMoveValueY);
            }
            else
            {
                m_fStartValueX = 0f;
                m_fStartValueY = 0f;
                OnUnClickedObject();
            }
        }
        else
        {
            if (m_fStartValueX == 0f && m_fStartValueY == 0f)
            {
                m_fStartValueX = Input.mousePosition.x;
                m_fStartValueY = Input.mousePosition.y;
            }

            if (Input.GetMouseButton(0))
            {
                m_fMoveValueX = Input.mousePosition.x - m_fStartValueX;
                m_fMoveValueY = Input.mousePosition.y - m_fStartValueY;
                m_fStartValueX = Input.mousePosition.x;
                m_fStartValueY = Input.mousePosition.y;

                m_obj.SetPosition(m_obj.position.x + m_fMoveValueX, m_obj.position.y + m_fMoveValueY);
            }
            else
            {
                m_fStartValueX = 0f;
                m_fStartValueY = 0f;
                OnUnClickedObject();
            }
        }
    }

    //캐릭터 위치 변경 클릭
    //
    public void  OnClickedObject( UILayerHero obj  )
    {
        if( obj == null || obj.tCardData == null || obj.tCardData.nCardUID == 0 )
        {
            return;
        }

        m_obj = obj;

        m_fOldObjPostionX = m_obj.position.x;
        m_fOldObjPostionY = m_obj.position.y;
        m_bClickFlag = false;

        for( int i = 0; i < m_layerHero.Length; i++ )
        {
            if( m_layerHero[ i ].tCardData != null )
            {
                if(m_obj.tCardData.nCardUID == m_layerHero[ i ].tCardData.nCardUID )
                {
                    m_nObjIndex = i;
                }
            }
        }
    }

    //캐릭터 위치 변경 클릭가능 여부 반환
    //
    public bool OnClickedAble()
    {
        return m_bClickFlag;
    }

    //캐릭터 위치 변경 클릭 해제
    //
    public void OnUnClickedObject()
    {
        float fNewPosX = m_obj.position.x;
        float fNewPosY = m_obj.position.y;
        float fGapX = 0f;
        float fGapY = 0f;

        if (fNewPosX > m_fOldObjPostionX)
        {
            fGapX = Mathf.Floor((fNewPosX - m_fOldObjPostionX + 65) / 180);
        }
        else
        {
            fGapX = Mathf.Floor((m_fOldObjPostionX - fNewPosX + 65)/180);
        }

        fGapY = Mathf.Floor((fNewPosY - m_fOldObjPostionY + 125)/230);

        if (m_obj.position.x > 720 || m_obj.position.x < 10 || m_obj.position.y > 950 || m_obj.position.y < 10)
        {
            m_obj.SetPosition(m_fOldObjPostionX, m_fOldObjPostionY);

            m_fOldObjPostionX = 0;
            m_fOldObjPostionY = 0;
            m_nObjIndex = 0;
            m_bClickFlag = true;
            m_obj = null;

            return;
        }

        Debug.Log("gapx:" + fGapX + "gapy" + fGapY);

        float fChangeX = 0f;
        float fChangeY = 0f;

        if (fNewPosX > m_fOldObjPostionX)
        {
            fChangeX = m_fOldObjPostionX + fGapX * 180;
        }
        else
        {
            fChangeX = m_fOldObjPostionX - fGapX * 180;
        }
            
        fChangeY = m_fOldObjPostionY + fGapY * 230;

        if (fChangeX < 10 || fChangeX > 720)
        {
            fChangeX = m_fOldObjPostionX;
        }

        if (fChangeY <= 0 || fChangeY > 680)
        {
            fChangeY = m_fOldObjPostionY;
        }
            
        int nAddIndex = -((int)Mathf.Floor((fChangeX - m_fOldObjPostionX + 115)/m_fHeroGapX) + (int)Mathf.Floor((fChangeY - m_fOldObjPostionY + 125)/m_fHeroGapY) * 3);
        Debug.Log("addindex : " + nAddIndex + " oldIndex : " + m_nObjIndex);

        if (nAddIndex + m_nObjIndex != m_nObjIndex)
        {
            STRUCT_CARDDATA tCardData = m_layerHero[nAddIndex + m_nObjIndex].tCardData;

            m_layerHero[nAddIndex + m_nObjIndex].initHeroLayer(m_layerHero[m_nObjIndex].tCardData, 99, nAddIndex + m_nObjIndex + 1);
            m_layerHero[nAddIndex + m_nObjIndex].SetDragFlag(true);

            m_layerHero[m_nObjIndex].initHeroLayer(tCardData, 99, m_nObjIndex + 1);

            if (tCardData != null && tCardData.nUserUID != 0)
            {
                m_layerHero[m_nObjIndex].SetDragFlag(true);
            }
            else
            {
                m_layerHero[m_nObjIndex].SetDragFlag(false);
            }
				
            m_layerHero[m_nObjIndex].SetPosition(m_fOldObjPostionX, m_fOldObjPostionY);

            int nDestinateIndex = nAddIndex + m_nObjIndex + 1;
            int nCardUID = m_layerHero[nAddIndex + m_nObjIndex].tCardData.nCardUID;
            int nOldIndex = -1;

            for (int i = 0; i < MainApp.instance.GamePlayer.nBattleFormationList.Length; i++)
            {
                if (MainApp.instance.GamePlayer.nBattleFormationList[i] == nCardUID)
                {
                    nOldIndex = i;
                    break;
                }
            }

            if (nOldIndex != -1)
            {
                //현재 위치에 이미 캐릭터가 있을경우 위치 교환
                int nChangeCardUID = MainApp.instance.GamePlayer.nBattleFormationList[nDestinateIndex - 1];
                MainApp.instance.GamePlayer.nBattleFormationList[nDestinateIndex - 1] = nCardUID;
                MainApp.instance.GamePlayer.nBattleFormationList[nOldIndex] = nChangeCardUID;
            }
            else
            {
                if (MainApp.instance.GamePlayer.IsFriendCard(MainApp.instance.GamePlayer.nBattleFormationList[nDestinateIndex - 1]) == false)
                {
                    MainApp.instance.GamePlayer.nBattleFormationList[nDestinateIndex - 1] = nCardUID;
                }
            }
        }
        else
        {
            if (Mathf.Abs(m_fOldObjPostionX - fNewPosX) < 30 && Mathf.Abs(m_fOldObjPostionY - fNewPosY) < 30)
            {
                m_obj.OnBattleMainClickedEvent();
            }

            m_obj.SetPosition(m_fOldObjPostionX, m_fOldObjPostionY);
        }

        m_fOldObjPostionX = 0;
        m_fOldObjPostionY = 0;
        m_nObjIndex = 0;
        m_bClickFlag = true;
        m_obj = null;
    }
    
    public void SkillHero(int i)
    {
        int nTotalDamage = 0;

        //스킬 사용자
        //
        bool bSkillReady = true;

        //스킬사용이 가능
        //
        if (bSkillReady)
        {
            //일반공격 사용 가능
            //
            bool bFlag = true;

            int nSkillResult = 0;

            //공격 대상
            //
            int nIndex = GetAttackTarget(i, 0);

            if (nIndex == -1)
            {
                return;
            }

            bool bUseSkillFlag = true;

            if (bUseSkillFlag)
            {
                nSkillResult = HeroUseSkill(i);
                m_layerHero[i].OnPlayAnimation(2);

                if (i % 3 == 2)
                {
                    m_layerHero[i].CreateUserSKillLabel(SpecManager.Instance.GetText_Value(m_layerHero[i].tCardData.specSkill.strSkillTitleText), "ffffff", 1);
                }
                else
                {
                    m_layerHero[i].CreateUserSKillLabel(SpecManager.Instance.GetText_Value(m_layerHero[i].tCardData.specSkill.strSkillTitleText), "ffffff", 0);
                }

                if (nSkillResult != 1 && m_layerHero[i].tCardData.specSkill.nSkillBasicAttack == 0)
                {
                    bFlag = false;
                }
            }

            if( bFlag )
            {
                SortedList<int, int> FightCodeAttackList = SpecManager.Instance.GetAttackList( nIndex, m_layerHero[ i ].GetFightCode() );
                bool bIsAggroSkill = m_layerEnemy[ nIndex ].GetBattleData().IsAggroSkill();        //도발 스킬을 가지고 있는지
                string strDebugString = string.Empty;
                bool[] FXFlag = new bool[3] { false,false,false };

                for(int attack = 0; attack < FightCodeAttackList.Count; attack++ )
                {
                    int nTargetIndex = FightCodeAttackList.Keys[ attack ];
                    int nDamageRatePercent = FightCodeAttackList[ nTargetIndex ];

                    if( m_layerEnemy[ nTargetIndex ].visible == true )
                    {
                        if (bIsAggroSkill == false || nTargetIndex == nIndex)
                        {
                            strDebugString += "공격 대상 : " + SpecManager.Instance.GetText_Value( m_layerEnemy[ nTargetIndex ].tCardData.specHero.strHeroTextID );
                            m_layerEnemy[ nTargetIndex ].m_labelDebug.text = SpecManager.Instance.GetText_Value(m_layerHero[ i ].tCardData.specHero.strHeroTextID) + "\n에게 공격 받음";
                        }

                        //스킬을 사용했을경우 스킬 타입별 처리
                        //
                        if (nSkillResult == 1)
                        {
                            if( m_layerHero[ i ].tCardData.specSkill.nSkillType == 3 )
                            {
                                if (nTargetIndex == nIndex)
                                {
                                    m_layerEnemy[ nTargetIndex ].BeDeBuffSkillTurnHero( m_layerHero[ i ].tCardData.specSkill.nSkillValue[ 0 ] );
                                }
                            }
                            else if( m_layerHero[ i ].tCardData.specSkill.nSkillType == 4 )
                            {
                                if( nTargetIndex == nIndex )
                                {
                                    m_layerHero[ i ].GetBattleData().nAttackPoint += m_layerEnemy[ nTargetIndex ].BeCurrentHpPercentDamegeSkill( m_layerHero[ i ].tCardData.specSkill.nSkillValue[ 0 ] );
                                }
                                else
                                {
                                    //도발 상태이상이 있을 경우 도발 스킬을 받지 않으므로 현재 타게팅 대상이 아닐경우 추가 계수로 데미지를 가함
                                    if ( bIsAggroSkill == false )
                                    {
                                        m_layerHero[ i ].GetBattleData().nAttackPoint += m_layerEnemy[ nTargetIndex ].BeCurrentHpPercentDamegeSkill( m_layerHero[ i ].tCardData.specSkill.nSkillValue[ 1 ] );
                                    }
                                }

                                if( m_layerEnemy[ nTargetIndex ].visible == false )
                                {
                                    m_layerHero[ i ].AddKillPoint( nTargetIndex );
                                }
                                else
                                {
                                    m_layerHero[ i ].AddAssistPoint( nTargetIndex );
                                }
                            }
                            else if (m_layerHero[i].tCardData.specSkill.nSkillType == 9)
                            {
                                if (nTargetIndex == nIndex || bIsAggroSkill == false)
                                {
                                    m_layerEnemy[ nTargetIndex ].BeAddDamageSkillHitHero(m_layerHero[i].GetBattleData(), nDamageRatePercent, m_layerHero[i].tCardData.specSkill);

                                    if( m_layerEnemy[ nTargetIndex ].visible == false )
                                    {
                                        m_layerHero[ i ].AddKillPoint( nTargetIndex );
                                    }
                                    else
                                    {
                                        m_layerHero[ i ].AddAssistPoint( nTargetIndex );
                                    }
                                }
                            }
                            else if (m_layerHero[i].tCardData.specSkill.nSkillType == 10)
                            {
                                if (nTargetIndex == nIndex || bIsAggroSkill == false)
                                {
                                    m_layerEnemy[ nTargetIndex ].BePercentDamageAddSkillHitHero(m_layerHero[i].GetBattleData(), nDamageRatePercent, m_layerHero[i].tCardData.specSkill);

                                    if( m_layerEnemy[ nTargetIndex ].visible == false )
                                    {
                                        m_layerHero[ i ].AddKillPoint( nTargetIndex );
                                    }
                                    else
                                    {
                                        m_layerHero[ i ].AddAssistPoint( nTargetIndex );
                                    }
                                }
                            }
                            else if (m_layerHero[i].tCardData.specSkill.nSkillType == 13)
                            {
                                if (nTargetIndex == nIndex || bIsAggroSkill == false)
                                {
                                    m_layerEnemy[ nTargetIndex ].BePercentDamageAddSkillHitHero(m_layerHero[i].GetBattleData(), nDamageRatePercent, m_layerHero[i].tCardData.specSkill);

                                    if( m_layerEnemy[ nTargetIndex ].visible == false )
                                    {
                                        m_layerHero[ i ].AddKillPoint( nTargetIndex );
                                    }
                                    else
                                    {
                                        m_layerHero[ i ].AddAssistPoint( nTargetIndex );
                                    }
                                }
                            }

                            //스킬 이펙트가 1개라도 있을 경우 이펙트 재생
                            //
                            for (int j = 0; j < 3; j++)
                            {
                                if (m_layerHero[i].tCardData.specSkill.nEffectType[j] == 1)
                                {
                                    if (FXFlag[j] == false)
                                    {
                                        m_layerHero[i].PlayFX(m_layerHero[i].tCardData.specSkill.strSkillEffect[j], m_layerHero[i].tCardData.specSkill.nEffectPositionX[j], m_layerHero[i].tCardData.specSkill.nEffectPositionY[j], true);
                                        FXFlag[j] = true;
                                    }
                                }
                                else if (m_layerHero[i].tCardData.specSkill.nEffectType[j] == 2)
                                {
                                    DGDEFINE.LOG("스킬 이펙트 재생타입 오류.. 이곳을 타면 안됩니다.");
                                }
                                else if (m_layerHero[i].tCardData.specSkill.nEffectType[j] == 3)
                                {
                                    DGDEFINE.LOG("스킬 이펙트 재생타입 오류.. 이곳을 타면 안됩니다.");
                                }
                                else if (m_layerHero[i].tCardData.specSkill.nEffectType[j] == 4)
                                {
                                    if (FXFlag[j] == false)
                                    {
                                        Singleton<DGFXManager>.Instance.PlayFX(m_layerHero[i].tCardData.specSkill.strSkillEffect[0], new Vector2(m_fHeroFormationCenter - m_layerHero[i].tCardData.specSkill.nEffectPositionX[0], 540f + m_layerHero[i].tCardData.specSkill.nEffectPositionY[0]), true);
                                        FXFlag[j] = true;
                                    }
                                }
                                else if (m_layerHero[i].tCardData.specSkill.nEffectType[j] == 5)
                                {
                                    if (FXFlag[j] == false && nTargetIndex == nIndex)
                                    {
                                        m_layerEnemy[nTargetIndex].PlayFX(m_layerHero[i].tCardData.specSkill.strSkillEffect[j], m_layerHero[i].tCardData.specSkill.nEffectPositionX[j], m_layerHero[i].tCardData.specSkill.nEffectPositionY[j], false);
                                        FXFlag[j] = true;
                                    }
                                }
                                else if (m_layerHero[i].tCardData.specSkill.nEffectType[j] == 6)
                                {
                                    m_layerEnemy[nTargetIndex].PlayFX(m_layerHero[i].tCardData.specSkill.strSkillEffect[j], m_layerHero[i].tCardData.specSkill.nEffectPositionX[j], m_layerHero[i].tCardData.specSkill.nEffectPositionY[j], false);
                                    FXFlag[j] = true;
                                }
                                else if (m_layerHero[i].tCardData.specSkill.nEffectType[j] == 7)
                                {
                                    if (FXFlag[j] == false)
                                    {
                                        Singleton<DGFXManager>.Instance.PlayFX(m_layerHero[i].tCardData.specSkill.strSkillEffect[j], new Vector2(m_fEnemyFormationCenter + m_layerHero[i].tCardData.specSkill.nEffectPositionX[j], 540f + m_layerHero[i].tCardData.specSkill.nEffectPositionY[j]), false);
                                        FXFlag[j] = true;
                                    }
                                }
                            }

                            if( m_layerHero[ i ].tCardData.specSkill.nSkillBasicAttack == 1 )
                            {
                                if( nTargetIndex == nIndex || bIsAggroSkill == false )
                                {
                                    int nDamage = m_layerEnemy[ nTargetIndex ].BeHitHero( m_layerHero[ i ].GetBattleData(), nDamageRatePercent, m_layerHero[ i ].tCardData.specHero.strHitEffect, m_layerHero[ i ].tCardData.specHero.nHitEffectPositionX, m_layerHero[ i ].tCardData.specHero.nHitEffectPositionY, false );

                                    if (m_layerEnemy[nTargetIndex].visible == false)
                                    {
                                        m_layerHero[ i ].AddKillPoint( nTargetIndex );
                                    }
                                    else
                                    {
                                        m_layerHero[ i ].AddAssistPoint( nTargetIndex );
                                    }

                                    int nReflectionRate = m_layerEnemy[ nTargetIndex ].GetBattleData().GetReflectionRate();

                                    if (nReflectionRate > 0)
                                    {
                                        m_layerHero[ i ].BeHitHeroAbsoluteValue( ( nDamage * nReflectionRate ) / 100 );
                                        m_layerHero[ i ].PlayFX( "skill26_effect_hit_1" ,0,0);

                                        if (m_layerHero[ i ].visible == false)
                                        {
                                            m_layerEnemy[ nTargetIndex ].AddKillPoint( i );
                                        }
                                        else
                                        {
                                            m_layerEnemy[ nTargetIndex ].AddAssistPoint( i );
                                        }
                                    }

                                    AudioManager.instance.PlaySfx(m_layerHero[i].tCardData.specHero.strHitSound);

                                    nTotalDamage += nDamage;
                                }
                            }
                        }
                    }
                }

                if (nSkillResult == 1 && m_layerHero[i].tCardData.specSkill.nSkillType == 16 && m_layerHero[i].visible == true)
                {
                    int nValue = m_layerHero[i].AddHeal(nTotalDamage * m_layerHero[i].tCardData.specSkill.nSkillValue[0] / 100);
                    m_layerHero[i].GetBattleData().nHealValue += nValue;
                }

                m_layerHero[ i ].m_labelDebug.text = strDebugString;
                m_layerHero[ i ].m_labelDebug = DGUTIL.StringSetSize( m_layerHero[ i ].m_labelDebug, 280 );
            }

            m_layerHero[i].OnHeroUserSkillClickReset();
        }
    }

    public void Update()
    {
#if UNITY_ANDROID || UNITY_IPHONE || UNITY_EDITOR || UNITY_MAC
        if (UnityEngine.Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyUp(KeyCode.Escape) && parent is GLUIColorLayer)
            {
                GLUIColorLayer aLayer = parent as GLUIColorLayer;

                for (int i = 0; i < aLayer.childrenCount; i++)
                {
                    if (aLayer.ChildAt(i).visible == false)
                    {
                        continue;
                    }

                    if (this.transform.position.z > aLayer.ChildAt(i).transform.position.z)
                    {
                        return;
                    }
                }

                OnPauseClicked(null, null);
                AudioManager.instance.PlaySfx("btn_common_2");
            }
        }
        else if(UnityEngine.Application.platform != RuntimePlatform.IPhonePlayer)
        {
            if (Input.GetKeyUp(KeyCode.Backspace) && parent is GLUIColorLayer)
            {
                GLUIColorLayer aLayer = parent as GLUIColorLayer;

                for (int i = 0; i < aLayer.childrenCount; i++)
                {
                    if (aLayer.ChildAt(i).visible == false)
                    {
                        continue;
                    }

                    if (this.transform.position.z > aLayer.ChildAt(i).transform.position.z)
                    {
                        return;
                    }
                }

                OnPauseClicked(null, null);
                AudioManager.instance.PlaySfx("btn_common_2");
            }
        }
#endif
        if( m_bChangeHero == true )
        {
            OnHeroDrag();
            return;
        }

        if (m_bPause == true)
        {
            return;
        }

        if (m_xFightAni.GetFinalAnimationFlag() == 2)
        {
            StartBattle();
            return;
        }

        if (m_n64EndTick > 0 && m_n64EndTick < MainApp.instance.GamePlayer.GetTickTime())
        {
            //스테이지 클리어
            if (m_nEndFlag == 1)
            {
				m_nEndFlag = 3;

                //모바일 진동
                //
				if(Singleton<ConfigManager>.Instance.GetVibrate() != "0")
				{
					Handheld.Vibrate();
				}
				Screen.sleepTimeout = SleepTimeout.SystemSetting;

                HEROStageClearCommand HEROStageClearCommand = new HEROStageClearCommand();
                HEROStageClearCommand.SetClearStage(m_tStageData.nStageID, m_nClearGrade, MainApp.instance.GamePlayer.tCurrentBattleFriend.tUserData.nUserUID, 0);
                HEROStageClearCommand.Completed += new EventHandler(this.OnHEROStageClearCommandCompleted);
                HEROStageClearCommand.Send();      
            }
            //스테이지 실패
            //
            else if (m_nEndFlag == 2)
            {
                //모바일 진동
                //
				if(Singleton<ConfigManager>.Instance.GetVibrate() != "0")
				{
					Handheld.Vibrate();
				}
				Screen.sleepTimeout = SleepTimeout.SystemSetting;

                //nEndFlag 3은 중복코드 방지 바로 결과창 오픈
				m_nEndFlag = 3;
                UIBattleResult aResult = UIBattleResult.Create();
                aResult.InitBattleResuit(false, null, -1, false, m_layerHero, m_layerEnemy);
				aResult.Closed += new EventHandler(this.OnBattleResultClose);
				aResult.Open();

                Singleton<ConfigManager>.Instance.SetAutoFlag(m_btnAuto.selected.ToString());

                if (m_tStageData.nStageType == 3)
                {
                    HEROChallengeAddQuestCommand command = new HEROChallengeAddQuestCommand();
                    command.Send();
                }
            }
            else if (m_nEndFlag == 4)
            {
                //모바일 진동
                //
                if (Singleton<ConfigManager>.Instance.GetVibrate() != "0")
                {
                    Handheld.Vibrate();
                }

                Screen.sleepTimeout = SleepTimeout.SystemSetting;

                string deckList = string.Empty;

                for (int i = 0; i < m_layerHero.Length; i++)
                {
                    int nCardUID = 0;

                    if (m_layerHero[i].tCardData != null)
                    {
                        nCardUID = m_layerHero[i].tCardData.nCardUID;
                    }

                    deckList = string.Format("{0}{1};", deckList, nCardUID);
                }

                m_nEndFlag = 3;
                HEROLeagueBattleEndCommand command = new HEROLeagueBattleEndCommand();
                command.nBattleUserUID = MainApp.instance.GamePlayer.GetLeageBattlUID();
                command.nWinFlag = 1;
                command.strLeagueDeckList = deckList;
                command.Completed += new EventHandler(this.OnHEROLeagueBattleEndCommand_Completed);
                command.Send();
            }
            else if (m_nEndFlag == 5)
            {
                //모바일 진동
                //
                if (Singleton<ConfigManager>.Instance.GetVibrate() != "0")
                {
                    Handheld.Vibrate();
                }

                Screen.sleepTimeout = SleepTimeout.SystemSetting;

                string deckList = string.Empty;

                for (int i = 0; i < m_layerHero.Length; i++)
                {
                    int nCardUID = 0;

                    if (m_layerHero[i].tCardData != null)
                    {
                        nCardUID = m_layerHero[i].tCardData.nCardUID;
                    }

                    deckList = string.Format("{0}{1};", deckList, nCardUID);
                }

                m_nEndFlag = 3;
                HEROLeagueBattleEndCommand command = new HEROLeagueBattleEndCommand();
                command.nBattleUserUID = MainApp.instance.GamePlayer.GetLeageBattlUID();
                command.nWinFlag = 0;
                command.strLeagueDeckList = deckList;
                command.Completed += new EventHandler(this.OnHEROLeagueBattleEndCommand_Completed);
                command.Send();
            }
        }

        if (m_bStartBattle == true)
        {
            int nEnemyCount = 0;
            int nHeroCount = 0;

            for (int i = 0; i < 9; i++)
            {
                if (m_layerHero[i].visible == true)
                {
                    int nTotalDamage = 0;

                    //공격 가능 대상자인지 체크
                    //
                    bool bFlag = m_layerHero[i].IsAbleAttack();

                    nHeroCount++;

                    if (bFlag == true)
                    {
                        //일반공격 사용 가능
                        //
                        bool bSkillFlag = true;

                        int nSkillResult = 0;

                        //공격 대상
                        //
                        int nIndex = GetAttackTarget(i, 0);

                        if (nIndex == -1)
                        {
                            break;
                        }


                        //스킬 사용자
                        //
                        bool bSkillReady = false;

                        if (m_btnAuto.selected == true)
                        {
                            bSkillReady = m_layerHero[i].IsAbleSkill();
                        }

                        //스킬사용이 가능
                        //
                        if (bSkillReady == true)
                        {
                            nSkillResult = HeroUseSkill(i);
                            m_layerHero[i].OnPlayAnimation(2);

                            if (i % 3 == 2)
                            {
                                m_layerHero[i].CreateUserSKillLabel(SpecManager.Instance.GetText_Value(m_layerHero[i].tCardData.specSkill.strSkillTitleText), "ffffff", 1);
                            }
                            else
                            {
                                m_layerHero[i].CreateUserSKillLabel(SpecManager.Instance.GetText_Value(m_layerHero[i].tCardData.specSkill.strSkillTitleText), "ffffff", 0);
                            }

                            if (nSkillResult != 1 && m_layerHero[i].tCardData.specSkill.nSkillBasicAttack == 0)
                            {
                                bSkillFlag = false;
                            }
                        }

                        if (bSkillFlag == true)
                        {
                            SortedList<int,int> FightCodeAttackList = SpecManager.Instance.GetAttackList(nIndex, m_layerHero[ i ].GetFightCode());
                            bool bIsAggroSkill = m_layerEnemy[ nIndex ].GetBattleData().IsAggroSkill();        //도발 스킬을 가지고 있는지

                            string strDebugString = string.Empty;
                            bool[] FXFlag = new bool[3] { false,false,false };

                            for( int attack = 0; attack < FightCodeAttackList.Count; attack++ )
                            {
                                int nTargetIndex = FightCodeAttackList.Keys[ attack ];
                                int nDamageRatePercent = FightCodeAttackList[ nTargetIndex ];

                                if (m_layerEnemy[ nTargetIndex ].visible == true)
                                {
                                    if (bIsAggroSkill == false || nTargetIndex == nIndex)
                                    {
                                        strDebugString += "공격 대상 : " + SpecManager.Instance.GetText_Value(m_layerEnemy[ nTargetIndex ].tCardData.specHero.strHeroTextID);
                                        m_layerEnemy[ nTargetIndex ].m_labelDebug.text = SpecManager.Instance.GetText_Value(m_layerHero[i].tCardData.specHero.strHeroTextID) + "\n에게 공격 받음";
                                    }

                                    //스킬을 사용했을경우 스킬 타입별 처리
                                    //
                                    if (nSkillResult == 1)
                                    {
                                        if (m_layerHero[i].tCardData.specSkill.nSkillType == 3)
                                        {
                                            if (nTargetIndex == nIndex)
                                            {
                                                m_layerEnemy[nIndex].BeDeBuffSkillTurnHero(m_layerHero[i].tCardData.specSkill.nSkillValue[0]);
                                            }
                                        }
                                        else if (m_layerHero[i].tCardData.specSkill.nSkillType == 4)
                                        {
                                            if (nTargetIndex == nIndex)
                                            {
                                                m_layerHero[i].GetBattleData().nAttackPoint += m_layerEnemy[nTargetIndex].BeCurrentHpPercentDamegeSkill(m_layerHero[i].tCardData.specSkill.nSkillValue[0]);
                                            }
                                            else
                                            {
                                                //도발 상태이상이 있을 경우 도발 스킬을 받지 않으므로 현재 타게팅 대상이 아닐경우 추가 계수로 데미지를 가함
                                                if ( bIsAggroSkill == false )
                                                { 
                                                    m_layerHero[i].GetBattleData().nAttackPoint += m_layerEnemy[nTargetIndex].BeCurrentHpPercentDamegeSkill(m_layerHero[i].tCardData.specSkill.nSkillValue[1]);
                                                }
                                            }

                                            if (m_layerEnemy[nTargetIndex].visible == false)
                                            {
                                                m_layerHero[i].AddKillPoint(nTargetIndex);
                                            }
                                            else
                                            {
                                                m_layerHero[i].AddAssistPoint(nTargetIndex);
                                            }
                                        }
                                        else if (m_layerHero[i].tCardData.specSkill.nSkillType == 9)
                                        {
                                            if (nTargetIndex == nIndex || bIsAggroSkill == false)
                                            {
                                                m_layerEnemy[nTargetIndex].BeAddDamageSkillHitHero(m_layerHero[i].GetBattleData(), nDamageRatePercent, m_layerHero[i].tCardData.specSkill);

                                                if (m_layerEnemy[nTargetIndex].visible == false)
                                                {
                                                    m_layerHero[i].AddKillPoint(nTargetIndex);
                                                }
                                                else
                                                {
                                                    m_layerHero[i].AddAssistPoint(nTargetIndex);
                                                }
                                            }
                                        }
                                        else if (m_layerHero[i].tCardData.specSkill.nSkillType == 10)
                                        {
                                            if (nTargetIndex == nIndex || bIsAggroSkill == false)
                                            {
                                                m_layerEnemy[nTargetIndex].BePercentDamageAddSkillHitHero(m_layerHero[i].GetBattleData(), nDamageRatePercent, m_layerHero[i].tCardData.specSkill);

                                                if (m_layerEnemy[nTargetIndex].visible == false)
                                                {
                                                    m_layerHero[i].AddKillPoint(nTargetIndex);
                                                }
                                                else
                                                {
                                                    m_layerHero[i].AddAssistPoint(nTargetIndex);
                                                }
                                            }
                                        }
                                        else if (m_layerHero[i].tCardData.specSkill.nSkillType == 13)
                                        {
                                            if (nTargetIndex == nIndex || bIsAggroSkill == false)
                                            {
                                                m_layerEnemy[nTargetIndex].BePercentDamageAddSkillHitHero(m_layerHero[i].GetBattleData(), nDamageRatePercent, m_layerHero[i].tCardData.specSkill);

                                                if (m_layerEnemy[nTargetIndex].visible == false)
                                                {
                                                    m_layerHero[i].AddKillPoint(nTargetIndex);
                                                }
                                                else
                                                {
                                                    m_layerHero[i].AddAssistPoint(nTargetIndex);
                                                }
                                            }
                                        }

                                        //스킬 이펙트가 1개라도 있을 경우 이펙트 재생
                                        //
                                        for (int j = 0; j < 3; j++)
                                        {
                                            //스킬 이펙트에 캐릭터 위치에 이펙트 추가
                                            if (m_layerHero[i].tCardData.specSkill.nEffectType[j] == 1)
                                            {
                                                if (FXFlag[j] == false)
                                                {
                                                    m_layerHero[i].PlayFX(m_layerHero[i].tCardData.specSkill.strSkillEffect[j], m_layerHero[i].tCardData.specSkill.nEffectPositionX[j], m_layerHero[i].tCardData.specSkill.nEffectPositionY[j], true);
                                                    FXFlag[j] = true;
                                                }
                                            }
                                            else if (m_layerHero[i].tCardData.specSkill.nEffectType[j] == 2)
                                            {
                                                DGDEFINE.LOG("스킬 이펙트 재생타입 오류.. 이곳을 타면 안됩니다.");
                                            }
                                            else if (m_layerHero[i].tCardData.specSkill.nEffectType[j] == 3)
                                            {
                                                DGDEFINE.LOG("스킬 이펙트 재생타입 오류.. 이곳을 타면 안됩니다.");
                                            }
                                            else if (m_layerHero[i].tCardData.specSkill.nEffectType[j] == 4)
                                            {
                                                if (FXFlag[j] == false)
                                                {
                                                    Singleton<DGFXManager>.Instance.PlayFX(m_layerHero[i].tCardData.specSkill.strSkillEffect[0], new Vector2(m_fHeroFormationCenter - m_layerHero[i].tCardData.specSkill.nEffectPositionX[0], 540f + m_layerHero[i].tCardData.specSkill.nEffectPositionY[0]), true);
                                                    FXFlag[j] = true;
                                                }
                                            }
                                            else if (m_layerHero[i].tCardData.specSkill.nEffectType[j] == 5)
                                            {
                                                if (FXFlag[j] == false && nTargetIndex == nIndex)
                                                {
                                                    m_layerEnemy[nTargetIndex].PlayFX(m_layerHero[i].tCardData.specSkill.strSkillEffect[j], m_layerHero[i].tCardData.specSkill.nEffectPositionX[j], m_layerHero[i].tCardData.specSkill.nEffectPositionY[j], false);
                                                    FXFlag[j] = true;
                                                }
                                            }
                                            else if (m_layerHero[i].tCardData.specSkill.nEffectType[j] == 6)
                                            {
                                                m_layerEnemy[nTargetIndex].PlayFX(m_layerHero[i].tCardData.specSkill.strSkillEffect[j], m_layerHero[i].tCardData.specSkill.nEffectPositionX[j], m_layerHero[i].tCardData.specSkill.nEffectPositionY[j], false);
                                                FXFlag[j] = true;
                                            }
                                            else if (m_layerHero[i].tCardData.specSkill.nEffectType[j] == 7)
                                            {
                                                if (FXFlag[j] == false)
                                                {
                                                    Singleton<DGFXManager>.Instance.PlayFX(m_layerHero[i].tCardData.specSkill.strSkillEffect[j], new Vector2(m_fEnemyFormationCenter + m_layerHero[i].tCardData.specSkill.nEffectPositionX[j], 540f + m_layerHero[i].tCardData.specSkill.nEffectPositionY[j]), false);
                                                    FXFlag[j] = true;
                                                }
                                            }
                                        }

                                        if (m_layerHero[i].tCardData.specSkill.nSkillBasicAttack == 1)
                                        {
                                            if (nTargetIndex == nIndex || bIsAggroSkill == false)
                                            {
                                                int nDamage = m_layerEnemy[nTargetIndex].BeHitHero(m_layerHero[i].GetBattleData(), nDamageRatePercent, m_layerHero[i].tCardData.specHero.strHitEffect, m_layerHero[i].tCardData.specHero.nHitEffectPositionX, m_layerHero[i].tCardData.specHero.nHitEffectPositionY, false);

                                                if (m_layerEnemy[nTargetIndex].visible == false)
                                                {
                                                    m_layerHero[i].AddKillPoint(nTargetIndex);
                                                }
                                                else
                                                {
                                                    m_layerHero[i].AddAssistPoint(nTargetIndex);
                                                }

                                                int nReflectionRate = m_layerEnemy[nTargetIndex].GetBattleData().GetReflectionRate();

                                                if (nReflectionRate > 0)
                                                {
                                                    m_layerHero[i].BeHitHeroAbsoluteValue((nDamage * nReflectionRate) / 100);
                                                    m_layerHero[i].PlayFX("skill26_effect_hit_1", 0, 0);

                                                    //공격 당한 놈이 죽을경우 공격한 놈이 Kill
                                                    if (m_layerHero[i].visible == false)
                                                    {
                                                        m_layerEnemy[nTargetIndex].AddKillPoint(i);
                                                    }
                                                    else
                                                    {
                                                        m_layerEnemy[nTargetIndex].AddAssistPoint(i);
                                                    }
                                                }

                                                AudioManager.instance.PlaySfx(m_layerHero[i].tCardData.specHero.strHitSound);
                                                
                                                nTotalDamage += nDamage;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (nTargetIndex == nIndex || bIsAggroSkill == false)
                                        {
                                            //튜토리얼중 일 경우 처리
                                            //
                                            if (m_nTutorialID == 1001 && i == 4 && m_bFirstAttackFlag == false)
                                            {
                                                m_bStartBattle = false;
                                                m_bFirstAttackFlag = true;
                                                m_n64TutorialPauseTick = MainApp.instance.GamePlayer.GetTickTime();
                                                OpenTutorial(4);
                                                return;
                                            }

                                            int nDamage = m_layerEnemy[nTargetIndex].BeHitHero(m_layerHero[i].GetBattleData(), nDamageRatePercent, m_layerHero[i].tCardData.specHero.strHitEffect, m_layerHero[i].tCardData.specHero.nHitEffectPositionX, m_layerHero[i].tCardData.specHero.nHitEffectPositionY, false);

                                            if (m_layerEnemy[nTargetIndex].visible == false)
                                            {
                                                m_layerHero[i].AddKillPoint(nTargetIndex);
                                            }
                                            else
                                            {
                                                m_layerHero[i].AddAssistPoint(nTargetIndex);
                                            }

                                            int nReflectionRate = m_layerEnemy[nTargetIndex].GetBattleData().GetReflectionRate();

                                            if (nReflectionRate > 0)
                                            {
                                                m_layerHero[i].BeHitHeroAbsoluteValue((nDamage * nReflectionRate) / 100);

                                                //공격 당한 놈이 죽을경우 공격한 놈이 Kill
                                                if (m_layerHero[i].visible == false)
                                                {
                                                    m_layerEnemy[nTargetIndex].AddKillPoint(i);
                                                }
                                                else
                                                {
                                                    m_layerEnemy[nTargetIndex].AddAssistPoint(i);
                                                }

                                                Debug.Log("내가 받은 반사 데미지 : " + (nDamage * nReflectionRate) / 100);
                                                m_layerHero[i].PlayFX("skill26_effect_hit_1", 0, 0);
                                            }

                                            m_layerHero[i].OnPlayAnimation(2);
                                            AudioManager.instance.PlaySfx(m_layerHero[i].tCardData.specHero.strHitSound);

                                            nTotalDamage += nDamage;
                                        }
                                    }
                                }
                            }

                            if (nSkillResult == 1 && m_layerHero[i].tCardData.specSkill.nSkillType == 16 && m_layerHero[i].visible == true)
                            {
                                int nValue = m_layerHero[i].AddHeal(nTotalDamage * m_layerHero[i].tCardData.specSkill.nSkillValue[0] / 100);
                                m_layerHero[i].GetBattleData().nHealValue += nValue;
                            }

                            m_layerHero[i].m_labelDebug.text = strDebugString;
                            m_layerHero[i].m_labelDebug = DGUTIL.StringSetSize(m_layerHero[i].m_labelDebug, 280);
                        }

                        //공격에 대한 쿨타임 재설정
                        m_layerHero[i].OnAttackCoolTimeReset();
                    }
                }

                if (m_layerEnemy[i].visible == true)
                {
                    int nTotalDamage = 0;

                    //공격 가능 대상자인지 체크
                    //
                    bool bFlag = m_layerEnemy[i].IsAbleAttack();

                    nEnemyCount++;

                    if (bFlag == true)
                    {
                        //일반공격 사용 가능
                        //
                        bool bSkillFlag = true;

                        int nSkillResult = 0;

                        //공격 대상
                        //
                        int nIndex = GetAttackTarget(i, 1);

                        if (nIndex == -1)
                        {
                            break;
                        }

                        //스킬 사용자
                        //
                        bool bSkillReady = m_layerEnemy[i].IsAbleSkill();

                        if (bSkillReady == true)
                        {
                            nSkillResult = EnemyUseSkill(i);
                            m_layerEnemy[i].OnPlayAnimation(2);

                            if (i % 3 == 2)
                            {
                                m_layerEnemy[i].CreateUserSKillLabel(SpecManager.Instance.GetText_Value(m_layerEnemy[i].tCardData.specSkill.strSkillTitleText), "ffffff", 2);
                            }
                            else
                            {
                                m_layerEnemy[i].CreateUserSKillLabel(SpecManager.Instance.GetText_Value(m_layerEnemy[i].tCardData.specSkill.strSkillTitleText), "ffffff", 0);
                            }

                            if (nSkillResult != 1 && m_layerEnemy[i].tCardData.specSkill.nSkillBasicAttack == 0)
                            {
                                bSkillFlag = false;
                            }
                        }

                        if (bSkillFlag == true)
                        {
                            SortedList<int,int> FightCodeAttackList = SpecManager.Instance.GetAttackList( nIndex, m_layerEnemy[ i ].GetFightCode() );
                            bool bIsAggroSkill = m_layerHero[ nIndex ].GetBattleData().IsAggroSkill();        //도발 스킬을 가지고 있는지

                            string strDebugString = string.Empty;
                            bool[] FXFlag = new bool[3] { false, false, false };

                            for (int attack = 0; attack < FightCodeAttackList.Count; attack++)
                            {
                                int nTargetIndex = FightCodeAttackList.Keys[ attack ];
                                int nDamageRatePercent = FightCodeAttackList[ nTargetIndex ];

                                if (m_layerHero[ nTargetIndex ].visible == true)
                                {
                                    if (bIsAggroSkill == false || nIndex == nTargetIndex)
                                    {
                                        strDebugString += "공격 대상 : " + SpecManager.Instance.GetText_Value(m_layerHero[ nTargetIndex ].tCardData.specHero.strHeroTextID);
                                        m_layerHero[ nTargetIndex ].m_labelDebug.text = SpecManager.Instance.GetText_Value(m_layerEnemy[i].tCardData.specHero.strHeroTextID) + "\n에게 공격 받음";
                                    } 

                                    //스킬을 사용했을경우 스킬 타입별 처리
                                    //
                                    if (nSkillResult == 1)
                                    {
                                        if (m_layerEnemy[i].tCardData.specSkill.nSkillType == 3)
                                        {
                                            if (nTargetIndex == nIndex)
                                            {
                                                m_layerEnemy[i].PlayFX(m_layerEnemy[i].tCardData.specSkill.strSkillEffect[0], m_layerEnemy[i].tCardData.specSkill.nEffectPositionX[0], m_layerEnemy[i].tCardData.specSkill.nEffectPositionY[0], false);
                                                m_layerHero[nIndex].BeDeBuffSkillTurnHero(m_layerEnemy[i].tCardData.specSkill.nSkillValue[0]);
                                            }
                                        }
                                        else if (m_layerEnemy[i].tCardData.specSkill.nSkillType == 4)
                                        {
                                            if (nTargetIndex == nIndex)
                                            {
                                                m_layerEnemy[i].GetBattleData().nAttackPoint += m_layerHero[nTargetIndex].BeCurrentHpPercentDamegeSkill(m_layerEnemy[i].tCardData.specSkill.nSkillValue[0]);
                                            }
                                            else
                                            {
                                                //도발 상태이상이 있을 경우 도발 스킬을 받지 않으므로 현재 타게팅 대상이 아닐경우 추가 계수로 데미지를 가함
                                                if( bIsAggroSkill == false )
                                                { 
                                                    m_layerEnemy[i].GetBattleData().nAttackPoint += m_layerHero[nTargetIndex].BeCurrentHpPercentDamegeSkill(m_layerEnemy[i].tCardData.specSkill.nSkillValue[1]);
                                                }
                                            }

                                            if (m_layerHero[nTargetIndex].visible == false)
                                            {
                                                m_layerEnemy[i].AddKillPoint(nTargetIndex);
                                            }
                                            else
                                            {
                                                m_layerEnemy[i].AddAssistPoint(nTargetIndex);
                                            }
                                        }
                                        else if (m_layerEnemy[i].tCardData.specSkill.nSkillType == 9)
                                        {
                                            if (nTargetIndex == nIndex || bIsAggroSkill == false)
                                            {
                                                m_layerHero[nTargetIndex].BeAddDamageSkillHitHero(m_layerEnemy[i].GetBattleData(), nDamageRatePercent, m_layerEnemy[i].tCardData.specSkill);

                                                if (m_layerHero[nTargetIndex].visible == false)
                                                {
                                                    m_layerEnemy[i].AddKillPoint(nTargetIndex);
                                                }
                                                else
                                                {
                                                    m_layerEnemy[i].AddAssistPoint(nTargetIndex);
                                                }
                                            }
                                        }
                                        else if (m_layerEnemy[i].tCardData.specSkill.nSkillType == 10)
                                        {
                                            if (nTargetIndex == nIndex || bIsAggroSkill == false)
                                            {
                                                m_layerHero[nTargetIndex].BePercentDamageAddSkillHitHero(m_layerEnemy[i].GetBattleData(), nDamageRatePercent, m_layerEnemy[i].tCardData.specSkill);

                                                if (m_layerHero[nTargetIndex].visible == false)
                                                {
                                                    m_layerEnemy[i].AddKillPoint(nTargetIndex);
                                                }
                                                else
                                                {
                                                    m_layerEnemy[i].AddAssistPoint(nTargetIndex);
                                                }
                                            }
                                        }
                                        else if (m_layerEnemy[i].tCardData.specSkill.nSkillType == 13)
                                        {
                                            if (nTargetIndex == nIndex || bIsAggroSkill == false)
                                            {
                                                m_layerHero[nTargetIndex].BePercentDamageAddSkillHitHero(m_layerEnemy[i].GetBattleData(), nDamageRatePercent, m_layerEnemy[i].tCardData.specSkill);

                                                if (m_layerHero[nTargetIndex].visible == false)
                                                {
                                                    m_layerEnemy[i].AddKillPoint(nTargetIndex);
                                                }
                                                else
                                                {
                                                    m_layerEnemy[i].AddAssistPoint(nTargetIndex);
                                                }
                                            }
                                        }

                                        //스킬 이펙트가 1개라도 있을 경우 이펙트 재생
                                        //
                                        for (int j = 0; j < 3; j++)
                                        {
                                            if (m_layerEnemy[i].tCardData.specSkill.nEffectType[j] == 1)
                                            {
                                                if (FXFlag[j] == false)
                                                {
                                                    m_layerEnemy[i].PlayFX(m_layerEnemy[i].tCardData.specSkill.strSkillEffect[j], m_layerEnemy[i].tCardData.specSkill.nEffectPositionX[j], m_layerEnemy[i].tCardData.specSkill.nEffectPositionY[j], false);
                                                    FXFlag[j] = true;
                                                }
                                            }
                                            else if (m_layerEnemy[i].tCardData.specSkill.nEffectType[j] == 2)
                                            {
                                                DGDEFINE.LOG("스킬 이펙트 재생타입 오류.. 이곳을 타면 안됩니다." + m_layerHero[i].tCardData.specSkill.nSkillID);
                                            }
                                            else if (m_layerEnemy[i].tCardData.specSkill.nEffectType[j] == 3)
                                            {
                                                DGDEFINE.LOG("스킬 이펙트 재생타입 오류.. 이곳을 타면 안됩니다." + m_layerHero[i].tCardData.specSkill.nSkillID);
                                            }
                                            else if (m_layerEnemy[i].tCardData.specSkill.nEffectType[j] == 4)
                                            {
                                                if (FXFlag[j] == false)
                                                {
                                                    Singleton<DGFXManager>.Instance.PlayFX(m_layerEnemy[i].tCardData.specSkill.strSkillEffect[j], new Vector2(m_fEnemyFormationCenter + m_layerEnemy[i].tCardData.specSkill.nEffectPositionX[j], 540f + m_layerEnemy[i].tCardData.specSkill.nEffectPositionY[j]), false);
                                                    FXFlag[j] = true;
                                                }
                                            }
                                            else if (m_layerEnemy[i].tCardData.specSkill.nEffectType[j] == 5)
                                            {
                                                if (FXFlag[j] == false && nTargetIndex == nIndex)
                                                {
                                                    m_layerHero[nTargetIndex].PlayFX(m_layerEnemy[i].tCardData.specSkill.strSkillEffect[j], m_layerEnemy[i].tCardData.specSkill.nEffectPositionX[j], m_layerEnemy[i].tCardData.specSkill.nEffectPositionY[j], true);
                                                    FXFlag[j] = true;
                                                }
                                            }
                                            else if (m_layerEnemy[i].tCardData.specSkill.nEffectType[j] == 6)
                                            {
                                                m_layerHero[nTargetIndex].PlayFX(m_layerEnemy[i].tCardData.specSkill.strSkillEffect[j], m_layerEnemy[i].tCardData.specSkill.nEffectPositionX[j], m_layerEnemy[i].tCardData.specSkill.nEffectPositionY[j], true);
                                            }
                                            else if (m_layerEnemy[i].tCardData.specSkill.nEffectType[j] == 7)
                                            {
                                                if (FXFlag[j] == false)
                                                {
                                                    Singleton<DGFXManager>.Instance.PlayFX(m_layerEnemy[i].tCardData.specSkill.strSkillEffect[j], new Vector2(m_fHeroFormationCenter - m_layerEnemy[i].tCardData.specSkill.nEffectPositionX[j], 540f + m_layerEnemy[i].tCardData.specSkill.nEffectPositionY[j]), true);
                                                    FXFlag[j] = true;
                                                }
                                            }
                                        }

                                        if (m_layerEnemy[i].tCardData.specSkill.nSkillBasicAttack == 1)
                                        {
                                            if (nTargetIndex == nIndex || bIsAggroSkill == false)
                                            {
                                                int nDamage = m_layerHero[nTargetIndex].BeHitHero(m_layerEnemy[i].GetBattleData(), nDamageRatePercent, m_layerEnemy[i].tCardData.specHero.strHitEffect, -m_layerEnemy[i].tCardData.specHero.nHitEffectPositionX, m_layerEnemy[i].tCardData.specHero.nHitEffectPositionY, true);

                                                if (m_layerHero[nTargetIndex].visible == false)
                                                {
                                                    m_layerEnemy[i].AddKillPoint(nTargetIndex);
                                                }
                                                else
                                                {
                                                    m_layerEnemy[i].AddAssistPoint(nTargetIndex);
                                                }

                                                int nReflectionRate = m_layerHero[nTargetIndex].GetBattleData().GetReflectionRate();

                                                if (nReflectionRate > 0)
                                                {
                                                    m_layerEnemy[i].BeHitHeroAbsoluteValue((nDamage * nReflectionRate) / 100);

                                                    //공격 당한 놈이 죽을경우 공격한 놈이 Kill
                                                    if (m_layerEnemy[i].visible == false)
                                                    {
                                                        m_layerHero[nTargetIndex].AddKillPoint(i);
                                                    }
                                                    else
                                                    {
                                                        m_layerHero[nTargetIndex].AddAssistPoint(i);
                                                    }

                                                    m_layerEnemy[i].PlayFX("skill26_effect_hit_1", 0, 0);
                                                }

                                                AudioManager.instance.PlaySfx(m_layerEnemy[i].tCardData.specHero.strHitSound);
                        
                                                nTotalDamage += nDamage;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (nTargetIndex == nIndex || bIsAggroSkill == false)
                                        {
                                            int nDamage = m_layerHero[nTargetIndex].BeHitHero(m_layerEnemy[i].GetBattleData(), nDamageRatePercent, m_layerEnemy[i].tCardData.specHero.strHitEffect, -m_layerEnemy[i].tCardData.specHero.nHitEffectPositionX, m_layerEnemy[i].tCardData.specHero.nHitEffectPositionY, true);

                                            if (m_layerHero[nTargetIndex].visible == false)
                                            {
                                                m_layerEnemy[i].AddKillPoint(nTargetIndex);
                                            }
                                            else
                                            {
                                                m_layerEnemy[i].AddAssistPoint(nTargetIndex);
                                            }

                                            int nReflectionRate = m_layerHero[nTargetIndex].GetBattleData().GetReflectionRate();

                                            //공격 당한 놈이 죽을경우 공격한 놈이 Kill
                                            if (nReflectionRate > 0)
                                            {
                                                m_layerEnemy[i].BeHitHeroAbsoluteValue((nDamage * nReflectionRate) / 100);

                                                if (m_layerEnemy[i].visible == false)
                                                {
                                                    m_layerHero[nTargetIndex].AddKillPoint(i);
                                                }
                                                else
                                                {
                                                    m_layerHero[nTargetIndex].AddAssistPoint(i);
                                                }

                                                m_layerEnemy[i].PlayFX( "skill26_effect_hit_1" ,0,0);
                                                Debug.Log("적이 받은 반사 데미지 : " + (nDamage * nReflectionRate) / 100);
                                            }

                                            m_layerEnemy[i].OnPlayAnimation(2);
                                            AudioManager.instance.PlaySfx(m_layerEnemy[i].tCardData.specHero.strHitSound);

                                            nTotalDamage += nDamage;
                                        }
                                    }

                                    if( m_layerHero[ nTargetIndex ].visible == false )
                                    {
                                        m_nDeadHeroCount++;
                                    }
                                }
                            }

                            if (nSkillResult == 1 && m_layerEnemy[i].tCardData.specSkill.nSkillType == 16 && m_layerEnemy[i].visible == true)
                            {
                                int nValue = m_layerEnemy[i].AddHeal(nTotalDamage * m_layerEnemy[i].tCardData.specSkill.nSkillValue[0] / 100);
                                m_layerEnemy[i].GetBattleData().nHealValue += nValue;
                            }

                            m_layerEnemy[ i ].m_labelDebug.text = strDebugString;
                            m_layerEnemy[ i ].m_labelDebug = DGUTIL.StringSetSize( m_layerEnemy[ i ].m_labelDebug, 280 );
                        }

                        //공격에 대한 쿨타임 재설정
                        m_layerEnemy[i].OnAttackCoolTimeReset();
                    }
                }
            }

            //클리어 별 갯수
            //
            if (m_nDeadHeroCount >= 1 && m_nDeadHeroCount < 5)
            {
                m_nClearGrade = 2;
                m_sprClearStar[ 2 ].SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_star_disable");
            }
            else if (m_nDeadHeroCount >= 5)
            {
                m_nClearGrade = 1;
                m_sprClearStar[ 1 ].SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_star_disable");
                m_sprClearStar[ 2 ].SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_star_disable");
            }
            else
            {
                m_nClearGrade = 3;
            }

            if (m_tStageData.nStageID == 2001)
            {
                if (nEnemyCount == 0 || nHeroCount == 0)
                {
                    m_nEndFlag = 5;

                    if (nEnemyCount == 0)
                    {
                        m_nEndFlag = 4;
                    }

                    m_bStartBattle = false;
                    m_n64EndTick = MainApp.instance.GamePlayer.GetTickTime() + 10000000;
                }
            }
            else
            {
                if (nHeroCount == 0)
                {
                    m_bStartBattle = false;

                    if (m_nTutorialID != 0)
                    {
                        EndBattleTutorial();
                    }
                    else
                    {
                        m_nEndFlag = 2;
                        m_n64EndTick = MainApp.instance.GamePlayer.GetTickTime() + 10000000;
                    }
                }
                else if (nEnemyCount == 0)
                {
                    m_bStartBattle = false;

                    if (m_nTutorialID != 0)
                    {
                        EndBattleTutorial();
                    }
                    else
                    {
                        m_nEndFlag = 1;
                        m_n64EndTick = MainApp.instance.GamePlayer.GetTickTime() + 10000000;
                    }
                }
            }
        }

        //튜토리얼 등장은 0.25초마다 
        //
        if (m_nTutorialID == 1001 && m_n64GetTutorialStartTick != 0 && m_nTutorialLastSpwan < 18)
        {
            if( MainApp.instance.GamePlayer.GetTickTime() > m_n64GetTutorialStartTick )
            {
                if (m_nTutorialLastSpwan < 9)
                {      
                    if (m_layerHero[m_nTutorialLastSpwan].tCardData != null)
                    {
                        m_layerHero[m_nTutorialLastSpwan].visible = true;
                        m_layerHero[m_nTutorialLastSpwan].PlayFX("tutorial_1",0,0);
                    }
                }
                else
                {
                    if (m_layerEnemy[m_nTutorialLastSpwan - 9].tCardData != null)
                    {
                        m_layerEnemy[m_nTutorialLastSpwan - 9].visible = true;
                        m_layerEnemy[m_nTutorialLastSpwan - 9].PlayFX("tutorial_2",0,0);
                    }
                }

                m_nTutorialLastSpwan++;
                m_n64GetTutorialStartTick += 2500000;

                if( m_nTutorialLastSpwan == 18 )
                {
                    m_btnBattle.visible = true;
                    OpenTutorial(3);
                }
            }
        }
        else if (m_nTutorialID == 1002 && m_n64GetTutorialStartTick != 0 && m_nTutorialLastSpwan < 18)
        {
            if( MainApp.instance.GamePlayer.GetTickTime() > m_n64GetTutorialStartTick )
            {
                if (m_nTutorialLastSpwan < 9)
                {      
                    if (m_layerHero[m_nTutorialLastSpwan].tCardData != null)
                    {
                        m_layerHero[m_nTutorialLastSpwan].visible = true;
                        m_layerHero[m_nTutorialLastSpwan].PlayFX("tutorial_1",0,0);
                    }
                }
                else
                {
                    if (m_layerEnemy[m_nTutorialLastSpwan - 9].tCardData != null)
                    {
                        m_layerEnemy[m_nTutorialLastSpwan - 9].visible = true;
                        m_layerEnemy[m_nTutorialLastSpwan - 9].PlayFX("tutorial_2",0,0);
                    }
                }

                m_nTutorialLastSpwan++;
                m_n64GetTutorialStartTick += 2500000;

                if( m_nTutorialLastSpwan == 18 )
                {
                    m_btnBattle.visible = true;
                    OpenTutorial(9);
                }
            }
        }
        else if (m_nTutorialID == 1003 && m_nTutorialLastSpwan == 0)
        {
            OpenTutorial(7);
            m_nTutorialLastSpwan = 1;
            m_btnBattle.visible = true;
        }
    }

    //튜토리얼용 스테이지 클리어 후 함수
    //
    private void EndBattleTutorial()
    {
        if ( m_nTutorialID == 1001)
        {
            OpenTutorial(5);
        }
        else if ( m_nTutorialID == 1004)
        {
            OpenTutorial(12);
        }
    }

    public void OpenTutorial(int nTutorialID)
    {
        SPEC_TUTORIAL specTutorial = SpecManager.Instance.GetSpec_Tutorial(nTutorialID, 1);
        UITutorial tutorial = UITutorial.Create();
        tutorial.InitTutorial(specTutorial);
        tutorial.Closed += new EventHandler(this.OnTutorialCloseEvent);
        tutorial.Open();
    }

    //튜토리얼 종료 후 OnClose Event
    //
    private void OnTutorialCloseEvent(object sender, EventArgs e)
    {
        if (sender is UITutorial)
        {
            if ((sender as UITutorial).GetSpecTutorial().nNextCutNumber == 0)
            {
                if ((sender as UITutorial).GetSpecTutorial().nTutorialID == 1)
                {
                    UIBattleMain main = UIBattleMain.Create();
                    main.InitBattleMain(1001);
                    main.Open();
                }
                else if ((sender as UITutorial).GetSpecTutorial().nTutorialID == 4)
                {
                    long n64IntervalTick = MainApp.instance.GamePlayer.GetTickTime() - m_n64TutorialPauseTick;

                    for (int i = 0; i < 9; i++)
                    {
                        if (m_layerHero[i].visible == true)
                        {
                            m_layerHero[i].AddAttackTick(n64IntervalTick);
                        }

                        if (m_layerEnemy[i].visible == true)
                        {
                            m_layerEnemy[i].AddAttackTick(n64IntervalTick);
                        }
                    }

                    m_bStartBattle = true;
                }
                else if ( (sender as UITutorial).GetSpecTutorial().nTutorialID == 3)
                {
                    OnBattleButton_Clicked( null, null);
                }
                else if ( (sender as UITutorial).GetSpecTutorial().nTutorialID == 5)
                {
                    MainApp.instance.GamePlayer.OpenTutorial(6);
                    Close(10);
                    AudioManager.instance.PlayBgm("music_tutorial_1");
                }
                else if ( (sender as UITutorial).GetSpecTutorial().nTutorialID == 7)
                {
                    MainApp.instance.GamePlayer.OpenTutorial(8);
                    Close(10);
                }
                else if ( (sender as UITutorial).GetSpecTutorial().nTutorialID == 9)
                {
                    m_btnBattle.visible = true;
                    InitBattleMain(1003);
                    OpenTutorial(10);
                }
                else if ( (sender as UITutorial).GetSpecTutorial().nTutorialID == 10)
                {
                    m_btnBattle.visible = true;
                    InitBattleMain(1004);
                    OpenTutorial(11);
                }
                else if ( (sender as UITutorial).GetSpecTutorial().nTutorialID == 11)
                {
                    m_btnBattle.visible = true;
                    OnBattleButton_Clicked( null, null);
                }
                else if ( (sender as UITutorial).GetSpecTutorial().nTutorialID == 12)
                {
                    MainApp.instance.GamePlayer.OpenTutorial(13);
                    Close(10);
                    AudioManager.instance.PlayBgm("music_tutorial_1");
                }
            }
            else
            {
                SPEC_TUTORIAL specTutorial = SpecManager.Instance.GetSpec_Tutorial((sender as UITutorial).GetSpecTutorial().nTutorialID, (sender as UITutorial).GetSpecTutorial().nNextCutNumber);
                UITutorial tutorial = UITutorial.Create();
                tutorial.InitTutorial(specTutorial);
                tutorial.Closed += new EventHandler(this.OnTutorialCloseEvent);
                tutorial.Open();
            }
        }
    }

    //Hero Skill 사용시 타입별 처리
    //
    public int HeroUseSkill( int nHeroIndex )
    {
        //대상 Hero들
        //
        List<int> TargetHeroList = new List<int>();

        //USER SKILL
        //
        if( m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillID > 0 && m_layerHero[ nHeroIndex ].visible == true )
        {
            //효과음은 1,2를 동시에 하나로 들음 ( 발동시 들려서도, 후속 이펙트가 나와서도 안되고 딱 1번만 나와야함 )
            //
            AudioManager.instance.PlaySfx( m_layerHero[ nHeroIndex ].tCardData.specSkill.strSkillSound[ 0 ] );
            AudioManager.instance.PlaySfx( m_layerHero[ nHeroIndex ].tCardData.specSkill.strSkillSound[ 1 ] );

            if( m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillType == 1 )
            {
                m_layerHero[ nHeroIndex ].AddBuff( m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillType, m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillValue[ 0 ], m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillValue[ 1 ] );
                TargetHeroList.Add( nHeroIndex );
            }
            else if( m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillType == 14 )
            {
                int nHealRatePercent = ( m_layerHero[ nHeroIndex ].GetBattleData().nMaxHP - m_layerHero[ nHeroIndex ].GetBattleData().nCurrentHP ) * m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillValue[ 0 ] / 100;
                m_layerHero[ nHeroIndex ].AddBuff( m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillType, 0, nHealRatePercent );
                TargetHeroList.Add( nHeroIndex );
            }
            else if( m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillType == 2 )
            {
                m_layerHero[ nHeroIndex ].AddBuff( m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillType, m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillValue[ 0 ], m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillValue[ 1 ] );
                TargetHeroList.Add( nHeroIndex );
            }
            else if (m_layerHero[nHeroIndex].tCardData.specSkill.nSkillType == 15) //대상자 Enum , 기간, 효과,  일반공격 쿨타임 증감
            {
                int nEffect = m_layerHero[nHeroIndex].tCardData.specSkill.nSkillValue[1];
                int nTime = m_layerHero[nHeroIndex].tCardData.specSkill.nSkillValue[2];
                m_layerHero[nHeroIndex].AddBuff(1, m_layerHero[nHeroIndex].tCardData.specSkill.nSkillValue[0], nEffect);
                m_layerHero[nHeroIndex].AddBuff(15, m_layerHero[nHeroIndex].tCardData.specSkill.nSkillValue[0], nTime);
                Debug.Log("value0 :" + m_layerHero[nHeroIndex].tCardData.specSkill.nSkillValue[0] + "value1" + m_layerHero[nHeroIndex].tCardData.specSkill.nSkillValue[1] + "value2" + m_layerHero[nHeroIndex].tCardData.specSkill.nSkillValue[2]);
                TargetHeroList.Add(nHeroIndex);
            }
            else if( m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillType == 3 )
            {
                //Nothing To Do , but process about Skill
                return 1;
            }
            else if( m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillType == 4 )
            {
                //Nothing To Do , but process about Skill
                return 1;
            }
            else if(  m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillType == 9 )
            {
                //일반 공격으로 처리
                return 1;
            }
            else if(  m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillType == 10 )
            {
                //일반 공격으로 처리
                return 1;
            }
            else if(  m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillType == 13 )
            {
                return 1;
            }
            else if (m_layerHero[nHeroIndex].tCardData.specSkill.nSkillType == 16)
            {
                //일반 공격으로 처리
                return 1;
            }
            else if( m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillType == 5 )
            {
                int nTargetIndex = -1;
                int nMinHPPercent = -1;

                for( int i = 0; i < 9; i++ )
                {
                    if (m_layerHero[i].visible == true)
                    {
                        if (nMinHPPercent == -1)
                        {
                            nMinHPPercent = ((m_layerHero[ i ].GetBattleData().nCurrentHP * 100) / m_layerHero[ i ].GetBattleData().nMaxHP);
                            nTargetIndex = i;
                        }

                        if (nMinHPPercent > (m_layerHero[ i ].GetBattleData().nCurrentHP * 100) / m_layerHero[ i ].GetBattleData().nMaxHP )
                        {
                            nMinHPPercent = ((m_layerHero[i].GetBattleData().nCurrentHP * 100) / m_layerHero[i].GetBattleData().nMaxHP);
                            nTargetIndex = i;
                        }
                    }
                }

                if (nTargetIndex != -1)
                {
                    int nValue = m_layerHero[nTargetIndex].AddHeal((m_layerHero[nHeroIndex].GetBattleData().nAttackValue * m_layerHero[nHeroIndex].tCardData.specSkill.nSkillValue[0] / 100));
                    m_layerHero[nHeroIndex].GetBattleData().nHealValue += nValue;
                    TargetHeroList.Add(nTargetIndex);
                }
            }
            else if (m_layerHero[nHeroIndex].tCardData.specSkill.nSkillType == 6)
            {
                for (int i = 0; i < 9; i++)
                {
                    if (m_layerHero[i].visible == true)
                    {
                        int nValue = m_layerHero[i].AddHeal((m_layerHero[nHeroIndex].GetBattleData().nAttackValue * m_layerHero[nHeroIndex].tCardData.specSkill.nSkillValue[0] / 100));
                        m_layerHero[nHeroIndex].GetBattleData().nHealValue += nValue;
                        TargetHeroList.Add(i);
                    }
                }
            }
            else if( m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillType == 7 )
            {
                for( int i = 0; i < 9; i++ )
                {
                    if( m_layerHero[ i ].visible == true && m_layerHero[ i ].tCardData.specHero.nElementalType == m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillValue[ 2 ] )
                    {
                        m_layerHero[ i ].AddBuff( m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillType, m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillValue[ 0 ], m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillValue[ 1 ] );
                        TargetHeroList.Add( i );
                    }
                }
            }
            else if( m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillType == 8 )
            {
                for( int i = 0; i < 9; i++ )
                {
                    if( m_layerHero[ i ].visible == true && m_layerHero[ i ].tCardData.specHero.nElementalType == m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillValue[ 2 ] )
                    {
                        m_layerHero[ i ].AddBuff( m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillType, m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillValue[ 0 ], m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillValue[ 1 ] );
                        TargetHeroList.Add( i );
                    }
                }
            }
            else if( m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillType == 11 )
            {
                for( int i = 0; i < 9; i++ )
                {
                    if( m_layerHero[ i ].visible == true && m_layerHero[ i ].tCardData.specHero.nFightType == m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillValue[ 2 ] )
                    {
                        m_layerHero[ i ].AddBuff( m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillType, m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillValue[ 0 ], m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillValue[ 1 ] );
                        TargetHeroList.Add( i );
                    }
                }
            }
            else if( m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillType == 12 )
            {
                for( int i = 0; i < 9; i++ )
                {
                    if( m_layerHero[ i ].visible == true && m_layerHero[ i ].tCardData.specHero.nFightType == m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillValue[ 2 ] )
                    {
                        m_layerHero[ i ].AddBuff( m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillType, m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillValue[ 0 ], m_layerHero[ nHeroIndex ].tCardData.specSkill.nSkillValue[ 1 ] );
                        TargetHeroList.Add( i );
                    }
                }
            }
        }

        //스킬 이펙트가 1개라도 있을 경우 이펙트 재생
        //
        bool[] FXFlag = new bool[3] { false,false,false };

        for( int i = 0; i < 3; i++ )
        {
            if( m_layerHero[ nHeroIndex ].tCardData.specSkill.nEffectType[ i ] == 1 )
            {
                if (FXFlag[i] == false)
                {
                    m_layerHero[ nHeroIndex ].PlayFX( m_layerHero[ nHeroIndex ].tCardData.specSkill.strSkillEffect[ i ], m_layerHero[ nHeroIndex ].tCardData.specSkill.nEffectPositionX[ i ], m_layerHero[ nHeroIndex ].tCardData.specSkill.nEffectPositionY[ i ], true );
                    FXFlag[i] = true;
                }
            }
            else if( m_layerHero[ nHeroIndex ].tCardData.specSkill.nEffectType[ i ] == 2 )
            {
                m_layerHero[ TargetHeroList[0] ].PlayFX( m_layerHero[ nHeroIndex ].tCardData.specSkill.strSkillEffect[ i ], m_layerHero[ nHeroIndex ].tCardData.specSkill.nEffectPositionX[ i ], m_layerHero[ nHeroIndex ].tCardData.specSkill.nEffectPositionY[ i ], true );
            }
            else if( m_layerHero[ nHeroIndex ].tCardData.specSkill.nEffectType[ i ] == 3 )
            {
                for( int j = 0; j < TargetHeroList.Count; j++ )
                {
                    m_layerHero[ TargetHeroList[ j ] ].PlayFX( m_layerHero[ nHeroIndex ].tCardData.specSkill.strSkillEffect[ i ], m_layerHero[ nHeroIndex ].tCardData.specSkill.nEffectPositionX[ i ], m_layerHero[ nHeroIndex ].tCardData.specSkill.nEffectPositionY[ i ], true );
                }
            }
            else if( m_layerHero[ nHeroIndex ].tCardData.specSkill.nEffectType[ i ] == 4 )
            {
                if (FXFlag[i] == false)
                {
                    Singleton<DGFXManager>.Instance.PlayFX( m_layerHero[ nHeroIndex ].tCardData.specSkill.strSkillEffect[ i ], new Vector2( m_fHeroFormationCenter - m_layerHero[ nHeroIndex ].tCardData.specSkill.nEffectPositionX[ i ], 540f + m_layerHero[ nHeroIndex ].tCardData.specSkill.nEffectPositionY[ i ] ), true );
                    FXFlag[i] = true;
                }
            }
            else if( m_layerHero[ nHeroIndex ].tCardData.specSkill.nEffectType[ i ] == 5 )
            {
                DGDEFINE.LOG( "스킬 이펙트 재생타입 오류.. 이곳을 타면 안됩니다." );
            }
            else if( m_layerHero[ nHeroIndex ].tCardData.specSkill.nEffectType[ i ] == 6 )
            {
                DGDEFINE.LOG( "스킬 이펙트 재생타입 오류.. 이곳을 타면 안됩니다." );
            }
            else if( m_layerHero[ nHeroIndex ].tCardData.specSkill.nEffectType[ i ] == 7 )
            {
                if (FXFlag[i] == false)
                {
                    Singleton<DGFXManager>.Instance.PlayFX( m_layerHero[ nHeroIndex ].tCardData.specSkill.strSkillEffect[ i ], new Vector2( m_fEnemyFormationCenter + m_layerHero[ nHeroIndex ].tCardData.specSkill.nEffectPositionX[ i ], 540f + m_layerHero[ nHeroIndex ].tCardData.specSkill.nEffectPositionY[ i ] ), false );
                    FXFlag[i] = true;
                }
            }
        }

        return 0;
    }

    //Enemy Skill 사용시 타입별 처리
    //
    public int EnemyUseSkill( int nEnemyIndex )
    {
        //대상 Hero들
        //
        List<int> TargetEnemyList = new List<int>();

        //USER SKILL
        //
        if( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillID > 0 && m_layerEnemy[ nEnemyIndex ].visible == true )
        {
            //효과음은 1,2를 동시에 하나로 들음 ( 발동시 들려서도, 후속 이펙트가 나와서도 안되고 딱 1번만 나와야함 )
            //
            AudioManager.instance.PlaySfx( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.strSkillSound[ 0 ] );
            AudioManager.instance.PlaySfx( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.strSkillSound[ 1 ] );

            if( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillType == 1 )
            {
                m_layerEnemy[ nEnemyIndex ].AddBuff( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillType, m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillValue[ 0 ], m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillValue[ 1 ] );
                TargetEnemyList.Add( nEnemyIndex );
            }
            else if( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillType == 14 )
            {
                int nHealRatePercent = ( m_layerEnemy[ nEnemyIndex ].GetBattleData().nMaxHP - m_layerEnemy[ nEnemyIndex ].GetBattleData().nCurrentHP ) * m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillValue[ 0 ] / 100;
                m_layerEnemy[ nEnemyIndex ].AddBuff( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillType, 0, nHealRatePercent );
                TargetEnemyList.Add( nEnemyIndex );
            }
            else if( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillType == 2 )
            {
                m_layerEnemy[ nEnemyIndex ].AddBuff( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillType, m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillValue[ 0 ], m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillValue[ 1 ] );
                TargetEnemyList.Add( nEnemyIndex );
            }
            else if (m_layerEnemy[nEnemyIndex].tCardData.specSkill.nSkillType == 15) //대상자 Enum , 기간, 효과,  일반공격 쿨타임 증감
            {
                int nEffect = m_layerEnemy[nEnemyIndex].tCardData.specSkill.nSkillValue[1];
                int nTime = m_layerEnemy[nEnemyIndex].tCardData.specSkill.nSkillValue[2];
                m_layerEnemy[nEnemyIndex].AddBuff(1, m_layerEnemy[nEnemyIndex].tCardData.specSkill.nSkillValue[0], nEffect);
                m_layerEnemy[nEnemyIndex].AddBuff(15, m_layerEnemy[nEnemyIndex].tCardData.specSkill.nSkillValue[0], nTime);
                TargetEnemyList.Add(nEnemyIndex);
            }
            else if( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillType == 3 )
            {
                //Nothing To Do , but process about Skill
                return 1;
            }
            else if( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillType == 4 )
            {
                //Nothing To Do , but process about Skill
                return 1;
            }
            else if(  m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillType == 9 )
            {
                //일반 공격으로 처리
                return 1;
            }
            else if(  m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillType == 10 )
            {
                //일반 공격으로 처리
                return 1;
            }
            else if (m_layerEnemy[nEnemyIndex].tCardData.specSkill.nSkillType == 13)
            {
                //일반 공격으로 처리
                return 1;
            }
            else if (m_layerEnemy[nEnemyIndex].tCardData.specSkill.nSkillType == 16)
            {
                //일반 공격으로 처리
                return 1;
            }
            else if( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillType == 5 )
            {
                int nTargetIndex = -1;
                int nMinHPPercent = -1;

                for (int i = 0; i < 9; i++)
                {
                    if (m_layerEnemy[ i ].visible == true)
                    {
                        if (nMinHPPercent == -1)
                        {
                            nMinHPPercent = ((m_layerEnemy[ i ].GetBattleData().nCurrentHP * 100) / m_layerEnemy[ i ].GetBattleData().nMaxHP);
                            nTargetIndex = i;
                        }
                        else
                        {
                            if (nMinHPPercent > (m_layerEnemy[ i ].GetBattleData().nCurrentHP * 100) / m_layerEnemy[ i ].GetBattleData().nMaxHP)
                            {
                                nMinHPPercent = ((m_layerEnemy[i].GetBattleData().nCurrentHP * 100) / m_layerEnemy[i].GetBattleData().nMaxHP);
                                nTargetIndex = i;
                            }
                        }
                    }
                }

                if (nTargetIndex != -1)
                {
                    int nValue = m_layerEnemy[nTargetIndex].AddHeal(m_layerEnemy[nEnemyIndex].GetBattleData().nAttackValue * m_layerEnemy[nEnemyIndex].tCardData.specSkill.nSkillValue[0] / 100);
                    m_layerEnemy[nEnemyIndex].GetBattleData().nHealValue += nValue;
                    TargetEnemyList.Add(nTargetIndex);
                }
            }
            else if (m_layerEnemy[nEnemyIndex].tCardData.specSkill.nSkillType == 6)
            {
                for (int i = 0; i < 9; i++)
                {
                    if (m_layerEnemy[i].visible == true)
                    {
                        int nValue = m_layerEnemy[i].AddHeal(m_layerEnemy[nEnemyIndex].GetBattleData().nAttackValue * m_layerEnemy[nEnemyIndex].tCardData.specSkill.nSkillValue[0] / 100);
                        m_layerEnemy[nEnemyIndex].GetBattleData().nHealValue += nValue;
                        TargetEnemyList.Add(i);
                    }
                }

                if (m_layerEnemy[nEnemyIndex].tCardData.specSkill.strSkillEffect[0] != string.Empty)
                {
                    Singleton<DGFXManager>.Instance.PlayFX( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.strSkillEffect[ 0 ], new Vector2( m_fEnemyFormationCenter + m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nEffectPositionX[ 0 ], 540f + m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nEffectPositionY[ 0 ] ), false );
                }
            }
            else if( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillType == 7 )
            {
                for( int i = 0; i < 9; i++ )
                {
                    if( m_layerEnemy[ i ].visible == true && m_layerEnemy[ i ].tCardData.specHero.nElementalType == m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillValue[ 2 ] )
                    {
                        m_layerEnemy[ i ].AddBuff( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillType, m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillValue[ 0 ], m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillValue[ 1 ] );
                        TargetEnemyList.Add( i );
                    }
                }
            }
            else if( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillType == 8 )
            {
                for( int i = 0; i < 9; i++ )
                {
                    if( m_layerEnemy[ i ].visible == true && m_layerEnemy[ i ].tCardData.specHero.nElementalType == m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillValue[ 2 ] )
                    {
                        m_layerEnemy[ i ].AddBuff( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillType, m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillValue[ 0 ], m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillValue[ 1 ] );
                        TargetEnemyList.Add( i );
                    }
                }
            }
            else if( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillType == 11 )
            {
                for( int i = 0; i < 9; i++ )
                {
                    if( m_layerEnemy[ i ].visible == true && m_layerEnemy[ i ].tCardData.specHero.nFightType == m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillValue[ 2 ] )
                    {
                        m_layerEnemy[ i ].AddBuff( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillType, m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillValue[ 0 ], m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillValue[ 1 ] );
                        TargetEnemyList.Add( i );
                    }
                }
            }
            else if( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillType == 12 )
            {
                for( int i = 0; i < 9; i++ )
                {
                    if( m_layerEnemy[ i ].visible == true && m_layerEnemy[ i ].tCardData.specHero.nFightType == m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillValue[ 2 ] )
                    {
                        m_layerEnemy[ i ].AddBuff( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillType, m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillValue[ 0 ], m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nSkillValue[ 1 ] );
                        TargetEnemyList.Add( i );
                    }
                }
            }

            //스킬 이펙트가 1개라도 있을 경우 이펙트 재생
            //
            bool[] FXFlag = new bool[3] { false,false,false };

            for( int i = 0; i < 3; i++ )
            {
                if( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nEffectType[ i ] == 1 )
                {
                    if (FXFlag[i] == false)
                    {
                        m_layerEnemy[ nEnemyIndex ].PlayFX( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.strSkillEffect[ i ], m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nEffectPositionX[ i ], m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nEffectPositionY[ i ], false );
                        FXFlag[i] = true;
                    }
                }
                else if( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nEffectType[ i ] == 2 )
                {
                    m_layerEnemy[ TargetEnemyList[ 0 ] ].PlayFX( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.strSkillEffect[ i ], m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nEffectPositionX[ i ], m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nEffectPositionY[ i ], false );
                }
                else if( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nEffectType[ i ] == 3 )
                {
                    for( int j = 0; j < TargetEnemyList.Count; j++ )
                    {
                        m_layerEnemy[ TargetEnemyList[ j ] ].PlayFX( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.strSkillEffect[ i ], m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nEffectPositionX[ i ], m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nEffectPositionY[ i ], false );
                    }
                }
                else if( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nEffectType[ i ] == 4 )
                {
                    if (FXFlag[i] == false)
                    {
                        Singleton<DGFXManager>.Instance.PlayFX( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.strSkillEffect[ i ], new Vector2( m_fEnemyFormationCenter + m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nEffectPositionX[ i ], 540f + m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nEffectPositionY[ i ] ), false );
                        FXFlag[i] = true;
                    }
                }
                else if( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nEffectType[ i ] == 5 )
                {
                    DGDEFINE.LOG( "스킬 이펙트 재생타입 오류.. 이곳을 타면 안됩니다." );
                }
                else if( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nEffectType[ i ] == 6 )
                {
                    DGDEFINE.LOG( "스킬 이펙트 재생타입 오류.. 이곳을 타면 안됩니다." );
                }
                else if( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nEffectType[ i ] == 7 )
                {
                    if (FXFlag[i] == false)
                    {
                        Singleton<DGFXManager>.Instance.PlayFX( m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.strSkillEffect[ i ], new Vector2( m_fHeroFormationCenter - m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nEffectPositionX[ i ], 540f + m_layerEnemy[ nEnemyIndex ].tCardData.specSkill.nEffectPositionY[ i ] ), true );
                        FXFlag[i] = true;
                    }
                }
            }
        }

        return 0;
    }

    //클리어후 함수
    //
    private void OnHEROStageClearCommandCompleted(System.Object sender, System.EventArgs e)
    {
        HEROStageClearCommand command = (HEROStageClearCommand)sender;
        Response Response = command.response;

        HEROStageClearResponse response = Response as HEROStageClearResponse;

        if (response.strSuccess == "true")
        {
            UIBattleResult aUIBattleResult = UIBattleResult.Create();
            aUIBattleResult.InitBattleResuit(true, response.tClearData, 0, false, m_layerHero, m_layerEnemy);
            aUIBattleResult.Closed += new EventHandler(this.OnBattleResultClose);
            aUIBattleResult.Open();

            Singleton<ConfigManager>.Instance.SetAutoFlag(m_btnAuto.selected.ToString());

            if (MainApp.instance.GamePlayer.tUserData.nReviewFlag == 0 && MainApp.instance.GamePlayer.tUserData.nDailyStageClearCount >= 10)
            {
                UIQuickStorePopup aUIQuickStorePopu = UIQuickStorePopup.Create();
                aUIQuickStorePopu.InitTwoButtonQuickStorePopup(SpecManager.Instance.GetText_Value("ui_review_title_1"), SpecManager.Instance.GetText_Value("ui_review_btn_1"), SpecManager.Instance.GetText_Value("ui_review_btn_2"),0,0,string.Format(SpecManager.Instance.GetText_Value("ui_review_des_1")), new EventHandler(this.OnSkipReview), new EventHandler(this.OnReviewClicked));
                aUIQuickStorePopu.Open();
            }        
        }
        else
        {
            UIBattleResult aUIBattleResult = UIBattleResult.Create();
            aUIBattleResult.InitBattleResuit(false, null, response.nErrorCode, false, m_layerHero, m_layerEnemy);
            aUIBattleResult.Closed += new EventHandler(this.OnBattleResultClose);
            aUIBattleResult.Open();

            Singleton<ConfigManager>.Instance.SetAutoFlag(m_btnAuto.selected.ToString());
        }
    }

    private void OnReviewClicked(System.Object sender, System.EventArgs e)
    {
        if( sender is GLUIButton )
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");

            UIQuickStorePopup aUIQuickStorePopu = UIQuickStorePopup.Create();
            aUIQuickStorePopu.InitTwoButtonQuickStorePopup(SpecManager.Instance.GetText_Value("ui_review_title_2"), SpecManager.Instance.GetText_Value("ui_review_btn_3"), SpecManager.Instance.GetText_Value("ui_review_btn_4"), 0, 0, string.Format(SpecManager.Instance.GetText_Value("ui_review_des_2")), new EventHandler(this.OnCommunityButton_Clicked), null );
            aUIQuickStorePopu.Open();

            HEROUSERRivewFlagCommand command = new HEROUSERRivewFlagCommand();
            command.InitReviewCommand(99);
            command.Completed += new EventHandler(this.OnReviewUpdateCommandCompleted);
            command.Send();

            if( (sender as GLUIButton).parent is UIQuickStorePopup )
            {
                ( (sender as GLUIButton).parent as UIQuickStorePopup ).Close( 10 );
            }
        }
    }

    private void OnCommunityButton_Clicked(System.Object sender, System.EventArgs e)
    {
        if( ( sender as GLUIButton ).parent is UIQuickStorePopup )
        {
            Application.OpenURL( "http://community.example/board/202" );
            ( ( sender as GLUIButton ).parent as UIQuickStorePopup ).Close( 10 );
        }
    }

    private void OnSkipReview(System.Object sender, System.EventArgs e)
    {
        if ((sender as GLUIButton).parent is UIQuickStorePopup)
        {
            HEROUSERRivewFlagCommand command = new HEROUSERRivewFlagCommand();
            command.InitReviewCommand(2);
            command.Completed += new EventHandler(this.OnReviewUpdateCommandCompleted);
            command.Send();  

            ((sender as GLUIButton).parent as UIQuickStorePopup).Close(10);
        }
    }

    private void OnReviewUpdateCommandCompleted(System.Object sender, System.EventArgs e)
    {
        HEROUSERRivewFlagCommand command = (HEROUSERRivewFlagCommand)sender;
        Response Response = command.response;

        HEROUSERRivewFlagResponse response = Response as HEROUSERRivewFlagResponse;

        if (response.strSuccess == "true")
        {       

        }
    }

    //결과창에서 확인을 눌렀을 때
    //
    private void OnBattleResultClose(System.Object sender, System.EventArgs e)
    {
        if( sender is UIBattleResult )
        {
            Close( 10 );
        }
    }

    private void OnHEROLeagueBattleEndCommand_Completed(System.Object sender, System.EventArgs e)
    {
        HEROLeagueBattleEndCommand command = (HEROLeagueBattleEndCommand)sender;
        Response Response = command.response;
        HEROLeagueBattleEndResponse response = Response as HEROLeagueBattleEndResponse;

        if (response.strSuccess == "true")
        {
            UILeagueResult aUILeagueResult = UILeagueResult.Create();
            aUILeagueResult.Open();
            aUILeagueResult.Closed += new EventHandler(this.OnBackButton_Clicked);
            aUILeagueResult.InitBattleResuit(response, m_layerHero, m_layerEnemy);
            Singleton<ConfigManager>.Instance.SetAutoFlag(m_btnAuto.selected.ToString());
        }
    }
    //우측버튼 눌렀을 시
    //
    private void OnRightButtonClicked(System.Object sender, System.EventArgs e)
    {
        if (m_tStageData.nStageID == 2001)
        {
            int leagueFormation = MainApp.instance.GamePlayer.GetNextLeaugeFormationIndex(MainApp.instance.GamePlayer.GetSelectLeagueFormation());
            MainApp.instance.GamePlayer.SetLeagueSelectFormation(leagueFormation);
            MainApp.instance.GamePlayer.InitBattleLeagueFormationList(leagueFormation);
        }
        else
        {
            int formation = MainApp.instance.GamePlayer.GetNextFormationIndex(MainApp.instance.GamePlayer.GetSelectFormation());
            MainApp.instance.GamePlayer.SetSelectFormation(formation);
            MainApp.instance.GamePlayer.InitBattleFormationList(formation);
        }

        InitBattleMain();
    }

    //좌측버튼 눌렀을 시
    //
    private void OnLeftButtonClicked(System.Object sender, System.EventArgs e)
    {
        if (m_tStageData.nStageID == 2001)
        {
            int leagueFormation = MainApp.instance.GamePlayer.GetPrevLeaugeFormationIndex(MainApp.instance.GamePlayer.GetSelectLeagueFormation());
            MainApp.instance.GamePlayer.SetLeagueSelectFormation(leagueFormation);
            MainApp.instance.GamePlayer.InitBattleLeagueFormationList(leagueFormation);
        }
        else
        {
            int formation = MainApp.instance.GamePlayer.GetPrevFormationIndex(MainApp.instance.GamePlayer.GetSelectFormation());
            MainApp.instance.GamePlayer.SetSelectFormation(formation);
            MainApp.instance.GamePlayer.InitBattleFormationList(formation);
        }

        InitBattleMain();
    }

    //시작버튼 눌렀을 시
    //
    private void OnBattleButton_Clicked(System.Object sender, System.EventArgs e)
    {
        m_bChangeHero = false;

        m_xFightAni.InitFightAnimation();

        DisableNoneBattleUI();

        m_btnPause.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_pause_normal" );
        m_btnPause.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_pause_press" );

        m_btnBattle.visible = false;

        if (m_nTutorialID == 0)
        {
            m_btnAuto.visible = true;

            if (m_btnAuto.selected == true)
            {
                m_sprAutoAnimateTarget.visible = true;
            }
            else
            {
                m_sprAutoAnimateTarget.visible = false;
            }

        }

        if(m_tStageData.nStageID == 2001)
        {
            m_btnPause.visible = false;
        }
    }

    private void StartBattle()
    {
        InitBattleData();

        for (int i = 0; i < 9; i++)
        {
            if( m_layerHero[i].tCardData == null || m_layerHero[i].tCardData.nUserUID == 0 )
            {
                if (m_nTutorialID == 0)
                {
                    m_layerHero[i].visible = false;
                }
            }

            if( m_layerHero[ i ].visible == true && m_nTutorialID == 0 )
            {
                m_layerHero[i].SetDragFlag(false);
                m_layerHero[i].SetHeroBattle(i);
            }
        }

        for (int i = 0; i < m_sprClearStar.Length; i++)
        {
			m_sprClearStar[i].visible = true;
        }

        m_labelStageName1.visible = false;
        m_labelStageName2.visible = false;

        m_bStartBattle = true;

        m_xFightAni.setEndAni(3);
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    //이전버튼 눌렀을 시
    //
    private void OnBackButton_Clicked(System.Object sender, System.EventArgs e)
    {
        if (m_tStageData != null && m_tStageData.nStageID != 0)
        {
            if (m_tStageData.nStageType == 1)    //스테이지
            {
                if (m_tStageData.nStageID == 2001)
                {
                    MainApp.instance.GamePlayer.OpenLeague();
                }
                else
                {
                    MainApp.instance.GamePlayer.OpenStageMain(null, 0);
                }
            }
            else if (m_tStageData.nStageType == 2)    //강림
            {
                if (MainApp.instance.GamePlayer.tCurrentStage.nFlagType == 1)
                {
                    MainApp.instance.GamePlayer.OpenAdvent();
                }
                else
                {
                    MainApp.instance.GamePlayer.OpenDungeon();
                }
            }
            else if (m_tStageData.nStageType == 3)    //도전모드
            {
                MainApp.instance.GamePlayer.OpenChallenge();
            }
        }

        Close( 10 );
    }

    public void OnApplicationPause( bool pauseStatus )
    {
        if(pauseStatus && m_bStartBattle )
        {
            OnPauseClicked( null, null );
        }

        Debug.Log("OnApplicationPause " + pauseStatus );
    }

    //일시정지버튼 눌렀을 시
    //
    private void OnPauseClicked(System.Object sender, System.EventArgs e)
    {
        if( m_bStartBattle == false )
        {
            OnBackButton_Clicked( null, null );
        }
        else
        {
            if( m_bPause == true )
            {
                return;
            }

            if( m_tStageData.nStageID == 2001 )
            {
                OnBackButton_Clicked( null, null );
            }
            else
            {
                m_n64PauseTick = MainApp.instance.GamePlayer.GetTickTime();
                m_bPause = true;

                UIPause aUIPause = UIPause.Create();
                aUIPause.InitPause( m_nTutorialID );
                aUIPause.Closed += new EventHandler(this.OnResumeGame);
                aUIPause.Open();
            }
        }
    }

    //UIPause창 Close 시 처리
    //
    private void OnResumeGame(System.Object sender, System.EventArgs e)
    {
        if (sender is UIPause)
        {
            if ((sender as UIPause).nCloseState == 0)
            {
                //게임종료
                //
                OnBackButton_Clicked( null, null );
            }
            else
            {
                //일시정지 해제
                //
                m_bPause = false;

                long n64IntervalTick = MainApp.instance.GamePlayer.GetTickTime() - m_n64PauseTick;

                for( int i = 0; i < 9; i++ )
                {
                    if( m_bStartBattle == false )
                    {
                        break;
                    }

                    if( m_layerHero[ i ].visible == true )
                    {
                        m_layerHero[ i ].AddAttackTick( n64IntervalTick );
                    }

                    if( m_layerEnemy[ i ].visible == true )
                    {
                        m_layerEnemy[ i ].AddAttackTick( n64IntervalTick );
                    }
                }

                m_bPause = false;
            }
        }
    }

    //전투 중에는 사라져야할 UI를 OFF해주는 함수입니다.
    public void DisableNoneBattleUI()
    {
        m_labelState.visible = false;
        m_layerFormationStateBoard.visible = false;
        m_labelHP.visible = false;
        m_labelHPOld.visible = false;
        m_labelHPNew.visible = false;
        m_labelAttack.visible = false;
        m_labelAttackOld.visible = false;
        m_labelAttackNew.visible = false;
        m_labelFTypeAttack.visible = false;
        m_labelFTypeAttackOld.visible = false;
        m_labelFTypeAttackNew.visible = false;
        m_labelElementAttack.visible = false;
        m_labelElementAttackOld.visible = false;
        m_labelElementAttackNew.visible = false;
        m_labelDefense.visible = false;
        m_labelDefenseOld.visible = false;
        m_labelDefenseNew.visible = false;
        m_labelFTypeDefense.visible = false;
        m_labelFTypeDefenseOld.visible = false;
        m_labelFTypeDefenseNew.visible = false;
        m_labelElementDefense.visible = false;
        m_labelElementDefenseOld.visible = false;
        m_labelElementDefenseNew.visible = false;
        m_btnLeft.visible = false;
        m_sprFormationBG.visible = false;
        m_labelFormationStatic.visible = false;
        m_labelFormation.visible = false;
        m_btnRight.visible = false;
    }

    private void OnCloseAniFinished(System.Object sender, System.EventArgs e)
    {
        Close(10);
    }

    private void OnCloseButton_Clicked(System.Object sender, System.EventArgs e)
    {
        GLMoveBy aAction = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x,0f));
        aAction.Finished += new EventHandler(OnCloseAniFinished);
        RunAction(aAction);
    }

    private void OnSubPopup_Closed(System.Object sender, System.EventArgs e)
    {
        if( sender is GLUIPopup )
        {
            visible = true;
        }
    }

    public static UIBattleMain Create()
    {
        return GLUtil.CreateComponent<UIBattleMain>();
    }

    public SPEC_STAGE m_tStageData;
    public float m_fEnemyOffsetX;
    public float m_fEnemyOffsetY;
    public float m_fHeroOffsetX;
    public float m_fHeroOffsetY;
    public float m_fHeroGapX;
    public float m_fHeroGapY;

    public bool m_bStartBattle;
    private bool m_bPause;

    private GLUISprite[] m_sprClearStar;

    private int m_nClearGrade;
    private int m_nDeadHeroCount;
    private int m_nTutorialID;
    private int m_nTutorialLastSpwan;
    private long m_n64GetTutorialStartTick;
	private bool m_bFirstAttackFlag = false;

    //Pause 처리 관련
    //
    private long m_n64PauseTick;
    private long m_n64TutorialPauseTick;

    private long m_n64EndTick;

    //FORMATION INFORMATION
    //
    private GLUISprite m_sprStageNameBG;
    private GLUILabel m_labelStageName1;
    private GLUILabel m_labelStageName2;

    private GLUIButton[]    m_btnSelectFormation;

    private float m_fHeroFormationCenter;
    private float m_fEnemyFormationCenter;

    //FORMATION INFORMATION
    //
    private UILayerFormationStateBoard m_layerFormationStateBoard;
    private UILayerFormationStateBoard m_layerEnemyStateBoard;

    //For Formation State
    //
    STRUCT_FORMATION_STATE m_tStateOld;
    STRUCT_FORMATION_STATE m_tStateNew;

    //FORMATION INFORMATION
    //
    private GLUILabel m_labelState;

    private GLUILabel m_labelHP;
    private GLUILabel m_labelHPOld;
    private GLUILabel m_labelHPNew;

    private GLUILabel m_labelAttack;
    private GLUILabel m_labelAttackOld;
    private GLUILabel m_labelAttackNew;

    private GLUILabel m_labelFTypeAttack;
    private GLUILabel m_labelFTypeAttackOld;
    private GLUILabel m_labelFTypeAttackNew;

    private GLUILabel m_labelElementAttack;
    private GLUILabel m_labelElementAttackOld;
    private GLUILabel m_labelElementAttackNew;

    private GLUILabel m_labelDefense;
    private GLUILabel m_labelDefenseOld;
    private GLUILabel m_labelDefenseNew;

    private GLUILabel m_labelFTypeDefense;
    private GLUILabel m_labelFTypeDefenseOld;
    private GLUILabel m_labelFTypeDefenseNew;

    private GLUILabel m_labelElementDefense;
    private GLUILabel m_labelElementDefenseOld;
    private GLUILabel m_labelElementDefenseNew;

    private GLUIButton      m_btnLeft;

    private GLUISprite       m_sprFormationBG;
    private GLUILabel       m_labelFormationStatic;
    private GLUILabel m_labelFormation;
    private GLUIButton      m_btnRight;

    private GLUIButton      m_btnPause;

    private UILayerFightAnimation   m_xFightAni;

    private bool m_bChangeHero;

    //end flag,
    // 0 : default,
    // 1 : win,
    // 2 : lose,
    // 3 : endscene playing,
    // 4 : league player hero 0 kill
    // 5 : league computer hero 0 kill
    private int m_nEndFlag;

    private GLUISprite  m_sprMainBG;

    //캐릭터 위치 변경 처리
    //
    private UILayerHero m_obj;
    private int m_nObjIndex;
    private float m_fOldObjPostionX;
    private float m_fOldObjPostionY;
    private float m_fStartValueX;
    private float m_fStartValueY;
    private float m_fMoveValueX;
    private float m_fMoveValueY;
    private bool m_bMoveFlag;
    private bool m_bClickFlag = true;

    //AutoBattle
    private GLUIButton m_btnAuto;
    private GLSpriteAnimation   m_animationAuto;
    private GLSpriteAnimate     m_aniAuto;
    private GLUISprite          m_sprAutoAnimateTarget;
}
