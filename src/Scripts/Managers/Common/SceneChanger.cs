/*
 * Loads scenes by name and keeps a static stack of the scenes left behind, so BackScene can return
 * to the most recent one. Additive loads push nothing onto the stack.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// シーン切り替え. 切り替え前のシーン名を履歴に残し、BackSceneで戻る.
/// プレハブ(Prefab/SceneChanger)としてシーンに置かれる.
/// </summary>
public class SceneChanger : SingletonMonoBehaviour<SceneChanger>
{
	static List<string> history = new List<string>();

	/// <summary>
	/// 指定シーンへ切り替える.
	/// </summary>
	public static void ChangeScene(string sceneName)
	{
		history.Add(Application.loadedLevelName);
		Application.LoadLevel(sceneName);
	}

	/// <summary>
	/// 指定シーンを現在のシーンに追加で読み込む.
	/// </summary>
	public static void ChangeSceneAdditive(string sceneName)
	{
		Application.LoadLevelAdditive(sceneName);
	}

	/// <summary>
	/// 一つ前のシーンへ戻る. 履歴がなければ何もしない.
	/// </summary>
	public static void BackScene(bool additive)
	{
		if (history.Count == 0)
		{
			return;
		}
		// The last entry is popped before loading, so the scene loaded by BackScene is not pushed
		// back onto the stack.
		string sceneName = history[history.Count - 1];
		history.RemoveAt(history.Count - 1);
		if (additive)
		{
			Application.LoadLevelAdditive(sceneName);
		}
		else
		{
			Application.LoadLevel(sceneName);
		}
	}
}
