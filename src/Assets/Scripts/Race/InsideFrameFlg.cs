/*
 * Groups public boolean flags for checks within a frame; every flag starts false and the class has
 * no behaviour of its own.
 */
using UnityEngine;

//フレーム内判定用フラグ
class InsideFrameFlg
{
	public bool bOsaeS = false;
	public bool bOsaeL = false;

	public bool bRightLPull = false;
	public bool bLeftLPull = false;

	public bool bShigokiS = false;
	public bool bShigokiM = false;
	public bool bShigokiL = false;

	public bool bWhip = false;

	public bool bWhipCng = false;

	public bool bRightYorePull = false;
	public bool bLeftYorePull = false;

	public bool bRightSPull = false;
	public bool bLeftSPull = false;
}
