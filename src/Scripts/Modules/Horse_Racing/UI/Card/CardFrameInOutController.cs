/*
 * Slides a card along x while interpolating the card image alpha, white panel alpha, drop-card
 * alpha and card scale. Each Go method sets source and target values, places the card at the
 * source and calls SetTarget. Update then waits waitwhiteTime, then waitingTime, then calls Move
 * with pastTime / duration. At ratio 1, Move clears isMoving and invokes onEnd. The
 * first-appearance chain runs as follows: GoFromRightToCenterOnFirst slides the drop card in.
 * OnFirstEnd waits 0.2 s, scales the card from 0.2 to 1, fades the image in, spawns a flash and
 * plays sounds. OnEndScale then shows the New mark. OnFirstEnd uses the frame created by
 * SetHorseRarity.
 */
using UnityEngine;

public class CardFrameInOutController : MonoBehaviour
{
	//.-.-.-.-.-.--.-.-.-.-.-.--.-.-.-.-.-.--.-.-.-.-.-.-
	// カード表示、消去、演出担当

	//演出情報
	public UISprite dropCard;
	public UITexture targetTexture;
	public UISprite newMark;
	public GameObject cardParent;
	public UISprite whiteTexture;

	//参照情報
	public GameObject flashPrefab;
	public GameObject cardFramePrefab;

	/// <summary>
	/// Created on the first SetHorseRarity call from cardFramePrefab and reused afterwards.
	/// </summary>
	protected CardFrameController cardFrameObject;

	//位置情報
	public float leftX = -640f;
	public float rightX = 640f;

	//移動情報
	public float duration = 0.15f;

	protected float sourcePosition;
	protected float targetPosition;
	protected float sourceAlpha;
	protected float targetAlpha;

	//ドロップカードのアルファ
	protected float sourceDropCardAlpha;
	protected float targetDropCardAlpha;

	protected float sourceCardScale;
	protected float targetCardScale;
	protected float sourceWhiteAlpha;			//白パネルのアルファ
	protected float targetWhiteAlpha;

	//時間
	protected float pastTime;
	protected float waitingTime;
	/// <summary>
	/// A value above 0 holds the move before waitingTime is checked; it becomes -1 when that wait
	/// ends.
	/// </summary>
	protected float waitwhiteTime;

	//移動中かどうか
	protected bool isMoving;

	protected bool isNew;
	protected int targetRarity;

	protected delegate void OnEndMethod();
	/// <summary>
	/// Invoked once when a move reaches ratio 1; the first-appearance callbacks replace it to chain
	/// the next phase.
	/// </summary>
	protected OnEndMethod onEnd;

	//移動中か取得
	public bool IsMoving()
	{
		return isMoving;
	}

	public void ForceEnd()
	{
		// Move(1) runs onEnd. If onEnd is OnFirstEnd, it calls SetTarget again, so the loop also
		// finishes the scale phase and then runs OnEndScale.
		while(isMoving)
		{
			Move(1.0f);
		}

		if(targetTexture != null)
		{//実際の絵柄
			targetTexture.gameObject.SetActive(true);
		}

		//カード拡大解除
		waitingTime = 0.0f;
		// Clears the delay OnFirstEnd scheduled, so no wait is left over.
		waitwhiteTime = 0.0f;
	}

	//New表示
	public void SetNewMark(bool valid)
	{
		// Kept so that OnEndScale can show the mark after the scale phase.
		isNew = valid;

		if(newMark != null)
		{
			newMark.gameObject.SetActive(isNew);
		}
	}

	public void SetHorseTexture(string textureName)
	{
		if(targetTexture != null)
		{
			// The static setter is used only when the texture object carries this loader
			// component.
			HorceCardTexture loader = targetTexture.GetComponent<HorceCardTexture>();
			if(loader != null)
			{
				HorceCardTexture.SetSpriteCardImage(targetTexture, textureName);
			}
		}
	}

