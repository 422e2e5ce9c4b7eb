using System;
using UnityEngine;

/// <summary>
/// スタミナ値を格納しているクラス.
/// データと操作のみ行う. 
/// 時間情報はデータのみ扱う.
/// </summary>
public class StaminaHolder
{
	// 回復に必要な分数
	public const int RECOVERMINUTE = 30;
	// 1分の秒数
	public const int ONE_MINUTE_BY_SECONDS = 60;

	public StaminaHolder (int initialValue, int maxValue)
	{
		max = maxValue;
		// Capped at max but not at zero.
		current = Mathf.Min(initialValue, max);
		nextRecoverTime = new System.DateTime();
	}

	/// <summary>
	/// スタミナ値.
	/// </summary>
	public int current { get; protected set; }

	/// <summary>
	/// スタミナ最大値.
	/// </summary>
	public int max { get; protected set; }

	/// <summary>
	/// 次に回復する時刻.
	/// </summary>
	public DateTime nextRecoverTime { get; protected set; }

	/// <summary>
	/// STを最大値にしておく.
	/// </summary>
	public void RecoverFull()
	{
		current = max;
	}

	/// <summary>
	/// 回復時刻を変更する. 変更があった場合のみtrue.
	/// </summary>
	/// <param name="targetTime">Target time.</param>
	public bool ChangeRecoverTime(DateTime targetTime) 
	{
		if(nextRecoverTime.Equals(targetTime))	return false;
		nextRecoverTime = targetTime;
		return true;
	}

	/// <summary>
	/// 次の回復までの残り時間.
	/// </summary>
	/// <returns>The rest time.</returns>
	public TimeSpan GetRestTime(DateTime nowTime)
	{
		// Negative once the recovery time has passed.
		return nextRecoverTime - nowTime;
	}

	/// <summary>
	/// STを加減させる.
	/// </summary>
	/// <returns>加減の結果、実際に変化した差分.</returns>
	/// <param name="addValue">Add value.</param>
	public int Add(int addValue)
	{
		var value = current + addValue;
		if (value < 0) {
			/* テーブルデータを触っているため、値がマイナスになっているとセーブ時にエラーを吐く.
			 * 一応ここで通常ありえない値チェックを行い、エラーログを出し、値をテーブルに反映しないように対応し、今は回避しておく。 */
			Assertion.Assert(false);
		}
		// Clamped to 0..max, and the return is the real change: current 9, max 10, add 5 gives 1.
		value = Math.Min(Math.Max(value, 0), max);
		if (current != value) {
			var diff = value - current;
			current = value;
			return diff;
		}
		return 0; // if no change
	}

	/// <summary>
	/// Sets to sTamina.
	/// </summary>
	/// <param name="targetValue">Target value.</param>
	/// <param name="nowTime">Now time.</param>
	public void Set(int targetValue, DateTime nowTime)
	{
		current = targetValue;
	}

	/// <summary>
	/// STの最大値を変更する.
	/// </summary>
	/// <param name="targetValue">Target value.</param>
	public void SetMax(int targetValue)
	{
		max = targetValue;
	}

	/// <summary>
	/// STを消費し、結果によっては回復時刻の再設定も行う.
	/// </summary>
	/// <param name="comsumeValue">Comsume value.</param>
	/// <param name="nowTime">Now time.</param>
	public void Comsume(int comsumeValue, DateTime nowTime)
	{
		// Fullness is checked before Add, so the timer starts only when leaving max, not on every
		// spend.
		if (IsMax()) {
			ResetNextRecoverTime(nowTime, StaminaHolder.RECOVERMINUTE);
		}
		Add(-comsumeValue);
	}

