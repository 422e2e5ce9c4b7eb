/*
 * Debug menu page that marks home missions as cleared and raises the dream user level. OnGUI
 * buttons only raise request fields. The next Update applies each request to the target user's
 * mission flags, then runs three chained group checks. Each group sets a completion flag and
 * levels up once all of its flags are set. A DreamClear request levels up only at level 3 or
 * above.
 */
using UnityEngine;

public class DebugMenuHomeMission : DebugWindow.DebugMenuItem {
	protected Rect rect;
	protected Vector2 size;

	/// <summary>
	/// Request fields written by OnGUI buttons. Nonzero means a request is pending, and Update
	/// resets the field to 0 once it has applied it.
	/// </summary>
	protected int mission1 = 0;
	protected int mission2 = 0;
	protected int mission3 = 0;
	protected int mission4 = 0;
	protected int mission5 = 0;
	protected int mission6 = 0;

	protected int mission7 = 0;
	protected int mission8 = 0;
	protected int mission9 = 0;
	protected int mission10 = 0;
	protected int mission11 = 0;

	/// <summary>
	/// Raised by any applied request so the group checks below run only on a pass where something
	/// changed.
	/// </summary>
	protected bool missionClear = false;

	public override string GetCategoryName()
	{
		return "MISSION";
	}

	public override void Update()
	{
		// The first group sets flags 0 to 2, the second 4 to 6 and the third 9 and 10. Flags 3, 8
		// and 12 are left to the group checks.
		if( 0 != mission1 ){
			CommonObject.Instance.TargetUserInfo.MissionFlagSet( 0 );
			mission1 = 0;
			missionClear = true;
		}
		if( 0 != mission2 ){
			CommonObject.Instance.TargetUserInfo.MissionFlagSet( 1 );
			mission2 = 0;
			missionClear = true;
		}
		if( 0 != mission3 ){
			CommonObject.Instance.TargetUserInfo.MissionFlagSet( 2 );
			mission3 = 0;
			missionClear = true;
		}
		if( 0 != mission4 ){
			CommonObject.Instance.TargetUserInfo.MissionFlagSet( 4 );
			mission4 = 0;
			missionClear = true;
		}
		if( 0 != mission5 ){
			CommonObject.Instance.TargetUserInfo.MissionFlagSet( 5 );
			mission5 = 0;
			missionClear = true;
		}
		if( 0 != mission6 ){
			CommonObject.Instance.TargetUserInfo.MissionFlagSet( 6 );
			mission6 = 0;
			missionClear = true;
		}
		if( 0 != mission8 ){
			CommonObject.Instance.TargetUserInfo.MissionFlagSet( 9 );
			mission8 = 0;
			missionClear = true;
		}
		if( 0 != mission9 ){
			CommonObject.Instance.TargetUserInfo.MissionFlagSet( 10 );
			mission9 = 0;
			missionClear = true;
		}
		// DreamClear sets no flag itself; it only makes the checks run, and it is consumed inside
		// them.
		if( 0 != mission11 ){
			missionClear = true;
		}

		if( missionClear ){
			missionClear = false;
			// Checks run in order, so a completion flag set here is already seen by the next check
			// in the same pass. Example: with flags 0, 1, 4, 5 and 6 set, pressing the first row's
			// mission3 sets flag 2, this check sets flag 3, and the next check sets flag 8 in the
			// same Update. Each level-up happens only at the exact level its check tests.
			if( CommonObject.Instance.TargetUserInfo.MissionFlagCheck( 0 ) && CommonObject.Instance.TargetUserInfo.MissionFlagCheck( 1 ) && CommonObject.Instance.TargetUserInfo.MissionFlagCheck( 2 ) && !CommonObject.Instance.TargetUserInfo.MissionFlagCheck( 3 ) ){
				CommonObject.Instance.TargetUserInfo.MissionFlagSet( 3 );
				if( CommonObject.Instance.TargetUserInfo.DreamUserLevel == 0 ){
					CommonObject.Instance.TargetUserInfo.DreamUserLevelUp( 8 );
				}
			}
			if( CommonObject.Instance.TargetUserInfo.MissionFlagCheck( 4 ) && CommonObject.Instance.TargetUserInfo.MissionFlagCheck( 5 ) && CommonObject.Instance.TargetUserInfo.MissionFlagCheck( 6 ) && CommonObject.Instance.TargetUserInfo.MissionFlagCheck( 3 ) && !CommonObject.Instance.TargetUserInfo.MissionFlagCheck( 8 ) ){
				CommonObject.Instance.TargetUserInfo.MissionFlagSet( 8 );
				if( CommonObject.Instance.TargetUserInfo.DreamUserLevel == 1 ){
					CommonObject.Instance.TargetUserInfo.DreamUserLevelUp( 8 );
				}
			}
			if( CommonObject.Instance.TargetUserInfo.MissionFlagCheck( 9 ) && CommonObject.Instance.TargetUserInfo.MissionFlagCheck( 10 ) && CommonObject.Instance.TargetUserInfo.MissionFlagCheck( 8 ) && !CommonObject.Instance.TargetUserInfo.MissionFlagCheck( 12 ) ){
				CommonObject.Instance.TargetUserInfo.MissionFlagSet( 12 );
				if( CommonObject.Instance.TargetUserInfo.DreamUserLevel == 2 ){
					CommonObject.Instance.TargetUserInfo.DreamUserLevelUp( 8 );
				}
			}
			// Consumed here rather than at the request check, so the level test runs after any
			// group level-ups of the same pass.
			if( 0 != mission11 ){
				mission11 = 0;
				if( 3 <= CommonObject.Instance.TargetUserInfo.DreamUserLevel ){
					CommonObject.Instance.TargetUserInfo.DreamUserLevelUp( 8 );
				}
			}
		}
	}