	public void SetHorseTexture(Texture texture)
	{
		if(targetTexture != null)
		{
			targetTexture.mainTexture = texture;
		}
	}

	//--.--.--.--.--.--.--.--.--.--.--.--.--.--.--.--.--
	//カード　レアリティごとに色を変える
	public void SetHorseRarity(int rarity, int usefulness)
	{
		targetRarity = rarity;

		if(cardFrameObject == null && cardFramePrefab != null)
		{
			cardFrameObject = GameObjectUtility.InstantiateWithComponent<CardFrameController>(cardFramePrefab);

			// Parented under cardParent when one is set, so SetCardScale scales the frame with the
			// card; z -1 puts it in front.
			cardFrameObject.gameObject.transform.parent = ((cardParent == null) ? this.transform : cardParent.transform);
			cardFrameObject.gameObject.transform.localPosition = new Vector3(0.0f,0.0f,-1.0f);
			cardFrameObject.gameObject.transform.localScale = Vector3.one;
		}

		if(cardFrameObject != null)
		{
			cardFrameObject.SetRarity(rarity);
		}

		//ドロップカード
		if(dropCard != null)
		{
			dropCard.spriteName = GameUtility.GetDropCardTextureName(rarity, usefulness);
		}
	}

	//カードフレームの表示オンオフ
	public void SetVisibleFrame(bool visible)
	{
		if(cardFrameObject != null)
		{
			cardFrameObject.gameObject.SetActive(visible);
		}
	}

	//--.--.--.--.--.--.--.--.--.--.--.--.--.--.--.--.--
	//画面の外右から移動してくる動き
	public void GoFromRightToCenterOnFirst()
	{
		//位置
		sourcePosition = rightX;

		//アルファ値
		sourceAlpha = 0.0f;
		// In this phase only the position changes: image alpha and card scale stay 0 while the
		// drop card stays fully visible.
		targetAlpha = 0.0f;
		sourceWhiteAlpha = 0.0f;
		targetWhiteAlpha = 0.0f;

		sourceDropCardAlpha = 1.0f;
		targetDropCardAlpha = 1.0f;

		sourceCardScale = 0.0f;
		targetCardScale = 0.0f;

		SetPosition(sourcePosition);
		SetTarget(0.0f);

		if(targetTexture != null)
		{//切り替え前は非表示に
			targetTexture.gameObject.SetActive(false);
		}

		if(newMark != null)
		{//New非表示
			newMark.gameObject.SetActive(false);
		}

		if(dropCard != null)
		{//ドロップカード表示
			dropCard.gameObject.SetActive(true);
		}

		GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_GET_CARD_A);

