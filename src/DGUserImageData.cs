/*
 * Holds one user's display data and downloads their avatar image without blocking. The constructor
 * and SetCardShareID pick a default sprite frame: a hero thumbnail when the card share ID is
 * nonzero and its spec exists, otherwise the common default image. InitUserImageData is meant to
 * be called repeatedly until IsLoadImage turns true, and DGUserImageDataManager does this from its
 * Update. Each call starts or checks a WWW request and, once it succeeds, builds a sprite
 * collection and frame from the texture. SetImageURL drops all download state so the next poll
 * starts over.
 */
using UnityEngine;

public class DGUserImageData
{
    private int m_nCardShareID;

    private tk2dSpriteCollectionData m_xUserSpriteCollection;
    private GLSpriteFrame m_xSpriteFrame;
    private GLSpriteFrame m_xDefaultSpriteFrame;

    private string m_strGameUserUID = string.Empty;
    private string m_strUserName = string.Empty;
    private string m_strImageURL = string.Empty;

    private WWW m_wwwAvatarUrl;
    private Texture2D m_textureUserImage;

    private float m_fProgress;

    /// <summary>
    /// Starts at 1; SetImageURL accepts a new URL only while this is nonzero.
    /// </summary>
    private int m_nShareKakaoImage = 1;

    /// <summary>
    /// Placeholder state: no card share ID and no default frame, unlike the other constructor,
    /// which always sets one.
    /// </summary>
    public DGUserImageData()
    {
        this.m_strGameUserUID = string.Empty;
        this.m_strUserName = string.Empty;
        this.m_strImageURL = string.Empty;
        this.m_nShareKakaoImage = 1;
        this.m_nCardShareID = 0;

        m_xUserSpriteCollection = null;
        m_wwwAvatarUrl = null;

        m_textureUserImage = null;

        this.m_xDefaultSpriteFrame = null;
    }

