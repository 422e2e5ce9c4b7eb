/*
 * A debug panel that picks a year, month, day, hour and minute and hands them to GameInformation
 * as a debug race time. OnGUI edits the fields and raises SetTime, and Update turns the fields
 * into a DateTime and stores it. Every Update also copies the checkbox state into bDebugRaceTime.
 * The date starts from the server's current date at 00:00 on the first draw, and date steps keep
 * the day valid for the chosen month.
 */
using System;
using UnityEngine;
public class DebugMenuRaceTime : DebugWindow.DebugMenuItem
{
	protected Rect rect;
	protected Vector2 size;
	/// <summary>
	/// Zero until the first OnGUI call, which then loads the initial date.
	/// </summary>
	protected int start;
	protected int year = 2010;
	protected int month = 1;
	protected int day = 1;
	protected int hours;
	protected int Minutes;
	/// <summary>
	/// Request flag raised by OnGUI (first draw, RESET, SET) and consumed by Update.
	/// </summary>
	protected bool SetTime;
	private bool bUseTime;
	
	public DebugMenuRaceTime ()
	{
		
	}
	
	public override string GetCategoryName ()
	{
		return "RaceTime";
	}
	
	/// <summary>
	/// 毎フレーム呼ばれる更新処理
	/// </summary>
	public override void Update()
	{
		if (SetTime == true){
			SetTime = false;
			// Builds a string such as "2010/1/1 0:0:00" for DateTime.Parse.
			string _DateTimeStr = "" + year + "/" + month + "/" + day + " " + hours + ":" + Minutes + ":00";
			CommonObject.Instance.GameInformation.DebugRaceTimeData = DateTime.Parse (_DateTimeStr);
			CommonObject.Instance.GameInformation.bDebugRaceTime = true;
		}

		// レース時刻デバック
		if( CommonObject.Instance != null && CommonObject.Instance.GameInformation != null ) {
			// This runs on every Update after the block above, so bDebugRaceTime ends up equal to
			// the checkbox value.
			CommonObject.Instance.GameInformation.bDebugRaceTime = bUseTime;
		}
	}
	
	public override Vector2 OnGUI( float posX, float posY )
	{
		float width = 100;
		float height = 45;
		float interval = 10;
		float width1 = 200;
		float width2 = 30;

		float y = posY;

		rect.Set( posX, y, width1, height );
		GUI.Label( rect, "winfive use debug date:" );
		rect.Set( posX + width1, y, width2, height );
		bUseTime = GUI.Toggle( rect, bUseTime, ":" );

		y += height;


		rect.Set( posX, y, 160, 30 );
		// The first draw copies the server date with hour and minute zeroed, then requests a push
		// to GameInformation.
		if (start == 0){
			start = 1;
			/// CommonObjectから初期Timeを得る
			if( CommonObject.Instance != null ) {
				GameInfo GameInformation	= CommonObject.Instance.GameInformation;
				year	= GameInformation.BaseTime.ServerNow.Year;
				month	= GameInformation.BaseTime.ServerNow.Month;
				day		= GameInformation.BaseTime.ServerNow.Day;
				hours	= 0;
				Minutes	= 0;
			}
			SetTime = true;
		}
		GUI.Box( rect, "" + year + "年" + month + "月" + day + "日" + hours + "時" + Minutes + "分" );

		y += interval + 30;

		rect.Set( posX, y, width, height );
		if( GUI.Button( rect, "RESET" ) == true ) {
			if( CommonObject.Instance != null ) {
				GameInfo GameInformation	= CommonObject.Instance.GameInformation;
				// Unlike the first draw, RESET also copies the server's current hour and minute.
				year	= GameInformation.BaseTime.ServerNow.Year;
				month	= GameInformation.BaseTime.ServerNow.Month;
				day		= GameInformation.BaseTime.ServerNow.Day;
				hours	= GameInformation.BaseTime.ServerNow.Hour;
				Minutes	= GameInformation.BaseTime.ServerNow.Minute;
			}
			SetTime = true;
		}
		
		rect.Set( posX + 130, y, width, height );
		if( GUI.Button( rect, "SET" ) == true ) {
			SetTime = true;
		}

		// 年
		y += interval + height;
		rect.Set( posX, y, width, height );
		if( GUI.Button( rect, "年-1" ) == true ) {
			year -= 1;
			// If the new year makes the day invalid, day falls back to 1; 29 February stepped back
			// to a non-leap year becomes 1 February.
			if (DateTime.DaysInMonth( year, month) < day){
				day = 1;
			}
		}
		
		rect.Set( posX + 130, y, width, height );
		if( GUI.Button( rect, "年+1" ) == true ) {
			year += 1;
			if (DateTime.DaysInMonth( year, month) < day){
				day = 1;
			}
		}
		
		// 月
		y += interval + height;
		rect.Set( posX, y, width, height );
		if( GUI.Button( rect, "月-1" ) == true ) {
			month--;
			if ( month < 1 ){
				month = 12;
			}
			// Month wraps 1 to 12, and an invalid day resets to 1; 31 January plus one month gives
			// 1 February.
			if (DateTime.DaysInMonth( year, month) < day){
				day = 1;
			}
		}
		
		rect.Set( posX + 130, y, width, height );
		if( GUI.Button( rect, "月+1" ) == true ) {
			month++;
			if ( month > 12 ){
				month = 1;
			}
			if (DateTime.DaysInMonth( year, month) < day){
				day = 1;
			}
		}
		
		// 日
		y += interval + height;
		rect.Set( posX, y, width, height );
		if( GUI.Button( rect, "日-1" ) == true ) {
			day--;
			if ( day < 1 ){
				// Day 1 minus one wraps to the last day of the current month, for example 30 in
				// April.
				day = DateTime.DaysInMonth( year, month);
			}
		}
		
		rect.Set( posX + 130, y, width, height );
		if( GUI.Button( rect, "日+1" ) == true ) {
			day++;
			if (DateTime.DaysInMonth( year, month) < day){
				day = 1;
			}
		}
		
		// 時
		y += interval + height;
		rect.Set( posX, y, width, height );
		if( GUI.Button( rect, "時-1" ) == true ) {
			hours--;
			if ( hours < 0 ){
				// Hours wrap within 0 to 23, and minutes below wrap within 0 to 59.
				hours = 23;
			}
		}
		
		rect.Set( posX + 130, y, width, height );
		if( GUI.Button( rect, "時+1" ) == true ) {
			hours++;;
			if ( hours == 24){
				hours = 0;
			}
		}
		
		// 分
		y += interval + height;
		rect.Set( posX, y, width, height );
		if( GUI.Button( rect, "分-1" ) == true ) {
			Minutes--;
			if ( Minutes < 0 ){
				Minutes = 59;
			}
		}
		
		rect.Set( posX + 130, y, width, height );
		if( GUI.Button( rect, "分+1" ) == true ) {
			Minutes++;
			if ( Minutes > 59){
				Minutes = 0;
			}
		}
		
		// Fixed width of 270; the height runs from posY to the bottom of the minute row.
		size.Set( 270, y - posY + height );
		
		return size;
	}
}