		this.onEnd = OnFirstEnd;
	}

	protected void OnFirstEnd()
	{
		//合わせて白い板消す
		waitwhiteTime = 0.0f;
		// Delays the scale-up by 0.2 s after the slide; a waitwhiteTime of 0 skips the white-panel
		// wait.
		waitingTime = 0.20f;

		// Restored because GoFromCenterToLeft sets 0.40, and duration keeps its last value.
		duration = 0.15f;

		// Source and target are both 0, so the card stays centred while it scales.
		sourcePosition = 0.0f;

		//アルファ値
		sourceAlpha = 0.0f;
		targetAlpha = 1.0f;
		sourceWhiteAlpha = 0.0f;
		targetWhiteAlpha = 0.0f;

		sourceDropCardAlpha = 1.0f;
		targetDropCardAlpha = 0.0f;

		sourceCardScale = 0.2f;
		targetCardScale = 1.0f;

		SetTarget(0.0f);
		if(targetTexture != null)
		{//表示
			targetTexture.gameObject.SetActive(true);
		}

		AppearFlash(cardFrameObject.GetCardFrameObject(), true);

		if(targetRarity >= 5)
		{
			GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_GET_CARD_B_VERYRARE);
		}

		// The checks are independent: rarity 5 plays the very-rare and the rare sounds, 3 plays
		// only the rare sound and 2 plays the normal sound.
		if(targetRarity >= 3)
		{
			GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_GET_CARD_B_RARE);
		}
		else
		{
			GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_GET_CARD_B_NORMAL);
		}

		this.onEnd = OnEndScale;
	}

	protected void OnEndScale()
	{
		if(newMark != null && isNew)
		{//表示
			newMark.gameObject.SetActive(true);
		}
	}

	//画面の中央から左に移動していく動き
	public void GoFromCenterToLeft()
	{
		// The value persists, so later GoFromCenterToRight, GoFromLeftToCenter and
		// GoFromRightToCenter calls also take 0.40 s until OnFirstEnd sets it back.
		duration = 0.40f;

		sourcePosition = 0.0f;
		sourceAlpha = 1.0f;
		targetAlpha = 0.0f;
		sourceWhiteAlpha = 0.0f;
		targetWhiteAlpha = 0.0f;

		sourceDropCardAlpha = 0.0f;
		targetDropCardAlpha = 0.0f;

		sourceCardScale = 1.0f;
		targetCardScale = 1.0f;

		SetPosition(sourcePosition);
		SetTarget(leftX);

		this.onEnd = null;
	}

	//画面の中央から右に移動していく動き
	public void GoFromCenterToRight()
	{
		sourcePosition = 0.0f;
		sourceAlpha = 1.0f;
		targetAlpha = 0.0f;
		sourceWhiteAlpha = 0.0f;
		targetWhiteAlpha = 0.0f;

		sourceDropCardAlpha = 0.0f;
		targetDropCardAlpha = 0.0f;

		sourceCardScale = 1.0f;
		targetCardScale = 1.0f;

		SetPosition(sourcePosition);
		SetTarget(rightX);

		this.onEnd = null;
	}

	//画面の左から移動してくる動き
	public void GoFromLeftToCenter()
	{
		sourcePosition = leftX;
		sourceAlpha = 0.0f;
		targetAlpha = 1.0f;
		sourceWhiteAlpha = 0.0f;
		targetWhiteAlpha = 0.0f;

		sourceDropCardAlpha = 0.0f;
		targetDropCardAlpha = 0.0f;

		sourceCardScale = 1.0f;
		targetCardScale = 1.0f;

		SetPosition(sourcePosition);
		SetTarget(0.0f);

		this.onEnd = null;
	}

	//画面の外右から移動してくる動き
	public void GoFromRightToCenter()
	{
		sourcePosition = rightX;
		sourceAlpha = 0.0f;
		targetAlpha = 1.0f;
		sourceWhiteAlpha = 0.0f;
		targetWhiteAlpha = 0.0f;

		sourceDropCardAlpha = 0.0f;
		targetDropCardAlpha = 0.0f;

		sourceCardScale = 1.0f;
		targetCardScale = 1.0f;

		SetPosition(sourcePosition);
		SetTarget(0.0f);

		this.onEnd = null;
	}

	//--.--.--.--.--.--.--.--.--.--.--.--.--.--.--.--.--
	//目標設定
	protected void SetTarget(float targetX)
	{
		// Resetting pastTime restarts the timeline at ratio 0.
		isMoving = true;
		targetPosition = targetX;
		pastTime = 0.0f;
	}

	//x座標のみ変更
	protected void SetPosition(float targetX)
	{
		Vector3 pos = this.transform.localPosition;
		pos.Set(targetX, pos.y, pos.z);

		this.transform.localPosition = pos;
	}

	// アルファ値変更
	protected void SetAlpha(float alpha)
	{
		//画像
		if(targetTexture != null)
		{
			targetTexture.alpha = alpha;
		}

		//new
		if(newMark != null)
		{
			newMark.alpha = alpha;
		}
	}

	// 白いの
	protected void SetWhiteAlpha(float alpha)
	{
		//画像
		if(whiteTexture != null)
		{
			whiteTexture.alpha = alpha;
		}
	}

	//ドロップカード
	protected void SetDropCardAlpha(float alpha)
	{
		if(dropCard != null)
		{
			dropCard.alpha = alpha;
		}
	}

	protected void SetCardScale(float scale)
	{
		if(cardParent != null)
		{
			Vector3 scalePopVec = cardParent.transform.localScale;
			scalePopVec.Set(scale, scale, scale);
			cardParent.transform.localScale = scalePopVec;
		}
	}

	//フラッシュ生成
	protected void AppearFlash(GameObject targetObject, bool loop)
	{
		if(flashPrefab != null)
		{
			CardFlashController flashObject = GameObjectUtility.InstantiateWithComponent<CardFlashController>(flashPrefab);
			if(flashObject != null)
			{
				// Read before reparenting and restored after, because assigning a parent adjusts
				// local values to keep the world transform.
				Vector3 scale = flashObject.gameObject.transform.localScale;		//プレハブにすると、なぜかzが0になる不具合

				//親、座標指定
				flashObject.gameObject.transform.parent = cardParent.transform;
				flashObject.gameObject.transform.localPosition = new Vector3(0.0f,0.0f,-2.0f);
				flashObject.gameObject.transform.localScale = scale;

				flashObject.TargetScaleObject = targetObject;
				flashObject.Loop = loop;

				// On its next Update the flash sizes itself to the frame object set just above.
				flashObject.reCalc = true;
				flashObject.SetFlashTypeByRarity(targetRarity);

				flashObject.StartAnimation();

				//文字前面に表示したいので、depth変更
				UISprite sprite = flashObject.gameObject.GetComponent<UISprite>();
				if(sprite != null)
				{
					// Depth 25 draws the flash over text.
					sprite.depth = 25;
				}
			}
		}
	}

	//指定割合で移動させる処理
	protected void Move(float ratio)
	{
		//位置
		SetPosition(Mathf.Lerp(sourcePosition, targetPosition, ratio));

		//アルファ値
		SetAlpha(Mathf.Lerp(sourceAlpha, targetAlpha, ratio));

		//白いの
		SetWhiteAlpha(Mathf.Lerp(sourceWhiteAlpha, targetWhiteAlpha, Mathf.Clamp01(ratio * ratio * ratio)));

		//ドロップカードのアルファ値
		SetDropCardAlpha(Mathf.Lerp(sourceDropCardAlpha, targetDropCardAlpha, ratio));

		//カードの大きさ
		SetCardScale(Mathf.Lerp(sourceCardScale, targetCardScale, ratio));

		// Time advances after the values are applied, so the first frame shows ratio 0. White
		// alpha eases by ratio cubed, e.g. ratio 0.5 gives 0.125.
		pastTime += Time.deltaTime;

		if(ratio >= 1.0f)
		{//移動終了
			isMoving = false;

			//終了メソッド
			if(onEnd != null)
			{
				// The callback may start a new move, which sets isMoving again.
				this.onEnd();
			}
		}
	}

	void Start ()
	{
	}

	void Update ()
	{
		if(isMoving)
		{//移動中
			// First wait phase; setting it to -1 when it ends lets the next frames fall through to
			// waitingTime.
			if(waitwhiteTime > 0.0f)
			{//拡大待ち
				if(waitwhiteTime < pastTime)
				{//終了
					pastTime = 0.0f;
					waitwhiteTime = -1.0f;
				}
				else
				{
					pastTime += Time.deltaTime;
				}
			}
			else if(waitingTime > 0.0f)
			{//拡大待ち
				if(waitingTime < pastTime)
				{//終了
					pastTime = 0.0f;
					waitingTime = 0.0f;
				}
				else
				{
					pastTime += Time.deltaTime;
				}
			}
			else
			{//移動中
				// E.g. duration 0.15 and pastTime 0.075 give ratio 0.5; the clamp makes the last
				// call use exactly 1.
				float ratio = Mathf.Clamp01(pastTime / duration);
				Move(ratio);
			}
		}
	}
}
