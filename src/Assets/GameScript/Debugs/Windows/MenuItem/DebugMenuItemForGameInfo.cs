/*
 * A debug menu page for adjusting three game values: a grade point, a forced trophy performance
 * switch and a time correction. OnGUI draws the controls. Its buttons only change local fields and
 * raise request flags. Update runs each frame, writes any requested value into
 * CommonObject.Instance.GameInformation and clears the flag. A change therefore reaches the game
 * one Update after the press.
 */
using UnityEngine;

/// <summary>
/// デバック用　開発情報
/// </summary>
public class DebugMenuItemForGameInfo : DebugWindow.DebugMenuItem
{
	const int START_INDEX = 0;
	/// <summary>
	/// Upper bound of indexPoint. It is static rather than const, unlike the other limits.
	/// </summary>
	static int END_INDEX = 500;
	const int MIN_VALUE = -999;
	const int MAX_VALUE = 999;

	// SPポイント
	int indexPoint = 0;
	/// <summary>
	/// Raised by the Set button in OnGUI and cleared by Update once the point has been sent.
	/// </summary>
	bool bSettings = false;

	// SP補正
	bool isForcePerformance = false;
	/// <summary>
	/// Latest state of the toggle. It differs from isForcePerformance only until Update applies it.
	/// </summary>
	bool isChangeForcePerformance = false;

	// 時間補正
	int TimeCorrection = 0;
	bool isTimeCorrection = false;
	protected Rect rect;
	protected Vector2 size = Vector2.zero;

	public override string GetCategoryName ()
	{
		return "GameInfo";
	}

	/// <summary>
	/// 毎フレーム呼ばれる更新処理
	/// </summary>
	public override void Update()
	{
		if( bSettings == true ) {
			// Sends the selected point to the game information.
			CommonObject.Instance.GameInformation.SetRideGradePoint( indexPoint );
			bSettings = false;
		}

		// SP補正変更
		if( isChangeForcePerformance != isForcePerformance && CommonObject.Instance != null && CommonObject.Instance.GameInformation != null ) {
			GameInfo GameInformation = CommonObject.Instance.GameInformation;
			GameInformation.SetTrophyPerformance( isChangeForcePerformance );
			GameInformation.SetTrophyPerformanceType( 3 ); // ◆強制補正では一律+α%
			isForcePerformance = isChangeForcePerformance;
		}

		// 時間補正
		if( isTimeCorrection == true ) {
			if( CommonObject.Instance != null && CommonObject.Instance.GameInformation != null ) {
				GameInfo GameInformation = CommonObject.Instance.GameInformation;
				GameInformation.TimeCorrection		= TimeCorrection;
				GameInformation.isDebugTimeCorrection = true;	// チェックは入っている
			}
			isTimeCorrection = false;
		}
	}

