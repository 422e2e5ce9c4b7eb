/*
 * Plays the 2D presentation of a horse card evolving, as a chain of states run by a StateUpdater.
 * The static Setup stores the card, its pre-evolution image, rarity and strengths, and the new
 * ability before the scene starts. Start then reads the evolved strengths from the card, draws the
 * old card with both star rows, and enters StateShowCard, or StateFinal when skipping or when
 * there is no card. Each Update advances the current state and ticks queued delayed sound effects.
 * The states run: show card, white frames, star change, strength panels, turf count, dart count,
 * ability, final. A mouse press in each of these states jumps to StateFinal, which snaps the
 * screen to its end result through SetFinalState and may open a tutorial dialog.
 */
using UnityEngine;
using System.Collections.Generic;

public class Evolution2DSceneController : MonoBehaviour
{
	/// <summary>
	/// Stores the inputs in static fields so they outlive the scene load; it must run before this
	/// scene's Start reads them. OnDestroy later clears only the card and the ability, so the other
	/// values remain until the next call.
	/// </summary>
	static public void Setup(UserHorseCard evolutionCard, string beforeImageNameValue, int beforeRarityValue, int beforeTurfStrengthValue, int beforeDartStrengthValue, HorseAbility newAbilityValue, bool isSkip)
	{
		targetCard			= evolutionCard;
		beforeImageName		= beforeImageNameValue;
		beforeRarity		= beforeRarityValue;

		beforeTurfStrength	= beforeTurfStrengthValue;
		beforeDartStrength	= beforeDartStrengthValue;

		newAbility			= newAbilityValue;

		skipFlag			= isSkip;
	}

	// component
	public UISprite							BackLightSprite;
	public HorceCardTexture					HorseCardTexture;
	public CardFrameController				cardFrameController;
	public GameObject						WhiteFrameRoot;
	public GameObject						WhiteFramePrefab;
	public GameObject						RareStarRoot;
	public GameObject						RareStarBeforePrefab;
	public GameObject						RareStarAfterPrefab;
	public GameObject						RareStarFramePrefab;
	public UILabel							HorseNameLabel;
	/// <summary>
	/// Set by SetRarityStarAfter to the frame placed over the last evolved star, and later grown
	/// and faded by FadeInRarityStarFrame.
	/// </summary>
	protected GameObject					RarityStarFrame;
	public HorseStrengthController			horseStrengthController;
	public CommonDialogButtonController		ButtonOK;
	public GameObject						abilityRoot;
	public GameObject						abilityFlashTarget;
	public UIAbility						abilityContext;
	public GameObject						flashPrefab;

	// state
	protected State.StateUpdater<Evolution2DSceneController>			stateUpdater	= new State.StateUpdater<Evolution2DSceneController>();
	/// <summary>
	/// Filled by StartMoveWhiteFrame and emptied by RemoveWhiteFrame; IsEndWhiteFrame polls it.
	/// </summary>
	protected List<EvolutionWhiteFrameMoveController>					whiteFrameList	= new List<EvolutionWhiteFrameMoveController>();
	protected List<GameObject>											RarityStarBeforeList= new List<GameObject>();
	protected List<GameObject>											RarityStarAfterList	= new List<GameObject>();
	/// <summary>
	/// Players are ticked by Update and removed once they have played.
	/// </summary>
	protected List<SEDelayPlayer>										seList				= new List<SEDelayPlayer>();

	// setting
	protected static UserHorseCard	targetCard;
	protected static int			beforeRarity;
	protected static string			beforeImageName;
	protected static int			beforeTurfStrength;
	protected static int			beforeDartStrength;
	protected static HorseAbility	newAbility;

	protected int	afterTurfStrength;
	protected int	afterDartStrength;

	/// <summary>
	/// Scales the fade of the old stars (2 × 0.4 = 0.8 s) and the pauses between strength steps
	/// (0.2 × 0.4 = 0.08 s).
	/// </summary>
	public float	rarityStarSpeedRatio	= 0.4f;
	/// <summary>
	/// Number of white frames that StartMoveWhiteFrame spawns.
	/// </summary>
	public int		whilePlateNum			= 50;
	protected Color valueUpColor			= Color.green;
	protected Color valueDownColor			= Color.red;
	/// <summary>
	/// Forced to true in Start when there is no card, so the sequence starts at StateFinal.
	/// </summary>
	protected static bool	skipFlag		= false;

