/*
 * Turns the candidacy screen's button presses into flags and tracks the horse info popup. The
 * private handlers set pushStart or pushInfomation. IsPushStart and IsPushInfomation return each
 * flag once and then clear it, so a press reaches only one poll. While the popup is open, neither
 * flag is set. In debug builds with forced victory on, both polls and every press handler do
 * nothing; CloseHorseInfoWindow is not blocked.
 */
using UnityEngine;

public class CandidacyButtonMessage	: MonoBehaviour
{
    #region define

	public GameObject CandidacyWindow;		// 出走ステータスウィンドウ
	public GameObject HorseInfoWindow;		// 個別ステータスウィンドウ

	#endregion // define

	#region Private member
	private GameInfo	gameInfo;			// ゲーム情報
	/// <summary>
	/// Set by SetProcessRace when no popup is open, and cleared by IsPushStart.
	/// </summary>
	bool pushStart;
	bool pushInfomation;
	/// <summary>
	/// True while HorseInfoWindow is shown by PopupHorseInfoWindow; it blocks both press flags
	/// until CloseHorseInfoWindow resets it.
	/// </summary>
	bool popup;
	#endregion

	public delegate void OnClickNextButtonDelegate();
	public event OnClickNextButtonDelegate OnClickNextButton;

	/// <summary>
	/// When false, SetProcessRace returns at once, with no flag set and no OnClickNextButton event.
	/// </summary>
	public bool IsEnableProcessRaceButton = true;

	public bool IsPushStart(){
		if (Debug.isDebugBuild && (gameInfo != null) && gameInfo.IsForceVictory()) {
			return false;
		}
		// Read-then-clear: after a press, the first call returns true and any later call returns
		// false until the next press.
		bool bResult = pushStart;
		pushStart = false;
		return bResult;
	}
	public bool IsPushInfomation(){
		if (Debug.isDebugBuild && (gameInfo != null) && gameInfo.IsForceVictory()) {
			return false;
		}
		bool bResult = pushInfomation;
		pushInfomation = false;
		return bResult;
	}

	#region Unity function
	private void Start()
	{
		if (SingletonMonoBehaviour<CommonObject>.Instance != null) {
			gameInfo	= SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		}

		// Turns the component off; its handler methods are plain methods and can still be called.
		enabled	= false;
	}
	#endregion


	private void PopupHorseInfoWindow(int umaban)
	{
		if (Debug.isDebugBuild && (gameInfo != null) && gameInfo.IsForceVictory()) {
			return;
		}

		// No popup is shown without gameInfo, or for WinFive or debug races.
		if (gameInfo == null || gameInfo.IsWinFiveRace() || gameInfo.IsDebugRace()) {
			return;
		}

		// Opens only for the selected horse and only if nothing is open yet. For example,
		// VisibleHorseInfo3 opens the window only when GetSelectUmaban() returns 3.
		if (popup == false
		&&  gameInfo.GetSelectUmaban() == umaban) {
			if( HorseInfoWindow != null ){
				HorseInfoWindow.SetActive(true);
			}
			popup	= true;
		}
	}

	public void CloseHorseInfoWindow()
	{
		if (popup == true) {
			if(HorseInfoWindow != null ){
				HorseInfoWindow.SetActive(false);
			}
			popup	= false;
		}
	}
	
	public bool IsOpenWhipOnce(){
		if(gameInfo != null) {
			return gameInfo.OpenWhip;
		}
		return false;
	}
	
	public bool IsOpenAbilityOnce(){
		if(gameInfo != null) {
			return gameInfo.OpenFriendAbility;
		}
		return false;
	}
	
	private void SetProcessRaceComment()
	{
		if (Debug.isDebugBuild && (gameInfo != null) && gameInfo.IsForceVictory()) {
			return;
		}
		Debug.Log("call SetProcessRaceInfo");
		// Sets the info flag and hides this button object, unless the popup is open.
		if (!popup) {
			pushInfomation = true;
			gameObject.SetActive(false);
		}
	}

	private void SetProcessRace()
	{
		if (!IsEnableProcessRaceButton) return;

		if (Debug.isDebugBuild && (gameInfo != null) && gameInfo.IsForceVictory()) {
			return;
		}
		// POPUPしていなければ
		if (!popup)	pushStart = true;
		
		// The event fires even while the popup is open, although pushStart is then left unset.
		if (OnClickNextButton != null) {
			OnClickNextButton();
		}

	}

	/// <summary>
	/// VisibleHorseInfo1 to VisibleHorseInfo18 each pass their fixed number to
	/// PopupHorseInfoWindow.
	/// </summary>
	private void VisibleHorseInfo1()
	{
		PopupHorseInfoWindow(1);
	}

	private void VisibleHorseInfo2()
	{
		PopupHorseInfoWindow(2);
	}

	private void VisibleHorseInfo3()
	{
		PopupHorseInfoWindow(3);
	}

	private void VisibleHorseInfo4()
	{
		PopupHorseInfoWindow(4);
	}

	private void VisibleHorseInfo5()
	{
		PopupHorseInfoWindow(5);
	}

	private void VisibleHorseInfo6()
	{
		PopupHorseInfoWindow(6);
	}

	private void VisibleHorseInfo7()
	{
		PopupHorseInfoWindow(7);
	}

	private void VisibleHorseInfo8()
	{
		PopupHorseInfoWindow(8);
	}

	private void VisibleHorseInfo9()
	{
		PopupHorseInfoWindow(9);
	}

	private void VisibleHorseInfo10()
	{
		PopupHorseInfoWindow(10);
	}

	private void VisibleHorseInfo11()
	{
		PopupHorseInfoWindow(11);
	}

	private void VisibleHorseInfo12()
	{
		PopupHorseInfoWindow(12);
	}

	private void VisibleHorseInfo13()
	{
		PopupHorseInfoWindow(13);
	}

	private void VisibleHorseInfo14()
	{
		PopupHorseInfoWindow(14);
	}

	private void VisibleHorseInfo15()
	{
		PopupHorseInfoWindow(15);
	}

	private void VisibleHorseInfo16()
	{
		PopupHorseInfoWindow(16);
	}

	private void VisibleHorseInfo17()
	{
		PopupHorseInfoWindow(17);
	}

	private void VisibleHorseInfo18()
	{
		PopupHorseInfoWindow(18);
	}
}
