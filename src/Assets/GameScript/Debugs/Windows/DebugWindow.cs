/*
 * Draws a debug menu with OnGUI: a toggle button, then one button per category of the registered
 * items, then the items of the chosen category stacked downward. While the menu is open, Update
 * calls each item of the chosen category every frame. An item is added only once, and items can be
 * removed singly or by category, which also clears the selection if that category was chosen.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// デバッグウィンドウ.
/// 登録されたメニュー項目をカテゴリごとにOnGUIで表示し、開いている間は毎フレーム選択中のカテゴリの項目の更新処理を呼ぶ.
/// (項目は最初の更新でその時のユーザー情報を持つので、起動直後のまだ作られていないユーザー情報を持たせない)
/// </summary>
public class DebugWindow : SingletonMonoBehaviour<DebugWindow>
{
	/// <summary>
	/// メニューの開閉ボタンの表示名.
	/// </summary>
	public const string OpenButtonName = "Debug";

	/// <summary>
	/// デバッグメニューの項目.
	/// </summary>
	public abstract class DebugMenuItem
	{
		/// <summary>
		/// 共通カテゴリの名前.
		/// </summary>
		public const string CommonCategoryName = "Common";

		/// <summary>
		/// カテゴリ名を返す.
		/// </summary>
		public abstract string GetCategoryName();

		/// <summary>
		/// 毎フレーム呼ばれる更新処理.
		/// </summary>
		public abstract void Update();

		/// <summary>
		/// 項目を表示し、使った大きさを返す.
		/// </summary>
		public abstract Vector2 OnGUI(float posX, float posY);
	}

	protected const float BUTTON_WIDTH = 100f;
	protected const float BUTTON_HEIGHT = 40f;

	// 登録された項目
	protected List<DebugMenuItem> items = new List<DebugMenuItem>();
	// メニューを開いているかどうか
	protected bool isOpen = false;
	// 選択中のカテゴリ
	protected string selectedCategory = string.Empty;

	/// <summary>
	/// 項目を追加する.
	/// </summary>
	public void AddMenuItem(DebugMenuItem item)
	{
		Assertion.Assert(item != null);
		if (item != null && !items.Contains(item))
		{
			items.Add(item);
		}
	}

	/// <summary>
	/// 項目を取り除く.
	/// </summary>
	public void RemoveItem(DebugMenuItem item)
	{
		items.Remove(item);
	}

	/// <summary>
	/// カテゴリの項目をすべて取り除く.
	/// </summary>
	public void RemoveItemByCategory(string categoryName)
	{
		items.RemoveAll(item => item.GetCategoryName() == categoryName);
		if (selectedCategory == categoryName)
		{
			selectedCategory = string.Empty;
		}
	}

	void Update()
	{
		if (!isOpen)
		{
			return;
		}
		// A copy of the list is iterated, so an item may add or remove items during its update
		// without breaking the loop.
		foreach (DebugMenuItem item in items.ToArray())
		{
			if (item.GetCategoryName() == selectedCategory)
			{
				item.Update();
			}
		}
	}

	void OnGUI()
	{
		Rect rect = new Rect(0f, 0f, BUTTON_WIDTH, BUTTON_HEIGHT);
		if (GUI.Button(rect, OpenButtonName))
		{
			isOpen = !isOpen;
		}
		if (!isOpen)
		{
			return;
		}

		// カテゴリ選択
		List<string> categories = new List<string>();
		foreach (DebugMenuItem item in items)
		{
			if (!categories.Contains(item.GetCategoryName()))
			{
				categories.Add(item.GetCategoryName());
			}
		}
		for (int i = 0; i < categories.Count; i++)
		{
			// Categories are laid out six per row below the toggle button; the seventh (i = 6)
			// lands at x 0, y 80.
			rect.Set(BUTTON_WIDTH * (i % 6), BUTTON_HEIGHT * (1 + i / 6), BUTTON_WIDTH, BUTTON_HEIGHT);
			if (GUI.Button(rect, categories[i]))
			{
				selectedCategory = categories[i];
			}
		}

		// 選択中のカテゴリの項目
		float posY = BUTTON_HEIGHT * (2 + (categories.Count - 1) / 6);
		// Items start below the last row of categories; with seven categories posY is 40 × (2 + 1)
		// = 120, and each item's returned height moves the next one down.
		foreach (DebugMenuItem item in items.ToArray())
		{
			if (item.GetCategoryName() == selectedCategory)
			{
				posY += item.OnGUI(0f, posY).y;
			}
		}
	}
}
