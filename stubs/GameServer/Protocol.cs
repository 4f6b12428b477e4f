// Stands in for the game's server: JSON answers, the protocol's AES fields and the game tables it reads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace GameServerStandIn
{
	/// <summary>One JSON object of an answer; keys keep their order.</summary>
	public class J : Dictionary<string, object>
	{
		public J Set(string strKey, object xValue) { this[strKey] = xValue; return this; }

		public override string ToString() { StringBuilder sb = new StringBuilder(); Write(sb, this); return sb.ToString(); }

		static void Write(StringBuilder sb, object x)
		{
			if (x == null) sb.Append("null");
			else if (x is string s) WriteString(sb, s);
			else if (x is bool b) sb.Append(b ? "true" : "false");
			else if (x is IDictionary<string, object> d)
			{
				sb.Append('{');
				bool bFirst = true;
				foreach (KeyValuePair<string, object> kv in d) { if (!bFirst) sb.Append(','); bFirst = false; WriteString(sb, kv.Key); sb.Append(':'); Write(sb, kv.Value); }
				sb.Append('}');
			}
			else if (x is IEnumerable e)
			{
				sb.Append('[');
				bool bFirst = true;
				foreach (object o in e) { if (!bFirst) sb.Append(','); bFirst = false; Write(sb, o); }
				sb.Append(']');
			}
			else sb.Append(Convert.ToString(x, System.Globalization.CultureInfo.InvariantCulture));
		}

		static void WriteString(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				if (c == '"' || c == '\\') sb.Append('\\').Append(c);
				else if (c < 0x20 || c > 0x7e) sb.AppendFormat("\\u{0:x4}", (int)c);
				else sb.Append(c);
			}
			sb.Append('"');
		}
	}

	/// <summary>AES-256-CBC as contract 8: key = UTF-8 of the 32-char key, IV = its first 16 bytes, PKCS7, Base64.</summary>
	public static class Crypto
	{
		public const string LOGIN_KEY = "11111111111111111111111111111111";
		public const string USER_KEY = "YOUR_32_CHARACTER_DECRYPTION_KEY";
		public const string KAKAO_KEY = "KAKAO_DECRYPT_KEY_PLACEHOLDER_32";

		static Aes Create(string strKey)
		{
			byte[] pKey = Encoding.UTF8.GetBytes(strKey);
			Aes x = Aes.Create();
			x.Mode = CipherMode.CBC;
			x.Padding = PaddingMode.PKCS7;
			x.Key = pKey;
			x.IV = pKey[..16];
			return x;
		}

		public static string Encrypt(string strPlain, string strKey)
		{
			using Aes x = Create(strKey);
			byte[] p = Encoding.UTF8.GetBytes(strPlain ?? "");
			return Convert.ToBase64String(x.CreateEncryptor().TransformFinalBlock(p, 0, p.Length));
		}

		public static string Decrypt(string strBase64, string strKey)
		{
			if (string.IsNullOrEmpty(strBase64)) return "";
			try
			{
				using Aes x = Create(strKey);
				byte[] p = Convert.FromBase64String(strBase64);
				return Encoding.UTF8.GetString(x.CreateDecryptor().TransformFinalBlock(p, 0, p.Length));
			}
			catch (Exception) { return strBase64; }
		}
	}

	/// <summary>Rows of the game tables (src/Resources/Database/calnetra_*.txt), read once.</summary>
	public static class Tables
	{
		static readonly Dictionary<string, List<Dictionary<string, string>>> s_dic = new Dictionary<string, List<Dictionary<string, string>>>();

		public static List<Dictionary<string, string>> Rows(string strName)
		{
			lock (s_dic)
			{
				if (s_dic.TryGetValue(strName, out var list)) return list;
				list = new List<Dictionary<string, string>>();
				string strPath = Path.Combine(AppContext.BaseDirectory, "Resources", "Database", "calnetra_" + strName + ".txt");
				if (File.Exists(strPath))
				{
					string[] lines = File.ReadAllLines(strPath);
					string[] head = lines.Length > 0 ? lines[0].Split(',') : new string[0];
					for (int i = 1; i < lines.Length; i++)
					{
						if (lines[i].Trim() == "") continue;
						string[] cols = lines[i].Split(',');
						var row = new Dictionary<string, string>();
						for (int c = 0; c < head.Length && c < cols.Length; c++) row[head[c].Trim()] = cols[c].Trim();
						list.Add(row);
					}
				}
				s_dic[strName] = list;
				return list;
			}
		}

		public static int N(this Dictionary<string, string> row, string strCol) => row != null && row.TryGetValue(strCol, out string s) && int.TryParse(s, out int n) ? n : 0;

		public static Dictionary<string, string> Find(string strName, string strCol, int nValue) => Rows(strName).Find(r => r.N(strCol) == nValue);

		public static Dictionary<string, string> Find(string strName, Predicate<Dictionary<string, string>> match) => Rows(strName).Find(match);
	}
}
