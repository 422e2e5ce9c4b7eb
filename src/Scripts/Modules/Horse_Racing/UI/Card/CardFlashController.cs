/*
 * Plays a flash effect over a card, sized to the card and repeated on a timer.
 * SetTargetScaleObject scales this object so that the watched sprite animation, less Padding,
 * covers the target's local scale. StartAnimation starts a wait state through the state updater.
 * When that state is entered, ResetIfNeed resizes if the target changed, restarts the animation
 * and plays particle groups chosen by FirstPlay and the flash type. Update drives the updater each
 * frame. When the animation stops, the end message is sent, then the state either waits
 * IntervalSeconds and starts again, or ends when Loop is false.
 */
using UnityEngine;

public class CardFlashController : MonoBehaviour
{
	//----.----. 新カード表示時のフラッシュ -----.----.----.----.----.----.----.
	//その時のカードの位置サイズを入力し、そのサイズに合わせて最大化させる.
	//アニメーションの終わり次第、SendMessageで終了を送信するようになっている.

	public enum FlashType
	{
		Low,
		Middle,
		High,
	}

	public UISpriteAnimation TargetAnimation; 						//終了を監視するアニメーション
	public ParticleSystem[] TargetLineParticle;						//再生するパーティクル
	public ParticleSystem[] TargetOrbParticle;
	public ParticleSystem[] TargetStarParticle;
	public Vector3 Padding;											//設定したサイズにかけるパディング
	public float IntervalSeconds;									//ループする際のインターバル時間
	public GameObject TargetScaleObject;							//サイズを取得するオブジェクト
	public bool Loop = true;										//falseなら一回だけ
	public bool StartOnAwake;										//StartでStartAnimation
	public bool reCalc;												//サイズの再計算
	public FlashType CardFlashType = FlashType.High;

	public GameObject eventReceiver;
	public string callWhenFinished;									//終了合図を送る先の設定

	public bool FirstPlay;											//カードが生成されて初回の場合はtrue

	protected GameObject localTargetScaleObject;

	protected State.StateUpdater<CardFlashController> updater = new State.StateUpdater<CardFlashController>();

	//ターゲットのスケール取得(reCalcでも呼ばれる)
	public void SetTargetScaleObject(GameObject targetGameObject)
	{
		if(targetGameObject != null && TargetAnimation != null)
		{
			//自身のサイズを取得
			Vector3 myScale = TargetAnimation.gameObject.transform.localScale;

			//ターゲットのサイズを取得し、自身のサイズに設定
			Vector3 targetSacle = targetGameObject.transform.localScale;
			// Each axis divides the target scale by the animation scale less padding, e.g. target
			// x 2, animation x 1.2, padding x 0.2 gives 2 / 1.0 = 2.
			this.gameObject.transform.localScale = new Vector3(targetSacle.x / (myScale.x - Padding.x), targetSacle.y / (myScale.y - Padding.y), targetSacle.z / (myScale.z - Padding.z));

			// ResetIfNeed compares against this to skip resizing while TargetScaleObject is
			// unchanged.
			localTargetScaleObject = targetGameObject;
		}
	}

	//レア度に応じて変更
	public void SetFlashTypeByRarity(int rarity)
	{
		// Rarity 1–2 maps to Low, 3–4 to Middle and 5 or above to High, e.g. rarity 4 gives
		// Middle, which plays only orb particles on later passes.
		if(rarity <= 2)
		{//N,R
			CardFlashType = FlashType.Low;
		}
		else if(rarity <= 4)
		{//SR,URも一旦同様
			CardFlashType = FlashType.Middle;
		}
		else
		{//SSR,Ex
			CardFlashType = FlashType.High;
		}
	}

	//アニメーション再生の開始
	public void StartAnimation()
	{
		// Set before the wait state starts, so its ResetIfNeed plays all three particle groups the
		// first time.
		FirstPlay = true;
		updater.initialize(new StateWaitAnimation());
	}

