/*
 * Keeps one sprite lit for the current sort type. Start makes the sprite at GameData.SortType
 * opaque, and Update compares the stored oldSortType with GameData.SortType every frame, hiding
 * the old sprite and showing the new one when they differ.
 */
using UnityEngine;

public class PopUpSortList : MonoBehaviour {
	private UserInfo UserData;
	private GameInfo GameData;

	public UISprite[] SortSprite;

	private int oldSortType = 0;

	// Use this for initialization
	void Start ()
	{
		this.UserData = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
		this.GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;

		this.oldSortType = 0;
		this.oldSortType = GameData.SortType;

		if(SortSprite[GameData.SortType] != null)
		{
			SortSprite[GameData.SortType].color = new Color(1,1,1,1);
		}
	}

	void Update()
	{


		if(this.oldSortType != GameData.SortType)
		{
			Debug.Log("ソート前/" + this.oldSortType);
			Debug.Log("ソート後/" + GameData.SortType);
			// oldSortType advances only when the new entry has a sprite, so a change to a null
			// entry is re-checked every frame.
			if(SortSprite[GameData.SortType] != null)
			{
				this.SortSprite[this.oldSortType].color = new Color(1,1,1,0);
				this.SortSprite[GameData.SortType].color = new Color(1,1,1,1);
				this.oldSortType = GameData.SortType;
			}
		}
	}
}
