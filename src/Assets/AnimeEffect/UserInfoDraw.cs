/*
 * Draws the player's header: Start reads the shared target UserInfo from the CommonObject
 * singleton, fills every label once, shows the race and gatsha footers when their conditions hold,
 * and creates a HeartPlate under HeaderPanel. Update then rewrites the stamina, recovery, coin,
 * item and friend labels every frame from the same UserInfo object. The heart methods pass effect
 * settings and delegates on to that one HeartPlate, and chain a scene change to the end of the
 * heart-loss effect, or change scene at once when no plate exists. The file also declares CC, an
 * int enum with implicit values.
 */
using UnityEngine;

/// <summary>
/// Values are numbered implicitly from 0 in declaration order, so ALL_NUM equals the count of
/// entries before it. Inserting or removing an entry shifts every later value and changes any int
/// already stored for one.
/// </summary>
public enum CC : int
{
    MIDDLE_JKY,
    LOW_JKY,
    FAR_JKY,
    MIDDLE_START,
    LOW_START,
    FAR_START,
    JKY_REV,

    REV_BLR_STOP,	// 逃げ馬追い抜き→減速 カメラ：スロー
    REVO_RACE_END,	// ごぼう抜きレースカメラ
	RACE_END,		//レース終盤
  	ABI_BLR,		// お尻ドアップ
    JKY_SIKAKE,		// 騎手 遅れ気味
    JKY_SIKAKE_RFUNSYA,	// 騎手 猛追
    RACE_BACK,		// レースを引きで

	PADDOCK_SIDE,
	PADDOCK_HAN,
	PADDOCK_KYO,
	PADDOCK_JRA,
	PADDOCK_LOC,

	PADDOCK_K_GAI,
	PADDOCK_GAL,
	PADDOCK_ORG,
	PADDOCK_MDN,
	PADDOCK_UMA,

	PADDOCK_DATA,		//馬個別多変数
	PADDOCK_DATA_GO,	//入場
	PADDOCK_DATA_RETURN,	//退場

	//title
	TITLE,
	TITLE_G1,

	//action
	GATE,
	KAESHIUMA01,
	KAESHIUMA02,
	KAESHIUMA03,
	KAESHIUMA04,
	KAESHIUMA05,
	GOAL_REPLAY1,
	PATROL,
	PATROL_SIDE,
	GOALSHOT,
	WIN_DISP,
	LOSE_DISP,

	//result
	RACE_RESULT,		//使わない
	RESULT_TOKYO,
	RESULT_NAKAYAMA,
	RESULT_HANSHIN,
	RESULT_KYOTO,
	RESULT_CHUKYO,
	RESULT_NIIGATA,
	RESULT_KOKURA,
	RESULT_FUKUSHIMA,
	RESULT_SAPPORO,
	RESULT_HAKODATE,
	RESULT_OHI,
	RESULT_OHI_N,
	RESULT_KAWASAKI,
	RESULT_KAWASAKI_N,
	RESULT_MORIOKA,
	RESULT_NAGOYA,
	RESULT_FUNABASHI,
	RESULT_LONGCHANP,
	RESULT_LONGCHANP_S,
	RESULT_DEAUVILLE,
	RESULT_SAINTCLOUD,
	RESULT_CHANTILLY,
	RESULT_NEWMARKET_J,
	RESULT_NEWMARKET_R,
	RESULT_ASCOT,
	RESULT_EPSOM,
	RESULT_CURRAGH,
	RESULT_ARLINGTON,
	RESULT_BELMONT,
	RESULT_CHURCHILL,
	RESULT_PIMLICO,
	RESULT_NADALSHEBA,
	RESULT_SHATIN,
	RESULT_GALLOP,
	RESULT_SANTAANITA,
	RESULT_HOLLYWOOD,
	RESULT_URAWA,
	RESULT_ASAHIKAWA,
	RESULT_MOONEE_VALLEY,
	RESULT_KRANJI,
	RESULT_ORIGINAL_TURF,
	RESULT_ORIGINAL_DIRT,
	RESULT_OLD_TOKYO,
	RESULT_KANAZAWA,
	RESULT_KASAMATSU,
	RESULT_LONESTAR,
	RESULT_YORK,
	RESULT_NIGHTRIDE_T,	//ナイター芝
	RESULT_NIGHTRIDE_D,	//ナイターダート
	RESULT_SHINHANSHIN,
	RESULT_SHINCHUKYO,
	RESULT_MEYDAN,

