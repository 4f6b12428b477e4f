/*
 * Gives typed access to the player's settings on top of the dictionary that ConfigLoader fills
 * from the file. Reads take the loaded value first and fall back to the built-in defaults. Writes
 * change that same dictionary and then rewrite the whole file. ConfigLoader must therefore hold
 * the file's contents before the first Set, or settings not yet loaded are left out of the
 * rewritten file.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The player's settings kept across starts. Values are strings ("0" is off); each Set writes the
/// file that ConfigLoader reads.
/// </summary>
public class ConfigManager : Singleton<ConfigManager>
{
	/// <summary>
	/// Fallback values for keys absent from the file; a key found neither here nor in the file
	/// makes GetConfig throw KeyNotFoundException.
	/// </summary>
	private static readonly Dictionary<string, string> s_dicDefault = new Dictionary<string, string>
	{
		{ "language", "0" }, { "bgm", "1" }, { "sound", "1" }, { "vibrate", "1" },
		{ "autoflag", "False" }, { "lastlogintime", "0" }, { "nextnoticeview", "0" }, { "patchnoteflag", "0" },
		{ "startevent1002", "0" }, { "tutorialstep", "0" },
	};

	public int nLanguage = 0;

	public void InitConfig()
	{
		// Throws when the stored language is not an integer; the default "0" gives nLanguage 0.
		nLanguage = int.Parse(GetConfig("language"));
	}

	private string GetConfig(string strKey)
	{
		string str;
		if (Singleton<ConfigLoader>.Instance.dicConfig.TryGetValue(strKey, out str))
		{
			return str;
		}
		return s_dicDefault[strKey];
	}

	/// <summary>
	/// Sets one "key=value" setting and writes every setting to the file.
	/// </summary>
	public void SetConfig(string strKeyValue)
	{
		ConfigLoader xLoader = Singleton<ConfigLoader>.Instance;
		// Splits at the first '=', as ConfigLoader does, so "a=b=c" stores key "a" with value
		// "b=c"; with no '=' or a leading one nothing is changed, but the file is still rewritten.
		int n = strKeyValue.IndexOf('=');
		if (n > 0)
		{
			xLoader.dicConfig[strKeyValue.Substring(0, n)] = strKeyValue.Substring(n + 1);
		}
		List<string> listLine = new List<string>();
		foreach (KeyValuePair<string, string> xPair in xLoader.dicConfig)
		{
			listLine.Add(xPair.Key + "=" + xPair.Value);
		}
		Directory.CreateDirectory(Path.GetDirectoryName(xLoader.strConfigPath));
		File.WriteAllLines(xLoader.strConfigPath, listLine);
	}

	#region Get
	public string GetBgm()
	{
		return GetConfig("bgm");
	}

	public string GetSound()
	{
		return GetConfig("sound");
	}

	public string GetVibrate()
	{
		return GetConfig("vibrate");
	}

	public string GetAutoFlag()
	{
		return GetConfig("autoflag");
	}

	public string GetLastLoginTime()
	{
		return GetConfig("lastlogintime");
	}

	public string GetNextNoticeView()
	{
		return GetConfig("nextnoticeview");
	}

	public string GetPatchNoteFlag()
	{
		return GetConfig("patchnoteflag");
	}

	public string GetStartEvent1002()
	{
		return GetConfig("startevent1002");
	}

	public string GetTutorialStep()
	{
		return GetConfig("tutorialstep");
	}
	#endregion

	#region Set
	public void SetLanguage(int nValue)
	{
		nLanguage = nValue;
		SetConfig("language=" + nValue);
	}

	public void SetBgm(int nFlag)
	{
		SetConfig("bgm=" + nFlag);
	}

	public void SetSound(int nFlag)
	{
		SetConfig("sound=" + nFlag);
	}

	public void SetVibrate(int nFlag)
	{
		SetConfig("vibrate=" + nFlag);
	}

	public void SetNightPush(int nFlag)
	{
		SetConfig("nightpush=" + nFlag);
	}

	public void SetAutoFlag(string strFlag)
	{
		SetConfig("autoflag=" + strFlag);
	}

	public void SetNextNoticeView(int nTime)
	{
		SetConfig("nextnoticeview=" + nTime);
	}

	public void SetPatchNoteFlag(float fFlag)
	{
		// Invariant culture keeps the decimal point a '.', so 1.5 is written as "1.5" in every
		// locale.
		SetConfig("patchnoteflag=" + fFlag.ToString(System.Globalization.CultureInfo.InvariantCulture));
	}

	public void SetStartEvent1002(int nFlag)
	{
		SetConfig("startevent1002=" + nFlag);
	}

	public void SetTutorialStep(int nStep)
	{
		SetConfig("tutorialstep=" + nStep);
	}

	/// <summary>
	/// Keeps the login date of the current login, which the lobby compares to show the notice once.
	/// </summary>
	public void SetLastLoginTime()
	{
		SetConfig("lastlogintime=" + MainApp.instance.GamePlayer.tUserData.nLoginDate);
	}
	#endregion
}
