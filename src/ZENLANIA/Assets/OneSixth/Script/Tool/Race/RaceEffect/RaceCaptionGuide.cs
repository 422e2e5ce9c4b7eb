/*
 * Cycles through a set of guide objects, showing one at a time. Start wraps each root in a
 * TweenObject that collects its tweens, hides every root, shows the one at refIndex (0 at first)
 * and disables the component. Each RootFinish call hides the current root, moves to the next one
 * with wrap-around, shows it and restarts its tweens, with alpha starting from zero.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 * @file	RaceCaptionGuide.cs
 * @brief	レースUI操作ガイド
 */
public class RaceCaptionGuide : MonoBehaviour
{
	// Prefabを名前解決して取得してくるパス
	private const string PREFAB_PATH = "Prefab/RaceUI/RaceCaptionGuide";

    public GameObject[] rootObject;			//	ルート配列
	private TweenObject[] tweenObject;		// Tweenオブジェクト
	/// <summary>
	/// Index of the visible root, kept below rootObject.Length by the modulo in RootFinish.
	/// </summary>
	private int refIndex;					// 現在のインデックス

    void Start()
	{
        // ルートがNULLじゃない
        if(rootObject != null)
		{
			// Tweenオブジェクトを作る
			tweenObject = new TweenObject[rootObject.Length];
			// Each TweenObject is built before its root is deactivated, so
			// GetComponentsInChildren, which skips inactive objects by default, can still find the
			// tweens.
			for(int i=0; i<rootObject.Length; ++i)
			{
				// Tweenオブジェクトを作る
				tweenObject[i] = new TweenObject(rootObject[i]);
				rootObject[i].SetActive(false);
			}

			// 初回をアクティブ状態にする
			rootObject[refIndex].SetActive(true);
		}

		// Disabling stops frame callbacks, so roots switch only through RootFinish.
		this.enabled = false;
	}

	/*---------------------------------------------------------------------------*/
	/*                     TweenObject
	/*---------------------------------------------------------------------------*/
	private class TweenObject
	{
		/// <summary>
		/// Tweens on the root and its children, gathered once in the constructor and replayed by
		/// Reset.
		/// </summary>
		private GameObject	rootObject;		//	RaceCaptionGuide用リソースの大本
		private List<TweenPosition> posList = new List<TweenPosition>();
		private List<TweenRotation> rotList = new List<TweenRotation>();
		private List<TweenAlpha> alphaList = new List<TweenAlpha>();

		/*---------------------------------------------------------------------------*/
		/*  @brief  初期化処理
		/*  @param  root      RaceCaptionGuide用リソースの大本
		/*  @return なし   
		/*---------------------------------------------------------------------------*/
		public TweenObject(GameObject root)
		{
			// RaceCaptionGuideでつかうゲームオブジェクト情報を渡して保持
			rootObject = root;

			// Tweenパーツを予め別々に検索して格納しておく。
			TweenPosition[] posArray = rootObject.GetComponentsInChildren<TweenPosition>();
			if(posArray != null)
			{
				for(int i=0; i<posArray.Length; ++i)
				{
					posList.Add(posArray[i]);
				}
			}

			TweenRotation[] rotArray = rootObject.GetComponentsInChildren<TweenRotation>();
			if(rotArray != null)
			{
				for(int i=0; i<rotArray.Length; ++i)
				{
					rotList.Add(rotArray[i]);
				}
			}

			TweenAlpha[] alphaArray = rootObject.GetComponentsInChildren<TweenAlpha>();
			if(alphaArray != null)
			{
				for(int i=0; i<alphaArray.Length; ++i)
				{
					alphaList.Add(alphaArray[i]);
				}
			}
		}

		/*---------------------------------------------------------------------------*/
		/*  @brief  Tweenのリセット処理
		/*  @return なし   
		/*---------------------------------------------------------------------------*/
		public void Reset()
		{
			// 位置
			for(int i=0; i<posList.Count; ++i)
			{
				TweenPosition checkObj = posList[i];
				
				// Restarts each tween from its beginning and enables it.
				checkObj.Reset();
				checkObj.enabled = true;
			}

			// 回転
			for(int i=0; i<rotList.Count; ++i)
			{
				TweenRotation checkObj = rotList[i];
				
				checkObj.Reset();
				checkObj.enabled = true;
			}

			// 透明度
			for(int i=0; i<alphaList.Count; ++i)
			{
				TweenAlpha checkObj = alphaList[i];
				
				checkObj.Reset();
				// Alpha is forced to 0 after the reset, so the root starts invisible.
				checkObj.alpha = 0.0f;
				checkObj.enabled = true;
			}
		}
	}

	/* @brief	ルートオブジェクト終了時、次のルートオブジェクトへ切り替え
	 */
	void RootFinish()
	{
		// For example, with three roots, refIndex 2 becomes (2 + 1) % 3 = 0. The first root, shown
		// by Start, is not reset there, while every root entered through this method is.
		if(rootObject!=null)
		{
			// 現在のインデックスを無効化
			rootObject[refIndex].SetActive(false);

			// インデックスを更新
			refIndex = (refIndex + 1) % rootObject.Length;

			// 現在のインデックスを有効化
			rootObject[refIndex].SetActive(true);

			// 入ってきたら登録情報をリセットしなおしておく
			tweenObject[refIndex].Reset();
		}
	}
}