	/// <summary>
	/// Plays one sound effect after a delay counted down by frame time. A delay of 0 plays on the
	/// first Update, after which IsEnd reports true.
	/// </summary>
	public class SEDelayPlayer
	{
		protected GRSPSoundPlayer.SE	seID;
		protected float					delay;
		protected bool					active;

		public SEDelayPlayer(GRSPSoundPlayer.SE seIDValue, float delayValue)
		{
			seID	= seIDValue;
			delay	= delayValue;
			active	= true;
		}

		public void Update()
		{
			if (active)
			{
				delay -= Time.deltaTime;
				if (delay < 0)
				{
					GRSPSoundPlayer.PlaySE(seID, 100, false);
					active = false;
					Debug.Log("play star se");
				}
			}
		}

		public bool IsEnd(){
			return !active;
		}
	}
		

	/// <summary>
	/// 初期化.
	/// </summary>
	void Awake()
	{
	}
	
	/// <summary>
	/// 初期処理.
	/// </summary>
	protected void Start()
	{
		// The after values come from the card itself, while the before values come from Setup; the
		// strength lerps below run between the two.
		GameUtility.GetHorseStrength(targetCard, out afterTurfStrength, out afterDartStrength);
		// ステータス
		SetActiveStrength(false);

		// OKボタン
		SetActiveButtonOK(false);

		// アビリティ
		SetActiveAbilityRoot(false);

		// 合成前のもの
		SetTurfStrength(beforeTurfStrength);
		// The panel is still hidden here, so it will first appear with the old values when
		// StateAppearStrengthAndAbility shows it.
		SetDartStrength(beforeDartStrength);

		Debug.Log ("turf:" + beforeTurfStrength + "->" + afterTurfStrength + " dart:" + beforeDartStrength + "->" + afterDartStrength);

		if (targetCard != null)
		{
			string horseName	= HorseTable.GetHorseName(targetCard.HorseDataTableID);
			SetHorseInfo(horseName, beforeRarity, beforeImageName);
			// Both star rows are built up front under the same root. The old row is faded out and
			// the new one faded in by later states.
			SetRarityStarAfter(GetTargetRarity());
		}
		else
		{
			Debug.LogWarning("invalid card info");
			// With no card there is nothing to animate, so the sequence goes straight to the final
			// state.
			skipFlag = true;
		}
		if (!skipFlag)
		{
			stateUpdater.initialize(new StateShowCard());
		}
		else
		{
			stateUpdater.initialize(new StateFinal());
		}
	}
	
	/// <summary>
	/// 更新.
	/// </summary>
	protected void Update()
	{
		stateUpdater.update(this);

		// Finished players are removed in place; the i-- keeps the entry that shifts into slot i
		// from being skipped. Null entries stay in the list.
		for (int i = 0; i < seList.Count; i++)
		{
			SEDelayPlayer se = seList[i];
			if (se != null)
			{
				se.Update();
				if (se.IsEnd())
				{
					seList.RemoveAt(i);
					i--;
				}
			}
		}
	}

	/// <summary>
	/// Clears the static card and ability references when the scene goes away.
	/// </summary>
	protected void OnDestroy()
	{
		targetCard		= null;
		newAbility		= null;
	}

	public void AddDelaySE(SEDelayPlayer sePlayer)
	{
		seList.Add(sePlayer);
	}

	/// <summary>
	/// Falls back to rarity 1 with no card, which also sets the flash sound and the star count.
	/// </summary>
	public int GetTargetRarity()
	{
		return targetCard == null ? 1 : targetCard.Rera;
	}

	public string GetTargetImageName()
	{
		return targetCard == null ? string.Empty : targetCard.ImageFileNo;
	}

