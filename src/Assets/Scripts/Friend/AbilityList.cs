/*
 * Draws an immediate-mode button menu whose page is held in index. Page 0 jumps to the ability,
 * race or after-race scenes, or opens page 1. Page 1 leads to page 2 or back, and page 2 returns
 * to page 0.
 */
using UnityEngine;

public class AbilityList : MonoBehaviour 
{

	private int index;

	// Use this for initialization
	void Start () 
	{
		index = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	void OnGUI()
	{
		if (index == 0) 
		{
			// The click result is ignored, so this button serves only as a heading.
			GUI.Button(new Rect(5,5,150, 30),"レース準備");
			
			if(GUI.Button(new Rect(5,70,300, 300),"アビリティセット"))
			{
				SceneChanger.ChangeScene ( "raceFrendInfo" );
			}
			
			if(GUI.Button(new Rect(310,70,300, 300),"ムチ選択"))
			{
				index = 1;
			}
			
			if(GUI.Button(new Rect(5,400,300, 300),"レースへ"))
			{
				SceneChanger.ChangeScene ( "Race" );
			}
			if(GUI.Button(new Rect(5,730,300, 300),"レース後へ"))
			{
				SceneChanger.ChangeScene ( "AfterRace" );
			}

		} 
		else if (index == 1) 
		{
			if(GUI.Button(new Rect(5,70,400, 300),"ムチ選択"))
			{
				index = 2;
			}

			if(GUI.Button(new Rect(5,400,400, 300),"戻る"))
			{
				index = 0;
			}
		} 
		else if (index == 2) 
		{
			if(GUI.Button(new Rect(5,70,400, 300),"ムチを変更しました"))
			{
				index = 0;
			}
		}
	}


}