	//replay
	REPLAY_START1_R,     //左反時計
	REPLAY_START2_R,     //右反時計
	REPLAY_START3_R,     //左反時計アップ
	REPLAY_START1_K,    //左時計
	REPLAY_START2_K,    //右時計
	REPLAY_START3_K,    //右時計アップ

	REPLAY_ORIJINAL1,    //結果スタート・コーナー中間部から
	REPLAY_ORIJINAL2,    //後方スタート・向正面接触↘逆目線カメラ
	REPLAY_ORIJINAL3,    //単勝スタート・スタート部2頭前↗逆目線カメラ
	REPLAY_ORIJINAL4,    //徐々に加速・自分含め後方数頭気味の見上げるカメラ
	REPLAY_ORIJINAL5,
	REPLAY_ORIJINAL6,    //前方スタート・スタート後単騎・先頭馬追いかけるカメラ
	REPLAY_ORIJINAL7,    //徐々に加速・追い込み上がり堪能・後ろ馬見つめるカメラ
	REPLAY_ORIJINAL8,    //3コーナー徐々に加速見上げるタイミング違いの固定カメラ
	REPLAY_ORIJINAL9,
	REPLAY_ORIJINAL10,

	REPLAY_TOKYO1,    //東京競馬場
	REPLAY_TOKYO2,    //東京競馬場

	REPLAY_NAKAYAMA1,    //中山競馬場
	REPLAY_NAKAYAMA2,    //中山競馬場

	REPLAY_HANSHIN1,    //阪神競馬場
	REPLAY_HANSHIN2,    //阪神競馬場

	REPLAY_KYOTO1,    //京都競馬場
	REPLAY_KYOTO2,    //京都競馬場

	REPLAY_CHUKYO1,    //中京競馬場
	REPLAY_CHUKYO2,    //中京競馬場

	REPLAY_NIIGATA1,    //新潟競馬場
	REPLAY_NIIGATA2,    //新潟競馬場

	REPLAY_KOKURA1,    //小倉競馬場
	REPLAY_KOKURA2,    //小倉競馬場

	REPLAY_FUKUSHIMA1,    //福島競馬場
	REPLAY_FUKUSHIMA2,    //福島競馬場

	REPLAY_SAPPORO1,    //札幌競馬場
	REPLAY_SAPPORO2,    //札幌競馬場

	REPLAY_HAKODATE1,    //函館競馬場
	REPLAY_HAKODATE2,    //函館競馬場

	REPLAY_OHI1,    //大井競馬場
	REPLAY_OHI2,    //大井競馬場

	REPLAY_OHI_N1,    //大井競馬場ナイター
	REPLAY_OHI_N2,    //大井競馬場ナイター

	REPLAY_KAWASAKI1,    //川崎競馬場
	REPLAY_KAWASAKI2,    //川崎競馬場

	REPLAY_KAWASAKI_N1,    //川崎競馬場ナイター
	REPLAY_KAWASAKI_N2,    //川崎競馬場ナイター

	REPLAY_MORIOKA1,    //盛岡競馬場
	REPLAY_MORIOKA2,    //盛岡競馬場

	REPLAY_NAGOYA1,    //名古屋競馬場
	REPLAY_NAGOYA2,    //名古屋競馬場

	REPLAY_FUNABASHI1,    //船橋競馬場
	REPLAY_FUNABASHI2,    //船橋競馬場

