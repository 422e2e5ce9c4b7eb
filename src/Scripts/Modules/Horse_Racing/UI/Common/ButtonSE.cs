using UnityEngine;

/// <summary>
/// ボタンを押したときに効果音を鳴らす. 鳴らし方は派生クラスが決める.
/// </summary>
public abstract class ButtonSE<T> : MonoBehaviour
{
	/// <summary>
	/// 鳴らす効果音.
	/// </summary>
	public T soundID;

	// 効果音をプログラムから決めているかどうか(押されたときに鳴らすのはプログラムの側)
	protected bool isControllFromProgram = false;

	/// <summary>
	/// 効果音をプログラムから決めて、プログラムから鳴らす.
	/// </summary>
	public void SetControllFromProgram()
	{
		isControllFromProgram = true;
	}

	/// <summary>
	/// 効果音を鳴らす.
	/// </summary>
	public void PlaySE()
	{
		PlaySE(soundID);
	}

	/// <summary>
	/// 押されたとき: プログラムから鳴らすのでなければ鳴らす.
	/// </summary>
	void OnClick()
	{
		if (!isControllFromProgram)
		{
			PlaySE();
		}
	}

	protected abstract void PlaySE(T soundID);
}
