/*
 * Keeps one DGUserImageData per user UID string and drives their avatar downloads. Update polls
 * every entry whose texture has not loaded yet, so downloads progress across calls without
 * blocking. The two AddUserImageData overloads either insert a new entry or push only the changed
 * fields into the existing one. GetUserImageData looks an entry up by key and returns null when
 * there is none.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DGUserImageDataManager : Singleton<DGUserImageDataManager>
{
    /// <summary>
    /// Keys are UID strings; the struct overload formats its numeric UID with ToString, so UID 42
    /// is stored under "42".
    /// </summary>
    SortedList<string, DGUserImageData> m_listUserImage = new SortedList<string, DGUserImageData>();

    /// <summary>
    /// InitUserImageData returns quickly when nothing is ready, so polling every unloaded entry on
    /// each call is cheap.
    /// </summary>
    void Update()
    {
        foreach (DGUserImageData data in m_listUserImage.Values)
        {
            if (data.IsLoadImage() == false)
                data.InitUserImageData();
        }
    }

    public void AddUserImageData(STRUCT_USERVIEWDATA tAddUserViewData)
    {
        // A UID of 0 is never stored.
        if (tAddUserViewData.nUserUID == 0)
            return;

        if (m_listUserImage.ContainsKey(tAddUserViewData.nUserUID.ToString()) == false)
        {
            DGUserImageData xUserImageData = new DGUserImageData(tAddUserViewData.nUserUID.ToString(), tAddUserViewData.strGameNickName, tAddUserViewData.strGoogleImageURL, tAddUserViewData.nShareKakaoImage, tAddUserViewData.nCardShareID);
            m_listUserImage.Add(tAddUserViewData.nUserUID.ToString(), xUserImageData);
        }
        else
        {
            // SetShareKakaoImage runs before SetImageURL on purpose: a user whose flag changes
            // from 0 to 1 together with a new URL gets the URL applied in the same call, since
            // SetImageURL ignores URLs while the flag is 0.
            DGUserImageData xUserImageData = GetUserImageData(tAddUserViewData.nUserUID.ToString());
            if (xUserImageData.nShareKakaoImage != tAddUserViewData.nShareKakaoImage)
            {
                xUserImageData.SetShareKakaoImage(tAddUserViewData.nShareKakaoImage);
            }

            if (xUserImageData.strUserName != tAddUserViewData.strGameNickName)
            {
                xUserImageData.SetUserName(tAddUserViewData.strGameNickName);
            }

            if (xUserImageData.strImageURL != tAddUserViewData.strGoogleImageURL)
            {
                xUserImageData.SetImageURL(tAddUserViewData.strGoogleImageURL);
            }

            // Only this overload can change the card share ID.
            if (xUserImageData.nCardShareID != tAddUserViewData.nCardShareID)
            {
                xUserImageData.SetCardShareID(tAddUserViewData.nCardShareID);
            }
        }
    }

    /// <summary>
    /// Entries created here get card share ID 0, which selects the common default frame.
    /// </summary>
    public void AddUserImageData(string strGameUserUID, string strUserName, string strImageURL, int nShareKakaoImage)
    {
        if (m_listUserImage.ContainsKey(strGameUserUID) == false)
        {
            DGUserImageData xUserImageData = new DGUserImageData(strGameUserUID, strUserName, strImageURL, nShareKakaoImage, 0);
            m_listUserImage.Add(strGameUserUID, xUserImageData); 
        }
        else
        {
            DGUserImageData xUserImageData = GetUserImageData(strGameUserUID);

            if (xUserImageData.nShareKakaoImage != nShareKakaoImage)
            {
                xUserImageData.SetShareKakaoImage(nShareKakaoImage);
            }

            if (xUserImageData.strUserName != strUserName)
            {
                xUserImageData.SetUserName(strUserName);
            }

            if (xUserImageData.strImageURL != strImageURL)
            {
                xUserImageData.SetImageURL(strImageURL);
            }
        }
    }

    public DGUserImageData GetUserImageData(string strGameUserUID)
    {
        DGUserImageData xUserData = new DGUserImageData();

        // The placeholder object is discarded because TryGetValue always assigns its out
        // parameter, to null when the key is missing.
        m_listUserImage.TryGetValue(strGameUserUID, out xUserData);

        if (xUserData != null)
        {
            return xUserData;
        }

        return null;
    }
}
