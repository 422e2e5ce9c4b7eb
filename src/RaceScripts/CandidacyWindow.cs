/*
 * Fills the candidacy window from the shared GameInfo and keeps its whip sprite in step with it.
 * Start sets the header texts through RaceCardTitleController: grade and race title, holding
 * conditions, weather and baba state. It also renames one header sprite by difficulty and shows a
 * fixed text for WinFive or debug races. Update copies tween alpha once. It then rebuilds the whip
 * sprite name whenever gameInfo.UseWhip differs from the cached useWhip.
 */
using UnityEngine;

public class CandidacyWindow : MonoBehaviour {
	private const float RACE_START_BUTOTN_OFFSET_X = 160.0f;

	#region Editable member
	public UISprite				spriteWhip;
	public GameObject			headerParent;
	public UILabel				infoTextLabel;

	public GameObject	        sharingTarget;
	#endregion

	#region Private member
	private TweenSharingController[] sharingArray;
	private GameInfo	gameInfo;			// ゲーム情報
	/// <summary>
	/// Cached UseWhip; Update renames the whip sprite only when this differs from the current
	/// value.
	/// </summary>
	private int			useWhip				= -1;
	/// <summary>
	/// Digit read off the end of the whip sprite name in Start; UseWhip is added to it to form the
	/// new ending.
	/// </summary>
	private int			startIndex			= -1;
	private bool			bCopyTweenAlpha;

	private static string WINFIVE_CANDIDACY_TEXT	= "ライバル馬タップでマーク\n\n※実際の頭数・枠順\nと異なります。";
	#endregion

	#region Unity function
	// Use this for initialization
	private void Start () {
		if (SingletonMonoBehaviour<CommonObject>.Instance != null) {
			gameInfo	= SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		}
		if (gameInfo != null) {
			// スプライトを設定
			if (spriteWhip != null) {
				// The last character of the name is parsed as the base index, and int.Parse throws
				// if it is not a digit. Example: a name ending in "0" with UseWhip 2 ends in "2"
				// after these lines.
				startIndex	= int.Parse(spriteWhip.spriteName.Substring(spriteWhip.spriteName.Length - 1, 1));
				spriteWhip.spriteName	= spriteWhip.spriteName.Substring(0, spriteWhip.spriteName.Length -1);
				spriteWhip.spriteName	+= (startIndex + gameInfo.UseWhip).ToString();
			}
			useWhip		= gameInfo.UseWhip;

			// グレード、レース名、コースを表示
			if(headerParent != null) {
				//ヘッダー部分見つける
				RaceCardTitleController card = headerParent.GetComponentInChildren<RaceCardTitleController>();
				if(card != null) {
					int raceId = gameInfo.GetRaceID();
					//グレードとタイトル名
					string text = RaceTable.GetGradeText((uint)RaceTable.GET_RD_GRADE(raceId));
					text += " ";
					text += RaceTable.GetRaceTitleName12((uint)raceId);
					card.SetGradeRaceNameText(text);
					//コース情報
					card.SetCourseText(RaceTable.GetHoldingConditionText((uint)raceId));

					RaceSettingsTable	raceSettings = gameInfo.GetRaceSettingsTable();
					int					dataId		 = gameInfo.GetDataID();
					//他のレース情報
					card.SetWeatherText(RaceTable.GetWeatherText((byte)raceSettings.GetCurrentWeather(dataId)));		// 天気タイプ
					card.SetBabaStateText(RaceTable.GetBabaStateText (raceSettings.GetCurrentBabaState(dataId)));		// 馬場状態

					//大事なヘッダー部分を差し替えちゃうよ
					int Difficulty = raceSettings.GetDifficulty(dataId);
					UISprite[] tmpSprArray = headerParent.GetComponentsInChildren<UISprite>();
					// A negative difficulty leaves the header sprites as they are. Otherwise the
					// first sprite named "090030001" gets "09011000" plus Difficulty + 1, so
					// Difficulty 0 gives "090110001".
					if(tmpSprArray != null && Difficulty >= 0) {
						for(int i = 0 ; i < tmpSprArray.Length ; i++) {
							Debug.Log("tmpSprArray Equals = " + tmpSprArray[i].spriteName.Equals("090030001"));
							if(tmpSprArray[i].spriteName.Equals("090030001")) {
								//毎度おなじみの方法を使用して差し替える
								tmpSprArray[i].spriteName = "09011000" + (Difficulty + 1);
								// Only the first matching sprite is renamed.
								break;
							}
						}


					}
				}
			}


			//WinFive表示文字列切り替え
			if(gameInfo.IsWinFiveRace() || gameInfo.IsDebugRace()) {
				if(infoTextLabel != null) {
					infoTextLabel.text = WINFIVE_CANDIDACY_TEXT;
				}
			}

		}


		// tweenスピードを同期させる
        if( sharingTarget != null )
        {
	        // Gets every TweenSharingController on sharingTarget; Update calls CopyTweenAlpha on
	        // each of them once.
	        sharingArray	= sharingTarget.GetComponents<TweenSharingController>();
	        if (sharingArray == null) {
		        Assertion.Assert(false);
	        }
        }
	}
	
	private void Update () {
		// The flag limits the alpha copy to the first Update; null entries are skipped.
		if (bCopyTweenAlpha == false) {
	        // Update時処理
	        if (sharingArray != null) {
		        for (int i = 0; i < sharingArray.Length; ++i) {
			        if (sharingArray[i] == null) {
				        continue;
			        }
			        sharingArray[i].CopyTweenAlpha();
		        }
	        }
			bCopyTweenAlpha	= true;
		}
		
		// スプライトを設定
		if (gameInfo != null
		&&  useWhip != gameInfo.UseWhip) {
			if (spriteWhip != null) {
				// Drops the current last character and appends startIndex + UseWhip, the same as
				// in Start.
				spriteWhip.spriteName	= spriteWhip.spriteName.Substring(0, spriteWhip.spriteName.Length -1);
				spriteWhip.spriteName	+= (startIndex + gameInfo.UseWhip).ToString();
			}
			useWhip	= gameInfo.UseWhip;
		}
	}
	#endregion

}