	REPLAY_LONGCHANP1,    //ロンシャン競馬場
	REPLAY_LONGCHANP2,    //ロンシャン競馬場

	REPLAY_LONGCHANP_S1,    //ロンシャン競馬場
	REPLAY_LONGCHANP_S2,    //ロンシャン競馬場

	REPLAY_DEAUVILLE1,    //ドーヴィル競馬場
	REPLAY_DEAUVILLE2,    //ドーヴィル競馬場

	REPLAY_SAINTCLOUD1,    //サンクルー競馬場
	REPLAY_SAINTCLOUD2,    //サンクルー競馬場

	REPLAY_CHANTILLY1,    //シャンティー競馬場
	REPLAY_CHANTILLY2,    //シャンティー競馬場

	REPLAY_NEWMARKET_I1,   //ニューマーケットイン
	REPLAY_NEWMARKET_I2,   //ニューマーケットイン

	REPLAY_NEWMARKET_R1,    //ニューマーケットラウンド
	REPLAY_NEWMARKET_R2,    //ニューマーケットラウンド

	REPLAY_ASCOT1,    //アスコット競馬場
	REPLAY_ASCOT2,    //アスコット競馬場

	REPLAY_EPSOM1,    //エプソム競馬場
	REPLAY_EPSOM2,    //エプソム競馬場

	REPLAY_CURRAGH1,    //カラ競馬場
	REPLAY_CURRAGH2,    //カラ競馬場

	REPLAY_ARLINGTONPARK1,    //アーリントンパーク競馬場
	REPLAY_ARLINGTONPARK2,    //アーリントンパーク競馬場

	REPLAY_BELMONTPARK1,    //ベルモントパーク競馬場
	REPLAY_BELMONTPARK2,    //ベルモントパーク競馬場

	REPLAY_CHURCHILLDOWNS1,    //チャーチルダウンズ競馬場
	REPLAY_CHURCHILLDOWNS2,    //チャーチルダウンズ競馬場

	REPLAY_PIMLICO1,    //ピムリコ競馬場
	REPLAY_PIMLICO2,    //ピムリコ競馬場

	REPLAY_NADALSHEBA1,    //ナドアル競馬場
	REPLAY_NADALSHEBA2,    //ナドアル競馬場

	REPLAY_SHATIN1,    //沙田競馬場
	REPLAY_SHATIN2,    //沙田競馬場

	REPLAY_GALLOP1,    //ゴドルフィン ギャロップ ｻﾝﾀﾞｳﾝ
	REPLAY_GALLOP2,    //ゴドルフィン ギャロップ ｻﾝﾀﾞｳﾝ

	REPLAY_SANTAANITAPARK1,    //サンタアニタパーク競馬場
	REPLAY_SANTAANITAPARK2,    //サンタアニタパーク競馬場

	REPLAY_HOLLYWOODPARK1,    //ハリウッドパーク競馬場
	REPLAY_HOLLYWOODPARK2,    //ハリウッドパーク競馬場

	REPLAY_URAWA1,    //浦和競馬場
	REPLAY_URAWA2,    //浦和競馬場

	REPLAY_ASAHIKAWA1,    //旭川競馬場
	REPLAY_ASAHIKAWA2,    //旭川競馬場

	REPLAY_MOONEEVALLEY1,    //ムーニーヴァレー競馬場
	REPLAY_MOONEEVALLEY2,    //ムーニーヴァレー競馬場

	REPLAY_KRANJI1,    //クランジ競馬場
	REPLAY_KRANJI2,    //クランジ競馬場

	REPLAY_ORIJINAL_T1,    //オリジナル芝部分
	REPLAY_ORIJINAL_T2,    //オリジナル芝部分

	REPLAY_ORIJINAL_D1,    //オリジナルダート部分
	REPLAY_ORIJINAL_D2,    //オリジナルダート部分

