/*
 * Fills a fixed array of ability display slots, either from a whole list at once or one id per
 * call through a running slot index, showing the panel only once a slot gets data.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbilityManager : MonoBehaviour
{
	public const int SLOT_MAX = 10;		//スロットの最大数

	//アビリティ表示データを格納する場所
	public UIAbility[] abilityArray;
	public UISprite spriteAbilityPanel;
	
	/// <summary>
	/// Next slot for the id-only overloads; each such call uses it and moves it on by one.
	/// </summary>
	private int index;

	// Use this for initialization
	void Start () 
	{
		if (spriteAbilityPanel != null)
		{
			spriteAbilityPanel.gameObject.SetActive(false);	//初期化中は表示しない
		}

		enabled = false;		//殺しとこ
	}

	//引数で受け取った情報を元に各データを同期する
	//sharedMem用
	public void SetAbilityList(List<HorseAbility> list)
	{
		if (list == null)
		{
			gameObject.SetActive(false);
			return;
		}
		
		// Slots filled; an Id of -1 ends the list, so ids 5, 7, -1 give 2 and slots 2 onward are
		// hidden.
		int count = list.Count;
		for (int i = 0; i < list.Count ; i++)
		{
			HorseAbility data = list [i];
			if ( data.Id == -1 )
			{
				count = i;
				break;
			}

			if (spriteAbilityPanel != null)
			{
				spriteAbilityPanel.gameObject.SetActive(true);	//値が入ってたら表示有効
			}
			
			//UIAbilityにアビリティのセット
			abilityArray[i].SetAbilityNumber(data.Id);

			//経験値を見る
			abilityArray[i].SetExp(data.Exp, data.ExpMax);

		}
		
		//足りなかったら無効化しておく
		for (int i = count; i < abilityArray.Length; i++)
		{
			abilityArray[i].gameObject.SetActive(false);
		}
	}	

	//表示だけセットする
	public void SetAbilityList(int id)
	{
		SetAbilityList( id, true );
	}

	// アビリティのセット (表示/非表示経験値を指定したセット).
	public void SetAbilityList(int id,bool bVisibleExp)
	{
		// Stops once every slot has been used by earlier calls.
		if ( abilityArray.Length <= index ) {
			Assertion.Assert( false );
			return;
		}
		//UIAbilityにアビリティのセット
		abilityArray[index].SetAbilityNumber(id);

		if (bVisibleExp)
		{
			CAbility.AbilityData data = CAbility.getAbiData ( (HorseTable.ABI)id );
			// Experience is shown only when ability data exists and its system is not BAD.
			if ( data != null && data.system != CAbility.System.BAD )
			{
				abilityArray[index].VisibleExp(true);
			}
			else
			{
				abilityArray[index].VisibleExp(false);
			}
		}
		else
		{
			abilityArray[index].VisibleExp(false);
		}
		index++;
	}
}
