// The start: stands in for the Unity player. It boots the game (CommonObject and the Title scene), runs
// frames, and reads a player's commands from standard input:
//   tap <method> [text]  a button tap: the method is sent to the scene's scripts that have it, with the
//                  text typed into an input field when one is given
//   gui <text>     presses the OnGUI button with that text
//   type <n> <text> types the text into the n-th OnGUI text field (from 0, as `show` lists them)
//   click          a mouse click (button 0 down, then up)
//   wait <seconds> runs frames
//   show           prints the scene, the visible labels' texts and the OnGUI labels and buttons
//   quit           ends the run
// The game server is reached at GAME_SERVER_URL; without it the host starts the server stand-in
// (stubs/GameServer) on a free port of 127.0.0.1 and points GAME_SERVER_URL at it.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			Boot(args.Length > 0 ? args[0] : "Title");
			Run(Console.In, Console.Out);
			return 0;
		}

		// Sets the player's hooks, creates the common object and loads the first scene.
		public static void Boot(string firstScene)
		{
			if (Engine.ResourcesRoot == null)
			{
				for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
				{
					if (Directory.Exists(Path.Combine(d.FullName, "Resources")))
					{
						Engine.ResourcesRoot = Path.Combine(d.FullName, "Resources");
						break;
					}
				}
			}
			if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL")))
			{
				var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
				probe.Start();
				int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
				var server = new GameServer.Server(port, Engine.ResourcesRoot ?? GameServer.Server.FindResources());
				server.Start();
				Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.BaseUrl);
			}
			Engine.SceneLoader = Scenes.Load;
			Engine.PrefabLoader = Scenes.LoadPrefab;
			Type common = Scenes.Script("CommonObject");
			if (common != null)
			{
				Scenes.Create(common, "CommonObject");
			}
			else
			{
				Debug.LogError("CommonObject is not in the build");
			}
			Application.LoadLevel(firstScene);
			Engine.Frame();
		}

		public static void Run(TextReader input, TextWriter output)
		{
			string line;
			while ((line = input.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
				{
					continue;
				}
				output.WriteLine("> " + line);
				int space = line.IndexOf(' ');
				string command = space < 0 ? line : line.Substring(0, space);
				string arg = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
				switch (command)
				{
					case "tap":
						Tap(arg, output);
						break;
					case "gui":
						Engine.PressButton(arg);
						Engine.Frame();
						break;
					case "type":
						int at = arg.IndexOf(' ');
						Engine.TypeText(int.Parse(at < 0 ? arg : arg.Substring(0, at)), at < 0 ? string.Empty : arg.Substring(at + 1));
						Engine.Frame();
						break;
					case "click":
						Engine.SetMouseButton(0, true);
						Engine.Frame();
						Engine.SetMouseButton(0, false);
						Engine.Frame();
						break;
					case "wait":
						Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
						break;
					case "show":
						Show(output);
						break;
					case "quit":
						return;
					default:
						output.WriteLine("unknown command: " + command + " (tap, gui, type, click, wait, show, quit)");
						break;
				}
			}
		}

		// Runs frames for that much game time, giving the network a few real milliseconds each frame.
		public static void Wait(float seconds)
		{
			for (float t = 0f; t < seconds; t += Engine.StepSeconds)
			{
				Engine.Frame();
				System.Threading.Thread.Sleep(5);
			}
		}

		// Sends the method to every live script that has it, as a tapped UIButtonMessage would, then runs a frame.
		public static void Tap(string command, TextWriter output)
		{
			int space = command.IndexOf(' ');
			string method = space < 0 ? command : command.Substring(0, space);
			string text = space < 0 ? null : command.Substring(space + 1);
			var receivers = Engine.AllObjects
				.Where(go => go.activeInHierarchy)
				.Where(go => go.GetComponents<MonoBehaviour>().Any(mb => mb.enabled && mb.GetType().GetMethod(method,
					BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null))
				.ToList();
			if (receivers.Count == 0)
			{
				output.WriteLine("nothing in the scene answers " + method);
			}
			foreach (GameObject go in receivers)
			{
				go.SendMessage(method, text, SendMessageOptions.DontRequireReceiver);
			}
			Engine.Frame();
		}

		public static void Show(TextWriter output)
		{
			output.WriteLine("scene: " + Application.loadedLevelName);
			output.WriteLine("objects: " + string.Join(", ", Engine.AllObjects.Where(go => go.transform.parent == null && go.activeSelf).Select(go => go.name)));
			foreach (UILabel label in Engine.AllObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<UILabel>()))
			{
				if (label.enabled && !string.IsNullOrEmpty(label.text))
				{
					output.WriteLine("label " + PathOf(label.transform) + ": " + label.text);
				}
			}
			foreach (string text in Engine.GuiLabels)
			{
				output.WriteLine("gui label: " + text);
			}
			for (int i = 0; i < Engine.GuiFields.Count; i++)
			{
				output.WriteLine("gui field " + i + ": " + Engine.GuiFields[i]);
			}
			foreach (string text in Engine.GuiButtons)
			{
				output.WriteLine("gui button: [" + text + "]");
			}
		}

		static string PathOf(Transform t)
		{
			return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
		}
	}
}
