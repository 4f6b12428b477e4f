using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Small helpers shared by the screens and the protocol: colours, fonts, text fitting, dates and the
/// AES-256 fields of the server protocol.
/// </summary>
public class DGUTIL
{
	private const string kDateFormat = "yyyy-MM-dd HH:mm";

	#region Color & Font
	/// <summary>
	/// "rrggbb" or "rrggbbaa" hex to a colour; alpha is 1 when not given.
	/// </summary>
	public static Color ToColor(string strHex)
	{
		float fR = Convert.ToInt32(strHex.Substring(0, 2), 16) / 255f;
		float fG = Convert.ToInt32(strHex.Substring(2, 2), 16) / 255f;
		float fB = Convert.ToInt32(strHex.Substring(4, 2), 16) / 255f;
		float fA = strHex.Length >= 8 ? Convert.ToInt32(strHex.Substring(6, 2), 16) / 255f : 1f;
		return new Color(fR, fG, fB, fA);
	}

	public static Font CommonFont(string strName)
	{
		return Resources.Load<Font>(strName);
	}
	#endregion

	#region String
	/// <summary>
	/// Wraps the label's text with line breaks so that no line is wider than fWidth.
	/// </summary>
	public static GLUILabel StringSetSize(GLUILabel label, float fWidth)
	{
		string strText = label.text;
		StringBuilder xResult = new StringBuilder();
		string strLine = string.Empty;
		for (int i = 0; i < strText.Length; i++)
		{
			char c = strText[i];
			if (c == '\n')
			{
				xResult.Append(strLine).Append('\n');
				strLine = string.Empty;
				continue;
			}
			label.text = strLine + c;
			if (strLine.Length > 0 && label.contentSize.x > fWidth)
			{
				xResult.Append(strLine).Append('\n');
				strLine = c == ' ' ? string.Empty : c.ToString();
			}
			else
			{
				strLine += c;
			}
		}
		label.text = xResult.Append(strLine).ToString();
		return label;
	}

	/// <summary>
	/// Cuts the label's text, ending it with "...", until it is no wider than fWidth.
	/// </summary>
	public static void StringResize(GLUILabel label, float fWidth)
	{
		string strText = label.text;
		while (strText.Length > 0 && label.contentSize.x > fWidth)
		{
			strText = strText.Substring(0, strText.Length - 1);
			label.text = strText + "...";
		}
	}

	/// <summary>
	/// At most nLength characters, ending with "..." when cut.
	/// </summary>
	public static string StringResize(string str, int nLength)
	{
		if (str.Length <= nLength)
		{
			return str;
		}
		return str.Substring(0, nLength) + "...";
	}

	/// <summary>
	/// A name on one line: line breaks and tabs become spaces.
	/// </summary>
	public static string StringReplace(string str)
	{
		return str.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ').Replace('\t', ' ');
	}

	public static string CheckEmptyString(string str, string strDefault)
	{
		if (string.IsNullOrEmpty(str))
		{
			return strDefault;
		}
		return str;
	}
	#endregion

	#region Date
	/// <summary>
	/// Server times are unix seconds.
	/// </summary>
	public static DateTime GetLocalDateTime(int nUnixTime)
	{
		return DateTimeOffset.FromUnixTimeSeconds(nUnixTime).ToLocalTime().DateTime;
	}

	public static string ToLocalDateTimeString(int nUnixTime, int nFormat)
	{
		return GetLocalDateTime(nUnixTime).ToString(kDateFormat);
	}

	public static string GetLocalStartTime()
	{
		return DateTime.Now.Date.ToString(kDateFormat);
	}

	public static string GetLocalEndTime()
	{
		return DateTime.Now.Date.AddDays(1).AddMinutes(-1).ToString(kDateFormat);
	}
	#endregion

	#region Protocol
	/// <summary>
	/// Text to one URL path segment.
	/// </summary>
	public static string MakeCommandSendString(string str)
	{
		return Uri.EscapeDataString(str);
	}

	public static string MakeCommandRecvString(string str)
	{
		return Uri.UnescapeDataString(str);
	}

	/// <summary>
	/// AES-256-CBC with the UTF-8 bytes of the 32-character key, the key's first 16 bytes as IV and
	/// PKCS7 padding; Base64 out.
	/// </summary>
	public static string AESEncrypt256(string strPlain, string strKey)
	{
		using (Aes xAes = CreateAes(strKey))
		{
			byte[] pPlain = Encoding.UTF8.GetBytes(strPlain);
			return Convert.ToBase64String(xAes.CreateEncryptor().TransformFinalBlock(pPlain, 0, pPlain.Length));
		}
	}

	public static string Decrypt256(string strBase64, string strKey)
	{
		if (string.IsNullOrEmpty(strBase64))
		{
			return string.Empty;
		}
		using (Aes xAes = CreateAes(strKey))
		{
			byte[] pCipher = Convert.FromBase64String(strBase64);
			return Encoding.UTF8.GetString(xAes.CreateDecryptor().TransformFinalBlock(pCipher, 0, pCipher.Length));
		}
	}

	private static Aes CreateAes(string strKey)
	{
		byte[] pKey = Encoding.UTF8.GetBytes(strKey);
		Aes xAes = Aes.Create();
		xAes.Mode = CipherMode.CBC;
		xAes.Padding = PaddingMode.PKCS7;
		xAes.Key = pKey;
		xAes.IV = pKey.AsSpan(0, 16).ToArray();
		return xAes;
	}
	#endregion

	/// <summary>
	/// A one-sprite collection made from a downloaded user image.
	/// </summary>
	public static tk2dSpriteCollectionData UserImageSpriteCollectionDataOther(Texture2D xTexture)
	{
		return tk2dRuntime.SpriteCollectionGenerator.CreateFromTexture(xTexture, tk2dSpriteCollectionSize.PixelsPerMeter(1), new Rect(0, 0, xTexture.width, xTexture.height), Vector2.zero);
	}
}
