/*
 * Shows the frame and effect textures that match a card rarity, loaded through ResourceLoader.
 * SetRarity does nothing when the rarity is unchanged. The effect texture is shown only for rarity
 * 3 or above, and is hidden if its load fails. The component disables itself at Start because it
 * needs no per-frame work.
 */
using UnityEngine;

public class CardFrameController : MonoBehaviour
{
	// -.-.-.-.-.-.-.-.--.-.-.-.-.-.-.-.--.-.-.-.-.-.-.-.-
	// 指定レアリティのカードフレームを表示する

	//フレーム画像
	public UITexture CardFrameTexture;
	//エフェクト表示用
	public UITexture EffectTexture;

	/// <summary>
	/// -1 makes the first SetRarity call always load textures.
	/// </summary>
	protected int currentRarity = -1;

	//アクティブ切り替えだけなので何もしない
	void Start()
	{
		enabled = false;
	}

	//レアリティを割り当てる
	public void SetRarity(int rarity)
	{
		if(rarity != currentRarity)
		{
			currentRarity = rarity;

			// Rarity 4 gives "06card/cardFrame04"; a rarity outside the range falls back to index
			// 01.
			string targetFileName = string.Format("06card/cardFrame{0:00}",ConvertRarityToFileIndex(rarity));
			Texture cardFrameTex = ResourceLoader.Load(targetFileName) as Texture;
			if(cardFrameTex != null && CardFrameTexture != null)
			{
				CardFrameTexture.mainTexture = cardFrameTex;
			}

			//レアリティに応じてエフェクト表示切り替え
			string targetEffectFileName = string.Empty;
			if(rarity >= 3)
			{//SR以上
				//エフェクト
				targetEffectFileName = "06card/card_effect_0" + rarity.ToString();

				// Rarity 3–5 load the effect named after the raw rarity; 6 and above reuse the 05
				// effect.
				if(rarity >= 6)
				{//進化以上は別物
					targetEffectFileName = "06card/card_effect_05";
				}

				Texture cardEffectTex = ResourceLoader.Load(targetEffectFileName) as Texture;
				if(cardEffectTex != null)
				{
					if(EffectTexture != null)
					{//貼り付け
						EffectTexture.mainTexture = cardEffectTex;

						EffectTexture.gameObject.SetActive(true);
					}
				}
				else
				{
					if(EffectTexture != null)
					{//非表示
						EffectTexture.gameObject.SetActive(false);
					}
				}
			}
			else
			{//N,Rは非表示
				if(EffectTexture != null)
				{//非表示
					EffectTexture.gameObject.SetActive(false);
				}
			}
		}
	}

	//フレームのGameObject取得
	public GameObject GetCardFrameObject()
	{
		return CardFrameTexture.gameObject;
	}

	//指定レアリティをファイル番号に変換する
	protected int ConvertRarityToFileIndex(int rarity)
	{
		if(HorseCardBase.RARITY_MIN <= rarity && rarity <= HorseCardBase.RARITY_MAX)
		{
			return rarity;
		}

		Debug.LogWarning("rarity out of range");

		//異常な数値が設定されていた場合は1(N)を渡す
		return 1;
	}
}
