using System.Collections.Generic;
using UnityEngine;

public class OneDayRouletteMain : MonoBehaviour
{
	/// <summary>
	/// 抽選演出の状態管理用クラスのUpdateファンクションです
	/// stateUpdater.initialize()をで初期値を指定したのち、
	/// このクラスのUpdateから毎回呼び出します。
	/// </summary>
#region variables

	/// <summary>
	/// TableFile Path
	/// </summary>
	public const string MessageTablePath = "Table/Download/OneDayRouletteMessage";

	/// <summary>
	/// ボーナスランクテーブルのパス
	/// </summary>
	public const string BonusRankTablePath = "Table/Shared/OneDayRouletteBonusRank";

#region TableFile IDs
	protected const int ID_RULE										 = 9;
	protected const int ID_RULE_CONTENT						= 10;
	protected const int ID_COMPLETE_BONUS					 = 11;
	public const int ID_STOP_EFFECT								= 8;
#endregion

	public GameObject PointerRootObject;
	public GameObject LightPartsObject;
	public UISprite RouletteLightObject;
	public UISprite RoulettePlateObject;

	public UISprite StartButtonSpriteLight;
	public UISprite StartButtonSprite;
	public Collider StartButtonCollider;

	public UISprite ChanceRouletteSprite;
	public UISprite RareTicketChanceSprite;
	public UISprite EndBonusSprite;

	public BonusWindowController BonusListController;
	public BonusWindowController GetBonusListController;
	public GameObject GetBonusDialogPrefab;
	public GameObject GetRareGatshaSaleDialogPrefab;
	public GameObject OpenOneDayRaceDialogPrefab;

	public GameObject NoRouletteDialog;

	public CommonDialogButtonController HelpButton;

	public GameObject ScrollRoot;

	public GameObject FullScreenPanel;

	public float ContextFontSize = 30.0f;

	// 今回決まったルーレットの全配列
	protected Bonus.BonusType[] partsInfo;

	// メッセージテーブル
	protected OneDayRouletteMessageTable messageTable;

	// 今回の抽選演出に利用する画像の種類
	protected RouletteType targetType;

	// 今回決まったルーレット部分数
	protected int partsNum = 8;

	// サーバから得た目標ボーナスアイテム種別
	protected int targetHitBonusType;
	// サーバから得たドリームコイン獲得数
	protected int targetHitGRCoinNum;

	// ライトパーツ（回転して、当たり部分を示すルーレット部分）の現在の回転角度
	protected Vector3 currentLightPartsRotation;

	// ポインタパーツ（回転せず、当たり表示をしてあげる部分）の現在の回転角度
	protected Vector3 currentPointerRotation;

	// 目標の当たりパーツNo（配列partInfo内の全0番目から数えた配列番号）
	protected int targetPartsNo;

	// ライトパーツの回転角度を補正するための角度（ずれを直すための角度）
	protected float offsetAngle;
	// ポインターパーツの回転角度を補正するための角度（ずれを直すための角度）
	protected float offsetPointerAngle;

	// 今回決まったルーレットの中で、現在有効なパーツのリスト（RareTicketやTimeSaleのように画面表示や演出で利用しないものは除外してある）
	protected BonusList bonusList;

	// ボーナスアイテム受取ダイアログ
	protected GetBonusDialogController getBonusDialogController;

	// 1日杯ルーレットを開けたかフラグ
	protected bool isOpenOneDayRace = false;

	/// <summary>
	/// 1Dayレース開放ダイアログ
	/// </summary>
	protected GetBonusDialogController openOneDayRaceDialogController;

	/// <summary>
	/// ドリームコイン当選ダイアログ
	/// </summary>
	protected GetBonusDialogController openHitGRCoinDialogController;

	/// <summary>
	/// クーポン加算のチュートリアル中
	/// </summary>
	protected bool isTimeSaleTutorial = false;

	/// <summary>
	/// 抽選状態管理用
	/// </summary>
	protected State.StateUpdater<OneDayRouletteMain> stateUpdater = new State.StateUpdater<OneDayRouletteMain>();

	// 直前に回転ライトパーツが指していたターゲット番号（音を鳴らすための判定用）
	protected int preLightPartsNo;

	// ゲットダイアログの残り表示時間
	protected float bonusEndTime;

	protected const float GET_BONUSDIALOG_SHOWTIME = 5.0f;

#endregion

#region debug

	public static bool DebugForceOpenCompleteBonus;

#region debug_class_declaration
	/// <summary>
	/// デバッグ用のメニュー登録（抽選確定ボーナスの決め打ち設定・コンプボーナス処理の確認等）
	/// </summary>
	private class DebugMenuItemForOneDayRoulette : DebugWindow.DebugMenuItem
	{
		public const string CategoryName = "Roulette";

		/// <summary>
		/// itemSize
		/// </summary>
		private Vector2 itemSize; 

		/// <summary>
		/// guiRect
		/// </summary>
		private Rect guiRect;

		/// <summary>
		/// debugのリストを作る
		/// </summary>
		private Bonus.BonusType[] bonusList = new Bonus.BonusType[]
		{
			Bonus.BonusType.FriendPoint,
			Bonus.BonusType.UpExp,
			Bonus.BonusType.UpStrengthening,
			Bonus.BonusType.GetHeart,
			Bonus.BonusType.UpCardDrop,
			Bonus.BonusType.TicketRareGatsha,
			Bonus.BonusType.TimeSaleRareGatsha,
		};

		private string[] bonusStringList;

		public DebugMenuItemForOneDayRoulette()
		{
			bonusStringList = new string[bonusList.Length];
			for (int i=0; i < bonusStringList.Length; i++)
			{
				bonusStringList[i] = bonusList[i].ToString();
			}
		}

		/// <summary>
		/// Gets the name of the category.
		/// </summary>
		///outputs the debugname
		/// <returns>The category name.</returns>
		public override string GetCategoryName()
		{
			return CategoryName;
		}

		/// <summary>
		/// update
		/// </summary>
		public override void Update ()
		{
			// no compute
		}

		/// <summary>
		/// UnityのGUIを使った処理GUIの描写を呼び出します。
		/// </summary>
		/// <param name="posX">PosX.</param>
		/// <param name="posY">PosY.</param>
		public override Vector2 OnGUI (float posX, float posY)
		{
			// draw debugbox
			for (int i=0; i < bonusList.Length; i++)
			{
				guiRect.Set(posX + 8 + 120 * (i % 2), posY + 60 * (i / 2), 120, 30);

				if (GUI.Button(guiRect, bonusStringList[i]))
				{
					DebugBonusType = bonusList[i];
				}
			}

			guiRect.Set(posX + 8, posY + 60 * (bonusList.Length/2 + 1), 200, 30);
			DebugForceOpenCompleteBonus = GUI.Toggle(guiRect, DebugForceOpenCompleteBonus, "Force Open Complete Bonus");

			itemSize.Set(260, 60 * (bonusList.Length/2 + 2));
			return itemSize;
		}
	}
#endregion

	/// <summary>
	/// デバッグ用の抽選結果固定用変数です
	/// </summary>
	public static Bonus.BonusType DebugBonusType = Bonus.BonusType.FriendPoint;

#endregion

	/// <summary>
	/// ヘルプボタンが利用可能かのフラグ（選択決定演出中はfalse、それ以外はtrue）
	/// </summary>
	protected bool helpButtonEnabled = true;

#region state

	/// <summary>
	/// 演出用の端末操作不可の黒枠（光が流れてる演出）
	/// </summary>
	public class StateNoRoulette : State.State<OneDayRouletteMain>
	{
		/// <summary>
		/// 次のシーンへ移るまでの待ち時間
		/// </summary>
		protected float waitTime = 3.0f;

		public StateNoRoulette()
		{
			// no compute
		}

		/// <summary>
		/// Enter this instance.
		/// </summary>
		/// <param name="context">Context.</param>
		public override void enter(OneDayRouletteMain context)
		{
			// ライトパーツも非表示にしてみる
			context.SetVisibleLightParts(false);
			context.SetTweenForLightParts(false);

			context.SetVisibleChanceRoulette(false);
			context.SetVisibleRareTicketChance(false);
			context.SetVisibleEndBonus(false);

			// start buttonを押させない様にする
			context.SetStartButtonType(StartButtonType.DISABLE);

			// ノールーレットの画面を出してみる
			context.SetNoRouletteDialog(true);

			waitTime = 3.0f;
		}

		/// <summary>
		/// Update this instance.
		/// </summary>
		/// <param name="context">Context.</param>
		public override void update(OneDayRouletteMain context)
		{
			waitTime -= Time.deltaTime;
			if(waitTime < 0.0f)
			{
				setNext(null);
			}
		}

		/// <summary>
		/// Exit this instance.
		/// </summary>
		/// <param name="context">Context.</param>
		public override void exit(OneDayRouletteMain context)
		{
			OneDayRouletteMain.MoveNextScene();
		}
	}

	/// <summary>
	/// 演出用の開始時の画像演出パート。
	/// </summary>
	public class StateShowRouletteFirst : State.State<OneDayRouletteMain>
	{
		protected RouletteType targetRouletteType;
		protected BonusList targetBonusList;
		protected float pastTime;

		public StateShowRouletteFirst(RouletteType rouletteType, BonusList bonusList)
		{
			targetRouletteType = rouletteType;
			targetBonusList = bonusList;

		}

