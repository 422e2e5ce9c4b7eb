// The start: stands in for the Unity player. It boots the game (CommonObject and the Title scene), runs
// frames, and reads a player's commands from standard input:
//   tap <method> [text]  a button tap: the method is sent to every active object whose scripts (enabled
//                  or not) have it, with the text typed into an input field when one is given; none to an
//                  object whose collider is off, nor through buttons (UIButtonMessage) all hidden or with colliders off
//   tap <method> @<label text or object path>[#n]  taps one button: the object that `show` prints the
//                  path of (the whole path or its last parts), or the label with that text, or the
//                  nearest object above it whose scripts have the method; #n picks the n-th match
//                  (1 = the first, the default), e.g. `tap OnPush @はい`
//   tap <method> <text> @<target>  the text typed into that one input field, e.g. `tap OnSubmit 2010 @inputYear`
//   gui <text>[#n] presses the OnGUI button with that text (#n: the n-th of the same-named, as `show` lists them)
//   type <n> <text> types the text into the n-th OnGUI text field (from 0, as `show` lists them)
//   slide <n> <value> sets the n-th OnGUI slider (from 0, as `show` lists them) to the value
//   touch <x> <y> [<dx> <dy>] [<seconds>] [@<target>]  a finger: down at x y (screen pixels, y up), moved
//                  by dx dy over the time held (default one frame), lifted; NGUI's OnPress(true), OnDrag,
//                  OnPress(false) and, if not moved, OnClick go to the target (as for tap) or else to
//                  UICamera.fallThrough, e.g. `touch 480 320` a tap, `touch 480 320 1` a held press,
//                  `touch 480 200 0 150` a flick up
//   click          a mouse click (button 0 down, then up)
//   wait <seconds> runs frames
//   show           prints the scene, the visible labels' texts, the OnGUI labels, fields and buttons,
//                  and the sounds playing (SoundPlayer's BGM and SEs)
//   quit           ends the run
// The game server is reached at GAME_SERVER_URL; without it the host starts the server stand-in
// (stubs/GameServer) on a free port of 127.0.0.1 and points GAME_SERVER_URL at it.
using System;
using System.Collections.Generic;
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

		// Sets the player's hooks, builds the boot scene (CommonObject, GRSPSoundPlayer) and loads the first scene.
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
				server.Log = line => Debug.Log(line);
				server.Start();
				Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.BaseUrl);
			}
			Engine.SceneLoader = Scenes.Load;
			Engine.AssetLoader = Scenes.LoadAsset;
			Scenes.Load("Boot");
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
						int nth = Nth(ref arg);
						Engine.PressButton(arg, nth);
						Engine.Frame();
						break;
					case "type":
						int at = arg.IndexOf(' ');
						Engine.TypeText(int.Parse(at < 0 ? arg : arg.Substring(0, at)), at < 0 ? string.Empty : arg.Substring(at + 1));
						Engine.Frame();
						break;
					case "slide":
						int sp = arg.IndexOf(' ');
						Engine.SetSlider(int.Parse(arg.Substring(0, sp)), float.Parse(arg.Substring(sp + 1), System.Globalization.CultureInfo.InvariantCulture));
						Engine.Frame();
						break;
					case "touch":
						Touch(arg, output);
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
						output.WriteLine("unknown command: " + command + " (tap, gui, type, slide, touch, click, wait, show, quit)");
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

		// Sends the method to every active object whose scripts have it (SendMessage reaches disabled
		// scripts too), or with "@target" to one of them, as a tapped UIButtonMessage would; then runs a frame.
		public static void Tap(string command, TextWriter output)
		{
			int space = command.IndexOf(' ');
			string method = space < 0 ? command : command.Substring(0, space);
			string text = space < 0 ? null : command.Substring(space + 1);
			Func<GameObject, bool> answers = Answers(method);
			var receivers = Engine.AllObjects.Where(answers).ToList();
			int at = text == null ? -1 : text.StartsWith("@") ? 0 : text.IndexOf(" @");
			if (at >= 0)
			{
				GameObject button = Pick(text.Substring(at).TrimStart().Substring(1), answers, method, output);
				text = at == 0 ? null : text.Substring(0, at);
				receivers = button == null ? new List<GameObject>() : new List<GameObject> { button };
			}
			else
			{
				// a script that the scene's buttons send the method to is reached through them: none shown with its collider on, no touch
				receivers = receivers.Where(go => { var buttons = Buttons(method, go).ToList(); return buttons.Count == 0 || buttons.Any(b => b.activeInHierarchy && Touchable(b)); }).ToList();
				if (receivers.Count == 0)
				{
					output.WriteLine("nothing in the scene answers " + method);
				}
			}
			foreach (GameObject go in receivers)
			{
				go.SendMessage(method, text, SendMessageOptions.DontRequireReceiver);
			}
			Engine.Frame();
		}

		// Active objects with a script (enabled or not) that has the method; none whose collider is off (Unity
		// sends it no touch).
		static Func<GameObject, bool> Answers(params string[] methods)
		{
			return go => go.activeInHierarchy && Touchable(go) && go.GetComponents<MonoBehaviour>().Any(mb => methods.Any(m => mb.GetType().GetMethod(m,
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null));
		}

		static bool Touchable(GameObject go)
		{
			return go.GetComponents<Collider>().All(c => c.enabled);
		}

		// The scene's buttons, shown or hidden, that send the method to the object.
		static IEnumerable<GameObject> Buttons(string method, GameObject receiver)
		{
			return Engine.AllObjects.Where(go => go.GetComponents<UIButtonMessage>()
				.Any(b => b.functionName == method && (b.target != null ? b.target : go) == receiver));
		}

		// "path or label text[#n]": the n-th object at that path (or its last parts) or with that label, or the
		// nearest object above it that answers; null (and a line saying so) when there is none.
		static GameObject Pick(string target, Func<GameObject, bool> answers, string method, TextWriter output)
		{
			int pick = Nth(ref target);
			var matches = Engine.AllObjects.Where(go => go.activeInHierarchy && (PathOf(go.transform) == target
					|| PathOf(go.transform).EndsWith("/" + target)
					|| go.GetComponents<UILabel>().Any(l => l.enabled && l.text == target)))
				.Select(go => Up(go, answers)).Where(go => go != null).Distinct().ToList();
			if (matches.Count < pick || pick < 1)
			{
				output.WriteLine("no button " + target + (pick > 1 ? "#" + pick : "") + " answers " + method);
				return null;
			}
			return matches[pick - 1];
		}

		// Takes a trailing "#n" off the text: n, else 1.
		static int Nth(ref string text)
		{
			int pick, hash = text.LastIndexOf('#');
			if (hash > 0 && int.TryParse(text.Substring(hash + 1), out pick))
			{
				text = text.Substring(0, hash);
				return pick;
			}
			return 1;
		}

		// A finger on the screen: "x y [dx dy] [seconds] [@target]" (screen pixels, y up). It goes down at x y on
		// the target (else UICamera.fallThrough), moves by dx dy in even steps over the frames that it is held
		// (one frame by default), and is lifted; Input's mouse button 0 follows it, as on the player.
		public static void Touch(string command, TextWriter output)
		{
			int at = command.IndexOf('@');
			GameObject target = null;
			if (at >= 0)
			{
				target = Pick(command.Substring(at + 1).Trim(), Answers("OnPress", "OnClick", "OnDrag"), "OnPress", output);
				if (target == null)
				{
					return;
				}
				command = command.Substring(0, at);
			}
			float[] n = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
				.Select(a => float.Parse(a, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
			var drag = n.Length >= 4 ? new Vector2(n[2], n[3]) : Vector2.zero;
			float seconds = n.Length == 3 ? n[2] : n.Length == 5 ? n[4] : 0f;
			int frames = Math.Max(1, (int)Math.Round(seconds / Engine.StepSeconds));
			Engine.MousePosition = new Vector3(n[0], n[1], 0f);
			Engine.SetMouseButton(0, true);
			UICamera.Press(target, new Vector2(n[0], n[1]));
			for (int i = 0; i < frames; i++)
			{
				if (drag != Vector2.zero)
				{
					UICamera.Drag(new Vector2(drag.x / frames, drag.y / frames));
					Engine.MousePosition = new Vector3(UICamera.currentTouch.pos.x, UICamera.currentTouch.pos.y, 0f);
				}
				Engine.Frame();
			}
			Engine.SetMouseButton(0, false);
			UICamera.Release();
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
			for (int i = 0; i < Engine.GuiSliders.Count; i++)
			{
				output.WriteLine("gui slider " + i + ": " + Engine.GuiSliders[i].ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
			foreach (string text in Engine.GuiButtons)
			{
				output.WriteLine("gui button: [" + text + "]");
			}
			foreach (SoundPlayer sound in Engine.AllObjects.SelectMany(go => go.GetComponents<SoundPlayer>()))
			{
				if (sound.BGM != null)
				{
					output.WriteLine("sound bgm: " + (sound.BGM.clip == null ? "(none)" : sound.BGM.clip.name));
				}
				foreach (SoundPlayer.Playing se in sound.SEList)
				{
					output.WriteLine("sound se: " + (se.clip == null ? "(none)" : se.clip.name));
				}
			}
		}

		static GameObject Up(GameObject go, Func<GameObject, bool> answers)
		{
			for (Transform t = go.transform; t != null; t = t.parent)
			{
				if (answers(t.gameObject))
				{
					return t.gameObject;
				}
			}
			return null;
		}

		static string PathOf(Transform t)
		{
			return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
		}
	}
}