	REPLAY_OLD_TOKYO1,    //東京旧競馬場
	REPLAY_OLD_TOKYO2,    //東京旧競馬場

	REPLAY_KANAZAWA1,    //金沢競馬場
	REPLAY_KANAZAWA2,    //金沢競馬場

	REPLAY_KASAMATSU1,    //笠松競馬場
	REPLAY_KASAMATSU2,    //笠松競馬場

	REPLAY_LONESTAR1,    //ローンスター公園競馬場
	REPLAY_LONESTAR2,    //ローンスター公園競馬場

	REPLAY_YORK1,    //ヨーク競馬場
	REPLAY_YORK2,    //ヨーク競馬場

	REPLAY_NIGHTRIDE_T1,    //ナイター芝部分
	REPLAY_NIGHTRIDE_T2,    //ナイター芝部分

	REPLAY_NIGHTRIDE_D1,    //ナイターダート部分
	REPLAY_NIGHTRIDE_D2,    //ナイターダート部分

	REPLAY_SHINHANSHIN1,    //新阪神ナイター芝部分
	REPLAY_SHINHANSHIN2,    //新阪神ナイター芝部分

	REPLAY_STRAIGHT1,    //直線視点切り替え　コーナー最後馬　↘
	REPLAY_STRAIGHT2,    //直線視点切り替え　馬後方↙
	REPLAY_STRAIGHT3,    //直線視点切り替え　横アオリ アフターキャットクラス
	REPLAY_STRAIGHT4,    //直線視点切り替え　最終コーナー手前馬　アゲイン頭上↗
	REPLAY_STRAIGHT5,    //直線視点切り替え　馬後方スライド↗

	REPLAY_TYUKEI_START1,    //中継スタート隣2馬以下 右反時計
	REPLAY_TYUKEI_START2,    //中継スタート隣2馬以下 右反時計
	REPLAY_TYUKEI_ITIDORI1,    //中継1位15馬身以内＋中継視点小カメラ　最終コーナー手前馬　アゲイン頭上↗
	REPLAY_TYUKEI_ITIDORI2,    //中継1位15馬身以内＋中継視点小カメラ　最終コーナー手前馬　アゲイン頭上↗
	REPLAY_TYUKEI_STRAIGHT,    //中継直線

	REPLAY_SPOT_1,
	REPLAY_SPOT_2,
	REPLAY_SPOT_3,
	REPLAY_SPOT_4,
	REPLAY_SPOT_5,
	REPLAY_SPOT_6,
	REPLAY_SPOT_7,
	REPLAY_SPOT_8,
	REPLAY_SPOT_9,
	REPLAY_SPOT_10,
	REPLAY_SPOT_11,
	REPLAY_SPOT_12,
	REPLAY_SPOT_13,
	REPLAY_SPOT_14,
	REPLAY_SPOT_15,
	REPLAY_SPOT_16,
	REPLAY_SPOT_17,
	REPLAY_SPOT_18,

	ALL_NUM,
};

/// <summary>
/// Needs Start to run before its labels mean anything, because UserData stays null until then and
/// both UpdateAllElement and Update do nothing while it is null.
/// </summary>
public class UserInfoDraw : MonoBehaviour 
{
	// 騎手名
	private string[] JockeyName = {
		"ルーキー",
		"チャレンジャー",
		"エースジョッキー",
		"スペシャリスト",
		"リーディングジョッキー",
		"ギャロップレーサー",
		"ワールドスペシャリスト",
		"アルティメットヒーロー",
		"レジェンドレーサー",
	};

	/// <summary>
	/// Holds the same UserInfo object that other code changes; nothing here copies its values, so
	/// the labels follow the live data.
	/// </summary>
	private UserInfo UserData;

	public UILabel Jockey;		// 騎手階級
	public UILabel UserName;	// ユーザー名
	
	public UILabel Lv;			// レベル
	public UILabel GRcoin;		// GRコイン
	
