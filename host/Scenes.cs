// Stands in for the Unity player's scene and prefab files, which are not in this repo: a scene is the
// list of root scripts it holds, a prefab path is the script its root holds. A script's unassigned
// public or [SerializeField] references are filled with blank placeholder objects (the missing scene art).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static class Scenes
	{
		// Scene name (as SceneChanger.ChangeScene names it) -> the root scripts of that scene.
		public static readonly Dictionary<string, string[]> Table = new Dictionary<string, string[]>
		{
			{ "Title", new[] { "Title" } },
			{ "Download", new[] { "AssetDownloadController" } },
			{ "HomeScreen", new[] { "HomeScreen", "MainMove" } },
			{ "RaceMenu", new[] { "RaceMenu" } },
			{ "HiRaceList", new[] { "HiRaceList" } },
			{ "TiRaceList", new[] { "TiRaceList" } },
			{ "TitleRace", new[] { "TitleRace" } },
			{ "TeRaceList", new[] { "TeRaceList", "TeamRace" } },
			{ "DrRaceList", new[] { "DrRaceList" } },
			{ "DreamRace", new[] { "DreamRace", "CommendationShield", "RaceListDuplicate" } },
			{ "EvRaceList", new[] { "EvRaceList" } },
			{ "EventRace", new[] { "EventRace" } },
			{ "RaceHorseList", new[] { "DrawHorseCard" } },
			{ "FriendListHorse", new[] { "FriendListHorse" } },
			{ "Candidacy", new[] { "Candidacy", "CandidacyWindow" } },
			{ "AbilityFriend", new[] { "AbilityFriend" } },
			{ "Race", new[] { "Race" } },
			{ "OneDayRoulette", new[] { "OneDayRouletteMain" } },
			{ "Gatsha", new[] { "Gatsha" } },
			{ "GatshaProduction", new[] { "GatshaPickupCardsController" } },
			{ "ItemBox", new[] { "ItemBox" } },
			{ "Shop", new[] { "Shop" } },
			{ "HorseBoxList", new[] { "HorseBoxList", "DrawHorseCard" } },
			{ "HorseInformation", new[] { "HorseInformation" } },
			{ "MyBestHorse", new[] { "MyBestHorseList" } },
			{ "Strengthening1", new[] { "Strengthening1" } },
			{ "Strengthening2", new[] { "Strengthening2" } },
			{ "Strengthening4", new[] { "Strengthening4" } },
			{ "HorseEvolution1", new[] { "HorseEvolution1" } },
			{ "Evolution3DScene", new[] { "EvolutionSceneController" } },
			{ "Evolution2DScene", new[] { "Evolution2DSceneController" } },
			{ "Friend", new[] { "Friend" } },
			{ "TestTitle", new[] { "TestTitleMain" } },
			{ "TestNetwork", new[] { "TestNetworkMain" } },
		};

		// Prefab path -> the script its root holds, where the last part of the path is not the script's name.
		static readonly Dictionary<string, string> prefabTable = new Dictionary<string, string>
		{
			{ "Prefab/Flash_Circle", "CardFlashController" },
			{ "Prefab/Flash_Square", "CardFlashController" },
			{ "Prefab/WinFive/WinFiveAccumulationList", "WinFiveAccumulationController" },
			{ "Prefab/RaceUI/ResultCardController1", "ResultCardController" },
			{ "Prefab/RaceUI/ResultCardController2", "ResultCardController" },
		};

		// Prefab fields set in the inspector ("Script.field") -> the script the prefab's root holds.
		static readonly Dictionary<string, string> prefabFields = new Dictionary<string, string>
		{
			{ "CommonObject.CommonDialog", "CommonDialogController" },
			{ "CommonObject.TutorialDialog", "TutorialDialogController" },
			{ "CommonObject.Highlight", "HighlightController" },
			{ "CommonObject.WaitingPrefab", "WaitingScreenController" },
			{ "CommonObject.FadeScreenPrefab", "FadeScreenController" },
			{ "CommonObject.MenuModeAtlasSetterPrefab", "AtlasSetter" },
			{ "CommonDialogController.ButtonPrefab", "CommonDialogButtonController" },
		};

		const int ArrayPlaceholders = 10;

		// Fields that the game's own code fills (a scene leaves them unassigned).
		static readonly HashSet<string> codeFields = new HashSet<string> { "CommonObject.DebugWindow" };

		static Assembly Game { get { return typeof(Assertion).Assembly; } }

		public static Type Script(string name)
		{
			Type type = Game.GetType(name);
			return type != null && typeof(MonoBehaviour).IsAssignableFrom(type) ? type : null;
		}

		// Engine.SceneLoader: builds the named scene's root scripts.
		public static bool Load(string name)
		{
			string[] scripts;
			if (!Table.TryGetValue(name, out scripts))
			{
				// a test scene holds the one script it is named after (TestDataTable, TestModelMain, ...)
				if (Script(name) == null)
				{
					return false;
				}
				scripts = new[] { name };
			}
			foreach (string script in scripts)
			{
				Type type = Script(script);
				if (type == null)
				{
					Debug.LogError("scene " + name + ": script " + script + " is not in the build");
					continue;
				}
				Create(type, script);
			}
			return true;
		}

		// Makes a live object holding the script, its references filled before Awake runs.
		public static Component Create(Type type, string name)
		{
			var go = new GameObject(name);
			go.SetActive(false);
			Component c = go.AddComponent(type);
			Fill(c, 0);
			go.SetActive(true);
			return c;
		}

		// Engine.PrefabLoader: a prefab asset whose root holds the script named by the path.
		public static GameObject LoadPrefab(string path)
		{
			string script;
			if (!prefabTable.TryGetValue(path, out script))
			{
				script = path.Substring(path.LastIndexOf('/') + 1);
			}
			var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			Type type = Script(script);
			if (type != null)
			{
				Fill(go.AddComponent(type), 0);
			}
			return go;
		}

		// Fills the script's unassigned serialized fields as a scene file would: references get blank
		// placeholder objects (children of the script's object), arrays and lists are empty, strings "".
		public static void Fill(Component c, int depth)
		{
			for (Type t = c.GetType(); t != null && t.Assembly == Game; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = f.IsPublic ? !f.IsNotSerialized : f.IsDefined(typeof(SerializeField), false);
					if (!serialized || f.IsInitOnly)
					{
						continue;
					}
					var sized = f.GetValue(c) as Array;
					if (sized != null && IsObject(sized.GetType().GetElementType()))
					{
						// an array the script sized itself: its empty slots get placeholders too
						for (int i = 0; i < sized.Length; i++)
						{
							if (sized.GetValue(i) == null)
							{
								sized.SetValue(Placeholder(c, t.Name + "." + f.Name, f.Name + i, sized.GetType().GetElementType(), depth), i);
							}
						}
					}
					if (f.GetValue(c) != null)
					{
						continue;
					}
					object value = Placeholder(c, t.Name + "." + f.Name, f.Name, f.FieldType, depth);
					if (value != null)
					{
						f.SetValue(c, value);
					}
				}
			}
		}

		static object Placeholder(Component owner, string key, string name, Type type, int depth)
		{
			string prefabScript;
			if (type == typeof(GameObject) && prefabFields.TryGetValue(key, out prefabScript))
			{
				return Resources.Load<GameObject>("Prefab/" + prefabScript);
			}
			if (type == typeof(string))
			{
				return string.Empty;
			}
			if (type.IsArray)
			{
				// A scene sizes its arrays of objects; their size is not known here, so a few placeholders.
				Type element = type.GetElementType();
				Array array = Array.CreateInstance(element, IsObject(element) ? ArrayPlaceholders : 0);
				for (int i = 0; i < array.Length; i++)
				{
					array.SetValue(Placeholder(owner, key, name + i, element, depth), i);
				}
				return array;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				return Activator.CreateInstance(type);
			}
			if (type == typeof(GameObject) || type == typeof(Transform))
			{
				GameObject child = Child(owner, name);
				return type == typeof(Transform) ? (object)child.transform : child;
			}
			if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !codeFields.Contains(key))
			{
				if (type.Assembly == Game && depth >= 2)
				{
					return null;
				}
				Component component = Child(owner, name).AddComponent(type);
				var tween = component as UITweener;
				if (tween != null)
				{
					tween.enabled = false;
				}
				if (type.Assembly == Game)
				{
					Fill(component, depth + 1);
				}
				return component;
			}
			if (typeof(Texture).IsAssignableFrom(type))
			{
				return new Texture2D(1, 1);
			}
			if (type.IsClass && !typeof(UnityEngine.Object).IsAssignableFrom(type) && type.IsSerializable
				&& !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
			{
				return Activator.CreateInstance(type);
			}
			return null;
		}

		// GameObjects and the engine's or NGUI's components: what a scene's arrays of placeholders hold.
		static bool IsObject(Type type)
		{
			return type == typeof(GameObject) || (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type.Assembly != Game);
		}

		static GameObject Child(Component owner, string name)
		{
			var go = new GameObject(name);
			go.transform.parent = owner.transform;
			return go;
		}
	}
}