		/// <summary>
		/// Enter this instance.
		/// </summary>
		/// <param name="context">Context.</param>
		public override void enter (OneDayRouletteMain context)
		{
			// root view
			context.SetVisibleScrollRoot(true);

			// ルーレット関連初期化
			context.SetBonusList(targetBonusList);

			// 先にルーレットの色種別を決めておく
			context.SetRouletteType(targetRouletteType);

			// 画像素材の配置を行う
			context.SetVisibleRoulettePlate(true);
			context.SetImages(targetRouletteType);

			// ライトパーツは不可視にする
			context.SetVisibleLightParts(false);
			context.SetTweenForLightParts(false);

			// 表示処理
			if (targetRouletteType == RouletteType.Parts10)
			{
				context.SetVisibleChanceRoulette(false);
				setNext(new StateShowRouletteRareTicket());
			}
			else
			{
				context.SetVisibleChanceRoulette(true);
				context.StartShowChangeRoulette(targetRouletteType);
				pastTime = 0.0f;
			}
			context.SetVisibleRareTicketChance(false);
			context.SetVisibleEndBonus(false);
			context.ShowBonusList(targetBonusList,targetRouletteType);

			context.SetVisibleStartButtonSprite(true);	// start buttonを表示させる
			context.SetStartButtonType(StartButtonType.NORMAL);

			// ノールーレットの画面を出してみる
			context.SetNoRouletteDialog(false);

			// ポインタパーツをOFFにしておく
			context.SetPointerParts(0.0f);
		}

		/// <summary>
		/// Update this instance.
		/// </summary>
		/// <param name="context">Context.</param>
		public override void update (OneDayRouletteMain context)
		{
			pastTime += Time.deltaTime;
			if(pastTime > 2.0f)
			{
				context.SetVisibleChanceRoulette(false);
				// RareTicket 抽選時はスキップしてあげる
				if (targetRouletteType == RouletteType.Parts10)
				{
					setNext(new StateShowRouletteRareTicket());
				}
				else
				{
					setNext(null);
				}
			}
		}
	}

	/// <summary>
	/// 演出用のレアチケット演出パート。
	/// </summary>
	public class StateShowRouletteRareTicket : State.State<OneDayRouletteMain>
	{
		protected float pastTime;

		public StateShowRouletteRareTicket()
		{
			// no compute
		}

		/// <summary>
		/// Enter this instance.
		/// </summary>
		/// <param name="context">Context.</param>
		public override void enter (OneDayRouletteMain context)
		{
			// チャンス時
			context.SetVisibleRareTicketChance(true);
			context.StartShowRareTicketChance();
			pastTime = 0.0f;
		}

		/// <summary>
		/// Update this instance.
		/// </summary>
		/// <param name="context">Context.</param>
		public override void update(OneDayRouletteMain context)
		{
			pastTime += Time.deltaTime;
			if(pastTime > 2.0f)
			{
				context.SetVisibleRareTicketChance(false);
				setNext(null);
			}
		}

		/// <summary>
		/// Gets the next.
		/// </summary>
		/// <returns>The next.</returns>
		public override State.State<OneDayRouletteMain> getNext ()
		{
			return new State.StateNull<OneDayRouletteMain>();
		}
	}

	/// <summary>
	/// 演出用の最終抽選時の画像演出パート。
	/// </summary>
	public class StateShowEndBonusRoulette : State.State<OneDayRouletteMain>
	{
		protected float pastTime;

		public StateShowEndBonusRoulette()
		{
			// no compute
		}

		/// <summary>
		/// Enter this instance.
		/// </summary>
		/// <param name="context">Context.</param>
		public override void enter(OneDayRouletteMain context)
		{
			// ラスト抽選時
			context.SetVisibleEndBonus(true);
			context.StartShowEndBonusRoulette();
			pastTime = 0.0f;
		}

		/// <summary>
		/// Update this instance.
		/// </summary>
		/// <param name="context">Context.</param>
		public override void update(OneDayRouletteMain context)
		{
			pastTime += Time.deltaTime;
			if(pastTime > 2.0f)
			{
				context.SetVisibleEndBonus(false);

				// 通常画像演出パートへ移行してみる
				UserInfo userInfo = CommonObject.Instance.TargetUserInfo;
				setNext(new OneDayRouletteMain.StateShowRouletteFirst(RouletteType.TimeSale, userInfo.RouletteBonusList));
			}
		}
	}

	/// <summary>
	/// 演出用のルーレット演出パート。
	/// 一番長く時間がかかる回転動作を行う。
	/// </summary>
	public class StateStartRoulette : State.State<OneDayRouletteMain>
	{
		/// <summary>
		/// 現在の角度
		/// </summary>
		protected float currentZRotate;

		/// <summary>
		/// 目標の角度
		/// </summary>
		protected float targetZRotate;

		protected float rotateSecond = 1.0f;
		protected float velocity = 0.3f;

		// ルーレットの回転速度を指定する
		public StateStartRoulette(RouletteType rouletteType, int targetPartsNo)
		{
			// 止まる間隔数を判定する
			float offsetAngle = 0;
			float tweenTargetOffsetAngle = 0;

			switch (rouletteType) {
			case RouletteType.Parts10:
				offsetAngle = (360.0f / 10);
				break;
			case RouletteType.Parts8:
				offsetAngle = (360.0f / 8);
				tweenTargetOffsetAngle = offsetAngle / 2;
				break;
			case RouletteType.Parts6:
			case RouletteType.TimeSale:
				offsetAngle = (360.0f / 6);
				tweenTargetOffsetAngle = offsetAngle / 2;
				break;
			case RouletteType.Parts4:
				offsetAngle = (360.0f / 4);
				tweenTargetOffsetAngle = offsetAngle / 2;
				break;
			}

			// Y軸ねじりモドキと回転を同時にやる
			targetZRotate = 360.0f * 3 + ((offsetAngle) * targetPartsNo) + tweenTargetOffsetAngle;
		}

		/// <summary>
		/// 相手の初期化
		/// </summary>
		/// <param name="context">Context.</param>
		public override void enter (OneDayRouletteMain context)
		{
			currentZRotate = 0.0f;

			// チャンス演出削除
			context.SetVisibleChanceRoulette(false);
			context.SetVisibleRareTicketChance(false);

			// 回転ライトパーツを付ける＆方向リセットする
			context.SetVisibleLightParts(true);	// 回転しているパーツを表示する
			context.PlayBackgroundSpotLight(true); // 背景のスポットライト再生開始

			// start buttonを押さない様にする
			context.SetStartButtonType(StartButtonType.DISABLE);
		}

		/// <summary>
		/// 1フレーム分の更新を行います。
		/// </summary>
		/// <param name="context">Context.</param>
		public override void update(OneDayRouletteMain context)
		{
			// ルーレットを回してみる
			currentZRotate = Mathf.SmoothDamp(currentZRotate, targetZRotate, ref velocity, rotateSecond);
			float pastAngle = targetZRotate - currentZRotate;
			if (pastAngle < 0.5f)
			{
				currentZRotate = targetZRotate;

				// 今回のボーナス獲得確定にする
				context.MoveBonusElement();
				setNext(new StateStopRoulette());
			}

			// ルーレットポインターを回す
			context.SetPointerParts(currentZRotate);

			// ライトを回す
			context.SetLightParts(currentZRotate);
		}
	}

	/// <summary>
	/// Roulette停止時の演出。光が回る演出を停止してあげる。
	/// </summary>
	public class StateStopRoulette : State.State<OneDayRouletteMain>
	{
		/// <summary>
		/// 光パーツを消すまでの時間。
		/// </summary>
		protected float waitTime;

		/// <summary>
		/// 経過時間
		/// </summary>
		protected float pastTime;

		public StateStopRoulette()
		{
			// no compute
		}

		/// <summary>
		/// Enter this instance.
		/// </summary>
		/// <param name="context">Context.</param>
		public override void enter(OneDayRouletteMain context)
		{
			// ライトパーツは止まった時点でTweenを走らせる
			context.SetTweenForLightParts(true);

			// ライトパーツを止めるのは、半周Tweenしてからー
			waitTime = context.GetTweenDuration() * 4.0f;

			// ボーナス取得時に表示するダイアログ表示を開始する処理

			context.StartGetBonusDialog();
		}

		/// <summary>
		/// ライトパーツの表示判定と、ボーナスアイテムゲットダイアログ表示を行います。
		/// </summary>
		/// <param name="context">Context.</param>
		public override void update(OneDayRouletteMain context)
		{
			// 経過時間を求める
			pastTime += Time.deltaTime;
			if (pastTime >= waitTime)
			{
				context.SetTweenForLightParts(false);
				context.SetVisibleLightParts(false);
			}

			// ゲットダイアログ管理
			context.UpdateGetBonusDialog(Time.deltaTime);

			if (context.IsMoveNextScene())
			{
				State.State<OneDayRouletteMain> nextState = null;

				if (TutorialController.CheckTutorialProgression(TutorialController.ONE_DAY_ROULETTE_1))
				{
					nextState = new OneDayRouletteMain.StateTutorialMessage(TutorialController.ONE_DAY_ROULETTE_1, false, false, new OneDayRouletteMain.StateGoToNextScene());
				}
				else
				{
					nextState = new OneDayRouletteMain.StateGoToNextScene();
				}

				// GRコイン獲得あったら
				if (context.GetHitGRCoinNum() > 0)
				{
					nextState = new StateShowHitGRCoin(nextState);
				}

				// チュートリアルチェック おすすめクーポン
				if (context.IsTimeSaleTutorial())
				{
					if (TutorialController.CheckTutorialHelp(TutorialController.CHANCE_ROULETTE_2))
					{
						nextState = new OneDayRouletteMain.StateTutorialMessage(TutorialController.CHANCE_ROULETTE_2, true, true, nextState);
					}
				}

				// チュートリアルチェック ボーナス当たり時
				int tutorialId = (int)context.GetTargetHitBonusType();
				int tutorialKey = -1;
				switch(tutorialId)
				{
				case (int)Bonus.BonusType.UpExp:
					tutorialKey = TutorialController.CHANCE_ROULETTE_3;
					break;
				case (int)Bonus.BonusType.GetHeart:
					tutorialKey = TutorialController.CHANCE_ROULETTE_4;
					break;
				case (int)Bonus.BonusType.UpStrengthening:
					tutorialKey = TutorialController.CHANCE_ROULETTE_5;
					break;
				case (int)Bonus.BonusType.UpCardDrop:
					tutorialKey = TutorialController.CHANCE_ROULETTE_6;
					break;
				case (int)Bonus.BonusType.FriendPoint:
					tutorialKey = TutorialController.CHANCE_ROULETTE_7;
					break;
				}

				if (tutorialKey != -1)
				{
					if (TutorialController.CheckTutorialHelp(tutorialKey))
					{
						nextState = new OneDayRouletteMain.StateTutorialMessage(tutorialKey, false, true, nextState);
					}
				}

				// 1Day確認 放出されましたダイアログ表示＆、1Dayレースストーリーへのフラグを持たせる
				if (context.IsOpenOneDayRace())
				{
					if (TutorialController.CheckTutorialHelp(TutorialController.CHANCE_ROULETTE_1))
					{
						nextState = new OneDayRouletteMain.StateShowOneDayRace(
							new OneDayRouletteMain.StateTutorialMessage(TutorialController.CHANCE_ROULETTE_1, true, true, nextState));
					}
					else
					{
						nextState = new OneDayRouletteMain.StateShowOneDayRace(nextState);
					}

					
				}

				setNext(nextState);
			}
		}
	}