	public UILabel Stamina;		// スタミナ
	public UILabel Recovery;	// 回復時間
	public UILabel ItemBox;		// アイテム
	public UILabel FriendNum;	// 友達申請
	
	public UILabel Rasefooter;	// ドリームロードフッター
	public UILabel Gatshafooter;	// ドリームロードフッター
	public UILabel Shopfooter;	// ショップフッター
	
	public UISprite MaterLeft;		// ゲージマテリアル
	public UISprite MaterCenter;	// ゲージマテリアル
	public UISprite MaterRight;		// ゲージマテリアル
	
	public UISprite JockeyMedal;	// メダル

	/// <summary>
	/// Becomes the parent of the created heart plate, so it must be assigned before
	/// HeartEffDataInit runs, whether that is called from Start or from
	/// AddDelegate_OnFinishHeartGetEff.
	/// </summary>
	public GameObject HeaderPanel;
	// 心（Heart）エフェクト関係
	private HeartPlate heartPlate;
	
	// 心を失うモーションを始めた際に発動するイベント
	private static HeartPlate.OnStartHeartLostEffDelegate ty;
	// 心の失うモーションを終わった際に発動するイベント
	private static HeartPlate.OnStartHeartLostEffDelegate tz;

	private void Start()
	{
		// Must come before UpdateAllElement, which returns without drawing anything while UserData
		// is null.
		UserData = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
		
		UpdateAllElement();
		
		// The race footer is turned on only here, in Start. Update can only turn it off (once
		// UnderAdvanceRace becomes -1), so it stays hidden until the component starts again.
		if(UserData.UnderAdvanceRace != -1)
		{
			if(Rasefooter.enabled == false)
			{
				Rasefooter.enabled = true;
			}
		}
		
		// The gatsha footer is shown when a valid TimeSaleRareGatsha bonus exists at start; no
		// code in this class hides it again.
		Bonus tBonus = UserData.GetValidBonus(Bonus.BonusType.TimeSaleRareGatsha);
		if(tBonus != null)
		{
			Gatshafooter.enabled = true;
		}

		// The plate is created last. AddDelegate_OnStartHeartGetEff does nothing while the plate
		// is missing, but AddDelegate_OnFinishHeartGetEff creates the plate itself.
		HeartEffDataInit ();
	}
	
	private void Update()
	{
		// Each label is null-checked on its own, so a header without some of them still updates
		// the rest every frame.
		if(UserData != null)
		{
			if(Recovery != null)
			{
				// リアルタイムで回復時間の更新
				Recovery.text = UserData.MaxStaminaRecoverTime();
			}
		
			if(Stamina != null)
			{
				// リアルタイリムに所持スタミナの更新
				Stamina.text = "+" + UserData.Item_Stamina;
			}
		
			if(GRcoin != null)
			{
				GRcoin.text = UserData.GRCoin.ToString();
			}
		
			if(ItemBox != null)
			{
				// Caps the badge text. For example, 1500 shows "999+", 42 shows "42", and 0 or any
				// negative count clears the label.
				int tNum =  UserData.ItemBoxUpdateNum;
				if(tNum > 999)
				{
					ItemBox.text = "999+";
				}
				else if(tNum <= 0)
				{
					ItemBox.text = "";
				}
				else
				{
					ItemBox.text = "" + tNum;
				}
			}
		
			if(FriendNum != null)
			{
				// The badge is the difference between the two counts, capped at 99 before the
				// empty check. For example, 12 and 5 give "7", 150 and 10 give 140 which shows
				// "99", and 3 and 5 give -2 which clears it.
				int tNum =  UserData.FriendUpdateNum - UserData.FriendNum;
				if(tNum > 99)
				{
					tNum = 99;
				}
			
				if(tNum <= 0)
				{
					FriendNum.text = "";
				}
				else
				{
					FriendNum.text = "" + tNum;
				}
			}
		
			// Hides the race footer as soon as no advance race is recorded.
			if(Rasefooter != null && UserData.UnderAdvanceRace == -1)
			{
				Rasefooter.enabled = false;
			}
		}
	}
	
