/*
 * Each frame, even in the editor, switches the sibling UIRoot to manual sizing and sets its manual
 * height from the design size, scaled up on screens relatively taller than that aspect.
 */
using UnityEngine;

[ExecuteInEditMode]
public class NGUIUtilScalableUIRoot : MonoBehaviour
{
	private UIRoot	uiRoot_ = null;
	public int		manualWidth			= 320;
	public int		manualHeight		= 240;

	private void	Awake()
	{
		uiRoot_ = GetComponent<UIRoot>();
	}
	
	private void	Update()
	{
		if (null == uiRoot_ ||
			(manualWidth <= 0 ||
			 manualHeight <= 0))
			return;
		
		int		height	= manualHeight;
		
		// オープン前の横幅固定画面に対応し、
		// 自動でスケール調整するように変更
	    float magin = (float)(Screen.height * manualWidth) / (float)(Screen.width * manualHeight);
		// Example: a 320x240 design on a 640x960 screen gives 2, so height becomes 480.
		if (magin > 1.0f)
		{
			height = (int)(height * magin);
		}

		if (true == uiRoot_.automatic)
			uiRoot_.automatic		= false;

		if (uiRoot_.manualHeight != height)
			uiRoot_.manualHeight		= height;
	}
}
