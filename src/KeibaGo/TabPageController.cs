/*
 * Switches the horse info screen between its status and ability pages and fills the ability slots
 * from a card. SetupPage returns to the status page and hides each assigned ability slot and the
 * new-ability highlight. UpdatePage then shows one slot per entry in the card's ability list.
 * SetNewAbilityFocus can jump to the ability page and toggle the highlight. Every page change goes
 * through ShowPage, which activates only the page whose array index equals the requested page.
 */
using UnityEngine;

/// <summary>
/// 馬情報画面のタブ (ステータス・アビリティ) の切り替えと、アビリティ欄の表示.
/// </summary>
public class TabPageController : MonoBehaviour
{
	public const int PAGE_STATUS = 0;	// ステータス
	public const int PAGE_ABILITY = 1;	// アビリティ

	// タブごとのページ (PAGE_xxx の順)
	public GameObject[] pageArray;

	// カードのアビリティ欄
	public UIAbility[] abilityArray;

	// 新しく覚えたアビリティの強調
	public GameObject newAbilityFocus;

	/// <summary>
	/// 最初のページを出し、アビリティ欄を隠す
	/// </summary>
	public void SetupPage()
	{
		ShowPage(PAGE_STATUS);

		if (abilityArray != null)
		{
			for (int i = 0; i < abilityArray.Length; i++)
			{
				if (abilityArray[i] != null)
				{
					abilityArray[i].gameObject.SetActive(false);
				}
			}
		}
		if (newAbilityFocus != null)
		{
			newAbilityFocus.SetActive(false);
		}
	}

	/// <summary>
	/// カードの持つアビリティを表示する
	/// </summary>
	public void UpdatePage(UserHorseCard card)
	{
		if (card == null || abilityArray == null)
		{
			Assertion.Assert(false);
			return;
		}

		for (int i = 0; i < abilityArray.Length; i++)
		{
			if (abilityArray[i] == null)
			{
				continue;
			}
			// Slots past the card's ability count are hidden, so a card with 2 abilities and 4
			// slots shows slots 0 and 1 and hides 2 and 3.
			if (i < card.AbilityList.Count)
			{
				HorseAbility ability = card.AbilityList[i];
				abilityArray[i].gameObject.SetActive(true);
				abilityArray[i].SetAbilityNumber(ability.Id);
				abilityArray[i].SetExp(ability.Exp, ability.ExpMax);
			}
			else
			{
				abilityArray[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// 新しく覚えたアビリティを見せる (アビリティのページを出して強調する)
	/// </summary>
	public void SetNewAbilityFocus(bool isFocus)
	{
		// Turning the focus off only hides the highlight and leaves the current page as it is.
		if (isFocus)
		{
			ShowPage(PAGE_ABILITY);
		}
		if (newAbilityFocus != null)
		{
			newAbilityFocus.SetActive(isFocus);
		}
	}

	// ステータスのタブ
	public void OnClickStatusTab()
	{
		ShowPage(PAGE_STATUS);
	}

	// アビリティのタブ
	public void OnClickAbilityTab()
	{
		ShowPage(PAGE_ABILITY);
	}

	private void ShowPage(int page)
	{
		if (pageArray == null)
		{
			return;
		}
		for (int i = 0; i < pageArray.Length; i++)
		{
			if (pageArray[i] != null)
			{
				pageArray[i].SetActive(i == page);
			}
		}
	}
}