	public override Vector2 OnGUI( float posX, float posY )
	{

		float width = 100;
		float height = 30;
		float interval = 10;
		float y = posY;
		rect.Set( posX + 8, y, 100, 50 );

		// ーボタン
		if( GUI.Button( rect, "-1 <" ) ) {
			indexPoint--;
			// Stepping below zero wraps to END_INDEX. For example, 0 - 1 gives 500.
			if( indexPoint < 0 ) {
				indexPoint = END_INDEX;
			}
		}
		
		// ＋ボタン
		rect.Set( posX + 8 + 200, y, 100, 50 );
		if( GUI.Button( rect, "> +1" ) ) {
			indexPoint++;
			if( END_INDEX < indexPoint ) {
				indexPoint = START_INDEX;
			}
		}
		
		y += height + interval;
		rect.Set( posX + 8, y, 100, 50 );
		
		// ーボタン
		if( GUI.Button( rect, "-10 <" ) ) {
			// The wrap does not keep the remainder. For example, 5 - 10 = -5 jumps to 500, not
			// 495.
			indexPoint -= 10;
			if( indexPoint < 0 ) {
				indexPoint = END_INDEX;
			}
		}
		
		// ＋ボタン
		rect.Set( posX + 8 + 200, y, 100, 50 );
		if( GUI.Button( rect, "> +10" ) ) {
			indexPoint += 10;
			// Stepping past END_INDEX wraps to START_INDEX. For example, 495 + 10 = 505 becomes 0.
			if( END_INDEX < indexPoint ) {
				indexPoint = START_INDEX;
			}
		}
		y += height + interval;

		rect.Set( posX + 8, y, 100, 50 );
		
		// ーボタン
		if( GUI.Button( rect, "-100 <" ) ) {
			indexPoint -= 100;
			if( indexPoint < 0 ) {
				indexPoint = END_INDEX;
			}
		}
		
		// ＋ボタン
		rect.Set( posX + 8 + 200, y, 100, 50 );
		if( GUI.Button( rect, "> +100" ) ) {
			indexPoint += 100;
			if( END_INDEX < indexPoint ) {
				indexPoint = START_INDEX;
			}
		}

		// Placed 40 above the third row, so the value shows between the minus and plus columns.
		rect.Set( posX + 8 + 120, y - 40, 100, 50 );
		GUI.Label( rect, "point " + indexPoint );

		rect.Set( posX + 8, y + 50, 100, 50 );
		if( GUI.Button( rect, "Set" ) ) {
			bSettings = true;
		}

		// SP補正
		rect.Set( posX, y + 120, 200, 30 );
		GUI.Label( rect, "force trophy performance:" );
		rect.Set( posX + 200, y + 120, 60, 30 );
		// The toggle is drawn from the applied state, so a click shows only after Update copies it
		// into isForcePerformance.
		isChangeForcePerformance = GUI.Toggle( rect, isForcePerformance, ":" );
		
		y += 50;

		/////////////////////////////////////////////////
		// 時間補正
		y += 120;
		rect.Set( posX + 8, y, 100, 50 );
		
		// ーボタン
		if( GUI.Button( rect, "time-1 <" ) ) {
			TimeCorrection--;
			// The time value wraps within -999..999. For example, -995 - 10 = -1005 becomes 999.
			if( TimeCorrection < MIN_VALUE ) {
				TimeCorrection = MAX_VALUE;
			}
		}
		
		// ＋ボタン
		rect.Set( posX + 8 + 200, y, 100, 50 );
		if( GUI.Button( rect, "> time+1" ) ) {
			TimeCorrection++;
			if( MAX_VALUE < TimeCorrection ) {
				TimeCorrection = MIN_VALUE;
			}
		}
		y += height + interval;
		rect.Set( posX + 8, y, 100, 50 );
		
		// ーボタン
		if( GUI.Button( rect, "time-10 <" ) ) {
			TimeCorrection -= 10;
			if( TimeCorrection < MIN_VALUE ) {
				TimeCorrection = MAX_VALUE;
			}
		}
		
		// ＋ボタン
		rect.Set( posX + 8 + 200, y, 100, 50 );
		if( GUI.Button( rect, "> time+10" ) ) {
			TimeCorrection += 10;
			if( MAX_VALUE < TimeCorrection ) {
				TimeCorrection = MIN_VALUE;
			}
		}
		y += height + interval;
		
		rect.Set( posX + 8, y, 100, 50 );
		// ーボタン
		if( GUI.Button( rect, "time-100 <" ) ) {
			TimeCorrection -= 100;
			if( TimeCorrection < MIN_VALUE ) {
				TimeCorrection = MAX_VALUE;
			}
		}
		
		// ＋ボタン
		rect.Set( posX + 8 + 200, y, 100, 50 );
		if( GUI.Button( rect, "> time+100" ) ) {
			TimeCorrection += 100;
			if( MAX_VALUE < TimeCorrection ) {
				TimeCorrection = MIN_VALUE;
			}
		}
		rect.Set( posX + 8, y + 50, 100, 50 );
		if( GUI.Button( rect, "Time Set" ) ) {
			isTimeCorrection = true;
		}
		
		rect.Set( posX + 8 + 120, y - 40, 100, 50 );
		GUI.Label( rect, "time " + TimeCorrection );

		// The returned extent is 300 wide. The rows advance y by 330, so the height is 330 + 100 +
		// 30 = 460.
		size.Set( width + 200, y + 100 - posY + height );
		return size;
	}
}