	/// <summary>
	/// 1DayRouletteの放出演出ST
	/// </summary>
	public class StateShowOneDayRace : State.State<OneDayRouletteMain>
	{
		protected float pastTime;

		protected State.State<OneDayRouletteMain> nextState;

		protected float waitTime = 3.0f;

		public StateShowOneDayRace(State.State<OneDayRouletteMain> next)
		{
			nextState = next;
		}

		/// <summary>
		/// Enter this instance.
		/// </summary>
		/// <param name="context">Context.</param>
		public override void enter(OneDayRouletteMain context)
		{
			// ダイアログ表示
			context.EndGetBonusDialog();
			context.OpenOneDayRaceDialog();
		}

		/// <summary>
		/// Update this instance.
		/// </summary>
		/// <param name="context">Context.</param>
		public override void update(OneDayRouletteMain context)
		{
			pastTime += Time.deltaTime;
			if (pastTime >= waitTime)
			{
				setNext(nextState);
			}
		}
	}

	public class StateShowHitGRCoin : State.State<OneDayRouletteMain>
	{
		protected float pastTime;

		protected State.State<OneDayRouletteMain> nextState;

		protected float waitTime = 5.0f;

		public StateShowHitGRCoin(State.State<OneDayRouletteMain> next)
		{
			nextState = next;
		}

		/// <summary>
		/// Enter this instance.
		/// </summary>
		/// <param name="context">Context.</param>
		public override void enter(OneDayRouletteMain context)
		{
			// ダイアログ表示
			context.EndGetBonusDialog();
			context.OpenHitGRCoinDialog();
		}

		/// <summary>
		/// Update this instance.
		/// </summary>
		/// <param name="context">Context.</param>
		public override void update(OneDayRouletteMain context)
		{
			pastTime += Time.deltaTime;
			if (pastTime >= waitTime)
			{
				setNext(nextState);
			}
		}
	}

	/// <summary>
	/// 次のシーンへ移行させるだけのためのスタートです
	/// </summary>
	public class StateGoToNextScene : State.State<OneDayRouletteMain>
	{
		/// <summary>
		/// ゲームに戻る時ルーレット残っている時は最後のボーナスを表示する
		/// </summary>
		public StateGoToNextScene()
		{
			// no compute
		}

		/// <summary>
		/// Enter this instance.
		/// </summary>
		/// <param name="context">Context.</param>
		public override void enter(OneDayRouletteMain context)
		{
			GoToNextScene(context);
		}

		/// <summary>
		/// ゲームに戻る時ルーレット残っている時は最後のボーナスを表示する
		/// </summary>
		/// <param name="context">OneDayRouletteMain.</param>
		protected void GoToNextScene(OneDayRouletteMain context)
		{
			if (context.IsExistTodaysRoulette())
			{
				// ルーレットを閉じる
				context.EndGetBonusDialog();

				// ルーレットコンプリートしていたら、コンプリートボーナスの演出へ移行する
				if(context.IsEndRoulette())
				{
					// コンプリートボーナスの演出に入ってみる
					setNext(new StateShowEndBonusRoulette());
				}
				else
				{
					// 演出なし、本体UI へそのまま戻る
					setNext(null);

					OneDayRouletteMain.MoveNextScene();
				}
			}
			else
			{
				// ルーレット残っていないがー
				// Chance Rouletteの演出に戻ってみる
				setNext(new StateNoRoulette());
			}
		}
	}

	/// <summary>
	/// サーバ通信
	/// </summary>
	public class StateConnectServer : State.State<OneDayRouletteMain>
	{
		private OneDayRouletteMain localContext = null;

		private int gradePoint;

		private bool tutorialRoulette;

		private bool doConnect;

		protected OneDayRouletteConnector connector = new OneDayRouletteConnector();

		public StateConnectServer(int point, bool tutorial, bool fromServer)
		{
			gradePoint = point;
			tutorialRoulette = tutorial;
			doConnect = fromServer;
		}

		public override void enter(OneDayRouletteMain context)
		{
			localContext = context;

			// root view
			context.SetVisibleScrollRoot(false);

			// ルーレット画像演出は一旦非表示にしておく
			context.SetVisibleLightParts(false);
			context.SetTweenForLightParts(false);

			context.SetVisibleChanceRoulette(false);
			context.SetNoRouletteDialog(false);

			context.SetVisibleRoulettePlate(false);
			context.SetVisibleStartButtonSprite(false);	// start buttonを非表示に

			// 通信開始する
			if (doConnect)
			{
				connector.SendRoulette(gradePoint, tutorialRoulette, Receive);
			}
			else
			{
				SetNextScene();
			}

		}

		protected void Receive(bool success, OneDayRouletteConnector.OneDayRouletteReceiveInformation information)
		{
			if (information != null)
			{
				// ルーレットの作成を行う
				UserInfo userInfo = CommonObject.Instance.TargetUserInfo;
				GameInfo gameInfo = CommonObject.Instance.GameInformation;
				gameInfo.SetOneDayRouletteKeepInfo((int)information.BanMen, (int)information.ItemType, information.HitGRCoinNum);
				gameInfo.SetOneDayRaceKeepInfo((information.Race1Day == 0) ? false : true);

				// state遷移は、ゲットダイアログ非表示以降
				localContext.SetTargetHitBonusType(information.ItemType);
				localContext.SetHitGRCoinNum(information.HitGRCoinNum);

				// DreamCoin TimeSale判定
				Bonus timeSaleRareGatshaBonus = userInfo.RouletteBonusList.GetValidBonus(Bonus.BonusType.TimeSaleRareGatsha);

				// 新規にランクアップ配列を作り直し
				int[] newRankArray = new int[8];

				// ランクアップ配列を作る
				if (newRankArray != null)
				{
					// 該当枠のみ＋１して送信
					for (int i = 0; i < information.ItemTypeRank.Length; ++i)
					{
						int rankVal = (int)information.ItemTypeRank[i];

						// ランク更新
						if (information.ItemType == i)
						{
							newRankArray[i] = rankVal - 1;
						}
						else
						{
							newRankArray[i] = rankVal;
						}

						// ランクが上限になってしまったら引くタイプ
						switch((Bonus.BonusType)i)
						{
						case Bonus.BonusType.UpExp:
						case Bonus.BonusType.UpCardDrop:
						case Bonus.BonusType.UpStrengthening:
							// クーポンがなかったら引く
							if (timeSaleRareGatshaBonus == null)
							{
								if (rankVal > 3)
								{
									newRankArray[i] = 3;
								}
							}
							break;
						case Bonus.BonusType.TimeSaleRareGatsha:
							// クーポンがなかったら引く
							if (timeSaleRareGatshaBonus == null)
							{
								newRankArray[i] = 0;
							}
							break;
						}
					}
				}

				userInfo.RouletteBonusList.UpdateBonusRank(information.GroupID, newRankArray);
				userInfo.RouletteBonusList.SetOneDayRaceCount((int)information.Race1Day);
				userInfo.Save();
				gameInfo.Save();

				// 次の状態へ
				SetNextScene();
			}
		}

		/// <summary>
		/// サーバ通信で取得したデータから抽選パートの配列を作ります。
		/// </summary>
		/// <returns>The roulette type.</returns>
		/// <param name="banmen">Banmen.</param>
		protected RouletteType ConvertToRouletteType(int banmen)
		{
			RouletteType rouletteType = RouletteType.Parts10;

			// ルーレットの作成を行う
			switch(banmen)
			{
			case 10:
				rouletteType = RouletteType.Parts10;
				break;
			case 8:
				rouletteType = RouletteType.Parts8;
				break;
			case 6:
				rouletteType =RouletteType.Parts6;
				break;
			case 4:
				rouletteType = RouletteType.Parts4;
				break;
			default:
				// グレードpoint的に出してみる
				// 全部出たら10抽選
				// 100以上なら4抽選
				// 90以上なら6抽選
				// それ以外なら8抽選
				UserInfo userInfo = CommonObject.Instance.TargetUserInfo;
				int[] value = {100, 90};

				// コンプリートしていたら10抽選
				if (!userInfo.RouletteBonusList.ExistValidBonus())
				{
					rouletteType = RouletteType.Parts10;
				}
				else if (gradePoint >= value[0])
				{
					rouletteType = RouletteType.Parts4;
				}
				else if (gradePoint >= value[1])
				{
					rouletteType = RouletteType.Parts6;
				}
				else
				{
					rouletteType = RouletteType.Parts8;
				}
				break;
			}

			return rouletteType;
		}

