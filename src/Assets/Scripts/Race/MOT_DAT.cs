/*
 * Holds one motion entry: three IDs defaulting to -1, plus type, flag and frame. The second
 * constructor copies idArray's first three values.
 */
using UnityEngine;


//モーションデータ(ジョッキーと馬各パーツ用)
public class MOT_DAT
{
	public int[]	iId = new int[3];		//モーションID
	public int		iCharType;	//動作
	public int		iFlg;		//状態
	public int		iFrame;		//フレーム数

	public MOT_DAT()
	{
		for (int i = 0; i < iId.Length; i++) iId[i] = -1;

		iCharType	= 0;
		iFlg		= 0;
		iFrame		= 0;
	}

	public MOT_DAT(int[] idArray, int charType, int flag, int frame)
	{
		for (int i = 0; i < iId.Length; i++) iId[i] = idArray[i];

		iCharType	= charType;
		iFlg		= flag;
		iFrame		= frame;
	}
}
