/*
 * Runs a full-screen popup for editing a nine-slot hero formation. OnAwake builds the layout once.
 * InitHeroFormation (type 1, including indexes 98 and 99) or InitHeroLeagueFormation (type 2) then
 * loads the slot thumbnails, the scroll list of owned cards and the baseline stats. A slot click
 * or scroll-card click goes through CheckChangeFlag into CalcNewFormationData, which previews stat
 * differences. The change button or a drag between slots then sends a set command or edits the
 * local battle list. Every successful change reopens the screen through GamePlayer.OpenFormation
 * instead of patching the widgets in place, and Update handles the back key and moves a dragged
 * thumbnail until release.
 */
using System;
using UnityEngine;

public class UIHeroFormation : GLUIPopup
{
    #region Main Define

    /// <summary>
    /// Layout size in virtual pixels. OnAwake sets it as the content size, anchors the popup at its
    /// centre on the screen's virtual centre, and stretches the background sprite to exactly this
    /// size. Every SetPosition call in this class uses coordinates inside this 1920 by 1080 box.
    /// </summary>
    public const int kContentWidth = 1920;
    public const int kContentHeight = 1080;

    #endregion

    #region Main Member Variable
    //Layout
    private UILayerGoodsBar     m_layerGoodsBar;
    private GLUILabel           m_labelTitle;
    private GLUIButton          m_btnBack;
    
    private UILayerHeroFilter           m_layerFilter;
    public UIScrollLayerFormationSet    m_scrollFormation;
    /// <summary>
    /// Nine slot thumbnails in a 3-by-3 grid. Index 0 sits at (500, 735); each next index moves 180
    /// to the left, and each row of three moves 230 down, so index 4 is at (320, 505) and index 8
    /// at (140, 275). The drag arithmetic in OnUnClickedObject depends on exactly this spacing and
    /// ordering.
    /// </summary>
    private UIlayerHeroThumbnail[]      m_layerHeroThumbnail;

    //Data
    private int m_nFormationIndex;
    /// <summary>
    /// One-based number of the slot being edited, next to m_nFormationIndex above, which picks the
    /// formation (1 to 12 here, or 98 and 99 in type 1). The Init methods select the thumbnail at
    /// this number minus one, so 0 or -1 selects nothing. CheckChangeFlag and the drag code
    /// overwrite it, and the set commands and battle-list edits consume it.
    /// </summary>
    private int m_nFormationSlotIndex;

    private GLUILabel m_labelState;

    /// <summary>
    /// Each stat row has three labels: the stat name, the current total taken from m_tStateOld, and
    /// a right-anchored difference that CalcNewFormationData fills with new minus old and recolours
    /// by sign.
    /// </summary>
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

    /// <summary>
    /// Receives a nine-card array before any stat calculation. CalcStateData then reads this
    /// board's tTeamBuffData, so the board is fed the current formation in the Init methods and the
    /// previewed formation in CalcNewFormationData.
    /// </summary>
    private UILayerFormationStateBoard  m_layerFormationStateBoard;

    /// <summary>
    /// The arrow buttons are shown only while the formation index is within 1 to 12. Their handlers
    /// further require the index to be within the count for the current formation type.
    /// </summary>
    private GLUIButton                  m_btnLeft;
    private GLUILabel                   m_labelFormationStatic;
    private GLUILabel                   m_labelFormation;
    private GLUIButton                  m_btnRight;

    private GLUIButton                  m_btnHelp;
    private GLUIButton                  m_btnDetail;
    private GLUIButton                  m_btnReset;
    private GLUILabel                   m_labelChange;
    /// <summary>
    /// The change button starts touch-disabled. Only CheckChangeFlag turns it on, once a slot and a
    /// different scroll card are both chosen.
    /// </summary>
    private GLUIButton                  m_btnChange;

    /// <summary>
    /// The category buttons carry userTag 1 and 2. OnCategoryClicked compares these tags with
    /// m_nForamtionType to decide whether switching is needed.
    /// </summary>
    private GLUIButton                  m_btnFormationCategory1;
    private GLUIButton                  m_btnFormationCategory2;
    private GLUILabel                   m_labelFormationCategory1;
    private GLUILabel                   m_labelFormationCategory2;




    /// <summary>
    /// m_tStateOld holds the totals of the formation as it was loaded, and m_tStateNew holds the
    /// totals of the previewed change. Both are allocated once in OnAwake and cleared on every Init
    /// call, and the difference labels show new minus old.
    /// </summary>
    STRUCT_FORMATION_STATE              m_tStateOld;
    STRUCT_FORMATION_STATE              m_tStateNew;


    //layer
    UILayerFormationGuild           m_layerFormationGuild;
    /// <summary>
    /// The two guild layers share position (60, 170) and start hidden. InitHeroFormation shows the
    /// first for indexes within the formation count and the second for index 98.
    /// </summary>
    UILayerFriendFormationGuild     m_layerFriendFormationGuild;

    //members for Drag and Drop
    private int m_nTargetSlotIndex = -1;
    /// <summary>
    /// These are the zero-based selected slot, the card UID currently in that slot, and the card
    /// UID picked in the scroll list. A value of -1 means none. CheckChangeFlag recomputes all
    /// three on every selection change.
    /// </summary>
    private int m_nTargetCardUID = -1;
    private int m_nChangeCardUID = -1;

    /// <summary>
    /// The thumbnail being dragged, or null when no drag is active. Update tests it to decide
    /// whether to process pointer movement.
    /// </summary>
    private UIlayerHeroThumbnail m_obj;
    /// <summary>
    /// Grid index of m_obj, found by card UID in OnClickedObject. It is the origin slot for the
    /// drop offset.
    /// </summary>
    private int m_nObjIndex;

    /// <summary>
    /// The dragged thumbnail's position when the drag began. It is the origin for the snap
    /// arithmetic and the position restored on a rejected drop.
    /// </summary>
    private float m_fOldObjPostionX;
    private float m_fOldObjPostionY;

    /// <summary>
    /// Formation type: 1 for the normal formations (and indexes 98 and 99), 2 for league
    /// formations. It is set by the two Init methods and read by the reset, arrow, category, change
    /// and drag code.
    /// </summary>
    private int m_nForamtionType;

    /// <summary>
    /// The last pointer sample used for the drag. Both being zero means no sample has been taken
    /// yet, so the next Update seeds them from the current pointer instead of moving.
    /// </summary>
    private float m_fStartValueX;
    private float m_fStartValueY;

    /// <summary>
    /// Pointer movement since the previous frame, added to the thumbnail's position.
    /// </summary>
    private float m_fMoveValueX;
    private float m_fMoveValueY;

    private bool m_bMoveFlag;

    /// <summary>
    /// True when a new drag may start. It is false from OnClickedObject until the drop is resolved.
    /// </summary>
    private bool m_bClickFlag = true;

    #endregion

    #region Main Callback Event
    /// <summary>
    /// Starts a drag. It remembers the thumbnail, its starting position and its grid index, and
    /// blocks further drags through m_bClickFlag until OnUnClickedObject finishes.
    /// </summary>
    public void OnClickedObject( UIlayerHeroThumbnail obj)
    {
        m_obj = obj;
        m_fOldObjPostionX = m_obj.position.x;
        m_fOldObjPostionY = m_obj.position.y;


        m_bClickFlag = false;

        // The loop has no break, so if several thumbnails report the same card UID, the last
        // matching index is kept.
        for (int i = 0; i < m_layerHeroThumbnail.Length; i++)
        {
            if (m_obj.GetCardUID() == m_layerHeroThumbnail[i].GetCardUID())
            {
                m_nObjIndex = i;
            }
        }

    }

    /// <summary>
    /// Reports whether a new drag may start. It returns false while a drag from OnClickedObject is
    /// still unresolved.
    /// </summary>
    public bool OnClickedAble()
    {
        return m_bClickFlag;
    }

    /// <summary>
    /// Resolves a drop by snapping the dragged thumbnail's displacement to whole grid cells (180
    /// wide, 230 high). When the snap lands on another slot, it swaps the two slots' card data and
    /// commits the move the same way the change button would. Otherwise it puts the thumbnail back.
    /// Every path clears the drag state and re-enables clicking.
    /// </summary>
    public void OnUnClickedObject()
    {
        
        
        float newObjPosX = m_obj.position.x;
        float newObjPosY = m_obj.position.y;
        // The offsets of 80 and 105 make a dead zone around the start: horizontal moves from -80
        // up to just under 100, and vertical moves from -105 up to just under 125, give a gap of
        // 0. For example, a drag from (500, 735) to (330, 740) gives gapX floor(-90/180) = -1 and
        // gapY floor(110/230) = 0, so snap is (320, 735).
        float gapX = Mathf.Floor((newObjPosX - m_fOldObjPostionX +80) / 180);
        float gapY = Mathf.Floor((newObjPosY - m_fOldObjPostionY +105) / 230);
        Debug.Log("gapx:"+gapX+"gapy"+gapY);
        float snapX = m_fOldObjPostionX + gapX * 180;
        float snapY = m_fOldObjPostionY + gapY * 230;
        int minPoint = 0;
        // minPoint is the lowest y a snapped row may not reach. It is 275 for normal formations
        // within the VIP count (top two rows), 505 for index 98 (top row only) and 45 for index 99
        // and for league type (all three rows). Any other type 1 index leaves it at 0.
        if (m_nForamtionType == 1)
        {
            if (m_nFormationIndex >= 1 && m_nFormationIndex <= MainApp.instance.GamePlayer.GetSpecVip().nFormationCount)
            {
                minPoint = 275;
            }

            else if(m_nFormationIndex == 99)
            {
                minPoint = 45;
            }
            else if(m_nFormationIndex == 98)
            {
                minPoint = 505;
            }
        }

        else
        {
            minPoint = 45;
        }
        //커서가 화면밖으로 넘어가버린경우
        if (m_obj.position.x > 590 || m_obj.position.x < 10 || m_obj.position.y>950 ||m_obj.position.y<minPoint+100)
            {
                // A drop outside x 10 to 590 or y up to 950, or below minPoint plus 100, is
                // rejected outright. The thumbnail returns to its origin and the drag state is
                // reset before returning, so no command is sent.
                m_obj.SetPosition(m_fOldObjPostionX, m_fOldObjPostionY);
                m_fOldObjPostionX = 0.0f;
                m_fOldObjPostionY = 0.0f;
                m_nObjIndex = 0;
                m_bClickFlag = true;
                m_obj = null;
                return;
            }

        
        else
        {
            // Columns sit at x 500, 320 and 140, so a snap beyond 40 to 500 falls outside the grid
            // and the horizontal move is cancelled.
            if (snapX < 40 || snapX > 500)
            {
                snapX = m_fOldObjPostionX;
            }

            // Rows sit at y 735, 505 and 275. With minPoint 275, a snap to 275 is cancelled, which
            // keeps normal formations to the six upper slots.
            if (snapY <= (minPoint) || snapY > 735)
            {
                snapY = m_fOldObjPostionY;
            }


            // Converts the snap back to an index offset: moving one column left adds 1 and moving
            // one row down adds 3. In the example above the snap is 180 left and 0 vertical, so
            // floor(100/180) = -1 and floor(105/230) = 0, giving an offset of 1. The dragged card
            // from slot 0 lands in slot 1.
            int index = -((int)Mathf.Floor((snapX - m_fOldObjPostionX + 80) / 180) + (int)Mathf.Floor((snapY - m_fOldObjPostionY + 105) / 230) * 3);
            Debug.Log("addindex : " + index);

            // A zero offset means the snap came back to the origin slot, so nothing is swapped.
            if (index + m_nObjIndex != m_nObjIndex)
            {
                // The target's card data is saved before the target is re-initialised with the
                // dragged card, and then written into the origin slot. Both slots are re-marked as
                // draggable.
                STRUCT_CARDDATA temp = m_layerHeroThumbnail[index + m_nObjIndex].m_tCardData;
                
                m_layerHeroThumbnail[index + m_nObjIndex].initLayer_HeroThumbnail(m_layerHeroThumbnail[m_nObjIndex].m_tCardData, false, 0, 98);
                m_layerHeroThumbnail[index + m_nObjIndex].SetDragFlag(true);
                
                m_layerHeroThumbnail[m_nObjIndex].initLayer_HeroThumbnail(temp, false, 0, 98);
                m_layerHeroThumbnail[m_nObjIndex].SetDragFlag(true);


                // The origin thumbnail is the one that was being dragged. It is moved back to its
                // grid position and now shows the target's former card.
                m_layerHeroThumbnail[m_nObjIndex].SetPosition(m_fOldObjPostionX, m_fOldObjPostionY); 
                        
                // After the swap, the target slot holds the dragged card. The one-based target
                // slot and that card's UID become the request, as if the change button had been
                // used.
                m_nFormationSlotIndex = index + m_nObjIndex+1;
                m_nChangeCardUID = m_layerHeroThumbnail[index + m_nObjIndex].m_tCardData.nCardUID;

                // This follows the same dispatch as OnSettingButtonClicked: type 2 sends a league
                // set, type 1 indexes 1 to 12 send a formation set, 98 sends a user hero set, and
                // 99 edits nBattleFormationList locally. The command completions reopen the
                // screen.
                if (m_nForamtionType == 2)
                {
                    HeroLeagueFormationSetCommand command = new HeroLeagueFormationSetCommand();
                    command.InitData(m_nFormationIndex, m_nFormationSlotIndex, m_nChangeCardUID);
                    command.Completed += OnHeroLeagueFormationSetCommandCompleted;
                    command.Send();
                }
                else if (m_nFormationIndex >= 1 && m_nFormationIndex <= 12)
                {
                    HeroFormationSetCommand command = new HeroFormationSetCommand();
                    command.InitData(m_nFormationIndex, m_nFormationSlotIndex, m_nChangeCardUID);
                    command.Completed += OnHeroFormationSetCommandCompleted;
                    command.Send();
                }
                else if(m_nFormationIndex == 98)
                {
                    HEROUserHeroSetCommand command = new HEROUserHeroSetCommand();
                    command.nSlotIndex = m_nFormationSlotIndex;
                    command.nCardUID = m_nChangeCardUID;
                    command.Completed += OnHEROUserHeroSetCommand_Complated;
                    command.Send();
                }
                else if (m_nFormationIndex == 99)
                {
                    // If the dropped card is already in the battle list, the two entries trade
                    // places. For example, list [10, 20, 30], slot 3 and card 10 found at position
                    // 0 become [30, 20, 10].
                    int nSwapIndex = -1;

                    for(int i=0; i<MainApp.instance.GamePlayer.nBattleFormationList.Length;i++)
                    {
                        if(MainApp.instance.GamePlayer.nBattleFormationList[i] == m_nChangeCardUID)
                        { 
                            nSwapIndex = i;
                            break;
                        }
                    }

                    if(nSwapIndex != -1)
                    {
                         int nTempCardUID = MainApp.instance.GamePlayer.nBattleFormationList[m_nFormationSlotIndex-1];
                         MainApp.instance.GamePlayer.nBattleFormationList[m_nFormationSlotIndex-1] = m_nChangeCardUID;
                         MainApp.instance.GamePlayer.nBattleFormationList[nSwapIndex] = nTempCardUID;
                    }
                    else 
                    {
                        // A card not yet in the list cannot replace a friend card. In that case
                        // the list stays as it is, and the reopen below redraws the grid from it.
                        if( !MainApp.instance.GamePlayer.IsFriendCard(MainApp.instance.GamePlayer.nBattleFormationList[m_nFormationSlotIndex-1]) )
                        {
                            MainApp.instance.GamePlayer.nBattleFormationList[m_nFormationSlotIndex-1] = m_nChangeCardUID;
                        }
                    }
                    // Reopens index 99 whatever the outcome above, so the grid is redrawn from the
                    // battle list rather than from the swapped thumbnails.
                    MainApp.instance.GamePlayer.OpenFormation(1, 99, -1);
                }
                
            }
            else
            {
                // No slot change: the dragged thumbnail goes back to its starting position.
                m_obj.SetPosition(m_fOldObjPostionX, m_fOldObjPostionY);
                
            }
            
        }

        // Clears the drag so Update stops moving anything and OnClickedAble allows the next drag.
        m_fOldObjPostionX = 0.0f;
        m_fOldObjPostionY = 0.0f;
        m_nObjIndex = 0;
        m_bClickFlag = true;

        m_obj = null;

    }

