// Stand-in for the host's part of Unity: the scene's GameObject carrying MainApp, the frame loop and the device's input.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		GameObject xApp = new GameObject("MainApp");
		xApp.AddComponent<MainApp>();
		EngineHost.Frame();

		string strLine;
		while ((strLine = Console.ReadLine()) != null)
		{
			strLine = strLine.Trim();
			if (strLine.Length == 0 || strLine.StartsWith("#"))
			{
				continue;
			}
			Console.WriteLine("> " + strLine);
			int nSpace = strLine.IndexOf(' ');
			string strCommand = nSpace < 0 ? strLine : strLine.Substring(0, nSpace);
			string strRest = nSpace < 0 ? "" : strLine.Substring(nSpace + 1);
			float[] arrNumber = Array.ConvertAll(strRest.Split(' ', StringSplitOptions.RemoveEmptyEntries), s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0f);
			switch (strCommand)
			{
				case "frames":
					EngineHost.Frames(arrNumber.Length > 0 ? (int)arrNumber[0] : 1);
					break;
				case "tap":
					EngineHost.Tap(arrNumber[0], arrNumber[1]);
					EngineHost.Frames(2);
					break;
				case "drag":
					EngineHost.Drag(arrNumber[0], arrNumber[1], arrNumber[2], arrNumber[3]);
					break;
				case "type":
					EngineHost.Type(strRest);
					EngineHost.Frame();
					break;
				case "key":
					EngineHost.Key((KeyCode)Enum.Parse(typeof(KeyCode), strRest, true));
					EngineHost.Frame();
					break;
				case "screen":
					Console.WriteLine(EngineHost.Screen());
					break;
				case "push":
					GCM.DeliverMessage(strRest);
					EngineHost.Frames(2);
					break;
				case "quit":
					return 0;
				default:
					Console.WriteLine("unknown command: " + strCommand);
					break;
			}
		}
		return 0;
	}
}