		/// <summary>
		/// 状態を更新します。
		/// </summary>
		protected void SetNextScene()
		{
			GameInfo gameInfo = CommonObject.Instance.GameInformation;
			UserInfo userInfo = CommonObject.Instance.TargetUserInfo;

			// Receiveからこっち持ってくる。
			// state遷移は、ゲットダイアログ非表示以降
			localContext.SetTargetHitBonusType(gameInfo.OneDayRouletteHitType);
			localContext.SetHitGRCoinNum(gameInfo.OneDayRouletteHitGRCoinNum);

			RouletteType convertRouletteType = ConvertToRouletteType(gameInfo.OneDayRouletteBanMen);

			State.State<OneDayRouletteMain> nextState = null;
			nextState = new OneDayRouletteMain.StateShowRouletteFirst(convertRouletteType, userInfo.RouletteBonusList);

			if (TutorialController.CheckTutorialProgression(TutorialController.ONE_DAY_ROULETTE_0))
			{
				TutorialController.SetTutorialSectionProgress(TutorialController.HOME_0, TutorialController.RACE_RESULT_1);
				nextState = new OneDayRouletteMain.StateTutorialMessage(TutorialController.ONE_DAY_ROULETTE_0, false, false, nextState);
			}
			else if (TutorialController.CheckTutorialHelp(TutorialController.CHANCE_ROULETTE_0))
			{
				nextState = new OneDayRouletteMain.StateTutorialMessage(TutorialController.CHANCE_ROULETTE_0, true, true, nextState);
			}

			setNext(new OneDayRouletteMain.StateBlackIn(nextState));
		}
	}

	/// <summary>
	/// 画面をフェードアウトして暗くしてから次へ進むだけの演出
	/// </summary>
	public class StateBlackIn : State.State<OneDayRouletteMain>
	{
		protected State.State<OneDayRouletteMain> nextState;

		/// <summary>
		/// 次のステートをセット可能
		/// </summary>
		/// <param name="nextStateValue">Next state value.</param>
		public StateBlackIn(State.State<OneDayRouletteMain> nextStateValue)
		{
			nextState = nextStateValue;
		}

		/// <summary>
		/// 不可視にさせる
		/// Enter this instance.
		/// </summary>
		/// <param name="context">Context.</param>
		public override void enter(OneDayRouletteMain context)
		{
			// 何もまずないようにしてあげる
			context.SetVisibleScrollRoot(false);

			context.SetVisibleRoulettePlate(false);
			context.SetVisibleLightParts(false);
			context.SetTweenForLightParts(false);

			context.SetVisibleChanceRoulette(false);
			context.SetVisibleRareTicketChance(false);
			context.SetVisibleEndBonus(false);

			context.SetVisibleStartButtonSprite(false);	// start buttonを非表示に

			context.SetStartButtonType(StartButtonType.NORMAL);

			context.SetNoRouletteDialog(false);

			if (CommonObject.IsOpenFade())
			{
				CommonObject.BlackIn();
			}
			else
			{
				setNext(nextState);
			}
		}

		/// <summary>
		/// Update this instance.
		/// </summary>
		/// <param name="context">Context.</param>
		public override void update(OneDayRouletteMain context)
		{
			if (!CommonObject.IsOpenFade())
			{
				setNext(nextState);
			}
		}
	}

	/// <summary>
	/// チュートリアルメッセージ 指定したチュートリアルのメッセージを送り、そいつの操作の終わりで次を始める。
	/// </summary>
	public class StateTutorialMessage : State.State<OneDayRouletteMain>
	{
		/// <summary>
		/// TutorialのKey指定
		/// </summary>
		protected int TutorialKey;

		/// <summary>
		/// CheckBoxの有無
		/// </summary>
		protected bool existCheckBox;

		/// <summary>
		/// 次のステートを保管している状態
		/// </summary>
		protected State.State<OneDayRouletteMain> nextState;

		/// <summary>
		/// チュートリアルがヘルプかどうか
		/// </summary>
		protected bool isHelp;

		public StateTutorialMessage(int key, bool checkbox, bool helpCategory, State.State<OneDayRouletteMain> nextStateValue)
		{
			TutorialKey = key;
			existCheckBox = checkbox;
			nextState = nextStateValue;
			isHelp = helpCategory;
		}

		/// <summary>
		/// Enter this instance.
		/// </summary>
		/// <param name="context">Context.</param>
		public override void enter(OneDayRouletteMain context)
		{
			CommonDialogController.DialogOption option = new CommonDialogController.DialogOption();
			CommonDialogController.DialogButtonOption buttonOption = new CommonDialogController.DialogButtonOption();
			buttonOption.Text = "閉じる";
			buttonOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
			buttonOption.OnPushButton += (target, opt) =>
			{
				target.Close();

				bool isComplete = true;
				if (existCheckBox)
				{
					if (!CommonObject.GetTutorialCheck())
					{
						isComplete = false;
					}
				}

				if (isComplete)
				{
					if (isHelp)
					{
						TutorialController.SetTutorialHelpCompletion(TutorialKey);
					}
					else
					{
						TutorialController.SetTutorialCompletion(TutorialKey);
					}
				}

				setNext(nextState);

				return true;
			};
			option.ButtonOptionList.Add(buttonOption);

			CommonObject.OpenTutorialDialog(TutorialKey, 0, existCheckBox, option);

		}

		/// <summary>
		/// Update this instance.
		/// </summary>
		/// <param name="context">Context.</param>
		public override void update(OneDayRouletteMain context)
		{
			// no compute
		}
	}

#endregion

	/// <summary>
	/// ルーレットの種別
	/// </summary>
	public enum RouletteType
	{
		Parts10,
		Parts8,
		Parts6,
		Parts4,
		TimeSale,
	}

	/// <summary>
	/// スタートボタンの状態
	/// </summary>
	public enum StartButtonType
	{
		NORMAL,
		PUSH,
		DISABLE,
	}

	// 1日販売のメインスタート
	void Start()
	{
#if DEBUG

		// デバッグビルドならデバッグ用の項目を登録してみる
		if (Debug.isDebugBuild)
		{
			DebugBonusType = Bonus.BonusType.FriendPoint;
			DebugForceOpenCompleteBonus = false;

			DebugWindow.Instance.AddMenuItem(new DebugMenuItemForOneDayRoulette());
		}
#endif
		UserInfo userInfo = CommonObject.Instance.TargetUserInfo;
		GameInfo gameInfo = CommonObject.Instance.GameInformation;

		// TableFileを読んで、表示内容を設定してみよう
		messageTable = new OneDayRouletteMessageTable();
		if (!messageTable.Load(MessageTablePath, true))
		{
			Debug.LogWarning("table load failture");
		}

		int horseNo = gameInfo.GetSelectUmaban() - 1;
		int gradePoint = 0;
		try
		{
			if (gameInfo != null)
			{
				gradePoint = gameInfo.GradePoint / 5;
			}
			
			Debug.Log("horseNo:"+horseNo+ "grade:" + gradePoint);
		}
		catch (System.Exception e)
		{
			Debug.LogException(e);
		}

		// ヘルプボタン
		if (HelpButton != null)
		{
			CommonDialogController.DialogButtonOption buttonOption = new CommonDialogController.DialogButtonOption();
			buttonOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.NORMAL;
			buttonOption.Text = messageTable.GetMessage(ID_RULE);
			HelpButton.Initialize(null, buttonOption);
		}
		helpButtonEnabled = true;

		if (userInfo.IsExistTodaysRoulette())
		{
			bool tutorialPhase = (!TutorialController.CheckTutorialComplete());

			if (gameInfo.OneDayRouletteHitType >= 0)
			{
				// ルーレットを回すのはこっち
				stateUpdater.initialize(new OneDayRouletteMain.StateConnectServer(gradePoint, tutorialPhase, false));
			}
			else
			{
				// 結果受信するのはこっち
				stateUpdater.initialize(new OneDayRouletteMain.StateConnectServer(gradePoint, tutorialPhase, true));
			}
		}
		else
		{
			// いきなり戻そうとすると遅延処理やられる
			MoveNextScene();
		}
	}

	void Update()
	{
		// 状態管理
		stateUpdater.update(this);
	}

	/// <summary>
	/// このクラスのゲームオブジェクトが破壊される際に呼び出されます。
	/// </summary>
	void OnDestroy()
	{
		// デバッグ時はデバッグメニュー登録を解除しておく
		if (Debug.isDebugBuild)
		{
			DebugWindow.Instance.RemoveItemByCategory(DebugMenuItemForOneDayRoulette.CategoryName);
		}
	}

	/// <summary>
	/// 1DAY ROULETTEへのWindowを開く（切断中のエラー対装置も）
	/// </summary>
	/// <returns><c>true</c>, if is open was gotoed, <c>false</c> otherwise.</returns>
	/// <param name="dummy">If set to <c>true</c> dummy.</param>
	public static bool GoToOneDayRoulette(bool dummy)
	{
		UserInfo userInfo = CommonObject.Instance.TargetUserInfo;
		GameInfo gameInfo = null;

		if ((CommonObject.Instance != null) && (CommonObject.Instance.GameInformation != null))
		{
			gameInfo = CommonObject.Instance.GameInformation;
		}

		if ((gameInfo != null) && ( gameInfo.RaceResult != 1))
		{
			return false;
		}

		if (!TutorialController.CheckTutorialComplete())
		{
			// 2レース目でレース時のルーレットが存在してたら
			if (SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.Racenum == 2)
			{
				SceneChanger.ChangeScene("OneDayRoulette");
				return true;
			}
			else
			{
				MoveNextScene();
				return true;
			}
		}

		if (userInfo.IsExistTodaysRoulette())
		{
			SceneChanger.ChangeScene("OneDayRoulette");
		}
		else
		{
			MoveNextScene();
		}
		return true;
	}