	/// <summary>
	/// The first call adds a TweenScale that grows the light's height from 0 to 365 at a width of
	/// 780 over 0.6 s. Later calls reset and replay whatever tween is already on the sprite.
	/// </summary>
	public void StartAppearBackLight()
	{
		if (BackLightSprite != null)
		{
			TweenScale tween = BackLightSprite.GetComponent<TweenScale>();
			if (tween == null)
			{
				tween = BackLightSprite.gameObject.AddComponent<TweenScale>();
				tween.duration	= 0.6f;
				tween.from		= new Vector3(780, 0f, 1f);
				tween.to		= new Vector3(780, 365f, 1f);
				tween.Play(true);
			}
			else
			{
				tween.Reset();
				tween.Play(true);
			}
		}
	}
	/// <summary>
	/// Shows the pre-evolution image, frame rarity and name, and builds the row of old stars.
	/// </summary>
	public void SetHorseInfo(string horseName, int rarity, string imageNo)
	{
		if (HorseCardTexture != null)
		{
			// 馬画像
			HorceCardTexture.SetSpriteCardImage(
				HorseCardTexture.GetComponent<UITexture>(),
				imageNo,
				1,
				-1.0f,
				-1.0f,
				false
				);
		}
		if (cardFrameController != null)
		{
			cardFrameController.SetRarity(rarity);
		}

		if (HorseNameLabel != null)
		{
			HorseNameLabel.text = horseName;
		}

		if (RareStarRoot != null)
		{
			Vector3 tmpVec			= Vector3.zero;
			const float starSize	= 64;
			const float starOffset	= 16;
			// Centres the row on the root with an 80-unit pitch (64 + 16). For rarity 3, a = 1 and
			// c = -80, giving x = -80, 0, 80. For rarity 4, c = -120, giving -120, -40, 40, 120. A
			// rarity of 0 or less makes no stars.
			float a					= (rarity - 1) / 2.0f;
			float c					= (starSize * a + starOffset * a) * -1;

			for (int i = 0; i < rarity; i++)
			{
				GameObject obj = GameObjectUtility.Instantiate(RareStarBeforePrefab);
				if (obj != null)
				{
					obj.gameObject.transform.parent = RareStarRoot.transform;
					tmpVec.Set(c + (starSize + starOffset) * i, tmpVec.y, tmpVec.z);
					obj.gameObject.transform.localPosition = tmpVec;
					obj.gameObject.transform.localScale = new Vector3(64.0f, 63.0f, 1.0f);
					RarityStarBeforeList.Add(obj);
				}
			}
		}
	}

	/// <summary>
	/// Uses the same centred layout as SetHorseInfo, so each new star lands on the old star it
	/// replaces.
	/// </summary>
	public void SetRarityStarAfter(int rarity)
	{
		if (RareStarRoot != null)
		{
			Vector3 tmpVec			= Vector3.zero;
			const float starSize	= 64;
			const float starOffset	= 16;
			float a					= (rarity - 1) / 2.0f;
			float c					= (starSize * a + starOffset * a) * -1;

			for (int i = 0; i < rarity; i++)
			{
				GameObject obj = GameObjectUtility.Instantiate(RareStarAfterPrefab);
				if (obj != null)
				{
					obj.gameObject.transform.parent = RareStarRoot.transform;
					tmpVec.Set(c + (starSize + starOffset) * i, tmpVec.y, tmpVec.z);
					obj.gameObject.transform.localPosition = tmpVec;
					obj.gameObject.transform.localScale = new Vector3(64.0f, 63.0f, 1.0f);
					RarityStarAfterList.Add(obj);
				}
				// A frame object is placed only on the last star; it is the one
				// FadeInRarityStarFrame animates.
				if (i == rarity - 1)
				{
					GameObject frameObj = GameObjectUtility.Instantiate(RareStarFramePrefab);
					if (frameObj != null)
					{
						frameObj.gameObject.transform.parent = RareStarRoot.transform;
						tmpVec.Set(c + (starSize + starOffset) * i, tmpVec.y, tmpVec.z);
						frameObj.gameObject.transform.localPosition = tmpVec;
						frameObj.gameObject.transform.localScale = new Vector3(64.0f, 63.0f, 1.0f);
						RarityStarFrame = frameObj;
					}
				}
			}
		}
	}