	// 全ての表示を更新する
	public void UpdateAllElement()
	{	
		// Public, so callers can redraw everything after changing the user data. Before Start it
		// is a no-op.
		if(UserData == null)
		{
			return;
		}
		
		// 騎手ランク
		Jockey.text = JockeyName[(int)UserData.DreamUserLevel];
		
		// ユーザー名
		UserName.text = UserData.UserName;
	
		// レベル
		Lv.text = "Lv." + UserData.Level;
	
		// 所持しているGRコインの数
		GRcoin.text = UserData.GRCoin.ToString();
	
		// 現在の自分のスタミナの量と最大スタミナの量
		Stamina.text = UserData.Stamina + "/" + UserData.StaminaMax;
	
		// 最大スタミナまで残り何分かかるか
		Recovery.text = UserData.MaxStaminaRecoverTime();
	
		// ジョッキーメダルの設定
		if((int)UserData.DreamUserLevel > 0)
		{
			// 9以上ならこの条件文で画像を決めています
			if((int)UserData.DreamUserLevel < 10)
			{
				// Zero-pads the level to two digits. Level 3 gives "jky_medal_03", and level 12
				// takes the other branch to give "jky_medal_12".
				JockeyMedal.spriteName = "jky_medal_0" + (int)UserData.DreamUserLevel;
			}
			else
			{
				JockeyMedal.spriteName = "jky_medal_" + (int)UserData.DreamUserLevel;
			}
		
			// The medal is only ever enabled. At level 0 or below its enabled state is left
			// exactly as it was.
			JockeyMedal.enabled = true;
		}

		// アイテム「目次スプライト」
		ItemBox.text = "";
		
		// フレンズ「チャット吹き出しスプライト」
		if(FriendNum != null)
		{
			// Both badges are blanked here, and Update refills them from the update counts on the
			// next frame.
			FriendNum.text = "";
		}
	
		// レベルゲージの設定
		if(UserData.CurrentExp != 0)
		{
			// The gauge is only ever enabled here, never disabled. With zero experience it keeps
			// whatever state it had.
			MaterCenter.enabled = true;
		}
		
		// The casts force floating-point division. For example, 30 of 120 experience gives a fill
		// of 0.25.
		MaterCenter.fillAmount = (float)UserData.CurrentExp / (float)UserData.NextLvUpExp;
	}
	
	// 心(Heart - 心のエフェクトオブジェクトの画像を更新する)
	void UpDataHeart(){
	}
	
	// 心(Heart - 心エフェクトアニメのデータの初期化)
	private void HeartEffDataInit(){
		// The null check keeps the plate to one instance, since both Start and
		// AddDelegate_OnFinishHeartGetEff can reach this method.
		if (heartPlate == null) {		// Heartプレートデータがnullだったら
			heartPlate = GameObjectUtility.InstantiateWithComponent<HeartPlate>("Prefab/GameUI/HeartPlate");		//心のエフェクトプレートを生成する
			// The plate is parented first, so the position and scale set next are local to
			// HeaderPanel.
			heartPlate.transform.parent = HeaderPanel.transform;
			heartPlate.transform.localPosition = new Vector3(140, 536, -5);
			heartPlate.transform.localScale = Vector3.one;
		}
	}
	
	// 心(Heart - 心のエフェクトが動き出す際に呼ばれるデリゲート)
	public void HeartLostEffMoveSet(GameObject TarGetObj){
		// Without a plate these settings are dropped. With one, they are stored on the plate for
		// its heart-loss effect to use.
		if (heartPlate != null) {
				heartPlate.EffTargetObject = TarGetObj.gameObject;	// 心エフェクトの着地地点
				heartPlate.EffAddPosZ = -30;	// 心エフェクトのZ軸移動値
				heartPlate.EffAngle = -20;	// 心エフェクトの傾き
		}
	}
		