	/// <summary>
	/// OneDayRouletteから次のシーンへ戻る
	/// </summary>
	public static void MoveNextScene()
	{
        var userInfo = CommonObject.Instance.TargetUserInfo;
        var gameInfo = CommonObject.Instance.GameInformation;
        if ((userInfo != null) && (gameInfo != null))
        {
            if (userInfo.RouletteBonusList.reservedReset)
            {
                userInfo.ResetTodayBonusList();
            }

            FriendUserData haveAbilityUser = gameInfo.GetAbilityRentalUser();    //アビリティ借りたユーザー
            FriendUserData haveHorseUser = gameInfo.GetHorseRentalUser();      //馬レンタル

            if (TutorialController.CheckTutorialComplete())
            {
                if (haveAbilityUser != null && !haveAbilityUser.IsFriend)
                {
                    SceneChanger.ChangeScene("FriendRequest");
                    return;
                }

                int nSceneCheck = gameInfo.GetSceneCheck();

                //馬借りたユーザーが出走前　若しくは　出走後に出す場合
                if (haveHorseUser != null)
                {
                    if (nSceneCheck == 2 || nSceneCheck == 3)
                    {
                        if (!haveHorseUser.IsFriend && gameInfo.Racenum == gameInfo.FrendInRace)//友達リレーリクエストセットしたシーンの一個前からやる
                        {
                            SceneChanger.ChangeScene("FriendRequest");
                            return;
                        }
                    }
                }
            }

            if (gameInfo.GetSceneCheck() == 4)
            {
                gameInfo.SetWinFiveConnection(true);
            }
        }


		SceneChanger.ChangeScene(gameInfo.GetRaceSceneName());
	}

	/// <summary>
	/// ルーレットに使われるボーナスアイテムリストをセットします。
	/// </summary>
	/// <param name="bonusListValue">Bonus list value.</param>
	public void SetBonusList(BonusList bonusListValue)
	{
		bonusList = bonusListValue;
	}

	/// <summary>
	/// ルーレットのパーツを決定して、ルーレットの配列を作ります（この段階ではRouletteBonusParts等は決変化しない）
	/// </summary>
	/// <param name="rouletteType">Roulette type.</param>
	public void SetRouletteType(RouletteType rouletteType)
	{
		// クーポンと1Day販売初回解放を除く最大個数
		Bonus.BonusType[] targetRouletteBonusTypeAll = new []
			{
				Bonus.BonusType.TicketRareGatsha,
				Bonus.BonusType.UpExp,
				Bonus.BonusType.GetHeart,
				Bonus.BonusType.UpStrengthening,
				Bonus.BonusType.UpCardDrop
			};


		targetType = rouletteType;
		switch (targetType)
		{
		case RouletteType.Parts10:
		case RouletteType.Parts8:
			{
				// 合計10枠に調整する画像調整暫定コード
				int offsetNumber = (rouletteType == RouletteType.Parts10) ? 0 : 1;
				// パターンには入れない形式にする。フレンド権を少なくとも４つは出すように調整する。
				partsInfo = new Bonus.BonusType[(targetRouletteBonusTypeAll.Length - offsetNumber) * 2];
				for (int i = 0; i < targetRouletteBonusTypeAll.Length - offsetNumber; ++i)
				{
					partsInfo[i * 2] = targetRouletteBonusTypeAll[i + offsetNumber];
					partsInfo[i * 2 + 1] = Bonus.BonusType.FriendPoint;
				}
			}
			break;
		case RouletteType.Parts6:
		case RouletteType.TimeSale:
			// 6個なので仕方がないから友情PT２連続はOKにしておく
			// 6枠分それぞれランダムに設定する
			partsInfo = new Bonus.BonusType[6];
			partsInfo[0] = targetRouletteBonusTypeAll[1];
			partsInfo[1] = targetRouletteBonusTypeAll[2];
			partsInfo[2] = Bonus.BonusType.FriendPoint;
			partsInfo[3] = targetRouletteBonusTypeAll[3];
			partsInfo[4] = targetRouletteBonusTypeAll[4];

			// 残りは友情ptで〜
			partsInfo[5] = Bonus.BonusType.FriendPoint;
			break;
		default:
			{
				// 4枠の時は、この条件は満たすことができないので、
				// RareTicketとそれ以外の3パターンを利用する
				// 3倍角1回固定
				partsInfo = new Bonus.BonusType[targetRouletteBonusTypeAll.Length - 1];

				// 4枠の時はそれぞれのパターンが選ばれる
				for (int i = 0; i < targetRouletteBonusTypeAll.Length - 1; ++i)
				{
					partsInfo[i] = targetRouletteBonusTypeAll[i + 1];
				}
			}
			break;
		}
	}

	/// <summary>
	/// サーバから指定された1当たり時の獲得アイテム種別をセットする。
	/// </summary>
	/// <param name="hitBonusType">Hit bonus type.</param>
	public void SetTargetHitBonusType(int hitBonusType)
	{
		targetHitBonusType = hitBonusType;
	}

	/// <summary>
	/// サーバから指定されたドリームコイン獲得数をセットします
	/// </summary>
	/// <param name="grcoinNum">Grcoin number.</param>
	public void SetHitGRCoinNum(int grcoinNum)
	{
		targetHitGRCoinNum = grcoinNum;
	}

	/// <summary>
	/// アイテム獲得対象のボーナス（ルーレットの結果）を取得します。
	/// サーバから指定されたものを変換して返します
	/// </summary>
	/// <returns>The target hit bonus type.</returns>
	public int GetTargetHitBonusType()
	{
		return targetHitBonusType;
	}

	/// <summary>
	/// 指定された当たり結果に合致するパーツがあれば、それを返す。
	/// みつからない時は全部で一番最後のものを返す
	/// </summary>
	/// <returns>The target hit bonus parts index.</returns>
	/// <param name="partsInfo">Parts info.</param>
	public int GetTargetHitBonusPartsIndex(Bonus.BonusType[] partsInfo)
	{
		if ((partsInfo != null) && (partsInfo.Length > 0))
		{
			List<int> samePartsIndexes = new List<int>();
			// ゲット対象のパーツの配列のindex
			for (int i = 0; i < partsInfo.Length; i++)
			{
				if ((int)partsInfo[i] == targetHitBonusType)
				{
					// 当たりstringと同じなのなら
					samePartsIndexes.Add(i);
				}
			}

			if (samePartsIndexes.Count > 0)
			{
				// 同じパーツのリストがあるなら、ランダム参照番号を出してあげる
				// ランダム内の最大数＋１で取ってこないと、配列サイズを参照してしまう
				return samePartsIndexes[Random.Range(0, samePartsIndexes.Count)];
			}
			else
			{
				// サーバ側を信じて最後のパーツを参照する
				return partsInfo.Length - 1;
			}
		}
		// 失敗したら0
		return 0;
	}

	/// <summary>
	/// サーバから得た当たり結果（hitBonus）にあったパーツ番号をセットし、該当箇所を探索して、
	/// アイテム名とパーセンテージ表示を書きかえてあげます。
	/// </summary>
	/// <param name="number">Number.</param>
	/// <param name="bonusList">Bonus list.</param>
	public void SetHitPartsNo(int number, BonusList bonusList)
	{
		if ((partsInfo == null) || (partsInfo.Length <= 0))
		{
			Debug.LogWarning("parts invalid");
			return;
		}

		// サーバから指定されたパーツNo
		int tempTargetPartsNo = number;
		Bonus targetBonus = null;

#if DEBUG
		// DEBUG固定の決めうちなら
		if (Debug.isDebugBuild && (DebugBonusType != Bonus.BonusType.FriendPoint))
		{
			// ゲット対象のパーツの配列のindex
			for (int i = 0; i < partsInfo.Length; i++)
			{
				if (partsInfo[i] == DebugBonusType)
				{
					tempTargetPartsNo = i;
					break;
				}
			}
		}
#endif
		
		// 決めた配列をセットしておく
		targetPartsNo = tempTargetPartsNo;
		targetBonus = bonusList.GetBonus(partsInfo[targetPartsNo]);
		// GetBonusDialogに適切な次のランク情報や今回獲得する種別情報を侵入させる。
		SetGetBonusText(bonusList, targetBonus);
	}

	/// <summary>
	/// 今回の抽選を無条件で指定した種別に決める場合に利用します
	/// </summary>
	/// <param name="bonusType">Bonus type.</param>
	/// <param name="bonusList">Bonus list.</param>
	public void SetForceHit(Bonus.BonusType bonusType, BonusList bonusList)
	{
		for (int i = 0; i < partsInfo.Length; i++)
		{
			if (partsInfo[i] == bonusType)
			{
				targetPartsNo = i;	// あったらセット
				break;
			}
		}

		SetTargetHitBonusType((int)bonusType);

		Bonus targetBonus = bonusList.GetBonus(bonusType);
		// GetBonusDialogに適切な次のランク情報や今回獲得する種別情報を侵入させる。
		SetGetBonusText(bonusList, targetBonus);
	}

