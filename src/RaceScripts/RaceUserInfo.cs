/*
 * Keeps a single static snapshot of the user's level, experience, card list size, stamina, stamina
 * item stock, next recovery time and the game's retry counter. CreateInstance replaces any earlier
 * snapshot and records it at once. GetInstance returns it until DeleteInstance clears it.
 * RestoreStamina hands the snapshot to UserInfo.RestoreStamina so that the stamina values are
 * written back.
 */
using System;

/// <summary>
/// レース前のユーザー情報の控え. レースの中断や通信の失敗のときに、控えた値へ戻す.
/// </summary>
public class RaceUserInfo
{
	protected static RaceUserInfo instance;

	public int Level { get; protected set; }
	public int CurrentExp { get; protected set; }
	public int Stamina { get; protected set; }
	public int StaminaStock { get; protected set; }
	public int CardListSize { get; protected set; }
	public DateTime NextStaminaRecoverDateTime { get; protected set; }
	public int RetryCounter { get; protected set; }

	/// <summary>
	/// 控えを作り、今のユーザー情報を記録する.
	/// </summary>
	public static RaceUserInfo CreateInstance()
	{
		instance = new RaceUserInfo();
		instance.RecordRace();
		return instance;
	}

	/// <summary>
	/// 控えを返す. 作っていなければnull.
	/// </summary>
	public static RaceUserInfo GetInstance()
	{
		return instance;
	}

	/// <summary>
	/// 控えを捨てる.
	/// </summary>
	public static void DeleteInstance()
	{
		instance = null;
	}

	/// <summary>
	/// 今のユーザー情報をすべて記録する.
	/// </summary>
	public void RecordRace()
	{
		UserInfo user = GetUserInfo();
		if (user == null)
		{
			// Without a CommonObject or a target user nothing is recorded, and the earlier values
			// remain.
			return;
		}
		Level = user.Level;
		CurrentExp = user.CurrentExp;
		CardListSize = user.CardListSize;
		RecordStaminaStock();
		// CommonObject.Instance is known to be non-null here because GetUserInfo just returned a
		// user through it.
		GameInfo game = CommonObject.Instance.GameInformation;
		if (game != null)
		{
			RetryCounter = game.RetryCounter;
		}
	}

	/// <summary>
	/// レース開始前(リトライを含む)の記録.
	/// </summary>
	public void RecordBeforeRace()
	{
		// Same work as RecordRace; the before and after variants differ only in the point of the
		// race where they are called.
		RecordRace();
	}

	/// <summary>
	/// レース終了後の記録.
	/// </summary>
	public void RecordAfterRace()
	{
		RecordRace();
	}

	/// <summary>
	/// スタミナと回復アイテムの数を記録する(ハートを使う直前).
	/// </summary>
	public void RecordStaminaStock()
	{
		UserInfo user = GetUserInfo();
		if (user == null)
		{
			return;
		}
		Stamina = user.Stamina;
		StaminaStock = user.Item_Stamina;
		NextStaminaRecoverDateTime = user.NextStaminaRecoverDateTime;
	}

	/// <summary>
	/// 記録したスタミナと回復アイテムの数に戻す.
	/// </summary>
	public void RestoreStamina()
	{
		UserInfo user = GetUserInfo();
		if (user != null)
		{
			user.RestoreStamina(this);
		}
	}

	protected static UserInfo GetUserInfo()
	{
		if (CommonObject.Instance == null)
		{
			return null;
		}
		return CommonObject.Instance.TargetUserInfo;
	}
}
