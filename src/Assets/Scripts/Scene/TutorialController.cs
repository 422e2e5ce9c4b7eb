/*
 * Tracks tutorial progress held in GameInfo and serves the text of each tutorial step. Main-story
 * keys 0 to 47 are compared with GameInfo.TutorialProgression, and SetTutorialCompletion hands a
 * key to GameInfo only while that stage is still pending. A resume point recorded in PlayerPrefs
 * can set progression after an interruption. Help keys 100 to 154 map to characters of
 * GameInfo.TutorialHelp, with '1' meaning shown. Page text is parsed once, on the first getter
 * call, from a tab-separated TextAsset into per-key page lists, and each getter returns a default
 * when the page is missing.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// チュートリアルの進行.
/// 本編のチュートリアルは決まった順(画面を進む順)に進む一本道で、GameInfo.TutorialProgressionはまだ終えていない最初の段階(キー).
/// 各画面は、まだ終えていない段階の説明を出し(Racenumなどで画面の場面を絞る)、出し終えるとその段階を終えたことにする.
/// ヘルプは一度だけ出す説明で、GameInfo.TutorialHelpに出したかどうかを"0"/"1"で持つ.
/// 各キーの説明文(ページ)はResourcesのTutorial/TutorialTextから読む.
/// </summary>
public static class TutorialController
{
	#region ---------------------------- 本編のチュートリアル(この順に進む)

	/// <summary>
	/// Keys must stay in screen order, because every check compares them numerically with the
	/// current progression.
	/// </summary>
	public const int HOME_0 = 0;	// ホーム
	public const int RACE_MENU_0 = 1;	// レースメニュー
	public const int HISTORY_RACE_LIST_0 = 2;	// 歴史レース一覧
	public const int HISTORY_HORSE_SELECT_0 = 3;
	public const int HISTORY_CANDIDACY_0 = 4;	// 1レース目: 出馬表
	public const int RACE_TITLE_0 = 5;	// 1レース目: レース名
	public const int RACE_START_0 = 6;	// 1レース目: スタート
	public const int RACE_POSITIONING_0 = 7;
	public const int RACE_POSITIONING_1 = 8;
	public const int RACE_POSITIONING_2 = 9;
	public const int RACE_PACE_0 = 10;
	public const int RACE_PACE_1 = 11;
	public const int RACE_ATTACK_0 = 12;
	public const int RACE_ATTACK_1 = 13;
	public const int RACE_WHIP_0 = 14;
	public const int RACE_WHIP_1 = 15;
	public const int RACE_WHIP_2 = 16;
	public const int RACE_RESULT_0 = 17;	// 1レース目の結果
	public const int RACE_RIDING_RESULT_0 = 18;
	public const int HISTORY_RACE_LIST_1 = 19;	// 1レース目の後の一覧
	public const int HISTORY_CANDIDACY_1 = 20;	// 2レース目: 出馬表
	public const int FRIEND_ABILITY_SELECT_0 = 21;	// 2レース目: フレンドのアビリティ(AbilityFriend)
	public const int ABILITY_DETAIL_0 = 22;
	public const int FRIEND_ABILITY_SELECT_1 = 23;
	public const int RACE_START_1 = 24;	// 2レース目
	public const int RACE_ABILITY_0 = 25;
	public const int RACE_ABILITY_1 = 26;
	public const int RACE_RIDING_RESULT_1 = 27;	// 2レース目の騎乗評価
	public const int HISTORY_RACE_LIST_2 = 28;	// 2レース目の後の一覧
	public const int HISTORY_CANDIDACY_2 = 29;	// 3レース目: 出馬表
	public const int RACE_RESULT_1 = 30;	// 3レース目の結果
	public const int ONE_DAY_ROULETTE_0 = 31;	// ワンデイルーレット
	public const int ONE_DAY_ROULETTE_1 = 32;
	public const int HISTORY_RACE_LIST_3 = 33;	// 3レース目の後の一覧
	public const int HORSE_STRENGTH_0 = 34;	// レースメニューから強化へ
	public const int HORSE_STRENGTH_0_1 = 35;	// ホーム
	public const int HORSE_STRENGTH_0_2 = 36;	// カードBOX
	public const int HORSE_STRENGTH_1 = 37;	// 馬の詳細
	public const int HORSE_STRENGTH_2 = 38;	// 強化
	public const int HORSE_STRENGTH_3 = 39;
	public const int HORSE_STRENGTH_4 = 40;
	public const int HORSE_STRENGTH_5 = 41;
	public const int HORSE_EVOLUTION_0 = 42;	// 馬の詳細から進化へ
	public const int HORSE_EVOLUTION_1 = 43;
	public const int HORSE_EVOLUTION_2 = 44;
	public const int HOSE_DATA_0 = 45;	// 進化の後の馬の詳細
	public const int HOME_1 = 46;	// ホーム(最後)
	/// <summary>
	/// 本編の最後. これを終えるとチュートリアル完了.
	/// </summary>
	public const int TUTORIAL = 47;

	#endregion

	#region ---------------------------- ヘルプ(一度だけ出す)

	/// <summary>
	/// ヘルプのキーの始まり.
	/// </summary>
	public const int HELP_START = 100;

	public const int GACHA_0 = 100;
	public const int FRIEND_0 = 101;
	public const int TITLE_RACE_0 = 102;
	public const int TEAM_RACE_0 = 103;
	public const int DAY1_RACE_0 = 104;
	public const int DIRECTORY_0 = 105;
	public const int MY_BEST = 106;
	public const int RACE_RETRY = 107;
	/// <summary>
	/// Covers 108 to 114, one key per category index 0..6, which is why REWARD_0 starts at 115.
	/// </summary>
	public const int HORSE_CATEGORY_0 = 108;	// +0..+6 (NextHorseBoxの番号)
	public const int REWARD_0 = 115;
	public const int REWARD_1 = 116;
	public const int REWARD_2 = 117;
	public const int REWARD_3 = 118;
	public const int REWARD_4 = 119;
	public const int REWARD_5 = 120;
	public const int REWARD_6 = 121;
	public const int CHANCE_ROULETTE_0 = 122;
	public const int CHANCE_ROULETTE_1 = 123;
	public const int CHANCE_ROULETTE_2 = 124;
	public const int CHANCE_ROULETTE_3 = 125;
	public const int CHANCE_ROULETTE_4 = 126;
	public const int CHANCE_ROULETTE_5 = 127;
	public const int CHANCE_ROULETTE_6 = 128;
	public const int CHANCE_ROULETTE_7 = 129;
	public const int DREAM_RACE_1_1 = 130;
	public const int DREAM_RACE_1_2 = 131;
	public const int DREAM_RACE_1_3 = 132;
	public const int DREAM_RACE_1_4 = 133;
	public const int DREAM_RACE_2_1 = 134;
	public const int DREAM_RACE_2_2 = 135;
	public const int DREAM_RACE_2_3 = 136;
	public const int DREAM_RACE_3_1 = 137;
	public const int DREAM_RACE_3_2 = 138;
	public const int DREAM_RACE_3_3 = 139;
	public const int DREAM_RACE_4_1 = 140;
	public const int DREAM_RACE_4_2 = 141;
	public const int DREAM_RACE_4_3 = 142;
	public const int DREAM_RACE_5_1 = 143;
	public const int DREAM_RACE_5_2 = 144;
	public const int DREAM_RACE_5_3 = 145;
	public const int DREAM_RACE_6_1 = 146;
	public const int DREAM_RACE_6_2 = 147;
	public const int DREAM_RACE_6_3 = 148;
	public const int DREAM_RACE_7_1 = 149;
	public const int DREAM_RACE_7_2 = 150;
	public const int DREAM_RACE_7_3 = 151;
	public const int DREAM_RACE_8_1 = 152;
	public const int DREAM_RACE_8_2 = 153;
	public const int DREAM_RACE_8_3 = 154;
	/// <summary>
	/// Exclusive end: there are 55 help keys, 100 to 154, and each owns one character of
	/// TutorialHelp.
	/// </summary>
	public const int HELP_END = 155;

	#endregion

	/// <summary>
	/// 説明文のリソースのパス.
	/// </summary>
	public const string TEXT_PATH = "Tutorial/TutorialText";

	// 中断から再開する区切り(PlayerPrefsのキー)
	const string PrefsKeySection = "TutorialSection";
	/// <summary>
	/// Both values persist across launches; only the progress value is read back, in
	/// CheckTutorialSuspension.
	/// </summary>
	const string PrefsKeySectionProgress = "TutorialSectionProgress";

	/// <summary>
	/// 説明文の一ページ.
	/// </summary>
	class Page
	{
		public string title = string.Empty;
		public string text = string.Empty;
		/// <summary>
		/// The default of 1 is overwritten with 0 when the line-count column does not parse,
		/// because int.TryParse sets its out value on failure.
		/// </summary>
		public int line = 1;
		public Vector2 position = Vector2.zero;
		public int enta = 0;
	}

	// キーごとのページ
	static Dictionary<int, List<Page>> pages;

	/// <summary>
	/// Returns null before CommonObject exists; every caller treats that as nothing to read or
	/// change.
	/// </summary>
	static GameInfo GetGameInfo()
	{
		if (CommonObject.Instance == null)
		{
			return null;
		}
		return CommonObject.Instance.GameInformation;
	}

	static int GetProgression()
	{
		GameInfo gameInfo = GetGameInfo();
		// Without GameInfo, progression reads as 48, so the tutorial counts as complete and no
		// main-story key is pending.
		return (gameInfo == null) ? TUTORIAL + 1 : gameInfo.TutorialProgression;
	}

	#region ---------------------------- 本編

	/// <summary>
	/// チュートリアルを終えたかどうか.
	/// </summary>
	public static bool CheckTutorialComplete()
	{
		return TUTORIAL < GetProgression();
	}

	/// <summary>
	/// そのキーの段階をまだ終えていないかどうか.
	/// </summary>
	public static bool CheckTutorialProgression(int key)
	{
		// A key is pending while progression has not passed it: with progression 5, keys 5 and
		// above are pending and key 4 is not.
		return GetProgression() <= key;
	}

	/// <summary>
	/// 今の段階が二つのキーの間(両端を含む)かどうか.
	/// </summary>
	public static bool CheckTutorialProgression(int key1, int key2)
	{
		int progression = GetProgression();
		// Argument order does not matter: (12, 7) with progression 9 gives true.
		return System.Math.Min(key1, key2) <= progression && progression <= System.Math.Max(key1, key2);
	}

	/// <summary>
	/// レース中: チュートリアル中で、今の段階がそのキーかどうか.
	/// </summary>
	public static bool CheckRaceTutorialProgression(int key)
	{
		// Unlike the single-key check, this matches only the exact current stage, so race scenes
		// show a step only at that stage.
		return !CheckTutorialComplete() && GetProgression() == key;
	}

	/// <summary>
	/// そのキーの段階をまだ終えていなければ、終えたことにする(その次の段階へ進める).
	/// </summary>
	/// <returns>進めたかどうか.</returns>
	public static bool SetTutorialCompletion(int key)
	{
		GameInfo gameInfo = GetGameInfo();
		// Refuses when there is no GameInfo or the key is already behind progression, so repeated
		// calls for a finished stage return false and change nothing.
		if (gameInfo == null || !CheckTutorialProgression(key))
		{
			return false;
		}
		gameInfo.SetTutorialProgression(key);
		return true;
	}

	/// <summary>
	/// 中断したときに再開する区切りを記録する. 再開すると、sectionの画面からprogressの次の段階になる.
	/// </summary>
	public static void SetTutorialSectionProgress(int section, int progress)
	{
		// Saved immediately so the resume point survives the app being closed.
		PlayerPrefs.SetInt(PrefsKeySection, section);
		PlayerPrefs.SetInt(PrefsKeySectionProgress, progress);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// 中断したチュートリアルを区切りから再開する(記録した区切りの次の段階まで進める).
	/// </summary>
	/// <returns>ホームを続けてよいかどうか. 進み具合が読めなければfalse.</returns>
	public static bool CheckTutorialSuspension()
	{
		GameInfo gameInfo = GetGameInfo();
		if (gameInfo == null)
		{
			return false;
		}
		// Restores only while the tutorial is incomplete and a progress value was recorded; the
		// HOME_0 fallback is never used, because HasKey is checked first.
		if (!CheckTutorialComplete() && PlayerPrefs.HasKey(PrefsKeySectionProgress))
		{
			gameInfo.SetTutorialProgression(PlayerPrefs.GetInt(PrefsKeySectionProgress, HOME_0));
		}
		// Returns true whenever GameInfo exists, whether or not a resume point was applied.
		return true;
	}

	/// <summary>
	/// チュートリアルを飛ばして完了にする.
	/// </summary>
	public static void SetTutorialSkipCompletion()
	{
		GameInfo gameInfo = GetGameInfo();
		if (gameInfo != null)
		{
			gameInfo.SetTutorialProgression(TUTORIAL);
		}
	}

	/// <summary>
	/// 進み具合をセーブデータに書き出す.
	/// </summary>
	public static void SetTutorialProgressionDB()
	{
		// Progress changes are made on GameInfo; writing them out is left to CommonObject.Save.
		CommonObject.Save();
	}

	#endregion

	#region ---------------------------- ヘルプ

	/// <summary>
	/// まだ出していないヘルプかどうか.
	/// </summary>
	public static bool CheckTutorialHelp(int key)
	{
		GameInfo gameInfo = GetGameInfo();
		// Keys outside 100..154 are never reported as pending.
		if (gameInfo == null || key < HELP_START || HELP_END <= key)
		{
			return false;
		}
		int index = key - HELP_START;
		string help = gameInfo.TutorialHelp;
		// Key 102 reads index 2; a string too short to reach that index, or any character other
		// than '1', counts as not yet shown.
		return help.Length <= index || help[index] != '1';
	}

	/// <summary>
	/// ヘルプを出したことにする.
	/// </summary>
	public static void SetTutorialHelpCompletion(int key)
	{
		GameInfo gameInfo = GetGameInfo();
		if (gameInfo == null || key < HELP_START || HELP_END <= key)
		{
			return;
		}
		int index = key - HELP_START;
		// Padding to 55 characters keeps the index in range: a stored "01" with key 103 becomes
		// "0101" followed by zeros. Longer strings are kept as they are.
		char[] help = gameInfo.TutorialHelp.PadRight(HELP_END - HELP_START, '0').ToCharArray();
		help[index] = '1';
		gameInfo.SetTutorialHelp(new string(help));
	}

	#endregion

	#region ---------------------------- 説明文

	/// <summary>
	/// ページのタイトル. ページが無ければ空文字列.
	/// </summary>
	public static string GetTutorialTitle(int key, int page)
	{
		Page p = GetPage(key, page);
		return (p == null) ? string.Empty : p.title;
	}

	/// <summary>
	/// ページの本文. ページが無ければ空文字列.
	/// </summary>
	public static string GetTutorialText(int key, int page)
	{
		Page p = GetPage(key, page);
		return (p == null) ? string.Empty : p.text;
	}

	/// <summary>
	/// ページの本文の行数.
	/// </summary>
	public static int GetTutorialTextLine(int key, int page)
	{
		Page p = GetPage(key, page);
		// A missing page gives 0 lines, not the Page default of 1.
		return (p == null) ? 0 : p.line;
	}

	/// <summary>
	/// ダイアログの位置.
	/// </summary>
	public static Vector2 GetTutorialDialogPosition(int key, int page)
	{
		Page p = GetPage(key, page);
		return (p == null) ? Vector2.zero : p.position;
	}

	/// <summary>
	/// 説明するキャラクターの番号.
	/// </summary>
	public static int GetTutorialEnta(int key, int page)
	{
		Page p = GetPage(key, page);
		return (p == null) ? 0 : p.enta;
	}

	static Page GetPage(int key, int page)
	{
		// Loading happens on the first getter call only. If the asset is missing, the dictionary
		// stays empty and is never reloaded, so every getter returns its default.
		if (pages == null)
		{
			LoadPages();
		}
		List<Page> list;
		// Unknown keys and negative or out-of-range page numbers give null.
		if (!pages.TryGetValue(key, out list) || page < 0 || list.Count <= page)
		{
			return null;
		}
		// May be null for a page number skipped in the text; the getters handle that like a
		// missing page.
		return list[page];
	}

	/// <summary>
	/// 説明文を読む. 一行一ページ: キー, ページ, タイトル, 行数, x, y, キャラクター, 本文 (タブ区切り、本文の"\n"は改行).
	/// </summary>
	static void LoadPages()
	{
		pages = new Dictionary<int, List<Page>>();
		TextAsset asset = Resources.Load(TEXT_PATH) as TextAsset;
		if (asset == null)
		{
			return;
		}
		foreach (string line in asset.text.Split('\n'))
		{
			// TrimEnd drops the carriage return of CRLF files so the last column does not end with
			// it.
			string[] cols = line.TrimEnd('\r').Split('\t');
			int key, page;
			// Blank lines, lines with fewer than eight columns, and lines whose key or page is not
			// an integer, such as a header, are skipped.
			if (cols.Length < 8 || !int.TryParse(cols[0], out key) || !int.TryParse(cols[1], out page))
			{
				continue;
			}
			Page p = new Page();
			p.title = cols[2];
			int.TryParse(cols[3], out p.line);
			float x, y;
			// A coordinate that does not parse becomes 0.
			float.TryParse(cols[4], out x);
			float.TryParse(cols[5], out y);
			p.position = new Vector2(x, y);
			int.TryParse(cols[6], out p.enta);
			// Turns the two-character sequence backslash n into a real line break; any text after
			// a further tab is dropped, because only column 7 is read.
			p.text = cols[7].Replace("\\n", "\n");
			List<Page> list;
			if (!pages.TryGetValue(key, out list))
			{
				list = new List<Page>();
				pages.Add(key, list);
			}
			// Fills gaps with null so the page can be stored by index: pages 0 and 2 alone give
			// [p0, null, p2].
			while (list.Count <= page)
			{
				list.Add(null);
			}
			// A repeated key and page overwrites the earlier line.
			list[page] = p;
		}
	}

	#endregion
}