	/// <summary>
	/// STを回復し、結果によって回復時刻を再設定, 回復できなかったらfalse.
	/// </summary>
	/// <returns><c>true</c>, if recover was  successed, <c>false</c> otherwise.</returns>
	/// <param name="recoverValue">Recover value.</param>
	/// <param name="nowTime">Now time.</param>
	public bool Recover(int recoverValue, DateTime nowTime)
	{
		int apply = Add(recoverValue);
		if (IsMax()) {
            TimeSpan diff = nextRecoverTime - nowTime;
            if (diff.TotalMinutes > StaminaHolder.RECOVERMINUTE)
            {
                ResetNextRecoverTime(nowTime, 0);
            }
            else
            {
                nextRecoverTime = nowTime;
            }
		}
		return apply != 0; // 差がなければ、回復失敗.
	}

	/// <summary>
	/// スタミナ回復。最大値までしか上がらない。 
	/// </summary>
	/// <returns>回復ができていればTRUE,回復できなければFalse</returns>
	/// <param name="recoverValue">Recover value.</param>
	/// <param name="nowTime">Now time.</param>
	public bool Restore(int recoverValue, DateTime nowTime)
	{
		int apply = Add(recoverValue);
		if (IsMax()) {
			TimeSpan diff = nextRecoverTime - nowTime;
			if (diff.TotalMinutes > RECOVERMINUTE) {
				// Pulls the pending recovery 30 minutes earlier, e.g. 50 minutes away becomes 20.
				TimeSpan addOsetSpan = new TimeSpan(0, -StaminaHolder.RECOVERMINUTE, 0);
				nextRecoverTime = nextRecoverTime.AddMinutes(addOsetSpan.TotalMinutes);
			}else{
				nextRecoverTime = nowTime;
			}
		}
		return apply != 0; // 差がなければ、回復失敗.
	}

	/// <summary>
	/// 現在時刻を元に、以前正しいデータがセットされたSTと回復時刻から値を再計算する.
	/// </summary>
	/// <param name="nowTime">Now time.</param>
	public void Recalc(DateTime nowTime)
	{
		if (IsMax()) {
			return;
		}

		TimeSpan diff = nowTime - nextRecoverTime;
		float diffSeconds = (float) diff.TotalSeconds;
		// A negative gap means the next recovery is not yet due, so nothing is added.
		if (diffSeconds < 0) {
			return; // データと矛盾が起こっている.
		}

		int baseRecoverTimeSeconds = 30 * StaminaHolder.ONE_MINUTE_BY_SECONDS;
		int baseRecoverValue = 1;

		float lastRecoverTimeLeftBySeconds = 0; // 最後の回復後に足された秒数.

		if (diffSeconds >= baseRecoverTimeSeconds) {
			// 差の時間は30分経過している
			int recoverValue = (int) (diffSeconds / baseRecoverTimeSeconds);
			baseRecoverValue += recoverValue;

			lastRecoverTimeLeftBySeconds = baseRecoverTimeSeconds * baseRecoverValue;
		} else {
			lastRecoverTimeLeftBySeconds = baseRecoverTimeSeconds;
		}

		// Add.
		Add(baseRecoverValue);
		if (IsMax()) {
			// At max no timer runs, so the recovery time is pinned to now.
			nextRecoverTime = nowTime;
		} else {
			nextRecoverTime = nextRecoverTime.AddSeconds(lastRecoverTimeLeftBySeconds);
		}
	}

	/// <summary>
	/// 現在のスタミナは最大値を超えているかどうか.
	/// </summary>
	/// <returns><c>true</c>, if max was ised, <c>false</c> otherwise.</returns>
	public bool IsMax()
	{
		// Uses >= so a value left above a lowered max still counts as full.
		return current >= max;
	}

	protected void ResetNextRecoverTime(DateTime nowTime, int offsetMinutes)
	{
		// A timer still running is shifted by the offset; a past one restarts from now.
		if(nextRecoverTime > nowTime) {

	        if(offsetMinutes != 0){
	            nextRecoverTime = nextRecoverTime.AddMinutes(offsetMinutes);
	        }
		} else {
			// ログアウト時にスタミナが減った場合など
            nextRecoverTime = nowTime.AddMinutes(offsetMinutes);
		}
	}
}