	/// <summary>
	/// Spawns the white frames, each starting at a random offset and handed the card's position and
	/// the other motion values through Initialize.
	/// </summary>
	public void StartMoveWhiteFrame()
	{
		Vector3 orgVec = HorseCardTexture == null ? Vector3.zero : HorseCardTexture.gameObject.transform.localPosition;

		int maxNum = whilePlateNum;
		for (int i = 0; i < maxNum; i++)
		{
			UISprite sprite = GameObjectUtility.InstantiateWithComponent<UISprite>(WhiteFramePrefab);
			if (sprite != null)
			{
				sprite.gameObject.transform.parent = WhiteFrameRoot == null ? null : WhiteFrameRoot.transform;

				EvolutionWhiteFrameMoveController moveController = sprite.GetComponent<EvolutionWhiteFrameMoveController>();
				if (moveController == null)
				{
					moveController = sprite.gameObject.AddComponent<EvolutionWhiteFrameMoveController>();
					if (moveController == null)
					{
						// If no move controller can be obtained, this frame is left out of
						// whiteFrameList.
						continue;
					}
					moveController.TargetSprite = sprite;
				}

				Vector3 tmpPos = Vector3.zero;
				tmpPos.x = Random.Range(300f, 500f);
                if (i % 4 / 2 > 0)
                {
                    tmpPos.x *= -1f;
                }
				tmpPos.y = Random.Range(100f, 400f);
                if (i % 4 % 2 > 0)
                {
                    tmpPos.y *= -1f;
                }

				moveController.Initialize(tmpPos, orgVec, new Vector3(340,240,1f), Random.Range(2f, 4f), 0f, 0.2f, 0.8f, Random.Range(0f, 0.8f));
				whiteFrameList.Add(moveController);
			}
		}
	}

	/// <summary>
	/// Re-initialises every tracked frame with both start and target at the card position and a
	/// shorter random delay.
	/// </summary>
	public void StartFadeoutWhiteFrame()
	{
		Vector3 orgVec = HorseCardTexture == null ? Vector3.zero : HorseCardTexture.gameObject.transform.localPosition;
		for (int i = 0; i < whiteFrameList.Count; i++)
		{
			EvolutionWhiteFrameMoveController moveController = whiteFrameList[i];
			moveController.Initialize(orgVec, orgVec, new Vector3(330,200,1f), 1.0f, 0.2f, 0f, 1f, Random.Range(0f, 0.5f));
		}
	}

	/// <summary>
	/// After this the list is empty, so IsEndWhiteFrame returns true.
	/// </summary>
	public void RemoveWhiteFrame()
	{
		for (int i = 0; i < whiteFrameList.Count; i++)
		{
			GameObject.DestroyObject(whiteFrameList[i].gameObject);
		}
		whiteFrameList.Clear();
	}

	/// <summary>
	/// True when every frame reports IsEnd, and also when the list is empty, for example with
	/// whilePlateNum at 0.
	/// </summary>
	public bool IsEndWhiteFrame()
	{
		bool ret = true;

		for (int i = 0; i < whiteFrameList.Count; i++)
		{
			if (!whiteFrameList[i].IsEnd())
			{
				ret = false;
				break;
			}
		}

		return ret;
	}

	public void FadeRarityStarBefore(float fromValue, float toValue, float duration, float delayOffset)
	{
		FadeRarityStar(RarityStarBeforeList, fromValue, toValue, duration, delayOffset);
	}
	public void FadeRarityStarAfter(float fromValue, float toValue, float duration, float delayOffset)
	{
		FadeRarityStar(RarityStarAfterList, fromValue, toValue, duration, delayOffset);
	}
	/// <summary>
	/// Only writes tween settings onto each star's TweenAlpha and does not call Play. Stars are
	/// staggered by i × delayOffset; with 0.3 they start at 0, 0.3 and 0.6 s. Stars with no
	/// TweenAlpha returned are skipped.
	/// </summary>
	public void FadeRarityStar(List<GameObject> starList, float fromValue, float toValue, float duration, float delayOffset)
	{
		for (int i = 0; i < starList.Count; i++)
		{
			GameObject star			= starList[i];
			TweenAlpha tweenAlpha	= GameObjectUtility.GetComponent<TweenAlpha>(star);
			if (tweenAlpha != null)
			{
				tweenAlpha.from		= fromValue;
				tweenAlpha.to		= toValue;
				tweenAlpha.duration	= duration;
				tweenAlpha.delay	= i * delayOffset;
			}
		}
	}

	/// <summary>
	/// Grows the frame from star size to three times that (192 × 189) while fading it from opaque
	/// to clear. Both tweens must exist, or nothing is set.
	/// </summary>
	public void FadeInRarityStarFrame(float duration, float delay)
	{
		TweenScale		scale	= GameObjectUtility.GetComponent<TweenScale>(RarityStarFrame);
		TweenAlpha		alpha	= GameObjectUtility.GetComponent<TweenAlpha>(RarityStarFrame);

		if (scale != null && alpha != null)
		{
			scale.from		= new Vector3(64f, 63f, 1f);
			scale.to		= scale.from * 3.0f;
			scale.duration	= duration;
			scale.delay		= delay;
			alpha.from		= 1.0f;
			alpha.to		= 0.0f;
			alpha.duration	= duration;
			alpha.delay		= delay;
		}
	}

