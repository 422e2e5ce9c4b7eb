/*
 * Rescales this object once on wake: it enlarges it for landscape-left user settings and otherwise
 * shrinks each axis where the screen is bigger than a 720 by 1280 virtual screen, then disables
 * the component.
 */
using UnityEngine;

public class LandscapeController : MonoBehaviour {
	private const float VIRTUAL_SCREEN_WIDTH = 720f;
	private const float VIRTUAL_SCREEN_HEIGHT = 1280f;
	UserInfo				userInfo;
	private Vector3	vBackupScale = Vector3.zero;	/// 元画像割合保持用
	
	// Use this for initialization
	void Awake()
	{
		// 初めの一回だけ画像のスケール値を取る
		vBackupScale = gameObject.transform.localScale;
		// Returning here skips the disable at the end, so the component stays enabled and keeps
		// its original scale.
		if( SingletonMonoBehaviour<CommonObject>.Instance == null || SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo == null )
		{
			return;
		}
		userInfo = SingletonMonoBehaviour<CommonObject>.Instance.TargetUserInfo;
		if( userInfo.Orientation == ScreenOrientation.LandscapeLeft )
		{
			// 指定比率
			float fRatio = 1280.0f / 720.0f;
			// X and y grow by about 1.778, and z becomes 1 because vScale starts from Vector3.one.
			Vector3 vScale = Vector3.one;
			// 指定倍率にスケール
			vScale.x = vBackupScale.x * fRatio;
			vScale.y = vBackupScale.y * fRatio;
			gameObject.transform.localScale = vScale;
		}
		else
		{
			
			// SD, HD以外の解像度に対応（デバイスが小さい場合、端末幅に合わせて拡大・縮小を行う）
			Vector3 vScale = gameObject.transform.localScale;
			// Only shrinks: a 1080-pixel-wide screen gives 720 / 1080 ≈ 0.667 times the original
			// x.
			if( VIRTUAL_SCREEN_WIDTH < Screen.width )
			{
				float ratio = VIRTUAL_SCREEN_WIDTH / Screen.width;
				vScale.x = vBackupScale.x * ratio;
			}
			if( VIRTUAL_SCREEN_HEIGHT < Screen.height )
			{
				float ratio = VIRTUAL_SCREEN_HEIGHT / Screen.height;
				vScale.y = vBackupScale.y * ratio;
			}
			gameObject.transform.localScale = vScale;
		}
		// 初めの一回だけにするために
		this.enabled = false;
		
	}
}