    /// <summary>
    /// Runs every frame. It first handles the back key (Escape on Android, Backspace on other
    /// platforms except iPhone). It then moves the dragged thumbnail by pointer deltas and resolves
    /// the drop when the touch or mouse button is released.
    /// </summary>
    private void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // The key is handled only when this popup's parent is a GLUIColorLayer. The loop
            // returns as soon as a visible child of that layer has a smaller z than this popup, so
            // the key goes back only from whichever visible child has the lowest z.
            if (Input.GetKeyUp(KeyCode.Escape) == true && parent is GLUIColorLayer)
            {
                GLUIColorLayer popupLayer = parent as GLUIColorLayer;
                for (int i = 0; i < popupLayer.childrenCount; i++)
                {
                    if (popupLayer.ChildAt(i).visible == false)
                    {
                        continue;
                    }


                    if (this.transform.position.z > popupLayer.ChildAt(i).transform.position.z)
                    {
                        return;
                    }
                }

                OnBackButtonClicked(null, null);
                AudioManager.instance.PlaySfx("btn_common_2");
            }
        }

        else
        {
            // The desktop path applies the same sibling z check as the Android path, using the
            // Backspace key instead of Escape.
            if (Application.platform != RuntimePlatform.IPhonePlayer)
            {
                if (Input.GetKeyUp(KeyCode.Backspace))
                {

                    if (this.parent is GLUIColorLayer)
                    {
                        GLUIColorLayer popupLayer = parent as GLUIColorLayer;
                        for (int i = 0; i < popupLayer.childrenCount; i++)
                        {
                            if (popupLayer.ChildAt(i).visible == false)
                            {
                                continue;
                            }


                            if (this.transform.position.z > popupLayer.ChildAt(i).transform.position.z)
                            {
                                return;
                            }
                        }
                        OnBackButtonClicked(null, null);
                        AudioManager.instance.PlaySfx("btn_common_2");
                    }

                }
            }
        }

        // Without an active drag there is nothing more to do this frame.
        if (m_obj == null)
            return;

        if (Application.platform == RuntimePlatform.Android)
        {
            // The first frame of a drag only records where the pointer is, so the thumbnail does
            // not jump by the pointer's full screen coordinate.
            if (m_fStartValueX == 0 && m_fStartValueY == 0)
            {
                m_fStartValueX = Input.mousePosition.x;
                m_fStartValueY = Input.mousePosition.y;
            }

            // The thumbnail moves by the per-frame delta of the first touch. The drag ends through
            // OnUnClickedObject only when the touch ends, is cancelled, or no touch remains.
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
            {

                // Despite its name, this holds the absolute touch position. The delta is computed
                // against the previous sample, and the sample then advances, so the thumbnail
                // follows the finger frame by frame.
                Vector2 touchDeltaPosition = Input.GetTouch(0).position;

                m_fMoveValueX = touchDeltaPosition.x - m_fStartValueX;
                m_fMoveValueY = touchDeltaPosition.y - m_fStartValueY;

                m_fStartValueX = touchDeltaPosition.x;
                m_fStartValueY = touchDeltaPosition.y;

                m_obj.SetPosition(m_obj.position.x + m_fMoveValueX, m_obj.position.y + m_fMoveValueY);

            }
            else if (Input.touchCount == 0 || Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
            {
                // The samples are zeroed before the drop so the next drag starts with a fresh
                // seed.
                m_fStartValueX = 0;
                m_fStartValueY = 0;
                OnUnClickedObject();

            }
        }
        else
        {
            if (m_fStartValueX == 0 && m_fStartValueY == 0)
            {
                m_fStartValueX = Input.mousePosition.x;
                m_fStartValueY = Input.mousePosition.y;
            }

            // On non-Android platforms, the left mouse button being held means the drag continues.
            // Releasing it ends the drag through OnUnClickedObject on the first frame it is up.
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
                m_fStartValueX = 0;
                m_fStartValueY = 0;
                OnUnClickedObject();

            }
        }

    }


    /// <summary>
    /// Builds every widget once, each guarded by a null check, and sets the drag fields to their
    /// idle values. No formation data is loaded here: one of the Init methods must run afterwards
    /// to fill thumbnails, stats and the scroll list.
    /// </summary>
    protected override void OnAwake()
    {
        base.OnAwake();

        SetContentSize(kContentWidth, kContentHeight);
        SetAnchor(0.5f, 0.5f);
        position = GLScreen.virtualSize * 0.5f;

        m_nForamtionType = 1;
        m_nTargetSlotIndex = -1;
        m_nTargetCardUID = -1;
        m_nChangeCardUID = -1;

        // The state objects are created once and reused. The Init methods clear them instead of
        // replacing them.
        if (m_tStateOld == null)
        {
            m_tStateOld = new STRUCT_FORMATION_STATE();
        }

        if(m_tStateNew == null)
        {
            m_tStateNew = new STRUCT_FORMATION_STATE();
        }

        GLUISprite spriteBG = GLUISprite.Create();
        spriteBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCBackground"), "BG_character");
        spriteBG.SetScale(kContentWidth/spriteBG.contentSize.x, kContentHeight/spriteBG.contentSize.y);
        AddChild(spriteBG);

        //left
        if (m_layerHeroThumbnail == null)
        {
            m_layerHeroThumbnail = new UIlayerHeroThumbnail[9];

            for (int index = 0; index < m_layerHeroThumbnail.Length; index++)
            {
                m_layerHeroThumbnail[index] = UIlayerHeroThumbnail.Create();
                m_layerHeroThumbnail[index].SetAnchor(0.5f, 0.5f);
                // For index 5: 500 - 2*180 = 140 and 735 - 1*230 = 505, so slot 5 is the left cell
                // of the middle row.
                m_layerHeroThumbnail[index].SetPosition(500 - (index % 3) * 180 , 735 - (index / 3) * 230);
                m_layerHeroThumbnail[index].SetButtonEvent(OnFormationHeroButton_Clicked);
                AddChild(m_layerHeroThumbnail[index]);
            }
        }

        if (m_layerFormationGuild == null)
        {
            m_layerFormationGuild = UILayerFormationGuild.Create();
            m_layerFormationGuild.SetPosition(60, 170);
            m_layerFormationGuild.visible = false;
            AddChild(m_layerFormationGuild);
        }

        if (m_layerFriendFormationGuild == null)
        {
            m_layerFriendFormationGuild = UILayerFriendFormationGuild.Create();
            m_layerFriendFormationGuild.visible = false;
            m_layerFriendFormationGuild.SetPosition(60, 170);
            AddChild(m_layerFriendFormationGuild);
        }

        //format state inform
        if (m_layerFormationStateBoard == null)
        {
            m_layerFormationStateBoard = UILayerFormationStateBoard.Create();
            m_layerFormationStateBoard.SetPosition(632, 40);
            AddChild(m_layerFormationStateBoard);
        }



        //change state info
        if (m_labelState == null)
        {
            m_labelState = GLUILabel.Create();
            m_labelState.SetAnchor(0.5f, 0.5f);
            m_labelState.SetPosition(880, 915);
            m_labelState.fontSize = 34;
            m_labelState.color = DGUTIL.ToColor("FFFFFF");
            m_labelState.isOutline = true;
            m_labelState.outlineOffset = 2.0f;
            m_labelState.outlineColor = DGUTIL.ToColor("000000");
            m_labelState.text = Singleton<SpecManager>.Instance.GetText_Value("ui_hero_formation_stat");
            AddChild(m_labelState);
        }

        //hp text
        if (m_labelHP == null)
        {
            m_labelHP = GLUILabel.Create();
            m_labelHP.SetAnchor(0.0f, 0.5f);
            // The stat rows share one layout: the name at x 660 (or 690 for the indented
            // sub-stats), the current value left-anchored at 840, and the difference
            // right-anchored at 1050. The rows step down from y 855 to 565.
            m_labelHP.SetPosition(660, 855);
            m_labelHP.fontSize = 34;
            m_labelHP.color = DGUTIL.ToColor("FFF1DC");
            m_labelHP.isOutline = true;
            m_labelHP.outlineOffset = 2.0f;
            m_labelHP.outlineColor = DGUTIL.ToColor("5E3726");
            m_labelHP.text = Singleton<SpecManager>.Instance.GetText_Value("ui_stat_hp");
            AddChild(m_labelHP);
        }

        if (m_labelHPOld == null)
        {
            m_labelHPOld = GLUILabel.Create();
            m_labelHPOld.SetAnchor(0.0f, 0.5f);
            m_labelHPOld.SetPosition(840, 855);
            m_labelHPOld.fontSize = 34;
            m_labelHPOld.color = DGUTIL.ToColor("FFFFFF");
            m_labelHPOld.isOutline = true;
            m_labelHPOld.outlineOffset = 2.0f;
            m_labelHPOld.outlineColor = DGUTIL.ToColor("000000");
            // Initial text that InitHeroFormation or InitHeroLeagueFormation replaces with
            // m_tStateOld values.
            m_labelHPOld.text = "99999";
            AddChild(m_labelHPOld);
        }

        if (m_labelHPNew == null)
        {
            m_labelHPNew = GLUILabel.Create();
            m_labelHPNew.SetAnchor(1.0f, 0.5f);
            m_labelHPNew.SetPosition(1050, 855);
            m_labelHPNew.fontSize = 30;
            m_labelHPNew.color = DGUTIL.ToColor("73FF4A");
            m_labelHPNew.isOutline = true;
            m_labelHPNew.outlineOffset = 2.0f;
            m_labelHPNew.outlineColor = DGUTIL.ToColor("000000");
            m_labelHPNew.text = "";
            AddChild(m_labelHPNew);
        }

        //attack text
        if (m_labelAttack == null)
        {
            m_labelAttack = GLUILabel.Create();
            m_labelAttack.SetAnchor(0.0f, 0.5f);
            m_labelAttack.SetPosition(660, 785);
            m_labelAttack.fontSize = 34;
            m_labelAttack.color = DGUTIL.ToColor("FFF1DC");
            m_labelAttack.isOutline = true;
            m_labelAttack.outlineOffset = 2.0f;
            m_labelAttack.outlineColor = DGUTIL.ToColor("5E3726");
            m_labelAttack.text = Singleton<SpecManager>.Instance.GetText_Value("ui_stat_damage");
            AddChild(m_labelAttack);
        }

        if (m_labelAttackOld == null)
        {
            m_labelAttackOld = GLUILabel.Create();
            m_labelAttackOld.SetAnchor(0.0f, 0.5f);
            m_labelAttackOld.SetPosition(840, 785);
            m_labelAttackOld.fontSize = 34;
            m_labelAttackOld.color = DGUTIL.ToColor("FFFFFF");
            m_labelAttackOld.isOutline = true;
            m_labelAttackOld.outlineOffset = 2.0f;
            m_labelAttackOld.outlineColor = DGUTIL.ToColor("000000");
            m_labelAttackOld.text = "99999";
            AddChild(m_labelAttackOld);
        }

        if (m_labelAttackNew == null)
        {
            m_labelAttackNew = GLUILabel.Create();
            m_labelAttackNew.SetAnchor(1.0f, 0.5f);
            m_labelAttackNew.SetPosition(1050, 785);
            m_labelAttackNew.fontSize = 30;
            m_labelAttackNew.color = DGUTIL.ToColor("73FF4A");
            m_labelAttackNew.isOutline = true;
            m_labelAttackNew.outlineOffset = 2.0f;
            m_labelAttackNew.outlineColor = DGUTIL.ToColor("000000");
            m_labelAttackNew.text = "";
            AddChild(m_labelAttackNew);
        }

        //ftype attack text
        if (m_labelFTypeAttack == null)
        {
            m_labelFTypeAttack = GLUILabel.Create();
            m_labelFTypeAttack.SetAnchor(0.0f, 0.5f);
            m_labelFTypeAttack.SetPosition(690, 745);
            m_labelFTypeAttack.fontSize = 26;
            m_labelFTypeAttack.color = DGUTIL.ToColor("FFF1DC");
            m_labelFTypeAttack.isOutline = true;
            m_labelFTypeAttack.outlineOffset = 2.0f;
            m_labelFTypeAttack.outlineColor = DGUTIL.ToColor("5E3726");
            m_labelFTypeAttack.text = Singleton<SpecManager>.Instance.GetText_Value("ui_stat_damage_fight");
            AddChild(m_labelFTypeAttack);
        }

        if (m_labelFTypeAttackOld == null)
        {
            m_labelFTypeAttackOld = GLUILabel.Create();
            m_labelFTypeAttackOld.SetAnchor(0.0f, 0.5f);
            m_labelFTypeAttackOld.SetPosition(840, 745);
            m_labelFTypeAttackOld.fontSize = 26;
            m_labelFTypeAttackOld.color = DGUTIL.ToColor("FFFFFF");
            m_labelFTypeAttackOld.isOutline = true;
            m_labelFTypeAttackOld.outlineOffset = 2.0f;
            m_labelFTypeAttackOld.outlineColor = DGUTIL.ToColor("000000");
            m_labelFTypeAttackOld.text = "99999";
            AddChild(m_labelFTypeAttackOld);
        }

        if (m_labelFTypeAttackNew == null)
        {
            m_labelFTypeAttackNew = GLUILabel.Create();
            m_labelFTypeAttackNew.SetAnchor(1.0f, 0.5f);
            m_labelFTypeAttackNew.SetPosition(1050, 745);
            m_labelFTypeAttackNew.fontSize = 26;
            m_labelFTypeAttackNew.color = DGUTIL.ToColor("73FF4A");
            m_labelFTypeAttackNew.isOutline = true;
            m_labelFTypeAttackNew.outlineOffset = 2.0f;
            m_labelFTypeAttackNew.outlineColor = DGUTIL.ToColor("000000");
            m_labelFTypeAttackNew.text = "";
            AddChild(m_labelFTypeAttackNew);
        }

        //element attack text
        if (m_labelElementAttack == null)
        {
            m_labelElementAttack = GLUILabel.Create();
            m_labelElementAttack.SetAnchor(0.0f, 0.5f);
            m_labelElementAttack.SetPosition(690, 705);
            m_labelElementAttack.fontSize = 26;
            m_labelElementAttack.color = DGUTIL.ToColor("FFF1DC");
            m_labelElementAttack.isOutline = true;
            m_labelElementAttack.outlineOffset = 2.0f;
            m_labelElementAttack.outlineColor = DGUTIL.ToColor("5E3726");
            m_labelElementAttack.text = Singleton<SpecManager>.Instance.GetText_Value("ui_stat_damage_elemental");
            AddChild(m_labelElementAttack);
        }

        if (m_labelElementAttackOld == null)
        {
            m_labelElementAttackOld = GLUILabel.Create();
            m_labelElementAttackOld.SetAnchor(0.0f, 0.5f);
            m_labelElementAttackOld.SetPosition(840, 705);
            m_labelElementAttackOld.fontSize = 26;
            m_labelElementAttackOld.color = DGUTIL.ToColor("FFFFFF");
            m_labelElementAttackOld.isOutline = true;
            m_labelElementAttackOld.outlineOffset = 2.0f;
            m_labelElementAttackOld.outlineColor = DGUTIL.ToColor("000000");
            m_labelElementAttackOld.text = "99999";
            AddChild(m_labelElementAttackOld);
        }

        if (m_labelElementAttackNew == null)
        {
            m_labelElementAttackNew = GLUILabel.Create();
            m_labelElementAttackNew.SetAnchor(1.0f, 0.5f);
            m_labelElementAttackNew.SetPosition(1050, 705);
            m_labelElementAttackNew.fontSize = 26;
            m_labelElementAttackNew.color = DGUTIL.ToColor("FF5050");
            m_labelElementAttackNew.isOutline = true;
            m_labelElementAttackNew.outlineOffset = 2.0f;
            m_labelElementAttackNew.outlineColor = DGUTIL.ToColor("000000");
            m_labelElementAttackNew.text = "";
            AddChild(m_labelElementAttackNew);
        }



        

        //defense text
        if (m_labelDefense == null)
        {
            m_labelDefense = GLUILabel.Create();
            m_labelDefense.SetAnchor(0.0f, 0.5f);
            m_labelDefense.SetPosition(660, 645);
            m_labelDefense.fontSize = 34;
            m_labelDefense.color = DGUTIL.ToColor("FFF1DC");
            m_labelDefense.isOutline = true;
            m_labelDefense.outlineOffset = 2.0f;
            m_labelDefense.outlineColor = DGUTIL.ToColor("5E3726");
            m_labelDefense.text = Singleton<SpecManager>.Instance.GetText_Value("ui_stat_defence");
            AddChild(m_labelDefense);
        }

        if (m_labelDefenseOld == null)
        {
            m_labelDefenseOld = GLUILabel.Create();
            m_labelDefenseOld.SetAnchor(0.0f, 0.5f);
            m_labelDefenseOld.SetPosition(840, 645);
            m_labelDefenseOld.fontSize = 34;
            m_labelDefenseOld.color = DGUTIL.ToColor("FFFFFF");
            m_labelDefenseOld.isOutline = true;
            m_labelDefenseOld.outlineOffset = 2.0f;
            m_labelDefenseOld.outlineColor = DGUTIL.ToColor("000000");
            m_labelDefenseOld.text = "99999";
            AddChild(m_labelDefenseOld);
        }

        if (m_labelDefenseNew == null)
        {
            m_labelDefenseNew = GLUILabel.Create();
            m_labelDefenseNew.SetAnchor(1.0f, 0.5f);
            m_labelDefenseNew.SetPosition(1050, 645);
            m_labelDefenseNew.fontSize = 30;
            m_labelDefenseNew.color = DGUTIL.ToColor("73FF4A");
            m_labelDefenseNew.isOutline = true;
            m_labelDefenseNew.outlineOffset = 2.0f;
            m_labelDefenseNew.outlineColor = DGUTIL.ToColor("000000");
            m_labelDefenseNew.text = "";
            AddChild(m_labelDefenseNew);
        }

        //ftype defense text
        if (m_labelFTypeDefense == null)
        {
            m_labelFTypeDefense = GLUILabel.Create();
            m_labelFTypeDefense.SetAnchor(0.0f, 0.5f);
            m_labelFTypeDefense.SetPosition(690, 605);
            m_labelFTypeDefense.fontSize = 26;
            m_labelFTypeDefense.color = DGUTIL.ToColor("FFF1DC");
            m_labelFTypeDefense.isOutline = true;
            m_labelFTypeDefense.outlineOffset = 2.0f;
            m_labelFTypeDefense.outlineColor = DGUTIL.ToColor("5E3726");
            m_labelFTypeDefense.text = Singleton<SpecManager>.Instance.GetText_Value("ui_stat_defence_fight");
            AddChild(m_labelFTypeDefense);
        }

        if (m_labelFTypeDefenseOld == null)
        {
            m_labelFTypeDefenseOld = GLUILabel.Create();
            m_labelFTypeDefenseOld.SetAnchor(0.0f, 0.5f);
            m_labelFTypeDefenseOld.SetPosition(840, 605);
            m_labelFTypeDefenseOld.fontSize = 26;
            m_labelFTypeDefenseOld.color = DGUTIL.ToColor("FFFFFF");
            m_labelFTypeDefenseOld.isOutline = true;
            m_labelFTypeDefenseOld.outlineOffset = 2.0f;
            m_labelFTypeDefenseOld.outlineColor = DGUTIL.ToColor("000000");
            m_labelFTypeDefenseOld.text = "";
            AddChild(m_labelFTypeDefenseOld);
        }

        if (m_labelFTypeDefenseNew == null)
        {
            m_labelFTypeDefenseNew = GLUILabel.Create();
            m_labelFTypeDefenseNew.SetAnchor(1.0f, 0.5f);
            m_labelFTypeDefenseNew.SetPosition(1050, 605);
            m_labelFTypeDefenseNew.fontSize = 26;
            m_labelFTypeDefenseNew.color = DGUTIL.ToColor("73FF4A");
            m_labelFTypeDefenseNew.isOutline = true;
            m_labelFTypeDefenseNew.outlineOffset = 2.0f;
            m_labelFTypeDefenseNew.outlineColor = DGUTIL.ToColor("000000");
            m_labelFTypeDefenseNew.text = "";
            AddChild(m_labelFTypeDefenseNew);
        }

        //element defense text
        if (m_labelElementDefense == null)
        {
            m_labelElementDefense = GLUILabel.Create();
            m_labelElementDefense.SetAnchor(0.0f, 0.5f);
            m_labelElementDefense.SetPosition(690, 565);
            m_labelElementDefense.fontSize = 26;
            m_labelElementDefense.color = DGUTIL.ToColor("FFF1DC");
            m_labelElementDefense.isOutline = true;
            m_labelElementDefense.outlineOffset = 2.0f;
            m_labelElementDefense.outlineColor = DGUTIL.ToColor("5E3726");
            m_labelElementDefense.text = Singleton<SpecManager>.Instance.GetText_Value("ui_stat_defence_elemental");
            AddChild(m_labelElementDefense);
        }

        if (m_labelElementDefenseOld == null)
        {
            m_labelElementDefenseOld = GLUILabel.Create();
            m_labelElementDefenseOld.SetAnchor(0.0f, 0.5f);
            m_labelElementDefenseOld.SetPosition(840, 565);
            m_labelElementDefenseOld.fontSize = 26;
            m_labelElementDefenseOld.color = DGUTIL.ToColor("FFFFFF");
            m_labelElementDefenseOld.isOutline = true;
            m_labelElementDefenseOld.outlineOffset = 2.0f;
            m_labelElementDefenseOld.outlineColor = DGUTIL.ToColor("000000");
            m_labelElementDefenseOld.text = "99999";
            AddChild(m_labelElementDefenseOld);
        }

        if (m_labelElementDefenseNew == null)
        {
            m_labelElementDefenseNew = GLUILabel.Create();
            m_labelElementDefenseNew.SetAnchor(1.0f, 0.5f);
            m_labelElementDefenseNew.SetPosition(1050, 565);
            m_labelElementDefenseNew.fontSize = 26;
            m_labelElementDefenseNew.color = DGUTIL.ToColor("FF5050");
            m_labelElementDefenseNew.isOutline = true;
            m_labelElementDefenseNew.outlineOffset = 2.0f;
            m_labelElementDefenseNew.outlineColor = DGUTIL.ToColor("000000");
            m_labelElementDefenseNew.text = "";
            AddChild(m_labelElementDefenseNew);
        }



        //right
        //filter layer
        if (m_layerFilter == null)
        {
            m_layerFilter = UILayerHeroFilter.Create();
            // Filter button clicks go to OnFilterButton_Clicked, which updates this layer's filter
            // data and reapplies it to the scroll list.
            m_layerFilter.SetPosition(1130, 766);
            m_layerFilter.SetFilterEvent(OnFilterButton_Clicked);
            AddChild(m_layerFilter);
        }

        GLUISprite spriteRightBG = GLUISprite.Create();
        spriteRightBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "board_friend_list");
        spriteRightBG.SetPosition(1130, 10);
        spriteRightBG.SetScale(760/spriteRightBG.contentSize.x, 740/spriteRightBG.contentSize.y);
        AddChild(spriteRightBG);


        //scroll layer
        if (m_scrollFormation == null)
        {
            // The scroll list of candidate cards. Its selected card UID is read by CheckChangeFlag
            // and OnDetailClicked, and its filter comes from m_layerFilter.
            m_scrollFormation = UIScrollLayerFormationSet.Create();  
            m_scrollFormation.SetPosition(1150, 30);
            AddChild(m_scrollFormation);
        }
        

        //help button
        if (m_btnHelp == null)
        {
            m_btnHelp = GLUIButton.Create();
            m_btnHelp.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "button_sub_help_normal");
            m_btnHelp.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "button_sub_help_press");
            m_btnHelp.SetScale(72/m_btnHelp.contentSize.x,72/m_btnHelp.contentSize.y);
            m_btnHelp.SetPosition(50, 68);
            m_btnHelp.Clicked += new EventHandler(OnHelpButton_Clicked);
            AddChild(m_btnHelp);
        }

        //change button
        if (m_btnChange == null)
        {
            m_btnChange = GLUIButton.Create();
            m_btnChange.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_normal");
            m_btnChange.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_press");
            m_btnChange.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_disabel_normal");
            m_btnChange.SetPosition(130, 50);
            m_btnChange.SetScale(270 / m_btnChange.contentSize.x, 110 / m_btnChange.contentSize.y);
            m_btnChange.Clicked += new EventHandler(OnSettingButtonClicked);
            AddChild(m_btnChange);
            // Disabled until CheckChangeFlag finds a valid slot and card pair.
            m_btnChange.touchEnabled = false;
            m_btnChange.SetScale(270 / m_btnChange.contentSize.x, 110 / m_btnChange.contentSize.y);
        }

        //change text
        if (m_labelChange == null)
        {
            m_labelChange = GLUILabel.Create();
            m_labelChange.SetAnchor(0.5f, 0.5f);
            m_labelChange.SetPosition(265, 105);
            m_labelChange.fontSize = 50;
            m_labelChange.color = DGUTIL.ToColor("FFFFFF");
            m_labelChange.isOutline = true;
            m_labelChange.outlineOffset = 2.0f;
            m_labelChange.outlineColor = DGUTIL.ToColor("37638D");
            m_labelChange.text = "교체";
            AddChild(m_labelChange);
        }
        

        if (m_btnDetail == null)
        {
            m_btnDetail = GLUIButton.Create();
            m_btnDetail.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "button_sub_detail_normal");
            m_btnDetail.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "button_sub_detail_press");
            m_btnDetail.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "button_sub_detail_disable");
            m_btnDetail.SetPosition(410, 68);
            m_btnDetail.Clicked += new EventHandler(OnDetailClicked);
            AddChild(m_btnDetail);
            // Disabled until CheckChangeFlag finds a selected slot or a scroll card UID above 0.
            m_btnDetail.touchEnabled =  false; 
            m_btnDetail.SetScale(72 / m_btnDetail.contentSize.x, 72 / m_btnDetail.contentSize.y);
        }

        //reset button
        if (m_btnReset == null)
        {
            m_btnReset = GLUIButton.Create();
            m_btnReset.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "button_sub_reset_normal");
            m_btnReset.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "button_sub_reset_press");
            m_btnReset.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "button_sub_reset_press");
            m_btnReset.SetPosition(510, 68);
            m_btnReset.Clicked += new EventHandler(OnResetClicked);
            AddChild(m_btnReset);
            m_btnReset.SetScale(72/m_btnReset.contentSize.x, 72/m_btnReset.contentSize.y);
            
            
        }

        //left button
        if (m_btnLeft == null)
        {
            m_btnLeft = GLUIButton.Create();
            m_btnLeft.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "button_left_normal");
            m_btnLeft.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "button_left_press");
            m_btnLeft.SetPosition(100, 870);
            m_btnLeft.SetScale(1, 1);
            m_btnLeft.Clicked += new EventHandler(OnLeftButtonClicked);
            AddChild(m_btnLeft);
        }

        //board
        GLUISprite spriteBG2 = GLUISprite.Create();
        spriteBG2.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "board_common_group");
        spriteBG2.SetPosition(190, 854);
        spriteBG2.SetScale(260/spriteBG2.contentSize.x, 72/spriteBG2.contentSize.y);
        AddChild(spriteBG2);

        //formation static text
        if (m_labelFormationStatic == null)
        {
            m_labelFormationStatic = GLUILabel.Create();
            m_labelFormationStatic.SetAnchor(0.5f, 0.5f);
            m_labelFormationStatic.SetPosition(238, 888);
            m_labelFormationStatic.fontSize = 30;
            m_labelFormationStatic.color = DGUTIL.ToColor("FFEFE2");
            m_labelFormationStatic.isOutline = true;
            m_labelFormationStatic.outlineOffset = 2.0f;
            m_labelFormationStatic.outlineColor = DGUTIL.ToColor("5F432E");
            m_labelFormationStatic.text = Singleton<SpecManager>.Instance.GetText_Value("ui_fomation");
            AddChild(m_labelFormationStatic);
        }

        //formation text
        if (m_labelFormation == null)
        {
            m_labelFormation = GLUILabel.Create();
            m_labelFormation.SetAnchor(0.5f, 0.5f);
            m_labelFormation.SetPosition(362, 888);
            m_labelFormation.fontSize = 30;
            m_labelFormation.color = DGUTIL.ToColor("FFFFFF");
            m_labelFormation.isOutline = true;
            m_labelFormation.outlineOffset = 2.0f;
            m_labelFormation.outlineColor = DGUTIL.ToColor("000000");
            m_labelFormation.text = Singleton<SpecManager>.Instance.GetText_Value("ui_fomation");
            AddChild(m_labelFormation);
        }

        //right button
        if (m_btnRight == null)
        {
            m_btnRight = GLUIButton.Create();
            m_btnRight.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "button_right_normal");
            m_btnRight.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "button_right_press");
            m_btnRight.SetPosition(480, 870);
            m_btnRight.SetScale(1, 1);
            m_btnRight.Clicked += new EventHandler(OnRightButtonClicked);
            AddChild(m_btnRight);
        }

        //category2
        if (m_btnFormationCategory2 == null)
        {
            m_btnFormationCategory2 = GLUIButton.Create();
            m_btnFormationCategory2.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "board_common_group_disable");
            m_btnFormationCategory2.SetSelectedSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "board_common_group_active");
            m_btnFormationCategory2.SetPosition(308, 920);
            m_btnFormationCategory2.SetScale(124 / m_btnFormationCategory2.contentSize.x, 48 / m_btnFormationCategory2.contentSize.y);
            m_btnFormationCategory2.selected = false;
            // OnCategoryClicked reads userTag to know which category was pressed. Tag 2 leads to
            // InitHeroLeagueFormation.
            m_btnFormationCategory2.userTag = 2;
            m_btnFormationCategory2.Clicked += new EventHandler(OnCategoryClicked);
            AddChild(m_btnFormationCategory2);
        }
            
        //category1
        if (m_btnFormationCategory1 == null)
        {
            m_btnFormationCategory1 = GLUIButton.Create();
            m_btnFormationCategory1.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "board_common_group_disable");
            m_btnFormationCategory1.SetSelectedSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "board_common_group_active");
            m_btnFormationCategory1.SetPosition(206, 920);
            m_btnFormationCategory1.SetScale(124 / m_btnFormationCategory1.contentSize.x, 48 / m_btnFormationCategory1.contentSize.y);
            // Category 1 starts selected, matching the m_nForamtionType value of 1 set earlier in
            // OnAwake.
            m_btnFormationCategory1.selected = true;
            m_btnFormationCategory1.userTag = 1;
            m_btnFormationCategory1.Clicked += new EventHandler(OnCategoryClicked);
            AddChild(m_btnFormationCategory1);
        }

        //category1 text
        if (m_labelFormationCategory1 == null)
        {
            m_labelFormationCategory1 = GLUILabel.Create();
            m_labelFormationCategory1.SetAnchor(0.5f, 0.5f);
            // The label is centred on the button by adding half the button's content size to its
            // position.
            m_labelFormationCategory1.SetPosition(m_btnFormationCategory1.position.x + m_btnFormationCategory1.contentSize.x / 2, m_btnFormationCategory1.position.y + m_btnFormationCategory1.contentSize.y / 2);
            m_labelFormationCategory1.fontSize = 30;
            m_labelFormationCategory1.color = DGUTIL.ToColor("ffefe2");
            m_labelFormationCategory1.isOutline = true;
            m_labelFormationCategory1.outlineOffset = 2.0f;
            m_labelFormationCategory1.outlineColor = DGUTIL.ToColor("5f432e");
            m_labelFormationCategory1.text = "일반";
            AddChild(m_labelFormationCategory1);
        }

        //category2 text
        if (m_labelFormationCategory2 == null)
        {
            m_labelFormationCategory2 = GLUILabel.Create();
            m_labelFormationCategory2.SetAnchor(0.5f, 0.5f);
            m_labelFormationCategory2.SetPosition(m_btnFormationCategory2.position.x + m_btnFormationCategory2.contentSize.x / 2, m_btnFormationCategory2.position.y + m_btnFormationCategory2.contentSize.y / 2);
            m_labelFormationCategory2.fontSize = 30;
            m_labelFormationCategory2.color = DGUTIL.ToColor("ffefe2");
            m_labelFormationCategory2.isOutline = true;
            m_labelFormationCategory2.outlineOffset = 2.0f;
            m_labelFormationCategory2.outlineColor = DGUTIL.ToColor("5f432e");
            m_labelFormationCategory2.text = "투기장";
            AddChild(m_labelFormationCategory2);
        }

        //goods bar
        if (m_layerGoodsBar == null)
        {
            m_layerGoodsBar = UILayerGoodsBar.Create();
            m_layerGoodsBar.SetPosition(0, 1080);
            m_layerGoodsBar.SetAnchor(0.0f, 1.0f);
            AddChild(m_layerGoodsBar);
            // The goods bar is created and initialised here. InitGoodsBar is called at the end of
            // each Init method to refresh it.
            m_layerGoodsBar.SetUnvisible(51);
        }
        
        //title
        if (m_labelTitle == null)
        {
            m_labelTitle = GLUILabel.Create();
            m_labelTitle.SetAnchor(0.0f, 0.5f);
            m_labelTitle.SetPosition(80, 1034);
            m_labelTitle.fontSize = 60;
            m_labelTitle.color = DGUTIL.ToColor("FFEE93");
            m_labelTitle.isOutline = true;
            m_labelTitle.outlineOffset = 2.0f;
            m_labelTitle.outlineColor = DGUTIL.ToColor("000000");
            m_labelTitle.text = Singleton<SpecManager>.Instance.GetText_Value("ui_hero_formation");
            AddChild(m_labelTitle);
        }
        
        //back button
        if (m_btnBack == null)
        {
            m_btnBack = GLUIButton.Create();
            m_btnBack.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_normal");
            m_btnBack.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_press");
            m_btnBack.SetAnchor(0.5f, 0.5f);
            m_btnBack.SetPosition(1823, 1033);
            m_btnBack.SetScale(100/m_btnBack.contentSize.x,100/m_btnBack.contentSize.y);
            m_btnBack.Clicked += new EventHandler(OnBackButtonClicked);
            m_btnBack.SetSound("btn_common_2");
            AddChild(m_btnBack);
        }
    }

    /// <summary>
    /// Loads a league formation (type 2). It activates the second category, resets selections and
    /// difference labels, fills the thumbnails from arrayLeagueFormation, lists every owned card in
    /// the scroll list, and computes the baseline totals before CheckChangeFlag previews the
    /// current selection.
    /// </summary>
    public void InitHeroLeagueFormation(int nFormationIndex, int nSlotIndex)
    {
        // 카테고리
        m_labelFormationCategory2.visible = true;
        m_labelFormationCategory1.visible = true;
        m_btnFormationCategory2.visible = true;
        m_btnFormationCategory1.visible = true;
        // Removing and re-adding the second category button and its label makes them the most
        // recently added pair while it is the active category.
        RemoveChild(m_btnFormationCategory2, false);
        RemoveChild(m_labelFormationCategory2, false);
        AddChild(m_btnFormationCategory2);        
        AddChild(m_labelFormationCategory2);
        m_btnFormationCategory2.selected = true;
        m_btnFormationCategory1.selected = false;
        

        m_nFormationIndex = nFormationIndex;
        m_nFormationSlotIndex = nSlotIndex;

        m_nForamtionType = 2;
        // Shows the current index over the VIP league formation count, for example 2 / 5.
        m_labelFormation.text = string.Format("{0} / {1}", m_nFormationIndex, MainApp.instance.GamePlayer.GetSpecVip().nLeagueForamtionCount);

    
        // Leaving the previous screen's restriction on would hide non-formation cards, so it is
        // cleared before the scroll list is rebuilt.
        m_layerFilter.GetFilterData().nFormationCardOnly = false;
        m_layerFriendFormationGuild.visible = false;
        m_layerFormationGuild.visible = false;

        // Arrows appear only for indexes 1 to 12. The arrow handlers additionally check the VIP
        // league count.
        if (m_nFormationIndex >= 1 && m_nFormationIndex <= 12)
        {
            m_btnRight.visible = true;
            m_btnLeft.visible = true;
        }
        else
        {
            m_btnRight.visible = false;
            m_btnLeft.visible = false;
        }

        // init data
        m_nTargetSlotIndex = -1;
        m_nTargetCardUID = -1;
        m_nChangeCardUID = -1;

        // Both totals restart from empty so that stale values from a previous formation never feed
        // the difference calculation.
        m_tStateOld.ClearData();
        m_tStateNew.ClearData();

        // The difference labels are blanked here. CheckChangeFlag, at the end of this method,
        // refills them through CalcNewFormationData.
        m_labelHPNew.text = "";
        m_labelAttackNew.text = "";
        m_labelFTypeAttackNew.text = "";
        m_labelElementAttackNew.text = "";
        m_labelDefenseNew.text = "";
        m_labelFTypeDefenseNew.text = "";
        m_labelElementDefenseNew.text = "";

        // init formation
        if (m_nFormationIndex >= 1 && m_nFormationIndex <= MainApp.instance.GamePlayer.GetSpecVip().nLeagueForamtionCount)
        {
            for (int i = 0; i < 9; i++)
            {
                // Each slot is cleared first, so a slot whose UID is missing from listCardData
                // stays empty rather than keeping an earlier card.
                m_layerHeroThumbnail[i].initLayer_HeroThumbnail(null, false, 0, 98);
                if (i < MainApp.instance.GamePlayer.arrayLeagueFormation[m_nFormationIndex - 1].nFormationCardUID.Length)
                {
                    int nCardUID = MainApp.instance.GamePlayer.arrayLeagueFormation[m_nFormationIndex - 1].nFormationCardUID[i];
                    if (MainApp.instance.GamePlayer.listCardData.ContainsKey(nCardUID) == true)
                    {
                        m_layerHeroThumbnail[i].initLayer_HeroThumbnail(MainApp.instance.GamePlayer.GetUserCardData(nCardUID), false, 0, 2);
                        m_layerHeroThumbnail[i].SetDragFlag(true);
                    }
                }

                // nSlotIndex is one-based, so passing 3 highlights the thumbnail at array index 2.
                if (i == m_nFormationSlotIndex - 1)
                {
                    m_layerHeroThumbnail[i].SelectHero(true);
                }
            }
        }

        // The scroll list is reset for this league index and then filled with every card in
        // listCardData, in that collection's order.
        m_scrollFormation.InitLeagueFormationSet(null, m_nFormationIndex);
        for (int i = 0; i < MainApp.instance.GamePlayer.listCardData.Count; i++)
        {
            m_scrollFormation.AddHero_League_FormationSet(MainApp.instance.GamePlayer.listCardData.Values[i], OnHeroClicked, false);
        }

        //add stat
        STRUCT_CARDDATA[] arrCardData = new STRUCT_CARDDATA[9];
        // Starts from nine blank entries so that empty slots still contribute an object to the
        // stat calculation. Each slot is then resolved first against the player's own cards and
        // then against the current battle friend's cards.
        for (int j = 0; j < 9; j++)
        {
            arrCardData[j] = new STRUCT_CARDDATA();
            if (j >= m_layerHeroThumbnail.Length)
                continue;

            if (MainApp.instance.GamePlayer.listCardData.ContainsKey(m_layerHeroThumbnail[j].GetCardUID()) == true)
            {
                arrCardData[j] = MainApp.instance.GamePlayer.GetUserCardData(m_layerHeroThumbnail[j].m_tCardData.nCardUID);
            }

            else if(MainApp.instance.GamePlayer.tCurrentBattleFriend != null && 
                    MainApp.instance.GamePlayer.tCurrentBattleFriend.tUserData.nUserUID != 0 && 
                    MainApp.instance.GamePlayer.tCurrentBattleFriend.IsFriendCardData(m_layerHeroThumbnail[j].GetCardUID()) == true)
            {
                arrCardData[j] = MainApp.instance.GamePlayer.tCurrentBattleFriend.GetCardData(m_layerHeroThumbnail[j].GetCardUID());
            }

        }

        // The board must receive the array before CalcStateData, because CalcStateData reads the
        // board's tTeamBuffData for the same cards.
        m_layerFormationStateBoard.SetFormationState(arrCardData);
        m_tStateOld.CalcStateData(arrCardData, m_layerFormationStateBoard.tTeamBuffData, MainApp.instance.GamePlayer.tChallengeData);

        m_labelHPOld.text = String.Format("{0}", m_tStateOld.nHP);
        m_labelAttackOld.text = String.Format("{0}", m_tStateOld.nAttack);
        m_labelFTypeAttackOld.text = String.Format("{0}", m_tStateOld.nFTypeAttack);
        m_labelElementAttackOld.text = String.Format("{0}", m_tStateOld.nElementAttack);
        m_labelDefenseOld.text = String.Format("{0}", m_tStateOld.nDefense);
        m_labelFTypeDefenseOld.text = String.Format("{0}", m_tStateOld.nFTypeDefense);
        m_labelElementDefenseOld.text = String.Format("{0}", m_tStateOld.nElementDefense);


        //change flag
        CheckChangeFlag();

        // Applies the filter after the list is filled, with nFormationCardOnly already reset
        // above.
        m_scrollFormation.ApplyFilter(m_layerFilter.GetFilterData());
        m_layerGoodsBar.InitGoodsBar();
    }

    /// <summary>
    /// Loads a type 1 formation. Indexes 1 to the VIP count read arrayFormation, 98 reads
    /// tUserData.nUserHeroUID, and 99 reads nBattleFormationList, which may also hold the current
    /// battle friend's cards. tTargetCardData is not read. After filling the slots, it builds the
    /// scroll list and baseline totals the same way as the league version.
    /// </summary>
    public void InitHeroFormation(int nFormationIndex, int nSlotIndex, STRUCT_CARDDATA tTargetCardData)
    {
        //카테고리
        m_labelFormationCategory2.visible = true;
        m_labelFormationCategory1.visible = true;
        m_btnFormationCategory2.visible = true;
        m_btnFormationCategory1.visible = true;
        m_nForamtionType = 1;
        // Removing and re-adding the first category button and its label makes them the most
        // recently added pair while it is the active category.
        RemoveChild(m_btnFormationCategory1, false);
        RemoveChild(m_labelFormationCategory1, false);
        AddChild(m_btnFormationCategory1);
        AddChild(m_labelFormationCategory1);
        m_btnFormationCategory1.selected = true;
        m_btnFormationCategory2.selected = false;


        m_nFormationIndex = nFormationIndex;
        m_nFormationSlotIndex = nSlotIndex;
        // Shows the index over the VIP formation count. The 98 and 99 branches below replace this
        // text with their own titles.
        m_labelFormation.text = string.Format("{0} / {1}", m_nFormationIndex, MainApp.instance.GamePlayer.GetSpecVip().nFormationCount);

        m_layerFilter.GetFilterData().nFormationCardOnly = false;
        m_layerFriendFormationGuild.visible = false;
        m_layerFormationGuild.visible = false;

        if (m_nFormationIndex >= 1 && m_nFormationIndex <= 12)
        {
            m_btnRight.visible = true;
            m_btnLeft.visible = true;
        }
        else
        {
            m_btnRight.visible = false;
            m_btnLeft.visible = false;
        }

        // init data
        m_nTargetSlotIndex = -1;
        m_nTargetCardUID = -1;
        m_nChangeCardUID = -1;

        m_tStateOld.ClearData();
        m_tStateNew.ClearData();

        m_labelHPNew.text = "";
        m_labelAttackNew.text = "";
        m_labelFTypeAttackNew.text = "";
        m_labelElementAttackNew.text = "";
        m_labelDefenseNew.text = "";
        m_labelFTypeDefenseNew.text = "";
        m_labelElementDefenseNew.text = "";



        // init formation
        if (m_nFormationIndex >= 1 && m_nFormationIndex <= MainApp.instance.GamePlayer.GetSpecVip().nFormationCount)
        {
            // A tutorial opens when GetStepTutorialClear reports 0 for its step, so it appears
            // only until that step is cleared.
            if (MainApp.instance.GamePlayer.GetStepTutorialClear(8) == 0)
            {
                MainApp.instance.GamePlayer.OpenTutorial(58);
            }
            m_layerFormationGuild.visible = true;

            for (int i = 0; i < 9; i++)
            {
                m_layerHeroThumbnail[i].initLayer_HeroThumbnail(null, false, 0, 98);
                // Slots beyond the stored UID array, or with UIDs not in listCardData, stay empty
                // after the reset on the line above.
                if (i < MainApp.instance.GamePlayer.arrayFormation[m_nFormationIndex - 1].nFormationCardUID.Length)
                {
                    int nCardUID = MainApp.instance.GamePlayer.arrayFormation[m_nFormationIndex - 1].nFormationCardUID[i];
                    if (MainApp.instance.GamePlayer.listCardData.ContainsKey(nCardUID) == true)
                    {
                        m_layerHeroThumbnail[i].initLayer_HeroThumbnail(MainApp.instance.GamePlayer.GetUserCardData(nCardUID), false, 0, 98);
                        m_layerHeroThumbnail[i].SetDragFlag(true);
                    }
                }

                if (i == m_nFormationSlotIndex - 1)
                {
                    m_layerHeroThumbnail[i].SelectHero(true);
                }
            }
        }
        else if(m_nFormationIndex == 98)
        {
            // For index 98, both category buttons and labels are hidden, so the category switch
            // cannot be reached from this view.
            m_labelFormationCategory2.visible = false;
            m_labelFormationCategory1.visible = false;
            m_btnFormationCategory2.visible = false;
            m_btnFormationCategory1.visible = false;

            m_layerFriendFormationGuild.visible = true;
            if (MainApp.instance.GamePlayer.GetStepTutorialClear(14) == 0)
            {
                MainApp.instance.GamePlayer.OpenTutorial(64);
            }
            m_labelFormation.text = Singleton<SpecManager>.Instance.GetText_Value("ui_frienddeck_title");

            for (int i = 0; i < 9; i++)
            {
                m_layerHeroThumbnail[i].initLayer_HeroThumbnail(null, false, 0, 98);
                // Only the first three slots are draggable targets for this index (minPoint 505),
                // but all nine thumbnails are filled from as many UIDs as nUserHeroUID holds.
                if ((i < MainApp.instance.GamePlayer.tUserData.nUserHeroUID.Length) && 
                    MainApp.instance.GamePlayer.listCardData.ContainsKey(MainApp.instance.GamePlayer.tUserData.nUserHeroUID[i]))
                {
                    m_layerHeroThumbnail[i].initLayer_HeroThumbnail(MainApp.instance.GamePlayer.GetUserCardData(MainApp.instance.GamePlayer.tUserData.nUserHeroUID[i]), false, 0, 98);
                    m_layerHeroThumbnail[i].SetDragFlag(true);
                }
                
                if (i == m_nFormationSlotIndex - 1)
                {
                    m_layerHeroThumbnail[i].SelectHero(true);
                }
            }
        }
        else if (m_nFormationIndex == 99)
        {
            // For index 99, the category switch is hidden and slots may hold either the player's
            // card or a card of tCurrentBattleFriend.
            m_labelFormation.text = Singleton<SpecManager>.Instance.GetText_Value("ui_formation_battle");

            m_labelFormationCategory2.visible = false;
            m_labelFormationCategory1.visible = false;
            m_btnFormationCategory2.visible = false;
            m_btnFormationCategory1.visible = false;

            for (int i = 0; i < 9; i++)
            {
                m_layerHeroThumbnail[i].initLayer_HeroThumbnail(null, false, 0, 98);
                if( i<MainApp.instance.GamePlayer.nBattleFormationList.Length )
                {
                    if (MainApp.instance.GamePlayer.listCardData.ContainsKey(MainApp.instance.GamePlayer.nBattleFormationList[i]))
                    {
                        m_layerHeroThumbnail[i].initLayer_HeroThumbnail(MainApp.instance.GamePlayer.GetUserCardData(MainApp.instance.GamePlayer.nBattleFormationList[i]), false, 0, 98);
                        m_layerHeroThumbnail[i].SetDragFlag(true);
                   }
                    else if( MainApp.instance.GamePlayer.tCurrentBattleFriend.IsFriendCardData(MainApp.instance.GamePlayer.nBattleFormationList[i]))
                    {
                        // A friend card is drawn and marked draggable like the player's own cards,
                        // so it can be moved within the grid.
                        m_layerHeroThumbnail[i].initLayer_HeroThumbnail(MainApp.instance.GamePlayer.tCurrentBattleFriend.GetCardData(MainApp.instance.GamePlayer.nBattleFormationList[i]), false, 0, 98);
                        m_layerHeroThumbnail[i].SetDragFlag(true);
                   }
                }
                
                if (i == m_nFormationSlotIndex - 1)
                {
                    m_layerHeroThumbnail[i].SelectHero(true);
                    
                    // If the preselected slot holds a card the player does not own, the scroll
                    // list is limited to formation cards. Otherwise it is unrestricted.
                    if(m_layerHeroThumbnail[i].m_tCardData != null && MainApp.instance.GamePlayer.IsUserCard(m_layerHeroThumbnail[i].m_tCardData.nCardUID) == false)
                    {
                        m_layerFilter.GetFilterData().nFormationCardOnly = true;
                        m_scrollFormation.ApplyFilter(m_layerFilter.GetFilterData());
                    }
                    else
                    {
                        m_layerFilter.GetFilterData().nFormationCardOnly = false;
                        m_scrollFormation.ApplyFilter(m_layerFilter.GetFilterData());
                    }
                }
            }
        }

        
        // Clears and prepares the scroll list for this index before any cards are added.
        m_scrollFormation.InitFormationSet(null, m_nFormationIndex);
        // For index 99 with a real battle friend (non-null user data and a non-zero user UID), the
        // friend's cards are listed before the player's own.
        if(m_nFormationIndex == 99)
        {
            STRUCT_BATTLEFRIEND tBattleFriend=MainApp.instance.GamePlayer.tCurrentBattleFriend;
            if( tBattleFriend != null && tBattleFriend.tUserData != null && tBattleFriend.tUserData.nUserUID != 0)
            {

                for(int i=0;i<tBattleFriend.tCardData.Length;i++)
                {
                    m_scrollFormation.AddHero_FormationSet(tBattleFriend.tCardData[i], OnHeroClicked, false);
                }
            }
        }
        // Every owned card is listed. Which ones are visible depends on the filter applied earlier
        // or later.
        for (int i = 0; i < MainApp.instance.GamePlayer.listCardData.Count; i++)
        {
            m_scrollFormation.AddHero_FormationSet(MainApp.instance.GamePlayer.listCardData.Values[i], OnHeroClicked, false);
        }

        //add stat
        STRUCT_CARDDATA[] arrCardData = new STRUCT_CARDDATA[9];
        // The baseline totals are built the same way as in InitHeroLeagueFormation: blank entries,
        // then owned cards, then the battle friend's cards.
        for (int j = 0; j < 9; j++)
        {
            arrCardData[j] = new STRUCT_CARDDATA();
            if (j >= m_layerHeroThumbnail.Length)
                continue;

            if (MainApp.instance.GamePlayer.listCardData.ContainsKey(m_layerHeroThumbnail[j].GetCardUID()) == true)
            {
                arrCardData[j] = MainApp.instance.GamePlayer.GetUserCardData(m_layerHeroThumbnail[j].m_tCardData.nCardUID);
            }
            else if(MainApp.instance.GamePlayer.tCurrentBattleFriend != null 
                && MainApp.instance.GamePlayer.tCurrentBattleFriend.tUserData.nUserUID != 0 
                && MainApp.instance.GamePlayer.tCurrentBattleFriend.IsFriendCardData(m_layerHeroThumbnail[j].GetCardUID()))
            {                    
                arrCardData[j] = MainApp.instance.GamePlayer.tCurrentBattleFriend.GetCardData(m_layerHeroThumbnail[j].GetCardUID());
            }
        }
            

        
        // The board gets the current formation first, so its tTeamBuffData matches when
        // CalcStateData reads it on the next line.
        m_layerFormationStateBoard.SetFormationState(arrCardData);
        m_tStateOld.CalcStateData(arrCardData, m_layerFormationStateBoard.tTeamBuffData, MainApp.instance.GamePlayer.tChallengeData);

        m_labelHPOld.text = String.Format("{0}", m_tStateOld.nHP);
        m_labelAttackOld.text = String.Format("{0}", m_tStateOld.nAttack);
        m_labelFTypeAttackOld.text = String.Format("{0}", m_tStateOld.nFTypeAttack);
        m_labelElementAttackOld.text = String.Format("{0}", m_tStateOld.nElementAttack);
        m_labelDefenseOld.text = String.Format("{0}", m_tStateOld.nDefense);
        m_labelFTypeDefenseOld.text = String.Format("{0}", m_tStateOld.nFTypeDefense);
        m_labelElementDefenseOld.text = String.Format("{0}", m_tStateOld.nElementDefense);



        //change flag
        CheckChangeFlag();

        m_layerGoodsBar.InitGoodsBar();
    }

    //Callback function
    private void OnHeroLeagueFormationResetCommandCompleted(object sender, EventArgs e)
    {
        // A successful league reset reopens the league screen at the same index with no slot
        // selected. On failure the screen is left as it is.
        HeroLeagueFormationResetCommand command = (HeroLeagueFormationResetCommand)sender;
        Response response = command.response;
        HeroLeagueFormationResetResponse data = response as HeroLeagueFormationResetResponse;

        // Success is signalled by the exact string "true" in the response.
        if (data.strSuccess == "true")
        {
            MainApp.instance.GamePlayer.OpenFormation(2, m_nFormationIndex, -1);
        }
        else
        {
            Debug.Log("error");
        }
    }



    /// <summary>
    /// A successful normal reset reopens type 1 at the same index with no slot selected.
    /// </summary>
    private void OnHeroFormationResetCommandCompleted(object sender, EventArgs e)
    {
        HeroFormationResetCommand command = (HeroFormationResetCommand)sender;
        Response response = command.response;
        HeroFormationResetResponse data = response as HeroFormationResetResponse;

        if (data.strSuccess == "true")
        {
            MainApp.instance.GamePlayer.OpenFormation(1, m_nFormationIndex, -1);
        }
        else
        {
            Debug.Log("error");
        }
    }

    //Click Event
    private void OnResetClicked(object sender, EventArgs e)
    {
        // Reset applies only to indexes 1 to 12. For other indexes a notice popup is shown
        // instead.
        if (m_nForamtionType == 1)
        {
            if (m_nFormationIndex >= 1 && m_nFormationIndex <= 12)
            {

                // A command is sent only if at least one slot holds a UID other than -1. The break
                // sends at most one command for the whole formation, so an already empty formation
                // triggers no request.
                for (int i = 0; i < MainApp.instance.GamePlayer.arrayFormation[m_nFormationIndex - 1].nFormationCardUID.Length; i++)
                {
                    if (MainApp.instance.GamePlayer.arrayFormation[m_nFormationIndex - 1].nFormationCardUID[i] != -1)
                    {
                        HeroFormationResetCommand command = new HeroFormationResetCommand();
                        command.InitData(m_nFormationIndex);
                        command.Completed += OnHeroFormationResetCommandCompleted;
                        command.Send();
                        break;
                    }
                }
            }
            else
            {
                MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_notice_formation_reset_able_index"));
            }
        }
        else
        {

            if (m_nFormationIndex >= 1 && m_nFormationIndex <= 12)
            {

                // The league branch uses the same rule on arrayLeagueFormation: one command if any
                // slot is filled, none otherwise.
                for (int i = 0; i < MainApp.instance.GamePlayer.arrayLeagueFormation[m_nFormationIndex - 1].nFormationCardUID.Length; i++)
                {
                    if (MainApp.instance.GamePlayer.arrayLeagueFormation[m_nFormationIndex - 1].nFormationCardUID[i] != -1)
                    {
                        HeroLeagueFormationResetCommand command = new HeroLeagueFormationResetCommand();
                        command.InitData(m_nFormationIndex);
                        command.Completed += OnHeroLeagueFormationResetCommandCompleted;
                        command.Send();
                        break;
                    }
                }

            }

            else
            {
                MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_notice_formation_reset_able_index"));
            }
        }
    }

    /// <summary>
    /// Switches between the two formation types. Pressing the category that is already active does
    /// nothing, because each branch checks that the other type is current.
    /// </summary>
    private void OnCategoryClicked(object sender, EventArgs e)
    {
        if (sender is GLUIButton)
        {
            GLUIButton btn = sender as GLUIButton;

            if (btn.userTag == 1)
            {
                if (m_nForamtionType == 2)
                {
                    RemoveChild(m_btnFormationCategory1, false);
                    RemoveChild(m_labelFormationCategory1, false);
                    AddChild(m_btnFormationCategory1);
                    AddChild(m_labelFormationCategory1);
                    m_btnFormationCategory1.selected = true;
                    m_btnFormationCategory2.selected = false;
                    // Switching to the normal type opens formation 1 and carries over the current
                    // one-based slot number.
                    InitHeroFormation(1, m_nFormationSlotIndex, null);
                }
            }
            else
            {
                if (m_nForamtionType == 1)
                {
                    RemoveChild(btn, false);
                    RemoveChild(m_labelFormationCategory2, false);
                    AddChild(btn);
                    AddChild(m_labelFormationCategory2);
                    m_btnFormationCategory1.selected = false;
                    m_btnFormationCategory2.selected = true;
                    // Switching to the league type opens league formation 1, also with the current
                    // slot number.
                    InitHeroLeagueFormation(1, m_nFormationSlotIndex);
                }
            }
        }
    }

    /// <summary>
    /// Opens the hero detail popup for the first selected slot's card and the scroll list's
    /// selected card. If no slot is selected, the target fields keep whatever CheckChangeFlag last
    /// left in them.
    /// </summary>
    private void OnDetailClicked(object sender, EventArgs e)
    {
        for (int i = 0; i < m_layerHeroThumbnail.Length; i++)
        {
            if (m_layerHeroThumbnail[i].IsSelectedHero())
            {
                m_nTargetSlotIndex = i;
                m_nTargetCardUID = m_layerHeroThumbnail[i].GetCardUID();
                break;
            }
        }

        // The scroll selection is read fresh here, so the popup compares against the card picked
        // at the moment of the click.
        m_nChangeCardUID = m_scrollFormation.GetSelectCardUID();

        UIPopupHeroDetail tPopup = UIPopupHeroDetail.Create();
        tPopup.InitSetting(m_nTargetCardUID, m_nChangeCardUID);
        tPopup.Open();

    }




    /// <summary>
    /// Toggles selection of a formation slot. Only one slot can be selected at a time, and the
    /// scroll list filter follows the selected slot's card. CheckChangeFlag then refreshes the
    /// change and detail buttons and the preview.
    /// </summary>
    private void OnFormationHeroButton_Clicked(object sender, EventArgs e)
    {
        if (sender is GLUIButton)
        {
            GLUIButton tButton = sender as GLUIButton;
            if (tButton.parent != null && tButton.parent is UIlayerHeroThumbnail)
            {
                int nSlotIndex = -1;
                // The slot is found by comparing the clicked button's parent with each thumbnail.
                for (int i = 0; i < m_layerHeroThumbnail.Length; i++)
                {
                    if (m_layerHeroThumbnail[i] == (tButton.parent as UIlayerHeroThumbnail))
                    {
                        nSlotIndex = i;
                        break;
                    }
                }

                // Clicks on slots the drag code also forbids are ignored: index 98 allows slots 0
                // to 2, and type 1 formations 1 to 12 allow slots 0 to 5.
                if (m_nFormationIndex == 98)
                {
                    if (nSlotIndex >= 3) return;
                }
                else if (m_nFormationIndex >= 1 && m_nFormationIndex <= 12)
                {
                    // In type 2 all nine slots are selectable.
                    if (nSlotIndex >= 6 && m_nForamtionType == 1) return;
                    else if (nSlotIndex >= 9 && m_nForamtionType == 2) return;
                }

                // Clicking the already selected slot deselects it and lifts the formation-card
                // restriction on the scroll list.
                if (m_layerHeroThumbnail[nSlotIndex].IsSelectedHero())
                {
                    m_layerHeroThumbnail[nSlotIndex].SelectHero(false);
                    m_layerFilter.GetFilterData().nFormationCardOnly = false;
                    m_scrollFormation.ApplyFilter(m_layerFilter.GetFilterData());
                }
                else
                {
                    // Every slot is deselected before the new one is selected, which keeps at most
                    // one selection.
                    for (int i = 0; i < m_layerHeroThumbnail.Length; i++)
                    {
                        m_layerHeroThumbnail[i].SelectHero(false);
                    }

                    m_layerHeroThumbnail[nSlotIndex].SelectHero(true);

                    // A slot holding a card the player does not own can only be swapped with a
                    // formation card, so the scroll list is filtered to formation cards.
                    if (m_layerHeroThumbnail[nSlotIndex].m_tCardData != null && MainApp.instance.GamePlayer.IsUserCard(m_layerHeroThumbnail[nSlotIndex].m_tCardData.nCardUID) == false)
                    {
                        // A scroll selection that would be hidden by that filter is cleared, so
                        // CheckChangeFlag cannot pair the slot with a card the user can no longer
                        // see.
                        if (MainApp.instance.GamePlayer.IsFormationCard(m_scrollFormation.GetSelectCardUID(), m_nFormationIndex) == false)
                        {
                            m_scrollFormation.ClearSelectHero();
                        }
                        m_layerFilter.GetFilterData().nFormationCardOnly = true;
                        m_scrollFormation.ApplyFilter(m_layerFilter.GetFilterData());
                    }
                    else
                    {
                        m_layerFilter.GetFilterData().nFormationCardOnly = false;
                        m_scrollFormation.ApplyFilter(m_layerFilter.GetFilterData());
                    }
                }

                // This runs for both selection and deselection, so the buttons and difference
                // labels always match the new state.
                CheckChangeFlag();
            }
        }
    }

    /// <summary>
    /// Recomputes the selected slot, its card and the scroll card. It enables the detail and change
    /// buttons accordingly and always finishes by recalculating the preview. When no valid pair
    /// exists, all three fields go back to -1.
    /// </summary>
    private void CheckChangeFlag()
    {
        m_nTargetSlotIndex = -1;
        m_nTargetCardUID = -1;
        m_nChangeCardUID = -1;
        // The detail button is enabled by either a selected slot or a scroll card UID above 0.
        m_btnDetail.touchEnabled = false;
        for (int i = 0; i < m_layerHeroThumbnail.Length; i++)
        {
            if (m_layerHeroThumbnail[i].IsSelectedHero())
            {
                m_nTargetSlotIndex = i;
                m_nTargetCardUID = m_layerHeroThumbnail[i].GetCardUID();
                m_btnDetail.touchEnabled = true;
                break;
            }
        }

        // A scroll UID of 0 enables no detail here but passes the change test below.
        // OnSettingButtonClicked rejects it separately.
        m_nChangeCardUID = m_scrollFormation.GetSelectCardUID();
        if (m_nChangeCardUID > 0)
        {
            m_btnDetail.touchEnabled = true;
        }
            
        // A change is possible only when a slot is selected, a scroll card is chosen and the two
        // UIDs differ. Choosing the card already in that slot keeps the button off.
        if (m_nTargetSlotIndex != -1 && m_nChangeCardUID != -1 && m_nTargetCardUID != m_nChangeCardUID)
        {
            m_btnChange.touchEnabled = true;
            m_btnChange.SetScale(270 / m_btnChange.contentSize.x, 110 / m_btnChange.contentSize.y);
            // Converts the zero-based slot to the one-based number used by the set commands. For
            // example, slot 2 selected with card 777 picked gives slot number 3.
            m_nFormationSlotIndex = m_nTargetSlotIndex + 1;

            CalcNewFormationData();
        }
        else
        {
            // The button is turned off and the fields are cleared before CalcNewFormationData
            // runs, so the preview equals the current formation and every difference is 0.
            m_btnChange.touchEnabled = false;
            m_btnChange.SetScale(270 / m_btnChange.contentSize.x, 110 / m_btnChange.contentSize.y);
            m_nTargetSlotIndex = -1;
            m_nTargetCardUID = -1;
            m_nChangeCardUID = -1;

            CalcNewFormationData();
        }
    }

    /// <summary>
    /// Builds the nine-card formation as it would look after the pending change. It feeds that
    /// array to the state board and m_tStateNew, then writes each stat's new minus old total into
    /// the difference labels and colours them by sign.
    /// </summary>
    public void CalcNewFormationData()
    {
        m_tStateNew.ClearData();
        bool bApplyFormationCard = true;

        // The substitution is skipped when there is no chosen card, or when the chosen card
        // already belongs to this formation. In either case the preview matches the current
        // formation.
        if (m_nChangeCardUID == -1)
        {
            bApplyFormationCard = false;
        }
        else if (MainApp.instance.GamePlayer.IsFormationCard(m_nChangeCardUID, m_nFormationIndex) == true)
        {
            bApplyFormationCard = false;
        }

        STRUCT_CARDDATA[] arrCardData = new STRUCT_CARDDATA[9];

        for (int i = 0; i < 9; i++)
        {
            arrCardData[i] = new STRUCT_CARDDATA();
            int nShowCardUID = m_layerHeroThumbnail[i].GetCardUID();

            // The chosen card replaces the slot's card only at the selected slot, and only while
            // that slot still shows the UID recorded by CheckChangeFlag.
            if (bApplyFormationCard == true && m_nTargetSlotIndex == i && nShowCardUID == m_nTargetCardUID)
            {
                nShowCardUID = m_nChangeCardUID;
            }

            // Each UID is resolved against the player's own cards first and then against the
            // battle friend's cards. An unresolved UID leaves the blank entry created above.
            if (MainApp.instance.GamePlayer.listCardData.ContainsKey(nShowCardUID))
            {
                arrCardData[i] = MainApp.instance.GamePlayer.GetUserCardData(nShowCardUID);
            }
            else if(MainApp.instance.GamePlayer.tCurrentBattleFriend != null 
                    && MainApp.instance.GamePlayer.tCurrentBattleFriend.tUserData.nUserUID != 0 
                    && MainApp.instance.GamePlayer.tCurrentBattleFriend.IsFriendCardData(nShowCardUID))
            {
                arrCardData[i] = MainApp.instance.GamePlayer.tCurrentBattleFriend.GetCardData(nShowCardUID);

            }
        }
        


        // The board now shows the preview formation, and CalcStateData reads its team buff data
        // for those same cards.
        m_layerFormationStateBoard.SetFormationState(arrCardData);
        m_tStateNew.CalcStateData(arrCardData, m_layerFormationStateBoard.tTeamBuffData, MainApp.instance.GamePlayer.tChallengeData);

        // The labels show signed differences. For example, an old HP of 12000 and a new HP of
        // 12850 shows 850, and a new HP of 11700 shows -300.
        m_labelHPNew.text = String.Format("{0}", m_tStateNew.nHP - m_tStateOld.nHP);
        m_labelAttackNew.text = String.Format("{0}", m_tStateNew.nAttack - m_tStateOld.nAttack);
        m_labelFTypeAttackNew.text = String.Format("{0}", m_tStateNew.nFTypeAttack - m_tStateOld.nFTypeAttack);
        m_labelElementAttackNew.text = String.Format("{0}", m_tStateNew.nElementAttack - m_tStateOld.nElementAttack);
        m_labelDefenseNew.text = String.Format("{0}", m_tStateNew.nDefense - m_tStateOld.nDefense);
        m_labelFTypeDefenseNew.text = String.Format("{0}", m_tStateNew.nFTypeDefense - m_tStateOld.nFTypeDefense);
        m_labelElementDefenseNew.text = String.Format("{0}", m_tStateNew.nElementDefense - m_tStateOld.nElementDefense);

        // The colours are set after the text because ChangeLabelColor reads the number back from
        // each label's text.
        ChangeLabelColor(m_labelHPNew);
        ChangeLabelColor(m_labelAttackNew);
        ChangeLabelColor(m_labelFTypeAttackNew);
        ChangeLabelColor(m_labelElementAttackNew);
        ChangeLabelColor(m_labelDefenseNew);
        ChangeLabelColor(m_labelFTypeDefenseNew);
        ChangeLabelColor(m_labelElementDefenseNew);
    }

    /// <summary>
    /// Parses the label text as an integer and colours it 73FF4A for zero or more and FF5050 for
    /// negative values. The label must already hold a plain integer string, as CalcNewFormationData
    /// writes.
    /// </summary>
    public void ChangeLabelColor(GLUILabel labelData)
    {
        if (Int32.Parse(labelData.text) >= 0)
        {
            labelData.color = DGUTIL.ToColor("73FF4A");
        }
        else
        {
            labelData.color = DGUTIL.ToColor("FF5050");
        }
    }

    /// <summary>
    /// Toggles a filter button's selected state and records the same on/off value in the filter
    /// data under the button's userTag and integer userData. The whole filter is then reapplied to
    /// the scroll list.
    /// </summary>
    private void OnFilterButton_Clicked(object sender, EventArgs e)
    {
        if (sender is GLUIButton)
        {
            GLUIButton tButton = sender as GLUIButton;

            if (tButton.selected == false)
            {
                tButton.selected = true;
                // userData is cast to int, so filter buttons must be set up with an integer
                // userData.
                m_layerFilter.GetFilterData().SetFilter(tButton.userTag, (int)tButton.userData, true);
            }
            else
            {
                tButton.selected = false;
                m_layerFilter.GetFilterData().SetFilter(tButton.userTag, (int)tButton.userData, false);
            }
             
            // The filter is reapplied after either toggle direction, so the list always reflects
            // the current filter data.
            m_scrollFormation.ApplyFilter(m_layerFilter.GetFilterData());
        }
    }

    /// <summary>
    /// Handles a click on a card in the scroll list. The thumbnail that owns the clicked button
    /// becomes the scroll selection, and CheckChangeFlag re-evaluates the pending change.
    /// </summary>
    private void OnHeroClicked(object sender, EventArgs e)
    {
        if (sender is GLUIButton)
        {
            STRUCT_CARDDATA tCardData = (sender as GLUIButton).userData as STRUCT_CARDDATA;
            GLUIButton tButton = sender as GLUIButton;

            if (tButton.parent != null && tButton.parent is UIlayerHeroThumbnail)
            {

                // The selection lives in m_scrollFormation. CheckChangeFlag reads it back through
                // GetSelectCardUID.
                m_scrollFormation.SetSelectHeroThumbnail((sender as GLUIButton).parent as UIlayerHeroThumbnail);
                CheckChangeFlag();
            }
        }
    }

    /// <summary>
    /// Commits the pending change built by CheckChangeFlag, using the one-based
    /// m_nFormationSlotIndex. League type and type 1 indexes 1 to 12 and 98 send a server command
    /// whose completion reopens the screen. Index 99 edits the local battle list and reopens
    /// directly.
    /// </summary>
    private void OnSettingButtonClicked(object sender, EventArgs e)
    {
        // An incomplete or no-op pair (no slot, no card, card UID 0, or the same card) sends
        // nothing. Instead, OpenPrevStatePopup is called and the method returns.
        if (m_nChangeCardUID == 0 || m_nTargetSlotIndex == -1 || m_nChangeCardUID == -1 || m_nTargetCardUID == m_nChangeCardUID)
        {
            Debug.Log("OnSettingButtonClicked Error");
            MainApp.instance.GamePlayer.OpenPrevStatePopup();
            return;
        }

        // League type always uses the league command, whatever the index.
        if (m_nForamtionType == 2)
        {
            HeroLeagueFormationSetCommand command = new HeroLeagueFormationSetCommand();
            command.InitData(m_nFormationIndex, m_nFormationSlotIndex, m_nChangeCardUID);
            command.Completed += OnHeroLeagueFormationSetCommandCompleted;
            command.Send();
        }
        else
        {
            if (m_nFormationIndex >= 1 && m_nFormationIndex <= 12)
            {
                HeroFormationSetCommand command = new HeroFormationSetCommand();
                command.InitData(m_nFormationIndex, m_nFormationSlotIndex, m_nChangeCardUID);
                command.Completed += OnHeroFormationSetCommandCompleted;
                command.Send();
            }
            else if (m_nFormationIndex == 98)
            {
                // Index 98 fills the command's fields directly instead of calling InitData. Its
                // completion also updates the game user from the response.
                HEROUserHeroSetCommand command = new HEROUserHeroSetCommand();
                command.nSlotIndex = m_nFormationSlotIndex;
                command.nCardUID = m_nChangeCardUID;
                command.Completed += OnHEROUserHeroSetCommand_Complated;
                command.Send();
            }
            else if( m_nFormationIndex == 99)
            {
                // Looks up the chosen card in the battle list, so that a card already placed
                // elsewhere is swapped rather than duplicated.
                int nSwapIndex = -1;
                for(int i=0; i<MainApp.instance.GamePlayer.nBattleFormationList.Length;i++)
                {
                    if(MainApp.instance.GamePlayer.nBattleFormationList[i] == m_nChangeCardUID)
                    {
                        nSwapIndex = i;
                        break;
                    }
                }

                // Both positions trade cards. For example, slot number 1 holding 40 and the chosen
                // card 50 at position 2 leaves 50 at position 0 and 40 at position 2.
                if(nSwapIndex != -1)
                {
                    int nTempCardUID = MainApp.instance.GamePlayer.nBattleFormationList[m_nFormationSlotIndex-1];
                    MainApp.instance.GamePlayer.nBattleFormationList[m_nFormationSlotIndex-1] = m_nChangeCardUID;
                    MainApp.instance.GamePlayer.nBattleFormationList[nSwapIndex] = nTempCardUID;
                }
                else if( MainApp.instance.GamePlayer.IsFriendCard(MainApp.instance.GamePlayer.nBattleFormationList[m_nFormationSlotIndex-1]) == false)
                {
                    // A card not yet in the list overwrites the slot, unless that slot holds a
                    // friend card.
                    MainApp.instance.GamePlayer.nBattleFormationList[m_nFormationSlotIndex-1] = m_nChangeCardUID;
                }
                else
                {
                    // When the slot holds a friend card, nothing changes and the screen is not
                    // reopened.
                    return;
                }
                // Reopens index 99 so the grid and totals are rebuilt from the edited battle list.
                MainApp.instance.GamePlayer.OpenFormation(1, 99, -1);
            }
        }
    }



    /// <summary>
    /// On success, the returned hero user replaces the stored game user before index 98 is
    /// reopened, so the reopened screen reads the updated nUserHeroUID.
    /// </summary>
    private void OnHEROUserHeroSetCommand_Complated(object sender, EventArgs e)
    {
        HEROUserHeroSetCommand command = (HEROUserHeroSetCommand)sender;
        Response response = command.response;
        HEROUserHeroSetResponse data = response as HEROUserHeroSetResponse;

        if (data.strSuccess == "true")
        {
            MainApp.instance.GamePlayer.SetGameUser(data.tHeroUser);
            MainApp.instance.GamePlayer.OpenFormation(1, 98, -1);
        }
        else
        {
            Debug.Log("error");
        }
    }

    /// <summary>
    /// A successful league set reopens the league screen at the same index with no slot selected.
    /// </summary>
    private void OnHeroLeagueFormationSetCommandCompleted(object sender, EventArgs e)
    {
        HeroLeagueFormationSetCommand command = (HeroLeagueFormationSetCommand)sender;
        Response response = command.response;
        HeroLeagueFormationSetResponse data = response as HeroLeagueFormationSetResponse;

        if (data.strSuccess == "true")
        {
            MainApp.instance.GamePlayer.OpenFormation(2, m_nFormationIndex, -1);
        }
        else
        {
            Debug.Log("error");
        }
    }


    /// <summary>
    /// A successful normal set reopens type 1 at the same index with no slot selected, which
    /// reloads thumbnails and stats from the updated formation.
    /// </summary>
    private void OnHeroFormationSetCommandCompleted(object sender, EventArgs e)
    {
        HeroFormationSetCommand command = (HeroFormationSetCommand)sender;
        Response response = command.response;
        HeroFormationSetResponse data = response as HeroFormationSetResponse;

        if (data.strSuccess == "true")
        {
            MainApp.instance.GamePlayer.OpenFormation(1, m_nFormationIndex, -1);
        }
        else
        {
            Debug.Log("error");
        }
    }

    /// <summary>
    /// Moves to the next formation of the current type, as chosen by GamePlayer. The move happens
    /// only while the index is within 1 to that type's VIP count, so indexes 98 and 99 never
    /// navigate.
    /// </summary>
    private void OnRightButtonClicked(object sender, EventArgs e)
    {
        if (m_nForamtionType == 1)
        {
            if (m_nFormationIndex >= 1 && m_nFormationIndex <= MainApp.instance.GamePlayer.GetSpecVip().nFormationCount)
            {
                // The screen is reopened rather than reloaded in place, and the -1 slot argument
                // leaves no slot selected.
                MainApp.instance.GamePlayer.OpenFormation(1, MainApp.instance.GamePlayer.GetNextFormationIndex(m_nFormationIndex), -1);
            }
        }
        else
        {
            if (m_nFormationIndex >= 1 && m_nFormationIndex <= MainApp.instance.GamePlayer.GetSpecVip().nLeagueForamtionCount)
            {
                MainApp.instance.GamePlayer.OpenFormation(2, MainApp.instance.GamePlayer.GetNextLeaugeFormationIndex(m_nFormationIndex), -1);
            }
        }
        
    }

    /// <summary>
    /// Mirror of OnRightButtonClicked using the previous-index lookups, under the same range check
    /// per type.
    /// </summary>
    private void OnLeftButtonClicked(object sender, EventArgs e)
    {
        if (m_nForamtionType == 1)
        {
            if (m_nFormationIndex >= 1 && m_nFormationIndex <= MainApp.instance.GamePlayer.GetSpecVip().nFormationCount)
            {
                MainApp.instance.GamePlayer.OpenFormation(1, MainApp.instance.GamePlayer.GetPrevFormationIndex(m_nFormationIndex), -1);
            }
        }
        else
        {
            if (m_nFormationIndex >= 1 && m_nFormationIndex <= MainApp.instance.GamePlayer.GetSpecVip().nLeagueForamtionCount)
            {
                MainApp.instance.GamePlayer.OpenFormation(2, MainApp.instance.GamePlayer.GetPrevLeaugeFormationIndex(m_nFormationIndex), -1);
            }
        }
        
    }

    /// <summary>
    /// Opens the large help popup using the formation information title and description text keys.
    /// </summary>
    private void OnHelpButton_Clicked(object sender, EventArgs e)
    {
        UIPopupBig popup = UIPopupBig.Create();
        popup.InitBigPopup("ui_formaiton_information_title", "ui_formaiton_information_des", null);
        popup.Open();
    }

    /// <summary>
    /// Leaves this screen by reopening the previous state popup. Update's back-key handling calls
    /// this as well.
    /// </summary>
    private void OnBackButtonClicked(object sender, EventArgs e)
    {
        MainApp.instance.GamePlayer.OpenPrevStatePopup();
    }

    /// <summary>
    /// Closes the popup once its slide-out action ends, passing 10 to Close.
    /// </summary>
    private void OnCloseAniFinished(object sender, EventArgs e)
    {
        Close(10);
    }

    private void OnCloseButton_Clicked(object sender, EventArgs e)
    {
        // Slides the popup left by one full virtual screen width over 0.2 seconds. The actual
        // close happens in OnCloseAniFinished when the move finishes.
        GLMoveBy action = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0));
        action.Finished += OnCloseAniFinished;
        
        RunAction(action);
    }

    /// <summary>
    /// Shows this popup again when a closing sub-popup reports itself as the sender. Senders that
    /// are not GLUIPopup are ignored.
    /// </summary>
    private void OnSubPopup_Closed(object sender, EventArgs e)
    {
        if (sender is GLUIPopup)
        {
            visible = true;
        }
    }

    /// <summary>
    /// Creates the popup as a component through GLUtil. OnAwake then builds the widgets, and a
    /// caller must run one of the Init methods to load formation data.
    /// </summary>
    static public UIHeroFormation Create()
    {
        return GLUtil.CreateComponent<UIHeroFormation>();
    }

    #endregion
}
