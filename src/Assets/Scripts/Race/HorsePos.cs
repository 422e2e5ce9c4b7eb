using UnityEngine;

public class HorsePos
{
	public float	Dist;	//スタートからの距離(現在位置)
	public float	X_far;	//横位置
	public float	Diff;	//差
	public int		Rank;	//現在順位

	public HorsePos()
	{
		Dist = 0;			//スタートからの距離(現在位置)
		X_far = 0;			//横位置
		Diff = 0;			//差
		Rank = 0;			//現在順位
	}
}