	/// <summary>
	/// GetBonusDialogControllerの初期化を行います
	/// </summary>
	/// <returns>The Get bonus dialog controller.</returns>
	protected GetBonusDialogController CreateGetBonusDialogController(GameObject prefab, Transform parent, bool appearPaperSnowOnStart, bool initialVisible)
	{
		// ゲームオブジェクトの実体化を行う
		GetBonusDialogController tempController = GameObjectUtility.InstantiateWithComponent<GetBonusDialogController>(prefab);
		if (tempController != null)
		{
			// 親つなげる用の処理
			Vector3 tempPos = tempController.transform.localPosition;
			Vector3 tempLocalScale = tempController.transform.localScale;
			tempController.transform.parent = parent;
			// resetすると、bonusWindow内部のチップスサイズが変わってしまうため
			tempController.transform.localPosition = tempPos;
			tempController.transform.localScale = tempLocalScale;

			tempController.gameObject.SetActive(initialVisible);

			// 紙吹雪を表示する初期化が
			tempController.appearPaperSnowOnStart = appearPaperSnowOnStart;
		}

		return tempController;
	}

	/// <summary>
	/// GetBonusDialog用に次のランクやボーナス取得の説明等を流しこみます。
	/// </summary>
	/// <param name="sourceList">Source list.</param>
	/// <param name="target">Target.</param>
	public void SetGetBonusText(BonusList sourceList, Bonus target)
	{
		if (getBonusDialogController != null)
		{
			Destroy(getBonusDialogController.gameObject);
		}
		getBonusDialogController = null;

		// ゲットダイアログ演出の作成ー
		// ドリームコインチケット演出の場合
		if (target != null)
		{
			isTimeSaleTutorial = target.IsSaleRankNext();
			getBonusDialogController = CreateGetBonusDialogController(
				(target.IsSaleRankNext() ? GetRareGatshaSaleDialogPrefab : GetBonusDialogPrefab), FullScreenPanel.transform,
				(!target.IsStopRank()) && (target.CurrentType != Bonus.BonusType.FriendPoint), false);

			if (target.IsStopRank())
			{
				// ストップに停まった場合
				string message = messageTable.GetMessage(ID_STOP_EFFECT);
				getBonusDialogController.SetText(string.Format(message, 0, 0, 0)); // ストップの文字列を流し込む(引数はjp用の空欄なので何でも良い)
			}
			// それ以降のランク情報
			else if (target.IsSaleRankNext())
			{
				return;	// 特殊なので演出しません
			}
			// 指定された値に変更してあげる
			else if (target.IsFriendPointRankNext())
			{
				// リスト内にある友情ptを探す
				Bonus userFriendPointBonus = sourceList.GetBonus(Bonus.BonusType.FriendPoint);

				// 今のボーナスが友情ptの時だけこっち処理
				string message = messageTable.GetMessage(userFriendPointBonus.GetTypeStringID());
				getBonusDialogController.SetText(string.Format(message, target.GetFriendPointForRankMax(), 0, target.ConsumeCoin));

			}
			else
			{
				getBonusDialogController.SetText(target.GetNextTypeString(messageTable.GetMessage(target.GetTypeStringID())));
			}
		}
	}

	public void OnPressStart()
	{
		SetStartButtonType(StartButtonType.PUSH);
	}

	public void OnReleaseStart()
	{
		SetStartButtonType(StartButtonType.NORMAL);
	}

	/// <summary>
	/// Startを押し切った際の処理分岐
	/// </summary>
	public void OnPushStart()
	{
		UserInfo userInfo = CommonObject.Instance.TargetUserInfo;

		// 結果結果を描写用に設定しておく
		SetHitPartsNo(GetTargetHitBonusPartsIndex(partsInfo), userInfo.RouletteBonusList);

		// TutorialなどでUpExpを2回続けて止めないと行かないとか・・・込み合ったような結果になったのでTutorialに処理分けさせてー
		// 一日販売のチュートリアル時は、1当たり目は強制的にStoneをゲットさせる演出を行う。
		if (TutorialController.CheckTutorialProgression(TutorialController.ONE_DAY_ROULETTE_1))
		{
			SetForceHit(Bonus.BonusType.TicketRareGatsha, userInfo.RouletteBonusList);
		}

		// ヘルプボタンが利用できないようにする
		if (HelpButton != null)
		{
			HelpButton.EnabledPush(false);
		}
		helpButtonEnabled = false;

		// start buttonを押した際に、演出用の状態のままにする。
		stateUpdater.initialize(new StateStartRoulette(targetType, targetPartsNo));
	}

	/// <summary>
	/// ヘルプボタンを押した時の処理
	/// </summary>
	public void OnPushHelp()
	{
		if (helpButtonEnabled)
		{
			CommonDialogController.DialogOption dialogOption = new CommonDialogController.DialogOption();
			dialogOption.contextTextFontSize = ContextFontSize;
			CommonObject.OpenCommonDialog(null, messageTable.GetMessage(ID_RULE_CONTENT), dialogOption);
		}
	}

	/// <summary>
	/// 今の線形表示関連GameObject（スクロールされるルーレットの表示領域にあるGameObject）
	/// </summary>
	/// <param name="visibleRoot">If set to <c>true</c> visible root.</param>
	public void SetVisibleScrollRoot(bool visibleRoot)
	{
		if (ScrollRoot != null)
		{
			ScrollRoot.SetActive(visibleRoot);
		}
	}

	/// <summary>
	/// 実際にUISpriteをつけて、ルーレットの外枠や位置、画像を変える
	/// このクラスではポインタ位置の変更やライトの位置の変更を行います
	/// </summary>
	/// <param name="rouletteType">Roulette type.</param>
	public void SetImages(RouletteType rouletteType)
	{
		string plateSpriteName = string.Empty;
		string lightSpriteName = string.Empty;
		Vector3 lightSpriteSize = Vector3.zero;

		// 初期値の回転量のリセットをかける
		offsetPointerAngle = 0;

		switch (rouletteType)
		{
		case RouletteType.Parts10:
			plateSpriteName = "130060001";
			lightSpriteName = "130050001";
			lightSpriteSize.Set(114, 169, 1);
			partsNum = 10;
			offsetAngle = 0;	// 鍵型の角度が0はじまり
			offsetPointerAngle = 360.0f / (partsNum * 2);
			break;
		case RouletteType.Parts8:
			plateSpriteName = "130060002";
			lightSpriteName = "130050002";
			lightSpriteSize.Set(140, 170, 1);
			partsNum = 8;
			offsetAngle = 360.0f / (partsNum * 2);
			break;
		case RouletteType.Parts6:
			plateSpriteName = "130060003";
			lightSpriteName = "130050003";
			lightSpriteSize.Set(184, 172, 1);
			partsNum = 6;
			offsetAngle = 360.0f / (partsNum * 2);
			break;
		case RouletteType.Parts4:
			plateSpriteName = "130060004";
			lightSpriteName = "130050004";
			lightSpriteSize.Set(255, 181, 1);
			partsNum = 4;
			offsetAngle = 360.0f / (partsNum * 2);
			break;
		case RouletteType.TimeSale:
			plateSpriteName = "130060006";
			lightSpriteName = "130050003";
			lightSpriteSize.Set(184, 172, 1);
			partsNum = 6;
			offsetAngle = 360.0f / (partsNum * 2);
			break;
		default:
			Debug.LogWarning("invalid type");
			break;
		}

		if (!string.IsNullOrEmpty(plateSpriteName))
		{
			if (RoulettePlateObject != null)
			{
				RoulettePlateObject.spriteName = plateSpriteName;
			}
		}

		if (!string.IsNullOrEmpty(lightSpriteName))
		{
			if (RouletteLightObject != null)
			{
				RouletteLightObject.spriteName = lightSpriteName;
				RouletteLightObject.transform.localScale = lightSpriteSize;
			}
		}

		// 決めたパーツに合うようにライトの位置を調整しておく
		SetLightParts(0.0f);
	}

	/// <summary>
	/// Roulette プレート側の表示調整
	/// </summary>
	/// <param name="visiblePlate">If set to <c>true</c> visible plate.</param>
	public void SetVisibleRoulettePlate(bool visiblePlate)
	{
		if (RoulettePlateObject != null)
		{
			RoulettePlateObject.gameObject.SetActive(visiblePlate);
		}
	}

	/// <summary>
	/// RouletteのLight側の表示判定と画像の変更・角度調整
	/// </summary>
	/// <param name="angle">Angle.</param>
	public void SetLightParts(float angle)
	{
		// 現在のパーツの角度から円形にして、切り替え位置の角度を補正する
		float currentRotateLead = (angle + offsetPointerAngle) % 360;

		float partsUnitAngle = 360.0f / partsNum;
		int currentAngleNum = (int)(currentRotateLead / partsUnitAngle);

		// ルーレットライト移動音を鳴らす（一度音が鳴ったなら、一度は音を再生しないようにする）
		if (preLightPartsNo != currentAngleNum)
		{
			// 1回音を鳴らすたびに
			GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.ROULETTE, 100, false);
			preLightPartsNo = currentAngleNum;
		}

		currentLightPartsRotation.Set(0, 0, currentAngleNum * -partsUnitAngle - offsetAngle);

