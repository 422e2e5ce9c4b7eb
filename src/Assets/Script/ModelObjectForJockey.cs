/*
 * Adds left and right whip objects to ModelObject and keeps at most one of them active.
 * SetVisibleRightWhip routes through SetVisibleLeftWhip with the flag inverted, and SetWhipTexture
 * gives both objects the same texture.
 */
using UnityEngine;

/**
 * 鞭射影コンポーネント付きのモデルオブジェクト.
 */
public class ModelObjectForJockey : ModelObject {

	// メンバ変数 -------------------------------------------------------

	public  GameObject		LeftWhipObject		= null;
	public  GameObject		RightWhipObject		= null;

	// メソッド ---------------------------------------------------------

	/**
	 *  鞭の影を左付けにするか右付けにするか.
	 */
	public void SetVisibleLeftWhip (bool visible) {
        if (LeftWhipObject != null)
        {
            // 左付けにするとき
		    LeftWhipObject.SetActive (visible);
        }

        if (RightWhipObject != null)
        {
            // The right whip always receives the opposite state to the left, so when both are
            // assigned, exactly one of them is active.
            RightWhipObject.SetActive (!visible);
        }
	} // end SetVisibleLeftWhip ()

	/**
	 *  鞭の影を左付けにするか右付けにするか.
	 */
	public void SetVisibleRightWhip (bool visible) {
		// For example, true hides the left whip and shows the right.
		SetVisibleLeftWhip (!visible);
	} // end SetVisibleRightWhip ()

	/**
	 *	鞭のテクスチャを割り当てる.
	 */
	public void SetWhipTexture (Texture texture) {
        if (LeftWhipObject != null)
        {
		    LeftWhipObject.renderer.material.mainTexture = texture;
        }
        if (RightWhipObject != null)
        {
            RightWhipObject.renderer.material.mainTexture = texture;
        }
	} // end SetWhipTexture ()
} // end class ModelObjectForJockey
