/*
 * Extends RaceText with two optional no-argument callbacks, one for slide-in and one for
 * slide-out, registered through the setters. The private finish methods call whichever callback is
 * set and do nothing when it is null. Start, Update and OnDestroy only forward to the base class.
 */
using UnityEngine;

public class RaceTextSlide : RaceText {
	//スライドイン時のデリゲート
	public delegate void SlideInCallback();
	//スライドアウト時のデリゲート
	public delegate void SlideOutCallback();

	//スライド時の処理
	private SlideInCallback	slideInCallback		= null;
	private SlideOutCallback slideOutCallback	= null;

	//スタート
	private void Start(){
		base.Start();
	}

	//更新
	private void Update(){
		base.Update();

	}


	//デストロイ
	public new void OnDestroy(){
		//親クラスのデストロイを呼ぶ
		base.OnDestroy();
	}

	//スライドイン結果通知
	private void SlideInFinish(){
		if(slideInCallback != null){
			slideInCallback();
		}
	}

	//スライドアウト完了通知
	private void SlideOutFinish(){
		if(slideOutCallback != null){
			slideOutCallback();
		}
	}

	//スライドイン時の通知先を設定
	public void SetSlideInCallback(SlideInCallback func){
		// This replaces any earlier callback, and passing null turns the notice off.
		slideInCallback = func;
	}

	//スライドアウト時の通知先を設定
	public void SetSlideOutCallback(SlideOutCallback func){
		slideOutCallback = func;
	}

}