    public DGUserImageData(string strAddGameUserUID, string strAddUserName, string strAddImageURL, int nAddShareKakaoImage, int nAddHeroCardShareID)
    {
        this.m_strGameUserUID = strAddGameUserUID;
        this.m_strUserName = strAddUserName;
        this.m_strImageURL = strAddImageURL;
        this.m_nShareKakaoImage = nAddShareKakaoImage;
        this.m_nCardShareID = nAddHeroCardShareID;

        // Card share ID 0 means no hero card, so the common "user_default_image" frame is used; a
        // nonzero ID without a spec falls back to the same frame.
        if (this.m_nCardShareID != 0)
        {
            SPEC_HERO xSpecHero = Singleton<SpecManager>.Instance.GetSpec_Hero(this.m_nCardShareID);

            if (xSpecHero != null)
            {
                // The collection key is "SC" plus the spec's thumbnail folder, so folder "X" gives
                // "SCX".
                this.m_xDefaultSpriteFrame = new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData(string.Format("SC{0}", xSpecHero.strHeroThumbFolder)), xSpecHero.strHeroThumb);
            }
            else
            {
                this.m_xDefaultSpriteFrame = new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "user_default_image");
            }
        }
        else
        {
            this.m_xDefaultSpriteFrame = new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "user_default_image");
        }

        m_xUserSpriteCollection = null;
        m_wwwAvatarUrl = null;

        m_textureUserImage = null;
    }

    public string strGameUserUID
    {
        get
        {
            return this.m_strGameUserUID;
        }
    }

    public string strUserName
    {
        get
        {
            return this.m_strUserName;
        }
    }

    public string strImageURL
    {
        get
        {
            return this.m_strImageURL;
        }
    }

    public int nShareKakaoImage
    {
        get
        {
            return this.m_nShareKakaoImage;
        }
    }

    public int nCardShareID
    {
        get
        {
            return this.m_nCardShareID;
        }
    }

    public void SetUserName(string strChangeUserName)
    {
        this.m_strUserName = strChangeUserName;
    }

    public void SetShareKakaoImage(int nChangeShareKakaoImage)
    {
        this.m_nShareKakaoImage = nChangeShareKakaoImage;
    }

    /// <summary>
    /// With the share flag at 0 the call is ignored entirely, and the old URL and any loaded
    /// texture stay. Otherwise clearing the request, texture, collection and frame makes
    /// IsLoadImage false, so the next InitUserImageData poll downloads the new URL.
    /// </summary>
    public void SetImageURL(string strChangeImageURL)
    {
        if (m_nShareKakaoImage != 0)
        {
            this.m_strImageURL = strChangeImageURL;

            m_xUserSpriteCollection = null;
            m_wwwAvatarUrl = null;

            m_textureUserImage = null;

            m_xSpriteFrame = null;
        }
    }

    /// <summary>
    /// Repeats the constructor's default-frame choice, so a changed ID takes effect at once.
    /// </summary>
    public void SetCardShareID(int nChangeCardShareID)
    {
        this.m_nCardShareID = nChangeCardShareID;

        if (m_nCardShareID != 0)
        {
            SPEC_HERO xSpecHero = Singleton<SpecManager>.Instance.GetSpec_Hero(m_nCardShareID);

            if (xSpecHero != null)
            {
                m_xDefaultSpriteFrame = new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData(string.Format("SC{0}", xSpecHero.strHeroThumbFolder)), xSpecHero.strHeroThumb);
            }
            else
            {
                m_xDefaultSpriteFrame = new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "user_default_image");
            }
        }
        else
        {
            this.m_xDefaultSpriteFrame = new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "user_default_image");
        }
    }

    /// <summary>
    /// Loaded means a texture is stored; after a failed download this stays false and polling
    /// continues.
    /// </summary>
    public bool IsLoadImage()
    {
        if (m_textureUserImage != null)
            return true;

        return false;
    }

    /// <summary>
    /// Does nothing for a null or empty URL. Each call advances the download by at most one step,
    /// so it must be called again until the texture appears.
    /// </summary>
    public void InitUserImageData()
    {
        if (string.IsNullOrEmpty(m_strImageURL) == false)
        {
            // A new request is created when none exists or when the stored URL no longer matches
            // the request, such as after the fallback swap below.
            if (m_wwwAvatarUrl == null || m_wwwAvatarUrl.url != m_strImageURL)
            {
                m_wwwAvatarUrl = new WWW(m_strImageURL);
                m_textureUserImage = null;
            }

            // Once the texture is set, later polls return here without touching the request.
            if (m_textureUserImage != null)
                return;

            if (m_wwwAvatarUrl.isDone)
            {
                // A null or empty error string counts as success.
                if (m_wwwAvatarUrl.error == null || m_wwwAvatarUrl.error == string.Empty)
                {
                    m_textureUserImage = m_wwwAvatarUrl.texture;
                    // The collection and frame are built once per download; SetImageURL nulls the
                    // collection so a new URL rebuilds them.
                    if (m_xUserSpriteCollection == null)
                    {
                        m_xUserSpriteCollection = DGUTIL.UserImageSpriteCollectionDataOther(m_textureUserImage);
                        m_xSpriteFrame = new GLSpriteFrame(m_xUserSpriteCollection, 0);
                    }
                }
                else
                {
                    // On failure the URL is replaced by a fixed fallback image URL; on the next
                    // poll the URL comparison above starts a request for it.
                    m_strImageURL = "http://images.example/user_image/sns_default_image.png";
                }
            }
        }
    }

    private tk2dSpriteCollectionData GetSpriteCollection()
    {
        return m_xUserSpriteCollection;
    }

    /// <summary>
    /// Returns the frame built from the downloaded texture, which is null until a download has
    /// succeeded.
    /// </summary>
    public GLSpriteFrame GetSpriteFrame(bool bKakaoImage = true)
    {
        return m_xSpriteFrame;
    }
}
