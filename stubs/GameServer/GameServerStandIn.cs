// Stands in for the game's server: a small HTTP/1.1 listener on 127.0.0.1 answering the game's routes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace GameServerStandIn
{
	/// <summary>One request: its route ("family/name") and the decoded path segments after it.</summary>
	public class Req
	{
		public string strRoute;
		public string[] args;
		public Account U;

		public string S(int i) => i < args.Length ? args[i] : "";
		public int N(int i) => int.TryParse(S(i), out int n) ? n : 0;
	}

	public class GameServer : IDisposable
	{
		public readonly ServerState State;
		public Action<string> Log = Console.WriteLine;
		public int Port { get; private set; }
		readonly Dictionary<string, Func<Req, J>> m_dicRoute = new Dictionary<string, Func<Req, J>>();
		TcpListener m_xListener;

		public GameServer(int nLevel)
		{
			State = new ServerState(nLevel);
			Routes.AddUser(this);
			Routes.AddGame(this);
			Routes.AddSocial(this);
		}

		public void Add(string strRoute, Func<Req, J> fn) => m_dicRoute[strRoute] = fn;

		/// <summary>Starts listening on 127.0.0.1:nPort (0 = a free port, see Port) with the start account at nLevel; Dispose stops it.</summary>
		public static GameServer Start(int nPort, int nLevel = 5)
		{
			GameServer x = new GameServer(nLevel);
			x.m_xListener = new TcpListener(IPAddress.Loopback, nPort);
			x.m_xListener.Start();
			x.Port = ((IPEndPoint)x.m_xListener.LocalEndpoint).Port;
			Task.Run(x.AcceptLoop);
			return x;
		}

		public void Dispose() { try { m_xListener?.Stop(); } catch (Exception) { } }

		async Task AcceptLoop()
		{
			while (true)
			{
				TcpClient c;
				try { c = await m_xListener.AcceptTcpClientAsync(); } catch (Exception) { return; }
				_ = Task.Run(() => Serve(c));
			}
		}

		void Serve(TcpClient c)
		{
			using (c)
			{
				try
				{
					Stream s = c.GetStream();
					string strLine = ReadLine(s);
					if (string.IsNullOrEmpty(strLine)) return;
					int nLength = 0;
					for (string h = ReadLine(s); !string.IsNullOrEmpty(h); h = ReadLine(s))
					{
						if (h.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) int.TryParse(h.Substring(15).Trim(), out nLength);
					}
					Skip(s, nLength);
					string[] parts = strLine.Split(' ');
					string strTarget = parts.Length > 1 ? parts[1] : "/";
					bool bRoute = strTarget.Contains("/index.php/"), bImage = strTarget.Contains("/user_image/");
					byte[] body = Encoding.UTF8.GetBytes(bRoute ? Answer(strTarget) : "");
					if (!bRoute && !bImage) Log("[game-server] " + strTarget + " -> 404");
					// A /user_image/ request gets a 200 here with an empty body labelled as JSON,
					// where a real image host sends the picture's bytes.
					string strHead = (bRoute || bImage ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
					s.Write(Encoding.ASCII.GetBytes(strHead));
					s.Write(body);
				}
				catch (Exception e) { Log("[game-server] " + e.Message); }
			}
		}

		static string ReadLine(Stream s)
		{
			StringBuilder sb = new StringBuilder();
			for (int b; (b = s.ReadByte()) >= 0 && b != '\n'; ) if (b != '\r') sb.Append((char)b);
			return sb.ToString();
		}

		static void Skip(Stream s, int n) { byte[] p = new byte[4096]; while (n > 0) { int r = s.Read(p, 0, Math.Min(n, p.Length)); if (r <= 0) return; n -= r; } }

		/// <summary>
		/// Splits a raw request target (absolute or origin form) into route and arguments. A path that the
		/// game escaped as a whole (WWW.EscapeURL: no '/' left) is unescaped once first; then each segment once.
		/// </summary>
		public static Req Parse(string strTarget)
		{
			int n = strTarget.IndexOf("://");
			if (n >= 0) { int nSlash = strTarget.IndexOf('/', n + 3); strTarget = nSlash < 0 ? "/" : strTarget.Substring(nSlash); }
			int q = strTarget.IndexOf('?');
			if (q >= 0) strTarget = strTarget.Substring(0, q);
			const string BASE = "/index.php/";
			string strPath = strTarget.StartsWith(BASE) ? strTarget.Substring(BASE.Length) : strTarget.TrimStart('/');
			if (!strPath.Contains('/')) strPath = Unescape(strPath);
			string[] seg = strPath.Split('/');
			Req r = new Req { strRoute = seg.Length > 1 ? seg[0] + "/" + seg[1] : seg[0], args = new string[Math.Max(0, seg.Length - 2)] };
			for (int i = 2; i < seg.Length; i++) r.args[i - 2] = Unescape(seg[i]);
			return r;
		}

		static string Unescape(string s) => Uri.UnescapeDataString(s.Replace('+', ' '));

		public string Answer(string strTarget)
		{
			Req r = Parse(strTarget);
			J j;
			lock (State)
			{
				if (!m_dicRoute.TryGetValue(r.strRoute, out var fn)) j = ServerState.Fail(-404);
				else
				{
					if (r.strRoute != "hero_user/change_account") r.U = State.Find(r.N(1));
					try { j = fn(r); } catch (Exception e) { Log("[game-server] " + r.strRoute + ": " + e); j = ServerState.Fail(-500); }
				}
			}
			string str = j.ToString();
			Log(string.Format("[game-server] {0} {1} -> {2}", r.strRoute, Short(string.Join("/", r.args)), Summary(j)));
			return str;
		}

		static string Short(string s) => s.Length > 100 ? s.Substring(0, 100) + "..." : s;

		static string Summary(J j)
		{
			StringBuilder sb = new StringBuilder((string)j["issuccess"] == "true" ? "ok" : "error " + j["error"]);
			foreach (var kv in j)
			{
				if (kv.Key == "issuccess" || kv.Key == "error") continue;
				if (kv.Value is J u) { if (u.ContainsKey("user_ruby")) sb.AppendFormat(" user={0} lv{1} stamina{2} ruby{3} gold{4}", u["user_uid"], u["user_level"], u["user_stamina"], u["user_ruby"], u["user_gold"]); }
				else if (kv.Value is System.Collections.ICollection l) sb.AppendFormat(" {0}[{1}]", kv.Key, l.Count);
				else sb.AppendFormat(" {0}={1}", kv.Key, kv.Value);
			}
			return sb.Length > 240 ? sb.ToString(0, 240) + "..." : sb.ToString();
		}
	}

	public static class Program
	{
		public static void Main(string[] args)
		{
			int nPort = 8080, nLevel = 5;
			for (int i = 0; i + 1 < args.Length; i++) if (args[i] == "--port") nPort = int.Parse(args[i + 1]); else if (args[i] == "--level") nLevel = int.Parse(args[i + 1]);
			using GameServer x = GameServer.Start(nPort, nLevel);
			Console.WriteLine("[game-server] stand-in for the game's server on 127.0.0.1:" + x.Port);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
