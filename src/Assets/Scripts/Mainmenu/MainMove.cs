/*
 * Handles the main menu buttons that move between the home, card box, race menu, gacha, shop,
 * friend and item box scenes. Start caches the user and game info singletons and then disables the
 * component, and the Next* methods read those cached references. Most moves first clear win-five
 * or debug race state through ResetWinFive and skip the change when that scene is already loaded.
 * They then go through ChangeSceneSet for sound and the scene switch and clear SceneBackHorceinfo.
 */
using UnityEngine;

public class MainMove : MonoBehaviour
{
	/// <summary>
	/// Optional. When set, NextShop only switches if the shop's PanelPosition is nonzero.
	/// </summary>
	public Shop			ShopData;

	private UserInfo	UserData;
	private GameInfo	GameData;

	//	ﾚｰｽﾒﾆｭｰダイレクトメモ(配列の添字がﾒﾆｭｰNO)
	protected string[]	MoveScene = new string[]
	{
        "HiRaceList",
        "TiRaceList",
		"TeRaceList",
		"DrRaceList",
		"EvRaceList",
		"TiRaceList",
		"HiRaceList",
	};
	// Use this for initialization
	void Start ()
	{
		UserData = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
		GameData = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;

		// Disabling stops Unity from calling Update; the cached references stay in place for the
		// handlers.
		this.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	//----------------------------------------------------------
	//	ﾚｰｽのロビー画面に戻る時用ﾘｾｯﾄ処理
	//----------------------------------------------------------
	private void	ResetWinFive()	{
		// Race state is reset only for a win-five or debug race: the scene check becomes -1, the
		// race ID is cleared and the win-five flag is turned off.
		if (GameData != null)	{
			//	勝ち馬５戻り
			if (GameData.IsWinFiveRace()
			|| 	GameData.IsDebugRace())	{
				//	ﾚｰｽ情報ﾘｾｯﾄ
				GameData.SetSceneCheck ( -1 );
				GameData.ClearRaceID();
				GameData.SetWinFiveRace ( false );
			}
		}
	}
	
	//----------------------------------------------------------
	//	次のｼｰﾝ(ﾎｰﾑ)へ移動
	//----------------------------------------------------------
	private void NextHomeScreen() {
		ResetWinFive();
		
		// Pressing this while already in HomeScreen does nothing, not even clearing
		// SceneBackHorceinfo.
		if (Application.loadedLevelName != "HomeScreen") {	
			ChangeSceneSet("HomeScreen");
            GameData.SceneBackHorceinfo = string.Empty;
		}
	}


	//----------------------------------------------------------
	//	次のｼｰﾝ(馬箱)へ移動
	//----------------------------------------------------------
	private void NextHorseBox()
	{
		ResetWinFive();

		// Before the tutorial is complete, this button does nothing beyond ResetWinFive.
		if (TutorialController.CheckTutorialComplete())
	    {
			// The scene also reloads inside HorseBoxList when NextHorseBox holds anything other
			// than 8, and NextHorseBox is then set to 8.
			if (Application.loadedLevelName != "HorseBoxList" || GameData.NextHorseBox != 8)
			{
			    ChangeSceneSet("HorseBoxList");
				GameData.NextHorseBox = 8;
	            GameData.SceneBackHorceinfo = string.Empty;
	            
	            // Race data is cleared only when no race is in progress (UnderAdvanceRace -1).
	            if ( UserData.UnderAdvanceRace == -1 ) {
					GameData.CleanRaceData() ;
					UserData.ClearCardListRaceData() ;
	            }			
			}
		}
	}

	//----------------------------------------------------------
	//	ﾚｰｽﾒﾆｭｰｼｰﾝへ移動
	//----------------------------------------------------------
	private void NextRaceMenu() {
		// This move skips ResetWinFive. Its direct race jumps call SceneChanger themselves, so
		// they play the change sound but keep the current BGM.
		if(Application.loadedLevelName != "RaceMenu")	{
			// UnderAdvanceRace -1 opens the race menu and clears race data. A value below
			// MoveScene.Length indexes the list directly: 1 opens "TiRaceList" and 3 opens
			// "DrRaceList". A value at or past the length changes no scene but still clears
			// SceneBackHorceinfo.
			if ( UserData.UnderAdvanceRace == -1 ) {
				ChangeSceneSet("RaceMenu");
				GameData.CleanRaceData() ;
				UserData.ClearCardListRaceData() ;
			} else if(UserData.UnderAdvanceRace < MoveScene.Length)	{
				if(Application.loadedLevelName != MoveScene[UserData.UnderAdvanceRace])	{	
					GRSPSoundPlayer.PlaySE( GRSPSoundPlayer.SE.CHANGE, 100, false );
					GameData.MybestScene	=	0;
					// With a WIN result and an empty RemunerationStorage, the entry for
					// "DrRaceList" opens "DreamRace" instead. The scene check is set to the same
					// index in either case.
					if(GameData.RaceResult == GameInfo.ResultType.WIN && UserData.RemunerationStorage.Count == 0 	//	★勝ち馬馬券１枚消
						&& MoveScene[UserData.UnderAdvanceRace] == "DrRaceList")	//	ドリームレース
					{
						GameData.SetSceneCheck(UserData.UnderAdvanceRace) ;
						
						// ドリームはロード前に表示するものがあるため
						SceneChanger.ChangeScene("DreamRace");
					}
					else
					{
						GameData.SetSceneCheck(UserData.UnderAdvanceRace);
						
						SceneChanger.ChangeScene(MoveScene[UserData.UnderAdvanceRace]);
					}
				}
			}
			GameData.SceneBackHorceinfo = string.Empty;
		}
	}
	
	//----------------------------------------------------------
	//	ｶﾞﾁｬ画面へ移動
	//----------------------------------------------------------
	private void NextGatsha() {
		ResetWinFive();
        if (Application.loadedLevelName != "Gatsha") {
            ChangeSceneSet("Gatsha");
            GameData.SceneBackHorceinfo = string.Empty;
        }
	}
	//----------------------------------------------------------
	//	ｼｮｯﾌﾟ画面へ移動
	//----------------------------------------------------------
	private void NextShop() {
		ResetWinFive();
        // With ShopData assigned, the shop reloads only when its PanelPosition is nonzero, even
        // inside the Shop scene. Without ShopData, the shop always loads.
        if (ShopData != null) {
            if (ShopData.PanelPosition != 0) {
                ChangeSceneSet("Shop");
                GameData.SceneBackHorceinfo = string.Empty;
            }
        }
        else
        {
            ChangeSceneSet("Shop");
            GameData.SceneBackHorceinfo = string.Empty;
        }
	}
	
	//----------------------------------------------------------
	//	フレンド画面へ移動
	//----------------------------------------------------------
	private void NextFriend() {
		ResetWinFive();
        if (Application.loadedLevelName != "Friend") {
            ChangeSceneSet("Friend");
            GameData.SceneBackHorceinfo = string.Empty;
        }
	}
	//----------------------------------------------------------
	//	アイテムボックスへ
	//----------------------------------------------------------
	private void NextItemBox() {
		ResetWinFive();
        if (Application.loadedLevelName != "ItemBox") {
            ChangeSceneSet("ItemBox");
            GameData.SceneBackHorceinfo = string.Empty;
        }
	}
	
	//----------------------------------------------------------
	//	生成したシーンへ移行
	//	ﾒﾆｭｰからのﾀﾞｲﾚｸﾄとき以外の移行
	//----------------------------------------------------------
	private void ChangeSceneSet(string	ChangeSceneName)	{
		//	BGMを変更して変更するメッセージを送る
		GRSPSoundPlayer.PlayBGM( GRSPSoundPlayer.BGM.GSP_HOME, 100 ) ;
		// Every move through here plays the home BGM and the change sound and resets MybestScene
		// to 0 before switching.
		GRSPSoundPlayer.PlaySE( GRSPSoundPlayer.SE.CHANGE, 100, false );
		GameData.MybestScene	=	0;
		SceneChanger.ChangeScene(ChangeSceneName);	
	}
}
