/*
 * Scrollable 1440×710 list of friend rows. AddStageFriendBar builds and fills a
 * UILayerStageFriendBar, asks the server for that user's view data so the row's avatar can load,
 * then lays out every row again. Rows live on a posting layer inside the scroll view, and
 * InitStageFriendBoard empties both the list and that layer and scrolls back to the origin.
 */
using UnityEngine;
using System.Collections.Generic;
public class UILayerStageFriendBoard : GLUILayer {

    /// <summary>
    /// Kept in step with m_layerPosting's children. ResetBarPosition lays rows out from this list.
    /// </summary>
    List<UILayerStageFriendBar> m_listStageFriendBar = new List<UILayerStageFriendBar>();
    GLUIScrollView m_scrollFriend;
    GLUILayer m_layerPosting;
    float m_fTotalSizeY;

    protected override void OnAwake()
    {
        base.OnAwake ();
        SetContentSize(1440f, 710f);

        m_layerPosting = GLUILayer.Create();
        m_layerPosting.SetContentSize(1440f, 710f);

        m_scrollFriend = GLUIScrollView.Create();
        m_scrollFriend.container = m_layerPosting;
        m_scrollFriend.contentSize = new Vector2(1440f, 710f);
        m_scrollFriend.SetPosition(0, 0);
        m_scrollFriend.useGUILayout = true;
        m_scrollFriend.springEnabled = false;
        m_scrollFriend.inertiaEnabled = true;

        AddChild(m_scrollFriend);
    }
    public void InitStageFriendBoard ()
    {
        m_listStageFriendBar.Clear();
        m_layerPosting.RemoveAllChildren(true);
        m_scrollFriend.ScrollTo(0, 0);
    }
    public void AddStageFriendBar(STRUCT_BATTLEFRIEND tStageFriendData)
    {
        UILayerStageFriendBar stageFriendBar = UILayerStageFriendBar.Create();
        stageFriendBar.InitStageFriendBar(tStageFriendData);
        m_listStageFriendBar.Add(stageFriendBar);
        stageFriendBar.SetAnchor(0f, 1f);
        m_layerPosting.AddChild(stageFriendBar);

        HEROUserOtherViewInfoCommand command = new HEROUserOtherViewInfoCommand();

        command.nOtherUserUID = tStageFriendData.tUserData.nUserUID;

        command.Completed +=
            new System.EventHandler(OnUserOtherInfo_Completed);
        command.Send();

        ResetBarPosition();
    }
    /// <summary>
    /// On success, hands the user view data to the image manager that each row's Update polls.
    /// </summary>
    void OnUserOtherInfo_Completed(object sender, System.EventArgs e)
    {
        HEROUserOtherViewInfoCommand command = (HEROUserOtherViewInfoCommand)sender;
        Response res = command.response;
        HEROUserOtherViewInfoResponse responseLogin = res as HEROUserOtherViewInfoResponse;
        if (responseLogin.strSuccess == "true")
        {
            Singleton<DGUserImageDataManager>.Instance.AddUserImageData(responseLogin.tUserViewData);
        }
    }
    /// <summary>
    /// Sorts rows by ascending user UID and sizes the posting layer to the sum of row heights plus
    /// a 10-unit gap each, at least 710. Rows are then placed top-down at their top-left anchor, y
    /// = total − offset. Two 230 rows sum to 480, clamped to 710, giving y 710 and 470; four rows
    /// give 960 and y 960, 720, 480, 240.
    /// </summary>
    public void ResetBarPosition ()
    {
        m_listStageFriendBar.Sort(delegate (UILayerStageFriendBar x, UILayerStageFriendBar y)
            {
                return x.tBattleFriend.tUserData.nUserUID.CompareTo(y.tBattleFriend.tUserData.nUserUID);
            }
        );
        m_fTotalSizeY = 0;
        int nBarcount = m_listStageFriendBar.Count;
        for (int i = 0; i < nBarcount; i ++)
        {
            m_fTotalSizeY += m_listStageFriendBar[i].contentSize.y + 10f;
        }
        if ( m_fTotalSizeY < 710f )
        {
            m_fTotalSizeY = 710f;
        }
        m_layerPosting.SetContentSize(1440f, m_fTotalSizeY);
        float fBarPositionY = 0f;
        for ( int i = 0; i < nBarcount; i ++ )
        {
            m_listStageFriendBar[i].SetPosition(0, m_fTotalSizeY - fBarPositionY);
            fBarPositionY += m_listStageFriendBar[i].contentSize.y + 10f;
        }
    }
    public static UILayerStageFriendBoard Create()
    {
		return GLUtil.CreateComponent<UILayerStageFriendBoard>();
	}
}
