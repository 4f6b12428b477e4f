using UnityEngine;

/// <summary>
/// Background music and sound effects by clip name, as the sound settings allow.
/// </summary>
public class AudioManager
{
	private static AudioManager s_xInstance = null;

	private string m_strBgmName = string.Empty;

	public static AudioManager instance
	{
		get
		{
			if (s_xInstance == null)
			{
				s_xInstance = new AudioManager();
			}
			return s_xInstance;
		}
	}

	/// <summary>
	/// The same music already playing goes on; with music off nothing plays.
	/// </summary>
	public void PlayBgm(string strName)
	{
		if (Singleton<ConfigManager>.Instance.GetBgm() == "0" || m_strBgmName == strName)
		{
			return;
		}
		m_strBgmName = strName;
		Resources.Load<AudioClip>("Sound/" + strName);
	}

	public void StopBgm()
	{
		m_strBgmName = string.Empty;
	}

	public void PlaySfx(string strName)
	{
		if (Singleton<ConfigManager>.Instance.GetSound() == "0")
		{
			return;
		}
		Resources.Load<AudioClip>("Sound/" + strName);
	}
}