	/// <summary>
	/// Draws three labelled rows of buttons plus a DreamClear button and returns the area used.
	/// </summary>
	public override Vector2 OnGUI(float posX, float posY){
		const float BOX_W = 110;
		const float BOX_H = 45;
		const float MARGIN = 10;

		float offsetY = posY;

		rect.Set( posX, offsetY, BOX_W/2, 30 );
		GUI.Box( rect, "第1弾" );

		offsetY += MARGIN + 30;

		rect.Set( posX, offsetY, BOX_W, BOX_H );
		if(GUI.Button(rect, "mission1 Set")){
			mission1 = 1;
		}
		rect.Set( posX+130, offsetY, BOX_W, BOX_H );
		if(GUI.Button(rect, "mission2 Set")){
			mission2 = 1;
		}
		rect.Set( posX+260, offsetY, BOX_W, BOX_H );
		if(GUI.Button(rect, "mission3 Set")){
			mission3 = 1;
		}

		// Each header row takes 30 plus MARGIN and each button row BOX_H plus MARGIN. With posY 0
		// the button rows start at 40, 135 and 230, and DreamClear at 285.
		offsetY += MARGIN + BOX_H;

		rect.Set( posX, offsetY, BOX_W/2, 30 );
		GUI.Box( rect, "第2弾" );

		offsetY += MARGIN + 30;

		rect.Set( posX, offsetY, BOX_W, BOX_H );
		if(GUI.Button(rect, "mission1 Set")){
			mission4 = 1;
		}
		rect.Set( posX+130, offsetY, BOX_W, BOX_H );
		if(GUI.Button(rect, "mission2 Set")){
			mission5 = 1;
		}
		rect.Set( posX+260, offsetY, BOX_W, BOX_H );
		if(GUI.Button(rect, "mission3 Set")){
			mission6 = 1;
		}

		offsetY += MARGIN + BOX_H;

		rect.Set( posX, offsetY, BOX_W/2, 30 );
		GUI.Box( rect, "第3弾" );

		offsetY += MARGIN + 30;

		rect.Set( posX, offsetY, BOX_W, BOX_H );
		if(GUI.Button(rect, "mission1 Set")){
			mission8 = 1;
		}
		rect.Set( posX+130, offsetY, BOX_W, BOX_H );
		if(GUI.Button(rect, "mission2 Set")){
			mission9 = 1;
		}

		offsetY += MARGIN + BOX_H;

		rect.Set( posX, offsetY, BOX_W, BOX_H );
		if(GUI.Button(rect, "DreamClear")){
			mission11 = 1;
		}

		offsetY += MARGIN + BOX_H;
		// Width runs from x 0 to the third column's right edge. Height with posY 0 is 340 + 45 =
		// 385.
		size.Set( posX + 260 + BOX_W, offsetY - posY + BOX_H);
		return size;
	}
}
