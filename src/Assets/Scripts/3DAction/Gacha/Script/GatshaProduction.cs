/*
 * Start reads the static CardList and GachaRareType, builds the background and effects, and starts
 * a state machine that Update steps once per frame. The states run BlackIn, then NextCard, then
 * for each card WaitTap, CardEff and ShowCard back to NextCard, and finally BlackOut and
 * EndDirection. Taps and the end of the card effect arrive through callbacks as flags that the
 * states poll. The object survives the scene change back to the gacha screen until that screen's
 * object is found.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ガチャの演出シーン. ガチャ画面が引いたカードと演出の種類をセットしてから、このシーンへ移る.
/// 演出の種類で背景とエフェクトを整え、タップごとに引いたカードを一枚ずつ登場させる.
/// 全て見せ終えたらガチャ画面へ戻り、その演出終了(Gatsha.OnEndDirection)を呼ぶ.
/// </summary>
public class GatshaProduction : MonoBehaviour
{
	/// <summary>
	/// 演出の種類.
	/// </summary>
	public enum RareType
	{
		Normal,			// 通常
		RareBlue,		// レア(青)
		RareRed,		// レア(赤)
		EventYellow,	// イベント(黄)
	}

	/// <summary>
	/// 引いたカード.
	/// </summary>
	public static List<UserHorseCard> CardList = new List<UserHorseCard>();

	/// <summary>
	/// 演出の種類.
	/// </summary>
	public static RareType GachaRareType = RareType.Normal;

	/// <summary>
	/// 戻り先のガチャ画面のオブジェクト名.
	/// </summary>
	protected const string GatshaObjectName = "Gatsha";

	/// <summary>
	/// 背景.
	/// </summary>
	public GachaBg Bg;

	/// <summary>
	/// タップを促すフラッシュ(奥).
	/// </summary>
	public GachaTapFlashBack TapFlashBack;

	/// <summary>
	/// タップを促すフラッシュ(手前).
	/// </summary>
	public GachaTapFlashFront TapFlashFront;

	/// <summary>
	/// カード登場のエフェクト.
	/// </summary>
	public GachaCardEff CardEff;

	/// <summary>
	/// カード登場のエフェクトの秒数.
	/// </summary>
	public float CardEffSecond = 1.0f;

	/// <summary>
	/// 登場したカードの画像.
	/// </summary>
	public UITexture CardTexture;

	/// <summary>
	/// 登場したカードの馬名.
	/// </summary>
	public UILabel HorseNameLabel;

	/// <summary>
	/// 何枚目のカードか.
	/// </summary>
	public UILabel PageLabel;

	/// <summary>
	/// 登場したカードのフラッシュ.
	/// </summary>
	public CardFlashController CardFlash;

	/// <summary>
	/// 演出の種類ごとの画像.
	/// </summary>
	public Texture NormalTexture;
	/// <summary>
	/// Only the two rare types have their own textures; Normal and EventYellow both use
	/// NormalTexture.
	/// </summary>
	public Texture RareBlueTexture;
	public Texture RareRedTexture;

	/// <summary>
	/// 演出の共通の画像.
	/// </summary>
	public Texture CommonTexture;

	/// <summary>
	/// Drives the nested states. It is started with StateBlackIn in Start, and update is called
	/// every frame.
	/// </summary>
	protected State.StateUpdater<GatshaProduction> updater = new State.StateUpdater<GatshaProduction>();

	/// <summary>
	/// 登場させているカードの番号.
	/// </summary>
	protected int cardIndex = -1;

	/// <summary>
	/// OnTap can set this at any time. StateWaitTap and StateShowCard clear it when they enter, so
	/// a tap made during the card effect is not counted.
	/// </summary>
	protected bool isTapped = false;

	/// <summary>
	/// Reset in PlayCardEff before each effect starts, so a flag left from the previous card cannot
	/// skip the wait.
	/// </summary>
	protected bool isFinishCardEff = false;

	void Start()
	{
		// The static values are read only here, so they must be set before this scene loads.
		SetupRareType(GachaRareType);

		// The effect's finish event only sets a flag; StateCardEff checks it on the next update.
		CardEff.OnFinishAllAnimation += OnFinishCardEff;
		CardEff.gameObject.SetActive(false);
		CardTexture.enabled = false;
		CardFlash.SetTargetScaleObject(CardTexture.gameObject);

		updater.initialize(new StateBlackIn());
	}

	void Update()
	{
		updater.update(this);
	}

	/// <summary>
	/// 演出の種類に合わせて背景とエフェクトを整える.
	/// </summary>
	protected void SetupRareType(RareType rareType)
	{
		// EventYellow is not checked here, so it falls through to NormalTexture like Normal.
		Texture mainTexture = NormalTexture;
		if (rareType == RareType.RareBlue)
		{
			mainTexture = RareBlueTexture;
		}
		else if (rareType == RareType.RareRed)
		{
			mainTexture = RareRedTexture;
		}

		Bg.SetupRareType(rareType, mainTexture, CommonTexture);
		CardEff.SetupRareType(rareType, mainTexture, CommonTexture);
		TapFlashBack.SetRareType(rareType);
		TapFlashFront.SetRareType(rareType);
	}

	/// <summary>
	/// 画面のタップ.
	/// </summary>
	public void OnTap()
	{
		isTapped = true;
	}

	protected void OnFinishCardEff()
	{
		isFinishCardEff = true;
	}

	protected void SetVisibleTapFlash(bool visible)
	{
		TapFlashBack.gameObject.SetActive(visible);
		TapFlashFront.gameObject.SetActive(visible);
	}

	/// <summary>
	/// カード登場のエフェクトを再生する. 終わればエフェクトがOnFinishAllAnimationを呼ぶ.
	/// </summary>
	protected void PlayCardEff()
	{
		isFinishCardEff = false;
		CardEff.gameObject.SetActive(true);

		// Fades the effect object in from 0 to 1 over CardEffSecond seconds.
		TweenAlpha tween = UITweener.Begin<TweenAlpha>(CardEff.gameObject, CardEffSecond);
		tween.from = 0.0f;
		tween.to = 1.0f;
		tween.eventReceiver = CardEff.gameObject;
		// When the tween finishes it calls this method by name on the effect object.
		tween.callWhenFinished = "_OnFinishAllAnimation";
	}

	/// <summary>
	/// 登場させているカードを表示する.
	/// </summary>
	protected void ShowCard()
	{
		// cardIndex is in range here because StateNextCard moves to the card states only while
		// cardIndex < CardList.Count.
		UserHorseCard card = CardList[cardIndex];

		CardEff.gameObject.SetActive(false);
		HorceCardTexture.SetSpriteCardImage(CardTexture, card.ImageFileNo);
		HorseNameLabel.text = HorseTable.GetHorseName(card.HorseDataTableID);
		// For example, the first of three cards shows "1 / 3".
		PageLabel.text = string.Format("{0} / {1}", cardIndex + 1, CardList.Count);

		CardFlash.SetFlashTypeByRarity(card.Rera);
		CardFlash.StartAnimation();
	}

	/// <summary>
	/// ガチャ画面へ戻る. 読み込みの後も残り、ガチャ画面に演出の終了を伝える.
	/// </summary>
	protected void BackToGatsha()
	{
		// Without DontDestroyOnLoad, the object would be destroyed by the scene load, and
		// StateEndDirection could never reach the gacha screen.
		DontDestroyOnLoad(gameObject);
		SceneChanger.BackScene(false);
	}

	#region 状態管理
	/// <summary>
	/// ガチャ画面の暗転から明ける.
	/// </summary>
	protected class StateBlackIn : State.State<GatshaProduction>
	{
		public override void enter(GatshaProduction context)
		{
			CommonObject.BlackIn();
		}

		public override void update(GatshaProduction context)
		{
			// Waits for the fade to finish before showing the first card.
			if (!CommonObject.IsChangingFadeAlpha())
			{
				setNext(new StateNextCard());
			}
		}
	}

	/// <summary>
	/// 次のカードへ. 全て見せ終えていれば暗転する.
	/// </summary>
	protected class StateNextCard : State.State<GatshaProduction>
	{
		public override void enter(GatshaProduction context)
		{
			// cardIndex starts at -1, so the first increment gives 0. An empty CardList goes
			// straight to StateBlackOut.
			context.cardIndex++;
			if (context.cardIndex < CardList.Count)
			{
				setNext(new StateWaitTap());
			}
			else
			{
				setNext(new StateBlackOut());
			}
		}
	}

	/// <summary>
	/// タップを待つ.
	/// </summary>
	protected class StateWaitTap : State.State<GatshaProduction>
	{
		public override void enter(GatshaProduction context)
		{
			context.isTapped = false;
			context.SetVisibleTapFlash(true);
		}

		public override void update(GatshaProduction context)
		{
			if (context.isTapped)
			{
				// The tap flash is hidden before the card effect starts.
				context.SetVisibleTapFlash(false);
				setNext(new StateCardEff());
			}
		}
	}

	/// <summary>
	/// カード登場のエフェクトの終了を待ち、カードを表示する.
	/// </summary>
	protected class StateCardEff : State.State<GatshaProduction>
	{
		public override void enter(GatshaProduction context)
		{
			context.PlayCardEff();
		}

		public override void update(GatshaProduction context)
		{
			// The card is shown only after the effect reports that it has finished.
			if (context.isFinishCardEff)
			{
				context.ShowCard();
				setNext(new StateShowCard());
			}
		}
	}

	/// <summary>
	/// カードを見せ、タップで次へ.
	/// </summary>
	protected class StateShowCard : State.State<GatshaProduction>
	{
		public override void enter(GatshaProduction context)
		{
			context.isTapped = false;
		}

		public override void update(GatshaProduction context)
		{
			if (context.isTapped)
			{
				setNext(new StateNextCard());
			}
		}
	}

	/// <summary>
	/// 暗転してガチャ画面へ戻る.
	/// </summary>
	protected class StateBlackOut : State.State<GatshaProduction>
	{
		public override void enter(GatshaProduction context)
		{
			CommonObject.BlackOut();
		}

		public override void update(GatshaProduction context)
		{
			// Waits until the screen is fully dark before switching scenes.
			if (!CommonObject.IsChangingFadeAlpha())
			{
				context.BackToGatsha();
				setNext(new StateEndDirection());
			}
		}
	}

	/// <summary>
	/// ガチャ画面が読み込まれたら演出の終了を伝え、明転して消える.
	/// </summary>
	protected class StateEndDirection : State.State<GatshaProduction>
	{
		public override void update(GatshaProduction context)
		{
			// Searched for every frame until the gacha screen has loaded and its object is active.
			GameObject gatsha = GameObject.Find(GatshaObjectName);
			if (gatsha != null)
			{
				gatsha.SendMessage("OnEndDirection");
				CommonObject.BlackIn();
				// Destroys itself once the gacha screen has been told that the sequence ended, and
				// passes null as the next state.
				Destroy(context.gameObject);
				setNext(null);
			}
		}
	}
	#endregion
}
