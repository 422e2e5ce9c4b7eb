/*
 * Debug page that jumps straight into a chosen race as a chosen horse number. OnGUI picks a race
 * index and umaban, and the Race Start button arms a three-state sequence that Update advances.
 * The first state configures GameInfo and starts the stage download behind a blackout. The second
 * waits for the fade and restores the user's screen orientation. The third waits one second and
 * changes to the Race scene.
 */
using UnityEngine;

public class DebugMenuItemForDebugRace : DebugWindow.DebugMenuItem
{
	private const int ST_UPDATE		= 0;
	private const int ST_FADEOUT	= 1;
	private const int ST_ORIENTATION= 2;
	private const int START_INDEX	= 1;
	protected bool bStart			= false;
	/// <summary>
	/// Holds one of the ST_ constants. Race Start resets it to ST_UPDATE, so pressing it again
	/// mid-sequence restarts from the first step.
	/// </summary>
	private int status				= 0;
	private float fWaitTime			= 0f;

	protected Rect rect 			= new Rect();
	private int indexID				= START_INDEX;
	private static int MAX_INDEX	= 0;

	/// <summary>
	/// Horse number for the player, kept in 1 to 12 by the wrap in OnGUI.
	/// </summary>
	protected int playerUmaban	= 1;

	public override string GetCategoryName()
	{
		return "DRace";
	}

	public override void Update()
	{
		if( bStart ){
			var us = CommonObject.Instance.TargetUserInfo;
			var gi = CommonObject.Instance.GameInformation;
			switch( status ){
			case ST_UPDATE:
				int clearRaceID = indexID;
				// The previous race selection is cleared before the new id, scene-skip setting and
				// umaban are stored.
				gi.ClearRaceID();
				gi.SetSceneCheck( (int)GameInfo.RACE_SCENE.SKIP_ALL );
				gi.SetSelectUmaban( playerUmaban );
				gi.SetRaceID( clearRaceID );
				gi.SetRaceIDFromDebugRace();
				// The race id maps to a course id, the course to a track id, and the track to the
				// stage path that is downloaded.
				int crsid = RaceTable.GET_RD_CRS_ID(clearRaceID);
				int trackid = RaceTable.GET_RD_TRACKID(crsid);
				string strPath = CStage.GetPathName( trackid );

				AssetDownloadController assetDownloadController = CommonObject.Instance.gameObject.GetComponent<AssetDownloadController>();
				// The download controller is added to CommonObject's object if missing; the next
				// state expects to find it there.
				if( null == assetDownloadController ){
					assetDownloadController = CommonObject.Instance.gameObject.AddComponent<AssetDownloadController>();
					if( null == assetDownloadController ){
						Assertion.Assert( false );
						return;
					}
				}
				assetDownloadController.StartStageDownload( strPath );

				CommonObject.BlackOut( 1.0f );

				CommonObject.OpenRaceConnectingScreen();
				status = ST_FADEOUT;
				break;
			case ST_FADEOUT:
				// Stays in this state, returning each frame, until the blackout fade has finished.
				if( CommonObject.IsChangingFadeAlpha() ){
					break;
				}
				if( Screen.orientation != us.Orientation ){
					Screen.orientation = us.Orientation;
				}

				AssetDownloadController assetDownloadControllerWork = CommonObject.Instance.gameObject.GetComponent<AssetDownloadController>();
				if( null == assetDownloadControllerWork ){
					Assertion.Assert( false );
					return;
				}
				if( gi != null ){
					gi.OpenWhip = false;
					gi.OpenFriendAbility = false;
				}
				// Gives a one-second wait after the orientation change before the scene switch.
				fWaitTime = 1.0f;
				status = ST_ORIENTATION;
				break;
			case ST_ORIENTATION:
				// Counts down by frame time, so at 60 fps about 60 frames pass before the scene
				// change.
				fWaitTime -= Time.deltaTime;
				if( 0 >= fWaitTime ){
					// bDebugRace is set and bStart cleared just before the switch, so the sequence
					// runs once per button press.
					gi.bDebugRace = true;
					bStart = false;
					SceneChanger.ChangeScene("Race");
				}
				break;
			}
		}
	}

