/*
 * Holds one player-owned card's progression state (level, experience, counters, flags) on top of
 * HorseCardBase and converts it to and from a key/value form. A new card is set up by
 * InitializeDaTa, which loads table data for a horse id and then resets every counter. A stored
 * card is rebuilt by Deserialize, which reads each key with a fallback default and then rebuilds
 * three BitArray flag sets through LoadBitArray. Serialize writes the same keys, so the key
 * constants tie both directions together. The Update…FlagNum methods widen a flag set that was
 * loaded shorter than the current UserInfo size, and RareComparer orders cards by Rera for
 * non-generic sorts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ユーザーウマ娘情報.
/// </summary>
public class UserHorseCard : HorseCardBase
{

	

	/************************************************************************************/
	/// <summary>
	/// ソートの時に使うRareクラス.
	/// </summary>
	public class RareComparer : IComparer
	{
		/// <summary>
		/// Shared signature of the two ordering functions, so that one of them can be chosen by
		/// index through functionArray.
		/// </summary>
		public delegate int CompareCallback(object obj1, object obj2);

		/// <summary>
		/// The values index functionArray; MAX only marks the count and is rejected by
		/// SetCompareType.
		/// </summary>
		public enum CompareType
		{
			UPPER,
			DOWNER,

			MAX,
		}

		/// <summary>
		/// Entry order must match CompareType: index 0 (UPPER) is CompareUpper and index 1 (DOWNER)
		/// is CompareDowner. A new enum value before MAX needs a matching entry here.
		/// </summary>
		static private CompareCallback[] functionArray = new CompareCallback[]{
			new CompareCallback(CompareUpper),
			new CompareCallback(CompareDowner)
		};

		/// <summary>
		/// Stays null until SetCompareType is called, and while it is null Compare reports every
		/// pair as equal.
		/// </summary>
		private CompareCallback callFunction;

		public RareComparer()
		{
			
		}

		/// <summary>
		/// Call this before sorting. MAX or any higher value only asserts and keeps the previously
		/// chosen function.
		/// </summary>
		public void SetCompareType( CompareType type )
		{
			if(type < CompareType.MAX)
			{
				this.callFunction = RareComparer.functionArray[(int)type];
			}
			else
			{
				Assertion.Assert(false);
			}
		}

		/// <summary>
		/// Ascending by Rera, found by subtraction: Rera 3 against Rera 1 gives 2, so the higher
		/// Rera sorts later.
		/// </summary>
		static private int CompareUpper(object obj1 , object obj2)
		{
			if( obj1 != null && obj2 != null)
			{
				return ((UserHorseCard)obj1).Rera - ((UserHorseCard)obj2).Rera;
			}
			return 0;
		}

		/// <summary>
		/// Descending, made by swapping the operands: obj1 Rera 3 against obj2 Rera 1 gives -2, so
		/// obj1 sorts first. There is no null check here because Compare filters the arguments
		/// before calling it.
		/// </summary>
		static private int CompareDowner(object obj1 , object obj2)
		{
			return ((UserHorseCard)obj2).Rera - ((UserHorseCard)obj1).Rera;
		}
		
		/// <summary>
		/// Nulls, an unset function and arguments that are not UserHorseCard all return 0, which
		/// leaves their relative order to the sort.
		/// </summary>
		public int Compare(object obj1, object obj2)
		{
			if (obj1 == null || obj2 == null)
				return 0;
			if(this.callFunction == null)
				return 0;
			if( obj1 is UserHorseCard && obj2 is UserHorseCard)
			{
				return this.callFunction(obj1,obj2);
			}
			return 0;
		}
		
	}

	// セーブキー
	protected const string keyCardListID            = "CardListID";
	/// <summary>
	/// Keys for Serialize and Deserialize. Saved data is matched on the string values, not on the
	/// constant names, so a change to a value breaks reading of data already saved.
	/// </summary>
	protected const string keyUniqueCardId          = "UniqueCardId";
	protected const string keyLevel                 = "Level";
	protected const string keyMaxLevel              = "MaxLevel";
	protected const string keyCurrentExp            = "CurrentExp";
	protected const string keyNextLevelPoint        = "NextLevelPoint";
	protected const string keyPoint                 = "Point";
	protected const string keyCandidacy             = "Candidacy";
	protected const string keyVictory               = "Victory";
	protected const string keyGetTitle              = "GetTitle";
	protected const string keyGetMedal              = "GetMedal";
	protected const string keyHistoryLv             = "HistoryLv";
	protected const string keyHistoryStep           = "HistoryStep";
	protected const string keyHistoryCheck          = "HistoryCheck";
	/// <summary>
	/// The stored key for IsTeamRaceOrDreamRace, written and read as 1/0.
	/// </summary>
	protected const string keySetRaceCheck          = "SetRaceCheck";
	protected const string keyProtect               = "Protect";
	protected const string keyRera                  = "Rera";
	protected const string keyUmaListCard           = "UmaListCard";
	protected const string keyRaceTitleFlag         = "RaceTitleFlag";
	protected const string keyRaceTeamFlag          = "RaceRaceTeamFlag";
	protected const string keyDreamMedalFlag         = "RaceDreamMedalFlag";

	/// <summary>
	/// These must stay fields rather than properties, because Deserialize passes them by ref to
	/// LoadBitArray. They are sized from UserInfo when the object is built.
	/// </summary>
	public BitArray RaceTitleFlag = new BitArray(UserInfo.RaceTitleClearFlagNum);//defaultは0
	public BitArray RaceTeamFlag = new BitArray(UserInfo.RaceTeamClearFlagNum);//defaultは0
	public BitArray DreamMedalFlag = new BitArray(UserInfo.DreamMedalClearFlagNum);//defaultは0

	/************************************************************************************/

	/************************************************************************************/
	/// <summary>
	/// ウマ娘ユニークID
	/// </summary>
	public int CardListID { 
		get;
		set;
	}

	/// <summary>
	/// The setter is protected, so outside code assigns this through SetUniqueCardId.
	/// </summary>
	public long UniqueCardId { get; protected set;}
	
	/// <summary>
	/// Gets or sets the level.
	/// </summary>
	/// <value>The level.</value>
	public int Level { get; set;}
	
	/// <summary>
	/// Gets or sets the max level.
	/// </summary>
	/// <value>The max level.</value>
	public int MaxLevel { get; set; }
	
	/// <summary>
	/// Gets or sets the current exp.
	/// </summary>
	/// <value>The current exp.</value>
	public int CurrentExp { get; set; }
	
	/// <summary>
	/// Gets or sets the next level point.
	/// </summary>
	/// <value>The next level point.</value>
	public int NextLevelPoint { get; set; }
	
	/// <summary>
	/// Gets or sets the point.
	/// </summary>
	/// <value>The point.</value>
	public int Point { get; set; }
	
	/// <summary>
	/// Gets or sets the candidacy.
	/// </summary>
	/// <value>The candidacy.</value>
	public int Candidacy { get; set; }
	
	/// <summary>
	/// Gets or sets the victory.
	/// </summary>
	/// <value>The victory.</value>
	public int Victory { get; set; }
	
	/// <summary>
	/// Gets or sets the get title.
	/// </summary>
	/// <value>The get title.</value>
	public int GetTitle { get; set; }
	
	/// <summary>
	/// Gets or sets the get medal.
	/// </summary>
	/// <value>The get medal.</value>
	public int GetMedal { get; set; }
	
	/// <summary>
	/// Gets or sets the history lv.
	/// </summary>
	/// <value>The history lv.</value>
	public int HistoryLv { get; set; }
	
	/// <summary>
	/// Gets or sets the history step.
	/// </summary>
	/// <value>The history step.</value>
	public int HistoryStep { get; set; }
	
	/// <summary>
	/// Gets or sets the history check.
	/// </summary>
	/// <value>The history check.</value>
	public bool HistoryCheck { get; set; }
	
	/// <summary>
	/// Gets or sets the set race check.
	/// </summary>
	/// <value>The set race check.</value>
	public bool IsTeamRaceOrDreamRace { 
		get;
		set;
	}
	
	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="UserHorseCard"/> protect.
	/// </summary>
	/// <value><c>true</c> if protect; otherwise, <c>false</c>.</value>
	public bool Protect { get; set; }
	
	/// <summary>
	/// Gets or sets the rera.
	/// </summary>
	/// <value>The rera.</value>
	public int Rera { get; set; }
	
	/// <summary>
	/// Gets or sets the uma list card.
	/// </summary>
	/// <value>The uma list card.</value>
	public int UmaListCard { get; set; }

	/**************************************************************/
	// Create-Dat
	/// <summary>
	/// カードIDをセットする.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void SetCardListID(int id)
	{
		this.CardListID = id;
	}
	
	/// <summary>
	/// カードIDを取得する.
	/// </summary>
	/// <returns>The card list I.</returns>
	public int GetCardListID()
	{
		return this.CardListID;
	}
	
	/**************************************************************/
	
	/**************************************************************/
	// get/set
	public long GetUniqueID()
	{
		return this.UniqueCardId;
	}
	/// <summary>
	/// 初期化.
	/// </summary>
	public void Initialize()
	{
		Debug.LogWarning("no implement.");
	}
	
	// 最初からもらえるパナアシ娘を作る.
	public void InitializeDaTa(int GetId , int HorseId)
	{
		// 　もろもろの情報セット
		this.TableDataSet(HorseId);

		// HorseId selects the table data and GetId becomes CardID. This assignment runs after
		// TableDataSet.
		this.CardID = GetId;

		// These starting values differ from the Deserialize defaults (Rera 1 against 0,
		// NextLevelPoint 1000 against 0, HistoryStep 1 against 0), so a saved card missing those
		// keys does not match a fresh one. CardListID and UniqueCardId are not touched here.
		this.Rera = 1;
        this.MaxLevel = 50;
        this.Level = 1;
        this.NextLevelPoint = 1000;
        this.Point = 0;
        this.Candidacy = 0;
        this.Victory = 0;
        this.GetTitle = 0;
        this.GetMedal = 0;
        this.HistoryLv = 0;
        this.HistoryStep = 1;
        this.HistoryCheck = false;
        this.IsTeamRaceOrDreamRace = false;
        this.Protect = false;
		this.CurrentExp = 0;
		// Fresh arrays replace any existing ones, with all bits false and each sized to the
		// current UserInfo count.
		this.RaceTitleFlag = new BitArray(UserInfo.RaceTitleClearFlagNum);
		this.RaceTeamFlag = new BitArray(UserInfo.RaceTeamClearFlagNum);
		this.DreamMedalFlag = new BitArray(UserInfo.DreamMedalClearFlagNum);
	}
	
	/// <summary>
	/// Widens a flag set loaded with fewer bits than RaceTitleClearFlagNum and keeps its existing
	/// bits. For example, a saved length of 8 with a count of 16 copies bits 0–7, and bits 8–15
	/// become false. A longer array is left as it is, and a null one is replaced with a new array.
	/// </summary>
	public void UpdateRaceTitleFlagNum()
	{
		try
		{
			if( this.RaceTitleFlag != null )
			{
				if( this.RaceTitleFlag.Length < UserInfo.RaceTitleClearFlagNum )
				{
					bool[] f = new bool[UserInfo.RaceTitleClearFlagNum];
					// CopyTo into a bool[] writes one bool per bit starting at index 0, so the old
					// bits keep their positions.
					this.RaceTitleFlag.CopyTo(f,0);
					this.RaceTitleFlag = new BitArray(f);
				}
			}
			else
			{
				this.RaceTitleFlag = new BitArray(UserInfo.RaceTitleClearFlagNum);
			}
		}
		catch(Exception e)
		{
			Assertion.AssertMessage(false, "Exception e:" + e.Message);
		}
	}
	/// <summary>
	/// Same widening rule as UpdateRaceTitleFlagNum, applied to RaceTeamFlag and
	/// RaceTeamClearFlagNum.
	/// </summary>
	public void UpdateRaceTeamFlagNum()
	{
		try
		{
			if( this.RaceTeamFlag != null )
			{
				if( this.RaceTeamFlag.Length < UserInfo.RaceTeamClearFlagNum )
				{
					bool[] f = new bool[UserInfo.RaceTeamClearFlagNum];
					this.RaceTeamFlag.CopyTo(f,0);
					this.RaceTeamFlag = new BitArray(f);
				}
			}
			else
			{
				this.RaceTeamFlag = new BitArray(UserInfo.RaceTeamClearFlagNum);
			}
		}
		catch(Exception e)
		{
			Assertion.AssertMessage(false, "Exception e:" + e.Message);
		}
	}

	/// <summary>
	/// Same widening rule, applied to DreamMedalFlag and DreamMedalClearFlagNum.
	/// </summary>
	public void UpdateDreamMedalFlagNum()
	{
		try
		{
			if( this.DreamMedalFlag != null )
			{
				if( this.DreamMedalFlag.Length < UserInfo.DreamMedalClearFlagNum )
				{
					bool[] f = new bool[UserInfo.DreamMedalClearFlagNum];
					this.DreamMedalFlag.CopyTo(f,0);
					this.DreamMedalFlag = new BitArray(f);
				}
			}
			else
			{
				this.DreamMedalFlag = new BitArray(UserInfo.DreamMedalClearFlagNum);
			}
		}
		catch(Exception e)
		{
			Assertion.AssertMessage(false, "Exception e:" + e.Message);
		}
	}

	/// <summary>
	/// ユニークIDを設定する.
	/// </summary>
	/// <param name="uniqueId">Unique identifier.</param>
	public void SetUniqueCardId( long uniqueId ) 
	{
		this.UniqueCardId = uniqueId;
	}

	/// <summary>
	/// Serialize this instance.
	/// </summary>
	public override Dictionary<string, object> Serialize()
	{
		// Base entries come first. Dictionary.Add throws on a duplicate key, so a key already
		// written by the base would assert and skip the rest of that block.
		Dictionary<string, object> dic = base.Serialize();
		// The two try blocks are kept apart so that a failure converting the flag sets does not
		// drop the scalar entries, and a failure in the scalars does not drop the flags.
		try
		{
			dic.Add(UserHorseCard.keyCardListID, this.CardListID);
			dic.Add(UserHorseCard.keyUniqueCardId, this.UniqueCardId);
			dic.Add(UserHorseCard.keyLevel, this.Level);
			dic.Add(UserHorseCard.keyMaxLevel, this.MaxLevel);
			dic.Add(UserHorseCard.keyCurrentExp, this.CurrentExp);
			dic.Add(UserHorseCard.keyNextLevelPoint, this.NextLevelPoint);
			dic.Add(UserHorseCard.keyPoint, this.Point);
			dic.Add(UserHorseCard.keyCandidacy, this.Candidacy);
			dic.Add(UserHorseCard.keyVictory, this.Victory);
			dic.Add(UserHorseCard.keyGetTitle, this.GetTitle);
			dic.Add(UserHorseCard.keyGetMedal, this.GetMedal);
			dic.Add(UserHorseCard.keyHistoryLv, this.HistoryLv);
			dic.Add(UserHorseCard.keyHistoryStep, this.HistoryStep);
			// Booleans are stored as 1/0 ints, and Deserialize treats only exactly 1 as true.
			dic.Add(UserHorseCard.keyHistoryCheck, this.HistoryCheck ? 1 : 0);
			dic.Add(UserHorseCard.keySetRaceCheck, this.IsTeamRaceOrDreamRace ? 1 : 0);
			dic.Add(UserHorseCard.keyProtect, this.Protect ? 1 : 0);
			dic.Add(UserHorseCard.keyRera, this.Rera);
			dic.Add(UserHorseCard.keyUmaListCard, UmaListCard);
		}
		catch(Exception e)
		{
			Assertion.AssertMessage(false, "Exception e:" + e.Message);
		}
		try
		{
			// Each flag set is converted by BitArrayUtility.ToUShort. LoadBitArray reads it back
			// as a list of child numbers.
			dic.Add(UserHorseCard.keyRaceTitleFlag, BitArrayUtility.ToUShort(this.RaceTitleFlag));
			dic.Add(UserHorseCard.keyRaceTeamFlag, BitArrayUtility.ToUShort(this.RaceTeamFlag));
			dic.Add(UserHorseCard.keyDreamMedalFlag, BitArrayUtility.ToUShort(this.DreamMedalFlag));
		}
		catch(Exception e)
		{
			Assertion.AssertMessage(false, "Exception e:" + e.Message);
		}
		return dic;
	}

	/// <summary>
	/// Deserialize this instance.
	/// </summary>
	public override void Deserialize( DataAccesser accesser )
	{
		try
		{
			// The base read shares this try block, so an exception there skips every read below
			// and leaves the previous values in place.
			base.Deserialize(accesser);
			this.CardListID = accesser.GetInt( UserHorseCard.keyCardListID, 0 );
			this.UniqueCardId = accesser.GetLong( UserHorseCard.keyUniqueCardId, 0 );
			this.Level = accesser.GetInt( UserHorseCard.keyLevel, 0 );
			// The default of 50 matches the MaxLevel set by InitializeDaTa, while the other
			// defaults here are 0.
			this.MaxLevel = accesser.GetInt( UserHorseCard.keyMaxLevel, 50 );
			this.CurrentExp = accesser.GetInt( UserHorseCard.keyCurrentExp, 0 );
			this.NextLevelPoint = accesser.GetInt( UserHorseCard.keyNextLevelPoint, 0 );
			this.Point = accesser.GetInt( UserHorseCard.keyPoint, 0 );
			this.Candidacy = accesser.GetInt( UserHorseCard.keyCandidacy, 0 );
			this.Victory = accesser.GetInt( UserHorseCard.keyVictory, 0 );
			this.GetTitle = accesser.GetInt( UserHorseCard.keyGetTitle, 0 );
			this.GetMedal = accesser.GetInt( UserHorseCard.keyGetMedal, 0 );
			this.HistoryLv = accesser.GetInt( UserHorseCard.keyHistoryLv, 0 );
			this.HistoryStep = accesser.GetInt( UserHorseCard.keyHistoryStep, 0 );
			// Any stored number other than 1, including an absent key, reads as false.
			this.HistoryCheck = accesser.GetInt( UserHorseCard.keyHistoryCheck, 0 ) == 1;
			this.IsTeamRaceOrDreamRace = accesser.GetInt( UserHorseCard.keySetRaceCheck, 0 ) == 1;
			this.Protect = accesser.GetInt( UserHorseCard.keyProtect, 0 ) == 1;
			this.Rera = accesser.GetInt( UserHorseCard.keyRera, 0 );
			this.UmaListCard = accesser.GetInt( keyUmaListCard, 0 );
		}
		catch(Exception e)
		{
			Assertion.AssertMessage(false, "Exception e:" + e.Message + "\n" + e.StackTrace.ToString());
		}
		try
		{
			// When the accesser passed in is null, LoadBitArray returns and the field keeps its
			// current contents.
			this.LoadBitArray(accesser.GetAccesser(keyRaceTitleFlag),ref RaceTitleFlag);
			this.LoadBitArray(accesser.GetAccesser(keyRaceTeamFlag),ref RaceTeamFlag);
			this.LoadBitArray(accesser.GetAccesser(keyDreamMedalFlag),ref DreamMedalFlag);
		}
		catch(Exception e)
		{
			Assertion.AssertMessage(false, "Exception e:" + e.Message);
		}
	}

	/// <summary>
	/// Reads each child as a number, truncates it to one byte and hands the byte array to
	/// BitArrayUtility.ToBitArray, which updates bitArray by ref.
	/// </summary>
	protected void LoadBitArray(DataAccesser accesser, ref BitArray bitArray)
	{
		if (accesser == null)
			return;
		try
		{
			// With zero children, an empty byte array is still passed on to ToBitArray.
			int childCount = accesser.GetChildCount();
			byte[] array = new byte[childCount];
			for (int i = 0; i < childCount; i++)
			{
				// A try block per element means one bad child is asserted and leaves its byte at 0
				// while the loop goes on to the next child.
				try
				{
					System.Object obj = accesser.GetObject(i, (object)0);
					// Only uint, byte, long and int are accepted, and any other type leaves the
					// slot at 0. The casts keep the low 8 bits, so an int of 300 becomes 44.
					if (obj is uint)
						array[i] = (byte)((uint)obj);
					else if (obj is byte)
						array[i] = (byte)obj;
					else if(obj is long)
						array[i] = (byte)((long)obj);
					else if(obj is int)
						array[i] = (byte)((int)obj);
				}
				catch(Exception e)
				{
					Assertion.AssertMessage(false, "Exception e:" + e.Message);
				}
			}
			BitArrayUtility.ToBitArray(array, ref bitArray);
		}
		catch(Exception e)
		{
			Assertion.AssertMessage(false, "Exception e:" + e.Message);
		}
	}
	
	/// <summary>
	/// Returns a <see cref="System.String"/> that represents the current <see cref="UserHorseCard"/>.
	/// </summary>
	/// <returns>A <see cref="System.String"/> that represents the current <see cref="UserHorseCard"/>.</returns>
	public override System.String ToString ()
	{
		string s = base.ToString();
		// Appends this class's scalar fields to the base text. The three flag sets are not
		// included.
		s += string.Format ("[UserHorseCard: CardListID={0}, UniqueCardId={1}, Level={2}, MaxLevel={3}, CurrentExp={4}, NextLevelPoint={5}, Point={6}, Candidacy={7}, Victory={8}, GetTitle={9}, GetMedal={10}, HistoryLv={11}, HistoryStep={12}, HistoryCheck={13}, IsTeamRaceOrDreamRace={14}, Protect={15}, Rera={16}, UmaListCard={17}]", CardListID, UniqueCardId, Level, MaxLevel, CurrentExp, NextLevelPoint, Point, Candidacy, Victory, GetTitle, GetMedal, HistoryLv, HistoryStep, HistoryCheck, IsTeamRaceOrDreamRace, Protect, Rera, UmaListCard);
		return s;
	}	
	/************************************************************************************/
}