	//必要があれば再設定(再生開始時、再再生開始時に呼ばれる)
	public void ResetIfNeed()
	{
		//サイズが異なっていれば再設定
		if(localTargetScaleObject != TargetScaleObject)
		{
			SetTargetScaleObject(TargetScaleObject);
		}

		//アニメーションの再設定
		if(TargetAnimation != null)
		{
			TargetAnimation.enabled = true;
			if(TargetAnimation.isPlaying == false)
			{
				// Reset only when stopped, so an animation still running is not cut short.
				TargetAnimation.Reset();
			}
		}

		if(FirstPlay)
		{//初期生成は必ずすべて再生
			PlayParticle(TargetLineParticle);
			PlayParticle(TargetOrbParticle);
			PlayParticle(TargetStarParticle);
		}
		else
		{
			// Low has no case, so later passes of a Low flash play no particles; line particles
			// play only on the first pass.
			switch(CardFlashType)
			{
				case FlashType.Middle:
					PlayParticle(TargetOrbParticle);
					break;
				case FlashType.High:
					PlayParticle(TargetOrbParticle);
					PlayParticle(TargetStarParticle);
					break;
			}
		}

		// Cleared so every later loop pass uses the rarity-based choice.
		FirstPlay = false;
	}

	//アニメーションが終了しているか判定
	public bool IsEndAnimation()
	{
		if(TargetAnimation != null)
		{
			return (TargetAnimation.isPlaying == false);
		}

		// With no animation the state treats it as finished, so the end message is sent on the
		// next update.
		return true;
	}

	//ループ判定
	public bool IsLoop()
	{
		return Loop;
	}

	//終了通知を送る
	public void CallEndMethod()
	{
		if(string.IsNullOrEmpty(callWhenFinished) == false && eventReceiver != null)
		{
			eventReceiver.SendMessage(callWhenFinished);
		}
	}

	//パーティクル再生
	protected void PlayParticle(ParticleSystem[] targetParticles)
	{
		if(targetParticles != null)
		{//互換性のため、親以下で再生
			for(int i = 0; i < targetParticles.Length; i++)
			{
				if(targetParticles[i] != null)
				{
					// Play(true) also plays the child particle systems.
					targetParticles[i].Play(true);
				}
			}
		}
	}

	//パーティクル停止
	protected void StopParticle(ParticleSystem[] targetParticles)
	{
		if(targetParticles != null)
		{
			for(int i = 0; i < targetParticles.Length; i++)
			{
				if(targetParticles[i] != null)
				{
					targetParticles[i].Stop();
				}
			}
		}
	}

	//自動スタートの場合の設定と、手動スタートの場合の開始切り替え
	void Start ()
	{
		if(StartOnAwake)
		{
			StartAnimation();
		}
		else if(TargetAnimation != null)
		{
			// Kept disabled until StartAnimation, whose ResetIfNeed enables it again.
			TargetAnimation.enabled = false;
		}
	}
	
	void Update()
	{
		updater.update(this);

		//目標サイズ再計算
		if(reCalc)
		{
			// One-shot request: it runs after the state update of the same frame and then clears
			// itself.
			SetTargetScaleObject(TargetScaleObject);
			reCalc = false;
		}
	}

	//アニメーションが終了するまで待つ
	protected class StateWaitAnimation : State.State<CardFlashController>
	{
		public override void enter(CardFlashController context)
		{
			context.ResetIfNeed();
		}
		
		public override void update(CardFlashController context)
		{
			if(context.IsEndAnimation())
			{
				// The end message is sent on every pass, looping or not.
				context.CallEndMethod();

				if(context.IsLoop())
				{//ループ
					// The new StateWaitAnimation runs ResetIfNeed again on entry once the interval
					// has passed.
					this.setNext(new State.StateWait<CardFlashController>(context.IntervalSeconds, new StateWaitAnimation()));
					return;
				}
				//終了
				this.setNext(null);
			}
		}
	}
}