	/// <summary>
	/// Swaps the card image and frame to the evolved card's values.
	/// </summary>
	public void ChangeHorseCardTexture()
	{
		if (HorseCardTexture != null)
		{
			HorceCardTexture.SetSpriteCardImage(
				HorseCardTexture.GetComponent<UITexture>(), 
				GetTargetImageName(), 
				1,
				-1f,
				-1f,
				false
				);
		}
		if (cardFrameController != null)
		{
			cardFrameController.SetRarity(GetTargetRarity());
		}
	}
	public void SetActiveStrength(bool show)
	{
		if(horseStrengthController!=null)
		{
			horseStrengthController.gameObject.SetActive(show);
		}		
	}
	public void SetActiveButtonOK(bool show)
	{
		if (ButtonOK != null)
		{
			ButtonOK.gameObject.SetActive(show);
		}		
	}
	public void AppearAbilityFrame()
	{
	}
	public void SetTurfStrength(int turf)
	{
		if (horseStrengthController != null)
		{
			horseStrengthController.SetTurfValue(turf);
		}
	}
	public void SetDartStrength(int dart)
	{
		if (horseStrengthController != null)
		{
			horseStrengthController.SetDartValue(dart);
		}
	}

	public void SetTurfStrengthColor(Color turf)
	{
		if (horseStrengthController != null)		horseStrengthController.SetTurfValueColor(turf);
	}

	public void SetDartStrengthColor(Color dart)
	{
		if (horseStrengthController != null) horseStrengthController.SetDartValueColor(dart);
	}

