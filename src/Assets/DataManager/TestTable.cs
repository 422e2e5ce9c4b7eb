/*
 * Loads each game data table once at startup and writes its ToString output to the Unity console,
 * which checks that every table resource can be read. In a fixed order, each table is created,
 * loaded from a resource path under the Table folder with the same mobile flag, and then logged.
 * This method keeps no reference to any of them after logging.
 */
using UnityEngine;

public class TestTable : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// A const, so every Load call below receives the same value, and switching it changes how
		// all the tables are loaded at once.
		const bool mobile = true;											// ネイティブかどうか

		//	COMグループＡ
		ComGroupATable comGroupATable = new ComGroupATable();
		// An exception thrown by any Load ends Start, so the tables after it are neither loaded
		// nor logged.
		comGroupATable.Load( "Table/Download/COMGroupA", mobile );			// モバイル用参照パス
		// The four COM group tables log their bare ToString output, while every later table is
		// prefixed with its class name to tell the entries apart in the console.
		Debug.Log( comGroupATable.ToString() );

		//	COMグループＢ
		ComGroupBTable comGroupBTable = new ComGroupBTable();
		// Groups B to D repeat the create, load and log sequence; a new table needs its own block
		// of this shape with its resource path.
		comGroupBTable.Load( "Table/Download/COMGroupB", mobile );
		Debug.Log( comGroupBTable.ToString() );

		//	COMグループＣ
		ComGroupCTable comGroupCTable = new ComGroupCTable();
		comGroupCTable.Load( "Table/Download/COMGroupC", mobile );
		Debug.Log( comGroupCTable.ToString() );

		//	COMグループＤ
		ComGroupDTable comGroupDTable = new ComGroupDTable();
		comGroupDTable.Load( "Table/Download/COMGroupD", mobile );
		Debug.Log( comGroupDTable.ToString() );

		//	歴代応援団長管理テーブル
		HistoryManagerTable historyManagerTable = new HistoryManagerTable();
		historyManagerTable.Load( "Table/Download/HistoryManager", mobile );
		// Each manager and settings pair, here and further down, is loaded from two separate
		// resources.
		Debug.Log("HistoryManagerTable : " + historyManagerTable.ToString());

		//	歴代応援団長設定テーブル
		HistorySettingsTable historySettingsTable = new HistorySettingsTable();
		historySettingsTable.Load( "Table/Download/HistorySettings", mobile );
		Debug.Log("HistorySettingsTable : " + historySettingsTable.ToString());

		//	称号管理テーブル
		TitleManagerTable titleManagerTable = new TitleManagerTable();
		titleManagerTable.Load( "Table/Download/TitleManager", mobile );
		Debug.Log("TitleManagerTable : " + titleManagerTable.ToString());

		//	称号設定テーブル
		TitleSettingsTable titleSettingsTable = new TitleSettingsTable();
		titleSettingsTable.Load( "Table/Download/TitleSettings", mobile );
		Debug.Log("TitleSettingsTable : " + titleSettingsTable.ToString());

		//	チーム編成管理テーブル
		TeamManagerTable teamManagerTable = new TeamManagerTable();
		teamManagerTable.Load( "Table/Download/TeamManager", mobile );
		Debug.Log("TeamManagerTable : " + teamManagerTable.ToString());

		//	チーム編成設定テーブル
		TeamSettingsTable teamSettingsTable = new TeamSettingsTable();
		teamSettingsTable.Load( "Table/Download/TeamSettings", mobile );
		Debug.Log("TeamSettingsTable : " + teamSettingsTable.ToString());

		//	ドリーム管理テーブル
		DreamManagerTable dreamManagerTable = new DreamManagerTable();
		dreamManagerTable.Load( "Table/Download/DreamManager", mobile );
		Debug.Log("DreamManagerTable : " + dreamManagerTable.ToString());

		//	ドリーム設定テーブル
		DreamSettingsTable dreamSettingsTable = new DreamSettingsTable();
		dreamSettingsTable.Load( "Table/Download/DreamSettings", mobile );
		Debug.Log("DreamSettingsTable : " + dreamSettingsTable.ToString());

		//	WINFIVE設定テーブル
		WinFiveSettingsTable winFiveSettingsTable = new WinFiveSettingsTable();
		winFiveSettingsTable.Load( "Table/Download/WinFiveSettings", mobile );
		Debug.Log("WinFiveSettingsTable : " + winFiveSettingsTable.ToString());

		//	WINFIVEランク別ポイントテーブル
		WinFiveRankPointTable winFiveRankPointTable = new WinFiveRankPointTable();
		winFiveRankPointTable.Load( "Table/Download/WinFiveRankPoint", mobile );
		Debug.Log("WinFiveRankPointTable : " + winFiveRankPointTable.ToString());

		//	WINFIVE報酬テーブル
		WinFiveTrophyRewardTable winFiveTrophyRewardTable = new WinFiveTrophyRewardTable();
		winFiveTrophyRewardTable.Load( "Table/Download/WinFiveTrophyReward", mobile );
		Debug.Log("WinFiveTrophyRewardTable : " + winFiveTrophyRewardTable.ToString());

		//	WINFIVEスケジュール管理テーブル
		WinFiveScheduleTable winFiveScheduleTable = new WinFiveScheduleTable();
		// The schedule table comes from the Share folder rather than Download, as do the card
		// evolution, card profile, card experience, player level and gift item tables below.
		winFiveScheduleTable.Load( "Table/Share/WinFiveSchedule", mobile );
		Debug.Log("WinFiveScheduleTable : " + winFiveScheduleTable.ToString());

		//	カード進化判定テーブル
		CardEvolutionTable cardEvolutionTable = new CardEvolutionTable();
		cardEvolutionTable.Load( "Table/Share/CardEvolution", mobile );
		Debug.Log("CardEvolutionTable : " + cardEvolutionTable.ToString());

		//	カードプロフィール設定テーブル
		CardProfileTable cardProfileTable = new CardProfileTable();
		cardProfileTable.Load( "Table/Share/CardProfile", mobile );
		Debug.Log("CardProfileTable : " + cardProfileTable.ToString());

		//	カードプロフィールコメント設定テーブル
		CardProfileCommentTable cardProfileCommentTable = new CardProfileCommentTable();
		// The comment table comes from Download while the card profile table comes from Share, so
		// the two related resources sit in different folders.
		cardProfileCommentTable.Load( "Table/Download/CardProfileComment", mobile );
		Debug.Log("CardProfileCommentTable : " + cardProfileCommentTable.ToString());

		//	カード獲得経験テーブル
		CardExpTable cardExpTable = new CardExpTable();
		cardExpTable.Load( "Table/Share/CardExp", mobile );
		Debug.Log("CardExpTable : " + cardExpTable.ToString());

		//	プレイヤー獲得経験テーブル
		BaseExpTable baseExpTable = new BaseExpTable();
		baseExpTable.Load( "Table/Download/BaseExp", mobile );
		Debug.Log("BaseExpTable : " + baseExpTable.ToString());

		//	レースコメント管理テーブル
		RaceCommentTable raceCommentTable = new RaceCommentTable();
		raceCommentTable.Load( "Table/Download/RaceComment", mobile );
		Debug.Log("RaceCommentTable : " + raceCommentTable.ToString());

		//	カード基礎値テーブル
		CardBaseFHTable CardBaseFHTable = new CardBaseFHTable();
		// The local has the same name as its type; because Load is called through the variable, C#
		// binds the call to this instance.
		CardBaseFHTable.Load( "Table/Download/CardBaseFH", mobile );
		Debug.Log("CardBaseFHTable : " + CardBaseFHTable.ToString());

		//  激励文章
		JockeyTitleTable jockeyTitleTable = new JockeyTitleTable();
		jockeyTitleTable.Load( "Table/Download/JockeyTitle", mobile );
		Debug.Log("JockeyTitleTable : " + jockeyTitleTable.ToString());

		//	プレイヤーレベルテーブル
		PlayerLevelTable playerLevelTable = new PlayerLevelTable();
		playerLevelTable.Load( "Table/Share/PlayerLevel", mobile );
		Debug.Log("PlayerLevelTable : " + playerLevelTable.ToString());

		//	ロールテーブル
		RoleTable roleTable = new RoleTable();
		roleTable.Load( "Table/Download/Role", mobile );
		Debug.Log("RoleTable : " + roleTable.ToString());

		//	能力テーブル
		AbilityTable abilityTable = new AbilityTable();
		abilityTable.Load( "Table/Download/Ability", mobile );
		Debug.Log("AbilityTable : " + abilityTable.ToString());

		//	能力説明テーブル
		AbilityDescriptionTable abilityDescriptionTable = new AbilityDescriptionTable();
		abilityDescriptionTable.Load( "Table/Download/AbilityDescription", mobile );
		Debug.Log("AbilityDescriptionTable : " + abilityDescriptionTable.ToString());

		//	共通テーブル
		CommonTable commonTable = new CommonTable();
		commonTable.Load( "Table/Download/Common", mobile );
		Debug.Log("CommonTable : " + commonTable.ToString());

		//	チュートリアル共通テーブル
		TutorialStartCardTable tutorialStartCardTable = new TutorialStartCardTable();
		tutorialStartCardTable.Load( "Table/Download/TutorialStartCard", mobile );
		Debug.Log("TutorialStartCardTable : " + tutorialStartCardTable.ToString());

		//	ライティング管理テーブル
		LightingTable lightingTable = new LightingTable();
		// The path ends in LightingTR, so the class name alone does not give the resource that is
		// read.
		lightingTable.Load( "Table/Download/LightingTR", mobile );
		Debug.Log("LightingTable : " + lightingTable.ToString());

		//  競馬場毎のアンビエントフォグ設定テーブル
		LightingRGBAmbientTable lightingRGBAmbientTable = new LightingRGBAmbientTable();
		lightingRGBAmbientTable.Load("Table/Download/LightingRGBAmbient", mobile);
		Debug.Log("LightingRGBAmbientTable : " + lightingRGBAmbientTable.ToString());

		//  アイテム設定テーブル
		GiftItemTable giftItem = new GiftItemTable();
		giftItem.Load("Table/Share/GiftItem", mobile);
		Debug.Log("GiftItemTable : " + giftItem.ToString());

		//  serialInput
		SerialInputTable _serialInput = new SerialInputTable();
		_serialInput.Load("Table/Download/SerialInput", mobile);
		Debug.Log("SerialInputTable : " + _serialInput.ToString());
		
		//  使用条件テーブル
		UserAgreementTable _agreement = new UserAgreementTable();
		// This is the only table loaded from the Application folder, and its Android resource path
		// is fixed whatever platform is running.
		_agreement.Load("Table/Application/AndroidUserAgreement", mobile);
		Debug.Log("UserAgreementTable : " + _agreement.ToString());

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
