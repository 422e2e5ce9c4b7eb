/*
 * Holds an array of motion entries with their count and an in/loop/out setting, either empty or
 * from given values.
 */
using UnityEngine;

//アニメーションデータ(ジョッキーと馬各パーツ用)
public class ANM_DAT
{
	public MOT_DAT[]	stMotDat;		//モーション配列
	public int			iMotNum;		//モーション数
	public int			iInLoopOut;		//IN・OUT設定

	public ANM_DAT()
	{
		stMotDat	= (null);
		iMotNum		= 0;
		iInLoopOut	= 0;
	}

	public ANM_DAT(MOT_DAT[] motDat, int num, int loopOut)
	{
		stMotDat	= motDat;
		iMotNum		= num;
		iInLoopOut	= loopOut;
	}
}
