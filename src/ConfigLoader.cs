using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Reads the player's settings, key=value lines in config.txt under the persistent data path.
/// </summary>
public class ConfigLoader : Singleton<ConfigLoader>
{
	private Dictionary<string, string> m_dicConfig = new Dictionary<string, string>();

	public Dictionary<string, string> dicConfig
	{
		get
		{
			return m_dicConfig;
		}
	}

	public string strConfigPath
	{
		get
		{
			return Application.persistentDataPath + "/config.txt";
		}
	}

	/// <summary>
	/// A missing file leaves the settings empty, so the defaults apply.
	/// </summary>
	public void Config_Load()
	{
		m_dicConfig.Clear();
		if (File.Exists(strConfigPath) == false)
		{
			return;
		}
		foreach (string strLine in File.ReadAllLines(strConfigPath))
		{
			int n = strLine.IndexOf('=');
			if (n > 0)
			{
				m_dicConfig[strLine.Substring(0, n)] = strLine.Substring(n + 1);
			}
		}
	}
}