	// 心(Heart - 心のエフェクト終了の各デリゲート型定義)
	public delegate void LostEffectFinishDelegate();
	/// <summary>
	/// Every call adds another handler to the plate's events. Calling it twice therefore queues two
	/// scene changes for when the effect finishes. With no plate, the scene changes immediately and
	/// no effect plays.
	/// </summary>
	public void HeartLostEffDelegateSet(string SceneChang){		// デリゲートを登録しているシーン遷移
		
		// Heart関数の登録
		if (heartPlate != null) {
			// Adds an empty start handler, so only the finish event does anything.
			heartPlate.OnStartHeartLostEff += ()=>{return;};
			// The lambda captures SceneChang, so the scene named at registration time is loaded
			// when the effect finishes.
			heartPlate.OnFinishHeartLostEff += () => {SceneChanger.ChangeScene(SceneChang); }; // 次にシーン遷移する名前
		} else {
			SceneChanger.ChangeScene(SceneChang); // 次にシーン遷移する名前
		}
	}

	// 心(Heart - 心のエフェクト終了の各デリゲート型定義)
	public void HeartLostEffDelegateSet(string SceneChang, LostEffectFinishDelegate finishFunc){		// デリゲートを登録しているシーン遷移
		
		// Heart関数の登録
		if (heartPlate != null) {
			// Works like the overload above, but runs the caller's callback first.
			heartPlate.OnStartHeartLostEff += ()=>{return;};
			heartPlate.OnFinishHeartLostEff += () => {
				// A null callback is skipped, and the scene change still happens after it.
				if (finishFunc != null) finishFunc();
				SceneChanger.ChangeScene(SceneChang); 
			}; // 次にシーン遷移する名前
		} else {
			// With no plate, finishFunc is never called; only the scene change happens.
			SceneChanger.ChangeScene(SceneChang); // 次にシーン遷移する名前
		}
	}

	///	<summary>
	///		表示中の心を増やすエフェクトを開始する直前に呼ばれるデリゲートを設定する
	///	</summary>
	///	<param name="OnStartHeartGetEff">心を増やすエフェクトを開始する直前に呼ばれるデリゲート</param>
	public void AddDelegate_OnStartHeartGetEff( HeartPlate.OnStartHeartGetEffDelegate OnStartHeartGetEff )
	{
		// Both a null plate and a null delegate are ignored silently. Unlike the finish variant,
		// this one does not create the plate, so a call made before Start is lost.
		if ( (heartPlate != null) && (OnStartHeartGetEff != null) ) {
			heartPlate.OnStartHeartGetEff += OnStartHeartGetEff;
		}
	}
	
	///	<summary>
	///		表示中の心を増やすエフェクトが終了した際に呼ばれるデリゲートを設定する
	///	</summary>
	///	<param name="OnFinishHeartGetEff">心を増やすエフェクトが終了した際に呼ばれるデリゲート</param>
	public void AddDelegate_OnFinishHeartGetEff( HeartPlate.OnFinishHeartGetEffDelegate OnFinishHeartGetEff )
	{
		// Creates the plate on demand, so a finish delegate can be registered even before Start
		// has run.
		if (heartPlate == null) {
			HeartEffDataInit ();
		}
		
		if ( (heartPlate != null) && (OnFinishHeartGetEff != null) ) {
			heartPlate.OnFinishHeartGetEff += OnFinishHeartGetEff;
		}
	}

	/// <summary>
	/// かかっていたバナーやフッターが非表示になったときに、心を削る処理を行います。
	/// </summary>
	public void GoRaceHeartLostEff()
	{
		// Passes the call on to the plate; nothing happens when there is no plate.
		if (heartPlate != null) {
			heartPlate.GoRaceLostEffect();
		}
	}
}