	public override Vector2 OnGUI(float posX, float posY){
		Vector2 size			= Vector2.zero;
		const float BOX_W		= 100;
		const float BOX_H		= 50;
		const float MARGIN		= 10;

		float offsetY = posY;

		// Hidden, with a zero size, on the Title and Race scenes and until the tutorial is
		// complete.
		if( Application.loadedLevelName.Equals("Title") || Application.loadedLevelName.Equals("Race") || !TutorialController.CheckTutorialComplete() ) {
			return size;
		}

		#region ID

		GameInfo gameInfo;

		// Caches the race table length once; GameInfo is checked only to know the game data is
		// ready.
		if(MAX_INDEX == 0)
		{
			gameInfo = null;

			if (CommonObject.Instance != null && CommonObject.Instance.GameInformation != null)
			{
				gameInfo = CommonObject.Instance.GameInformation;
			}

			if (gameInfo == null)
			{
				return size;
			}

			MAX_INDEX = RaceTable.GetLength();
		}

		// 前へ1
		rect.Set( posX+8, offsetY, 100, 50 );
		// Going below 1 jumps to MAX_INDEX and going past it jumps to 1, not wrapping by
		// remainder.
		if(GUI.Button(rect, "-1 <" ) ){
			indexID--;
			if( indexID < 1 ){
				indexID = MAX_INDEX;
			}
		}
		// 次へ1
		rect.Set( posX+8+200, offsetY, 100, 50 );
		if(GUI.Button(rect, "> +1" ) ){
			indexID++;
			if( MAX_INDEX < indexID ){
				indexID = 1;
			}
		}
		offsetY += MARGIN + BOX_H;

		// 前へ10
		rect.Set( posX+8, offsetY, 100, 50 );
		if(GUI.Button(rect, "-10 <" ) ){
			indexID -= 10;
			if( indexID < 1 ){
				indexID = MAX_INDEX;
			}
		}
		// 次へ10
		rect.Set( posX+8+200, offsetY, 100, 50 );
		if(GUI.Button(rect, "> +10" ) ){
			indexID += 10;
			if( MAX_INDEX < indexID ){
				indexID = 1;
			}
		}

		offsetY += MARGIN + BOX_H;

		// 前へ100
		rect.Set( posX+8, offsetY, 100, 50 );
		if(GUI.Button(rect, "-100 <" ) ){
			indexID -= 100;
			if( indexID < 1 ){
				indexID = MAX_INDEX;
			}
		}
		// 次へ100
		rect.Set( posX+8+200, offsetY, 100, 50 );
		if(GUI.Button(rect, "> +100" ) ){
			indexID += 100;
			if( MAX_INDEX < indexID ){
				indexID = 1;
			}
		}

		// ID表示
		rect.Set( posX+8+100+20, offsetY-40, 100, 50 );
		GUI.Label( rect, "ID " + indexID.ToString() );

		#endregion

		offsetY += MARGIN + BOX_H;

		// 前へ1
		rect.Set( posX+8, offsetY, 100, 50 );
		if(GUI.Button(rect, "-1 <" ) ){
			playerUmaban--;
			if( playerUmaban < 1 ){
				playerUmaban = 12;
			}
		}
		// 次へ1
		rect.Set( posX+8+200, offsetY, 100, 50 );
		if(GUI.Button(rect, "> +1" ) ){
			playerUmaban++;
			if( 12 < playerUmaban ){
				playerUmaban = 1;
			}
		}
		rect.Set( posX+8+100+20, offsetY+15, 100, 50 );
		GUI.Label( rect, "umaban:" + playerUmaban.ToString() );

		offsetY += BOX_H;

		// セット
		rect.Set( posX+8, offsetY+50, 100, 50 );
		if(GUI.Button(rect, "Race Start" ) ){
			bStart = true;
			status = ST_UPDATE;
		}

		// Height runs from posY to the bottom of the Race Start button.
		size.Set( BOX_W+200, offsetY+50-posY + BOX_H );
		return size;
	}

}