	/// <summary>
	/// Lerps with the ratio clamped to 0–1 and truncates to int. For before 100, after 150 and
	/// ratio 0.5, the value is 125, which is green. For before 150 and after 100, it is 125, which
	/// is red. When the value equals the before value, the colour is left as it was.
	/// </summary>
	public void UpdateTurfStrengthByRatio(float ratio, bool changeColor)
	{
		int value = (int)Mathf.Lerp(beforeTurfStrength, afterTurfStrength, Mathf.Clamp01(ratio));
		SetTurfStrength(value);

		if (changeColor)
		{
			if (beforeTurfStrength > value)
			{
				SetTurfStrengthColor(valueDownColor);
			}
			else if (beforeTurfStrength < value)
			{
				SetTurfStrengthColor(valueUpColor);
			}
		}
	}
	public void UpdateDartStrengthByRatio(float ratio, bool changeColor)
	{
		int value = (int)Mathf.Lerp(beforeDartStrength, afterDartStrength, Mathf.Clamp01(ratio));
		SetDartStrength(value);

		if (changeColor)
		{
			if (beforeDartStrength > value)
			{
				SetDartStrengthColor(valueDownColor);
			}
			else if (beforeDartStrength < value)
			{
				SetDartStrengthColor(valueUpColor);
			}
		}
	}
	public void SetActiveAbilityRoot(bool show)
	{
		if (abilityRoot != null)
		{
			abilityRoot.SetActive(show);
		}
		
	}
	public void SetActiveAbilityContext(bool show)
	{
		if (abilityContext != null)
		{
			abilityContext.gameObject.SetActive(show);
		}
	}
	/// <summary>
	/// Places a looping flash at the card frame's position and picks the sound by rarity: 1–2
	/// normal, 3–4 rare, and any other value, including 0 or 5 and above, very rare.
	/// </summary>
	public void StartCardFlash()
	{
		if (flashPrefab != null)
		{
			CardFlashController obj = GameObjectUtility.InstantiateWithComponent<CardFlashController>(flashPrefab);
			if (obj != null)
			{
				obj.gameObject.transform.parent = WhiteFrameRoot.transform;
				obj.gameObject.transform.localPosition = this.cardFrameController.gameObject.transform.localPosition;
				obj.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				obj.TargetScaleObject = cardFrameController.GetCardFrameObject();
				obj.Loop			= true;
				obj.reCalc			= true;
				obj.SetFlashTypeByRarity(GetTargetRarity());
				obj.StartAnimation();

				switch (GetTargetRarity())
				{
					case 1:
					case 2:
						GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_GET_CARD_B_NORMAL, 100, false);
						break;
					case 3:
					case 4:
						GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_GET_CARD_B_RARE, 100, false);
						break;
					default:
						GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_GET_CARD_B_VERYRARE, 100, false);
						break;
				}
			}
		}
	}

	/// <summary>
	/// The flash is parented under abilityRoot at a fixed offset, so abilityRoot must be set when
	/// flashPrefab is.
	/// </summary>
	public void StartAbilityFlash()
	{
		if (flashPrefab != null)
		{
			CardFlashController obj = GameObjectUtility.InstantiateWithComponent<CardFlashController>(flashPrefab);
			if (obj != null)
			{
				obj.gameObject.transform.parent = abilityRoot.transform;
				obj.gameObject.transform.localPosition = new Vector3(0f, 4.0f, -5.0f);
				obj.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				obj.TargetScaleObject = abilityFlashTarget;
				obj.reCalc = true;
				obj.StartAnimation();
			}
		}
	}

	/// <summary>
	/// Shows the new ability and also adds its Id to the card. Nothing happens without both a
	/// context and an ability.
	/// </summary>
	public void OpenAbilityContext()
	{
		if (abilityContext != null && newAbility != null)
		{
			abilityContext.SetAbilityNumber(newAbility.Id);

			if (targetCard != null)
			{
				targetCard.AddAbility(newAbility.Id);
			}
		}
	}

	/// <summary>
	/// Configures the button as a close-type button labelled OK; a null first argument is passed to
	/// Initialize.
	/// </summary>
	public void SetButtonOK()
	{
		if (ButtonOK != null)
		{
			CommonDialogController.DialogButtonOption opt = new CommonDialogController.DialogButtonOption();
			opt.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
			opt.Text = "OK";
			ButtonOK.Initialize(null, opt);
		}
	}

	/// <summary>
	/// Plays the button's sound if it has one, switches to the home BGM, and loads the
	/// HorseInformation scene.
	/// </summary>
	public void Close()
	{
		if (ButtonOK != null)
		{
			GSPButtonSE b = ButtonOK.gameObject.GetComponent<GSPButtonSE>();
			if (b != null)
			{
				b.PlaySE();
			}
		}
		GRSPSoundPlayer.PlayBGM(GRSPSoundPlayer.BGM.GSP_HOME, 100);
		SceneChanger.ChangeScene("HorseInformation");
	}

	/// <summary>
	/// Puts every element in its end state wherever the sequence was cut off. Zero durations make
	/// the star fades target their end values directly, and ratio 1.0 sets the strengths to their
	/// after values with their colours.
	/// </summary>
	public void SetFinalState()
	{
		FadeRarityStarBefore(0, 0, 0, 0);
		FadeRarityStarAfter(1, 1, 0, 0);
		RemoveWhiteFrame();
		UpdateTurfStrengthByRatio(1.0f, true);
		UpdateDartStrengthByRatio(1.0f, true);
		ChangeHorseCardTexture();
		SetActiveStrength(true);
		SetActiveAbilityRoot(true);
		SetActiveAbilityContext(true);
		OpenAbilityContext();
		SetActiveButtonOK(true);
		SetButtonOK();
	}
	/// <summary>
	/// カードを表示する
	/// </summary>
	protected class StateShowCard : State.State<Evolution2DSceneController>
	{
		/// <summary>
		/// Waits 2 s for the back light to appear. The check runs before the increment, so the
		/// switch happens on the first frame after 2 s have passed.
		/// </summary>
		float pastTime;
		public override void enter(Evolution2DSceneController context)
		{
			context.StartAppearBackLight();
			pastTime = 0;
		}

		public override void update(Evolution2DSceneController context)
		{
			if (Input.GetMouseButtonDown(0))
			{
				setNext(new StateFinal());
				return;
			}
			if (pastTime > 2f)
			{
				setNext(new StateShowWhiteFrame());
			}
			pastTime += Time.deltaTime;
		}
	}

	/// <summary>
	/// 白枠表示する
	/// </summary>
	protected class StateShowWhiteFrame : State.State<Evolution2DSceneController>
	{
		/// <summary>
		/// Starts the white frames and fades the old stars out over 2 × rarityStarSpeedRatio
		/// seconds.
		/// </summary>
		public override void enter(Evolution2DSceneController context)
		{
			context.StartMoveWhiteFrame();
			context.FadeRarityStarBefore(1.0f, 0.0f, 2.0f * context.rarityStarSpeedRatio, 0f);

			GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_HORSE_EVOLUTION01, 100, false);

		}

		public override void update(Evolution2DSceneController context)
		{
			if (Input.GetMouseButtonDown(0))
			{
				setNext(new StateFinal());
				return;
			}
			// Once every frame has finished, the card flashes and switches to the evolved image,
			// then a 0.5 s wait leads into StateChangeCard.
			if (context.IsEndWhiteFrame())
			{
				context.StartCardFlash();
				context.RemoveWhiteFrame();
				context.ChangeHorseCardTexture();
				setNext(new State.StateWait<Evolution2DSceneController>(0.5f, new StateChangeCard()));
			}
		}

	}

	/// <summary>
	/// カード切り替え
	/// </summary>
	protected class StateChangeCard : State.State<Evolution2DSceneController>
	{
		/// <summary>
		/// Fades in one new star every 0.3 s, each with its own sound. restTime covers the last
		/// star and its frame: for rarity 3 it is 3 × 0.3 + 0.25 = 1.15 s, while the frame starts
		/// at 0.6 s and runs 0.25 s.
		/// </summary>
		protected float restTime;
		public override void enter(Evolution2DSceneController context)
		{
			int rarity = context.GetTargetRarity();
			const float duration = 0.3f;

			// 星の数だけディレイ付きでSEを流す
			context.FadeRarityStarAfter(0, 1, 0.2f, duration);
			context.FadeInRarityStarFrame(0.25f, duration * (rarity - 1));
			for (int i = 0; i < rarity; i++)
			{
				context.AddDelaySE(new SEDelayPlayer(GRSPSoundPlayer.SE.GSP_HORSE_EVOLUTION02, i * duration));
			}

			restTime = rarity * duration + 0.25f;
		}

		public override void update(Evolution2DSceneController context)
		{
			if (Input.GetMouseButtonDown(0))
			{
				setNext(new StateFinal());
				return;
			}
			if (restTime < 0)
			{
				setNext(new StateAppearStrengthAndAbility(0.5f));
			}
			restTime -= Time.deltaTime;
		}
	}

	/// <summary>
	/// ステータスとアビリティを表示する
	/// </summary>
	protected class StateAppearStrengthAndAbility : State.State<Evolution2DSceneController>
	{
		/// <summary>
		/// Shows the strength panel and ability area but keeps the ability content hidden until
		/// StateUpdateAbility. After restTime it starts the turf count.
		/// </summary>
		protected float restTime;
		public StateAppearStrengthAndAbility(float waitTime)
		{
			restTime = waitTime;
		}

		public override void enter(Evolution2DSceneController context)
		{
			context.SetActiveStrength(true);
			context.SetActiveAbilityRoot(true);
			context.SetActiveAbilityContext(false);
			context.AppearAbilityFrame();
		}

		public override void update(Evolution2DSceneController context)
		{
			if (Input.GetMouseButtonDown(0))
			{
				setNext(new StateFinal());
				return;
			}
			if (restTime < 0)
			{
				setNext(new StateUpdateTurfStrength());
			}
			restTime -= Time.deltaTime;
		}

		public override void exit(Evolution2DSceneController context)
		{
		}
	}

	/// <summary>
	/// ステータス増減（共通）
	/// </summary>
	protected class StateUpdateStrength<Context> : State.State<Context>
	{
		/// <summary>
		/// Shared count-up: ratio = pastTime / 0.3. onUpdate runs before the end check, so the
		/// first frame shows the before value and the last frame shows the full value. The ratio
		/// can exceed 1; the Update*ByRatio methods clamp it.
		/// </summary>
		protected float			pastTime;
		protected float			baseDuration = 0.3f;
		public override void enter(Context context)
		{
			pastTime = 0f;
		}

		public override void update(Context context)
		{
			if (Input.GetMouseButtonDown(0))
			{
				toFinal();
				return;
			}

			float ratio = pastTime / baseDuration;

			onUpdate(context, ratio);

			if (ratio >= 1.0f)
			{
				onNext(context);
			}

			pastTime += Time.deltaTime;
		}

		/// <summary>
		/// Called on a mouse press; subclasses jump to StateFinal.
		/// </summary>
		protected virtual void toFinal()
		{

		}

		protected virtual void onNext(Context context)
		{
			
		}

		protected virtual void onUpdate(Context context, float ratio)
		{
			
		}
	}

	/// <summary>
	/// ターフ増減
	/// </summary>
	protected class StateUpdateTurfStrength : StateUpdateStrength<Evolution2DSceneController>
	{
		/// <summary>
		/// After the turf count, waits 0.2 × rarityStarSpeedRatio seconds before the dart count.
		/// </summary>
		protected override void toFinal()
		{
			setNext(new StateFinal());
		}

		protected override void onNext(Evolution2DSceneController context)
		{
			setNext(new State.StateWait<Evolution2DSceneController>(0.2f * context.rarityStarSpeedRatio, new StateUpdateDartStrength()));
		}

		protected override void onUpdate(Evolution2DSceneController context, float ratio)
		{
			context.UpdateTurfStrengthByRatio(ratio, true);
		}
	}

	/// <summary>
	/// ダート増減
	/// </summary>
	protected class StateUpdateDartStrength : StateUpdateStrength<Evolution2DSceneController>
	{
		/// <summary>
		/// After the dart count, waits the same short pause before the ability step.
		/// </summary>
		protected override void toFinal()
		{
			setNext(new StateFinal());
		}

		protected override void onNext(Evolution2DSceneController context)
		{
			setNext(new State.StateWait<Evolution2DSceneController>(0.2f * context.rarityStarSpeedRatio, new StateUpdateAbility()));
		}

		protected override void onUpdate(Evolution2DSceneController context, float ratio)
		{
			context.UpdateDartStrengthByRatio(ratio, true);
		}
	}

	/// <summary>
	/// アビリティ増加
	/// </summary>
	protected class StateUpdateAbility : State.State<Evolution2DSceneController>
	{
		/// <summary>
		/// Flashes and opens the new ability, then waits 0.8 s before the final state.
		/// </summary>
		protected float waitTime;
		public override void enter(Evolution2DSceneController context)
		{
			context.StartAbilityFlash();
			context.SetActiveAbilityContext(true);
			context.OpenAbilityContext();
			waitTime = 0.8f;
		}

		public override void update(Evolution2DSceneController context)
		{
			if (Input.GetMouseButtonDown(0))
			{
				setNext(new StateFinal());
				return;
			}
			if (waitTime < 0)
			{
				setNext(new StateFinal());
			}
			else
			{
				waitTime -= Time.deltaTime;
			}
		}

		public override void exit(Evolution2DSceneController context)
		{
		}
	}

	/// <summary>
	/// Opens the evolution tutorial dialog. Its close button closes the dialog and marks that
	/// tutorial complete; the state itself does nothing per frame.
	/// </summary>
	protected class StateTutorialMessage : State.State<Evolution2DSceneController>
	{
		static CommonDialogController.DialogButtonOption.NotifyPushButton dv;
		public override void enter(Evolution2DSceneController context)
		{
			CommonDialogController.DialogOption dialogOption = new CommonDialogController.DialogOption();

			CommonDialogController.DialogButtonOption okOption = new CommonDialogController.DialogButtonOption();
			okOption.Text = "閉じる";
			okOption.ButtonImageType = CommonDialogController.DialogButtonOption.ButtonType.CLOSE;
			okOption.OnPushButton += delegate(CommonDialogController target, CommonDialogController.DialogButtonOption opt)
			{
				target.Close();
				TutorialController.SetTutorialCompletion(TutorialController.HORSE_EVOLUTION_2);
				return true;
			};
			dialogOption.ButtonOptionList.Add(okOption);
			CommonObject.OpenTutorialDialog(TutorialController.HORSE_EVOLUTION_2, 0, false, dialogOption);
		}

		public override void update(Evolution2DSceneController context)
		{

		}

		public override void exit(Evolution2DSceneController context)
		{
		}
	}

	/// <summary>
	/// Applies the end screen on entry and then stays idle. It moves to the tutorial dialog only
	/// while that tutorial is still in progress.
	/// </summary>
	protected class StateFinal : State.State<Evolution2DSceneController>
	{
		public override void enter(Evolution2DSceneController context)
		{
			context.SetFinalState();

			if (TutorialController.CheckTutorialProgression(TutorialController.HORSE_EVOLUTION_2))
			{
				setNext(new StateTutorialMessage());
			}
		}

		public override void update(Evolution2DSceneController context)
		{

		}

		public override void exit(Evolution2DSceneController context)
		{
		}
	}
}
