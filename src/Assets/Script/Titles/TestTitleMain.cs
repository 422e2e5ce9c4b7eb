/*
 * Draws one 480 by 40 button per scene name, stacked 40 pixels apart; a click loads that scene
 * through SceneChanger.
 */
using UnityEngine;

public class TestTitleMain : MonoBehaviour
{
	protected string[] TestSceneNameList = new string[]{
		"TestNetwork",
	};

	void OnGUI()
	{
		for(int i = 0; i < TestSceneNameList.Length; i++)
		{
			if(GUI.Button( new Rect(0.0f, i * 40.0f, 480.0f, 40.0f), TestSceneNameList[i] ))
			{
				SceneChanger.ChangeScene(TestSceneNameList[i]);
			}
		}
	}
}