		if (LightPartsObject != null)
		{
			LightPartsObject.transform.localRotation = Quaternion.Euler(currentLightPartsRotation);
		}
	}

	/// <summary>
	/// Lightのパーツの表示非表示を行う
	/// </summary>
	/// <param name="visibleLight">If set to <c>true</c> visible light.</param>
	public void SetVisibleLightParts(bool visibleLight)
	{
		if (LightPartsObject != null)
		{
			LightPartsObject.SetActive(visibleLight);
		}
	}

	/// <summary>
	/// Lightの対象のTweenDurationの取得を行うメソッドです。
	/// </summary>
	/// <returns>The tween duration.</returns>
	public float GetTweenDuration()
	{
		if (RouletteLightObject != null)
		{
			// ライトLight側にあるTweenAlpha取得
			TweenAlpha tweenAlpha = RouletteLightObject.gameObject.GetComponent<TweenAlpha>();
			if (tweenAlpha != null)
			{
				// Tweenのdurationを使って、Tween再生時間を求める。
				return (tweenAlpha.duration * 2);
			}
		}
		// 本処理やんなかった場合
		return 0.3f;
	}

	/// <summary>
	/// Lightパーツの光演出の利用可否の設定
	/// </summary>
	/// <param name="enableTween">If set to <c>true</c> enable tween.</param>
	public void SetTweenForLightParts(bool enableTween)
	{
		if (RouletteLightObject != null)
		{
			// ライトLight側にあるTweenAlpha取得
			TweenAlpha tweenAlpha = RouletteLightObject.gameObject.GetComponent<TweenAlpha>();
			if (tweenAlpha != null)
			{
				tweenAlpha.enabled = enableTween;
			}
		}
	}

	/// <summary>
	/// ルーレットの利用不可能ダイアログの表示
	/// </summary>
	/// <param name="show">If set to <c>true</c> show.</param>
	public void SetNoRouletteDialog(bool show)
	{
		if (NoRouletteDialog != null)
		{
			NoRouletteDialog.SetActive(show);
		}
	}

	/// <summary>
	/// 止まった箇所を指しっぱなしにするためのポインターParts
	/// </summary>
	/// <param name="angle">Angle.</param>
	public void SetPointerParts(float angle)
	{
		currentPointerRotation.Set(0, 0, -angle);

		if (PointerRootObject != null)
		{
			PointerRootObject.transform.localRotation = Quaternion.Euler(currentPointerRotation);
		}
	}

	/// <summary>
	/// スポットライト演出を行います。
	/// </summary>
	/// <param name="start">If set to <c>true</c> start.</param>
	public void PlayBackgroundSpotLight(bool start)
	{
		// 未実装
	}

	public void SetStartButtonType(StartButtonType buttonType)
	{
		// 押せるかどうかフラグ
		bool enableCollider = true;

		// SpriteのNameの当てはめ
		if (StartButtonSprite != null)
		{
			Vector3 newScale = StartButtonSprite.transform.localScale;

			switch (buttonType)
			{
			case StartButtonType.NORMAL:
				StartButtonSprite.spriteName = "130030003";
				newScale.Set(162, 162, newScale.z);
				break;
			case StartButtonType.PUSH:
				StartButtonSprite.spriteName = "130030004";
				newScale.Set(166, 166, newScale.z);
				break;
			case StartButtonType.DISABLE:
				StartButtonSprite.spriteName = "130030005";
				newScale.Set(162, 162, newScale.z);
				enableCollider = false;
				break;
			}
			StartButtonSprite.transform.localScale = newScale;
		}

		if (StartButtonSpriteLight != null)
		{
			switch(buttonType)
			{
			case StartButtonType.NORMAL:
			case StartButtonType.PUSH:
				StartButtonSpriteLight.gameObject.SetActive(true);
				break;
			case StartButtonType.DISABLE:
				StartButtonSpriteLight.gameObject.SetActive(false);
				break;
			}
		}

		// Colliderの利用可否
		if (StartButtonCollider != null)
		{
			StartButtonCollider.enabled = enableCollider;
		}
	}

	public void SetVisibleStartButtonSprite(bool visibleSprite)
	{
		if (StartButtonSprite != null)
		{
			StartButtonSprite.gameObject.SetActive(visibleSprite);
		}
		if(StartButtonSpriteLight != null)
		{
			StartButtonSpriteLight.gameObject.SetActive(visibleSprite);
		}
	}

	/// <summary>
	/// Chanceの演出のうち、通常ルーレットの演出の表示
	/// </summary>
	/// <param name="visibleSprite">If set to <c>true</c> visible sprite.</param>
	public void SetVisibleChanceRoulette(bool visibleSprite)
	{
		if (ChanceRouletteSprite != null)
		{
			ChanceRouletteSprite.gameObject.SetActive(visibleSprite);
		}
	}

	/// <summary>
	/// チャンスの演出のうち、レアチケット演出の表示
	/// </summary>
	/// <param name="visibleSprite">If set to <c>true</c> visible sprite.</param>
	public void SetVisibleRareTicketChance(bool visibleSprite)
	{
		if (RareTicketChanceSprite != null)
		{
			RareTicketChanceSprite.gameObject.SetActive(visibleSprite);
		}
	}

	/// <summary>
	/// 最終抽選演出の表示
	/// </summary>
	/// <param name="visibleSprite">If set to <c>true</c> visible sprite.</param>
	public void SetVisibleEndBonus(bool visibleSprite)
	{
		if (EndBonusSprite != null)
		{
			EndBonusSprite.gameObject.SetActive(visibleSprite);
		}
	}

	/// <summary>
	/// ゲットダイアログ表示の開始を行う関数です
	/// </summary>
	public void StartGetBonusDialog()
	{
		// 結果効果演出
		GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_ROULETTE_RESULT, 100, false);
		
		// ドリームコインでなく、ストップランクでもない場合のみ、ゲットダイアログを表示してみよう
		bonusEndTime = 1.0f;

		// 表示してからでないと、キャメラの位置の都合か非表示になってしまう

		// ゲットボーナスが空扱いだった時もダイアログを出さない
		Bonus getBonus = CommonObject.Instance.TargetUserInfo.RouletteBonusList.GetBonus((Bonus.BonusType)GetTargetHitBonusType());
		if (getBonus == null)
		{
			Assertion.AssertMessage(false, "OneDayRouleteMain.cs bounus = null Error!!");
			return;
		}

		// ストップランクの時はダイアログを表示しない
		if (!getBonus.IsStopRank())
		{

			if (getBonusDialogController != null)
			{
				getBonusDialogController.gameObject.SetActive(true);
			}
			bonusEndTime = GET_BONUSDIALOG_SHOWTIME;
		}
	}

	/// <summary>
	/// ゲットダイアログの自前終了処理
	/// </summary>
	/// <param name="pastTime">Past time.</param>
	public void UpdateGetBonusDialog(float pastTime)
	{
		bonusEndTime -= pastTime;
	}

	/// <summary>
	/// ゲットダイアログの表示を終了する処理
	/// </summary>
	public void EndGetBonusDialog()
	{
		if (getBonusDialogController != null)
		{
			getBonusDialogController.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 確定ボタンを押してからのあれかどうか
	/// </summary>
	/// <returns><c>true</c>, if move next scene was ised, <c>false</c> otherwise.</returns>
	public bool IsMoveNextScene()
	{
		return (bonusEndTime < 0.0f);
	}

	/// <summary>
	/// ユーザ情報のリストと１日販売ルーレットの抽選種別に応じて、ボーナスリストを作り演出などを開始をします
	/// </summary>
	/// <param name="bonusList">Bonus list.</param>
	/// <param name="rouletteType">Roulette type.</param>
	public void ShowBonusList(BonusList bonusList, RouletteType rouletteType)
	{
		// 3ヶ所でそれぞれ次の場所＋１に表示してあげると、そのまま３連続でできる（たて２ずつ３倍角対応＆縦に直線追加）
		float totalBonusListYOffset = 0.0f;

		// リストビューを作り直して、残りパーツのリストの数でサイズを調整しても良いかもしれない
		if (BonusListController != null)
		{
			// リストボーナスを生成する（全アイテムをshowするのではなくて、初登場するルーレット枠のみにしたい）
			// 1DAYではでないものを除外する、TimeSale的にでないものを除外する
			List<Bonus> currentBonusList = new List<Bonus>(bonusList.GetBonusList());
				for (int index = 0; index < currentBonusList.Count; index++)
				{
					bool removed = false;

					// Timeはカウンターでないため全走査行はなし
					if (currentBonusList[index].GetGroup() == Bonus.BonusGroup.TimeSale)
					{
						removed = true;
					}
                

					if (!removed  && (rouletteType != RouletteType.Parts10))
					{
						if ((rouletteType == RouletteType.Parts4) && (currentBonusList[index].CurrentType == Bonus.BonusType.FriendPoint))
						{
							// 4つ抽選の時は友達PTを取り除く
							removed = true;
						}
						else if(currentBonusList[index].CurrentType == Bonus.BonusType.TicketRareGatsha)
						{
							// RareTicketを取り除く
							removed = true;
						}
					}

				
					if (removed)
					{
						currentBonusList.RemoveAt(index);
						index--;
					}
				}
			totalBonusListYOffset += BonusListController.SetBonusList(bonusList, currentBonusList, true);
		}
		
		// 毎回結果を出してあげよう。
		if (GetBonusListController != null)
		{
			// ここはお持ち帰りに対応しているものだけ表示してあげる
			List<Bonus> resultBonuses = bonusList.GetValidBonus();

			// 友情Pを加算していないのなら
			Bonus userFriendPointBonus = bonusList.GetBonus(Bonus.BonusType.FriendPoint);
			if ((userFriendPointBonus != null) && (userFriendPointBonus.TotalValue > 0))
			{
				if (!resultBonuses.Contains(userFriendPointBonus))
				{
					resultBonuses.Add(userFriendPointBonus);
				}
			}


			// 獲得項目が、１項目以上取得していたら
			if (resultBonuses.Count > 0)
			{
				Vector3 position = GetBonusListController.transform.localPosition;

				// 表示領域オフセット分
				position.Set(position.x, position.y - totalBonusListYOffset, position.z);
				GetBonusListController.transform.localPosition = position;

				GetBonusListController.SetBonusList(bonusList, resultBonuses, false);
			}
			else
			{
				// 表示はしない
				GetBonusListController.gameObject.SetActive(false);
			}
		}

	}

	/// <summary>
	/// チャンス時に画面上に塗りつぶし用アーマチュアを出してから、次遷移するためのコードです
	/// </summary>
	/// <param name="targetType">Target type.</param>
	public void StartShowChangeRoulette(RouletteType targetType)
	{
		// ワイプ（チャンスの文字の大きさの開始を調整する文）
		if (ChanceRouletteSprite != null)
		{
			ChanceRouletteSprite.transform.localScale = new Vector3(640, 70, 1);
		}
		GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_ROULETTE_START, 100, false);	// SE再生

		// 演出のうち、通常ルーレットの演出が出る
		SetVisibleChanceRoulette(true);
	}

	public void StartShowRareTicketChance()
	{
		// ワイプ（チャンスの文字の大きさの開始を調整する文）
		if (RareTicketChanceSprite != null)
		{
			UITweener tween = RareTicketChanceSprite.GetComponent<TweenPosition>();
			if (tween != null)
			{
				tween.Reset();
				tween.Play(true);
			}
		}
		GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_ROULETTE_START, 100, false);	// SE再生

		// 演出のうち、レアチケットの演出が出る
		SetVisibleRareTicketChance(true);
	}

	public void StartShowEndBonusRoulette()
	{
		// ワイプ（チャンスの文字の大きさの開始を調整する文）
		if (EndBonusSprite != null)
		{
			UITweener tween = EndBonusSprite.GetComponent<TweenPosition>();
			if (tween != null)
			{
				tween.Reset();
				tween.Play(true);
			}
		}

		// 演出のうち、最終抽選の演出が出る
		SetVisibleEndBonus(true);
	}

	/// <summary>
	/// 更新を許可する処理
	/// </summary>
	public void MoveBonusElement()
	{
		UserInfo userInfo = CommonObject.Instance.TargetUserInfo;
		GameInfo gameInfo = CommonObject.Instance.GameInformation;
		Bonus.BonusType targetBonusElement = partsInfo[targetPartsNo];

		// そのBonusTypeで得られるBonusゲット判定と加算距離を小さくする作業

		Bonus targetBonus = userInfo.RouletteBonusList.GetBonus(targetBonusElement);

		// 1Day解放に使う
		isOpenOneDayRace = false;

		if (targetBonus == null)
		{
			// ありえない！そんな馬鹿な。
			Debug.LogError("targetBonus is null[" + targetBonusElement.ToString());
			return;
		}

		// なんにせよランクアップ
		targetBonus.Rankup();

		// ゲームインフォメーションに１Day開放の文字がのっていて、前と違っているなら解放されているので出す
		if (gameInfo.OneDayRaceOpen && (userInfo.RouletteBonusList.IsOpenOneDayRace() != gameInfo.OneDayRaceOpen))
		{
			isOpenOneDayRace = true;
		}

		// クーポンが所定内なら、クーポンをランクアップさせておく。
		Bonus timeSaleBonus = userInfo.RouletteBonusList.GetBonus(Bonus.BonusType.TimeSaleRareGatsha);
		// クーポン獲得済み・・・状態にたまにクーポンが残存することが判明（2回目以降の抽選の時にいつでもクーポンが使えなくなる原因）
		bool timeSaleValid = timeSaleBonus.IsValid();

		// クーポンが有効な時は、セール対象のボーナスをさらに1ランク上げる
		if (timeSaleValid && targetBonus.IsSaleRank())
		{
			targetBonus.Rankup();
		}

		// クーポンについて、まだドリームコインの翌日を指定していない（終わりまでいった）なら、クーポンを+1ランク上げる
		// また、ドリームコインの対象で、クーポンが既に獲得済みではない時に、ランクアップ対象になっている時はランクアップする
		// クーポン自体を持っていない時はクーポンはランクアップしない
		if (!timeSaleValid && targetBonus.IsSaleRank())
		{
			if (timeSaleBonus != null)
			{
				// クーポンを持ってないのに、ドリームコインのクーポン演出が出たら
				timeSaleBonus.Rankup();
			}
		}
		else
		{
			// 演じるコードが"int"なのか"float"なのか"double"なのかわからずconvertをかける
			int effectValue = System.Convert.ToInt32(targetBonus.EffectValue);

			switch (targetBonus.CurrentType)
			{
			case Bonus.BonusType.TicketRareGatsha:
				userInfo.AddRareGatshaTicket(effectValue);
				break;
			case Bonus.BonusType.GetHeart:
				userInfo.StaminaMedicineAdd(effectValue);

				// 今回の合計値を加算（ユーザーが獲得する量を加算する）
				targetBonus.AddTotalValue(effectValue);
				break;
			case Bonus.BonusType.FriendPoint:
				userInfo.AddFriendPoint(effectValue);

				// 今回の合計値を加算（ユーザーが獲得する量を加算する）
				targetBonus.AddTotalValue(effectValue);
				break;
			default:
				// 友達PTのの加算処理（ドリームコイン・クーポン加算前にやっておかないと格納できず（回数切れで取っておけないので）
				if (targetBonus.IsFriendPointRank())
				{
					int rankPTValue = targetBonus.GetFriendPointForRankMax();
					userInfo.AddFriendPoint(rankPTValue);

					// BonusListの中から、FriendPointの項目を引っ張ってきて、加算してあげる
					Bonus friendPointBonus = userInfo.RouletteBonusList.GetBonus(Bonus.BonusType.FriendPoint);
					if (friendPointBonus != null)
					{
						// 今回の合計値を加算する（ユーザーが獲得する数字＝今回のランクの数値を加算する）
						friendPointBonus.AddTotalValue(rankPTValue);
					}
				}
				break;
			}
		}

		userInfo.RouletteBonusList.SetOpenOneDayRace(gameInfo.OneDayRaceOpen);

		// ゲームインフォメーションに保存してあるドリームコインの情報を捨てる
		gameInfo.ResetOneDayRouletteKeepInfo();
		TutorialController.SetTutorialSectionProgress(TutorialController.HOME_0, TutorialController.ONE_DAY_ROULETTE_1);
		gameInfo.Save();
		userInfo.Save();
	}

	/// <summary>
	/// 今日のルーレットが存在しているかどうか
	/// </summary>
	/// <returns><c>true</c>, if exist todays roulette was ised, <c>false</c> otherwise.</returns>
	public bool IsExistTodaysRoulette()
	{
		return CommonObject.Instance.TargetUserInfo.IsExistTodaysRoulette();
	}

	/// <summary>
	/// 今日のルーレットが終わっているかどうか
	/// </summary>
	/// <returns><c>true</c>, if the roulette has ended, <c>false</c> otherwise.</returns>
	public bool IsEndRoulette()
	{
		return CommonObject.Instance.TargetUserInfo.RouletteBonusList.IsEnd();
	}

	/// <summary>
	/// 今日の1DAYRaceを開放したダイアログを表示する処理
	/// </summary>
	public void OpenOneDayRaceDialog()
	{
		if (openOneDayRaceDialogController != null)
		{
			Destroy(openOneDayRaceDialogController.gameObject);
			openOneDayRaceDialogController = null;
		}

		if (openHitGRCoinDialogController != null)
		{
			Destroy(openHitGRCoinDialogController.gameObject);
			openHitGRCoinDialogController = null;
		}

		openOneDayRaceDialogController = CreateGetBonusDialogController(OpenOneDayRaceDialogPrefab, FullScreenPanel.transform, true, true);
	}

	/// <summary>
	/// DreamコインをGetしたダイアログを表示する処理
	/// </summary>
	public void OpenHitGRCoinDialog()
	{
		if (openOneDayRaceDialogController != null)
		{
			Destroy(openOneDayRaceDialogController.gameObject);
			openOneDayRaceDialogController = null;
		}

		if (openHitGRCoinDialogController != null)
		{
			Destroy(openHitGRCoinDialogController.gameObject);
			openHitGRCoinDialogController = null;
		}

		// DreamCoinGetの時のTextを差し替えて出してみる。
		openHitGRCoinDialogController = CreateGetBonusDialogController(GetRareGatshaSaleDialogPrefab, FullScreenPanel.transform, true, true);
		if (openHitGRCoinDialogController != null && messageTable != null)
		{
			openHitGRCoinDialogController.SetText(messageTable.GetMessage(ID_COMPLETE_BONUS));
		}
	}

	/// <summary>
	/// 今、1DayRaceを開けるならば
	/// </summary>
	/// <returns><c>true</c>, if 1 day races was opened, <c>false</c> otherwise.</returns>
	public bool IsOpenOneDayRace()
	{
		return isOpenOneDayRace;
	}

	/// <summary>
	/// クーポンを加算するチュートリアルだった時
	/// </summary>
	/// <returns><c>true</c>, if time sale tutorial was ised, <c>false</c> otherwise.</returns>
	public bool IsTimeSaleTutorial()
	{
		return isTimeSaleTutorial;
	}

	/// <summary>
	/// ドリームコイン獲得ボーナスの獲得をしているなら
	/// サーバーから指定された数値か、デバッグで書き換えられた数値を返します
	/// </summary>
	/// <returns>The hit GRC oin number.</returns>
	public int GetHitGRCoinNum()
	{
#if DEBUG
		// デバッグで指定されているなら、TimeSaleの結果を書き換える。
		if (Debug.isDebugBuild && DebugForceOpenCompleteBonus && (targetHitGRCoinNum <= 0))
		{
			return 2;
		}
#endif
		return targetHitGRCoinNum;
	}
}
