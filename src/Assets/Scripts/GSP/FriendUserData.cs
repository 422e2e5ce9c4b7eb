/*
 * Holds one friend's profile values and horse cards, and turns them into a keyed dictionary for
 * saving and back again. The constructors that take arguments and the three Debug-named creators
 * all follow the same path. They fill the scalar fields, pick one card id per category from a
 * fixed three-row table, get a card for each id from the shared GameInformation singleton, and
 * copy those cards into BestCardList. Serialize writes values under the key constants and
 * Deserialize reads the same keys through a DataAccesser, so any key change must hold for both.
 * Medal, LastWhip and BestCardList are neither written by Serialize nor read by Deserialize.
 */
using System;
using System.Collections.Generic;

// フレンドのユーザーデータ

public class FriendUserData
{
	// -------------------------------------------------------
	// キーワード
	protected const string keyFriendId = "FriendId";
	protected const string keyUserName = "UserName";
	protected const string keyLevel = "Level";
	protected const string keyFriendPoint = "FriendPoint";
	protected const string keyWhipCount = "WhipCount";
	protected const string keyFriendMax = "FriendMax";
	protected const string keyFriendNum = "FriendNum";
	protected const string keyLastLogin = "LastLogin";
	protected const string keyCategoryHorseId = "CategoryHorseId";
	protected const string keyIsFriend = "IsFriend";
	/// <summary>
	/// Used as a prefix with the card index appended, giving keys such as "FriendHorse0",
	/// "FriendHorse1"; keyFriendHorseNum records how many such entries were written.
	/// </summary>
	protected const string keyFriendHorse = "FriendHorse";
	protected const string keyFriendHorseNum = "FriendHorseNum";
	protected const string keyCardListSize = "CardListSize";
	
	// 馬の系統数
	public const int HORSE_CATEGORY = 7;

	// フレンドID
	public string FriendId { get; protected set; }	

	// ユーザー名
	public string UserName { get; protected set; }

	// レベル
	public int Level { get; protected set; }

	// おにぎりポイント
	public int FriendPoint { get; protected set; }

	// ムチを打った回数
	public int WhipCount { get; protected set; }

	// おにぎり最大値
	public int FriendMax { get; protected set; }

	// おにぎり受け取り回数
	public int FriendNum { get; protected set; }

	// 最終ログイン日時
	public string LastLogin { get; protected set; }

	// 最後にムチを打った日時
	public DateTime LastWhip = new DateTime();

	// 系統ごとの馬のカード
	public int[] CategoryHorseId { get; protected set; }
	
	// フレンドかどうか
	public bool IsFriend { get; protected set; }
	

	// メダルの数
	public int Medal { get; protected set; }	


	// フレンドの馬リスト
	public List<UserHorseCard> FriendHorse { get; protected set; }

	// カードリストのサイズ
	public int CardListSize { get; protected set; }

	// ベストメンバーカードリスト
	public List<UserHorseCard> BestCardList { get; protected set; }

	// コンストラクタ
	public FriendUserData()
	{
		// FriendHorse, CategoryHorseId and BestCardList stay null here until Deserialize or one of
		// the Debug creators fills them; GetRandomCategoryHorse returns null while CategoryHorseId
		// is null.
		UserName =string.Empty;
		FriendId =string.Empty;
		Level =1;
		LastLogin =string.Empty;
		FriendNum =0;
		FriendMax =0;
		Medal = 0;
		IsFriend = true;
	}

	// コンストラクタ
	public FriendUserData( string name, string id, int level, string last,
                            int friendNum, int friendMax, int medal)
	{
		// 名前がから文字の場合はエラー用の文字を入れる
		if (name == string.Empty)
		{
			name = string.Empty;
		}

		// idがから文字の場合はエラー用の文字を入れる
		if (id == string.Empty)
		{
			id = string.Empty;
		}
		
		// WhipCount is not set by this constructor and stays 0, and LastWhip keeps the default
		// DateTime from its field initializer.
		UserName = name;
		FriendId = id;
		Level = level;
		LastLogin = last;
		FriendNum = friendNum;
		FriendMax = friendMax;
		Medal = medal;
		IsFriend = true;

		FriendHorse = new List<UserHorseCard>();
		if(FriendHorse == null)
			return;

		CategoryHorseId = new int[HORSE_CATEGORY];
		if(CategoryHorseId == null)
			return;
		
		// Three rows by HORSE_CATEGORY columns; each column holds the candidate card ids for one
		// category, so a column index is a category index.
		int[,] testhorse = new int[,]{
													{214,	7,		134,	202,	282,	91,		58},
													{15,	291,	3,		83,		107,	123,	1253,},
													{1357,	63,		1333,	119,	275,	27,		1086}
		};
		
		for(int j=0; j < HORSE_CATEGORY; ++j)
		{
			// With int arguments UnityEngine.Random.Range excludes the upper bound, so template is
			// 0, 1 or 2; each category draws its own row, so one friend can mix ids from all three
			// rows.
			int template = UnityEngine.Random.Range(0, 3);
			CategoryHorseId[j] = testhorse[template, j];
		}
		
		for(int j = 0; j < HORSE_CATEGORY; ++j)
		{
		  // FriendHorse ends up in category order, so FriendHorse[j] is the card for
		  // CategoryHorseId[j] as returned by InitCardData.
		  FriendHorse.Add(SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.InitCardData(CategoryHorseId[j]));
		}
		
		// BestCardList holds the same card objects as FriendHorse, not copies, so changes made to
		// a card through one list show through the other.
		if(BestCardList == null)
			BestCardList = new List<UserHorseCard>();
		for(int i = 0; i < FriendHorse.Count; i++)
		{
			BestCardList.Add(FriendHorse[i]);
		}
	}

	// コンストラクタ
	public FriendUserData( string name, string id, int level, string last,
	                       int friendNum, int friendMax, int whip, string lastWhip, int medal )
	{
		// 名前がから文字の場合はエラー用の文字を入れる
		if( name == string.Empty ){
			name = string.Empty;
		}
		// idがから文字の場合はエラー用の文字を入れる
		if( id == string.Empty ){
			id = string.Empty;
		}
		// 最終ログイン日時がから文字の場合はエラー用の文字を入れる
		if( last == string.Empty ){
			last = string.Empty;
		}
		
		UserName = name;
		FriendId = id;
		Level = level;
		LastLogin = last;
		FriendNum = friendNum;
		FriendMax = friendMax;
		WhipCount = whip;
		Medal = medal;
		IsFriend = true;
		
		//最終ムチの日時
		LastWhip = new DateTime();
		// Only a non-empty string is parsed; it must match the exact 24-hour pattern below or
		// ParseExact throws FormatException. A null provider means the current culture is used. An
		// empty string leaves LastWhip at the default DateTime.
		if( lastWhip != String.Empty ){
			string sDt = lastWhip;
			string sDtFormat = "yyyy-MM-dd HH:mm:ss";
			DateTime dtDataTime = DateTime.ParseExact( sDt , sDtFormat , null );
			LastWhip = dtDataTime;
		}
		
		FriendHorse = new List<UserHorseCard>();
		if(FriendHorse == null)
			return;
		
		CategoryHorseId = new int[HORSE_CATEGORY];
		if(CategoryHorseId == null)
			return;
		
		int[,] testhorse = new int[,]{
			{214,	7,		134,	202,	282,	91,		58},
			{15,	291,	3,		83,		107,	123,	1253,
			},
			{1357,	63,		1333,	119,	275,	27,		1086}
		};
		
		for(int j=0; j < HORSE_CATEGORY; ++j)
		{
			int template = UnityEngine.Random.Range(0, 3);
			CategoryHorseId[j] = testhorse[template, j];
		}
		
		for(int j = 0; j < HORSE_CATEGORY; ++j)
		{
			FriendHorse.Add(SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.InitCardData(CategoryHorseId[j]));
		}
		
		if(BestCardList == null)
			BestCardList = new List<UserHorseCard>();
		for(int i = 0;i < FriendHorse.Count;i++)
		{
			BestCardList.Add(FriendHorse[i]);
		}
	}


	// 通信を使用しない場合のフレンドデータ作成用関数（ごまかしです）
	/** 
	 * フレンドデータを作る
	 */
	public void DebugCreateFriend(int uniqeId)
	{
		// For uniqeId 5 this gives FriendId "5" and UserName "ユーザー5". Medal is not touched by any
		// of the Debug creators.
		FriendId = "" + uniqeId;
		UserName = string.Format("ユーザー{0}", uniqeId);
		Level = 1;
		FriendPoint = 0;
		FriendMax = 10;
		FriendNum = 0;
		LastLogin = string.Empty;
		WhipCount = 0;

		FriendHorse = new List<UserHorseCard>();
		IsFriend = true;
		
		if(FriendHorse == null)
			return;
		
		CategoryHorseId = new int[HORSE_CATEGORY];
		if(CategoryHorseId == null)
			return;
		
		int[,] testhorse = new int[,]{
			{214,	7,		134,	202,	282,	91,		58},
			{15,	291,	3,		83,		107,	123,	1253,},
			{1357,	63,		1333,	119,	275,	27,		1086}
		};
				
		for(int j=0; j < HORSE_CATEGORY; ++j){
			int template = UnityEngine.Random.Range(0, 3);
			CategoryHorseId[j] = testhorse[template, j];
		}
		
		for(int j = 0; j < HORSE_CATEGORY; ++j){
			FriendHorse.Add(SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.InitCardData(CategoryHorseId[j]));
		}
		
		// BestCardList is kept if it already exists, so calling a creator a second time on the
		// same object appends another HORSE_CATEGORY cards to it while FriendHorse is replaced.
		if(BestCardList == null)
			BestCardList = new List<UserHorseCard>();
		for(int i = 0;i < FriendHorse.Count;i++){
			BestCardList.Add(FriendHorse[i]);
		}
	}
	
	/** 
	 * 自分が承認する必要のあるフレンドデータを作る
	 */
	public void DebugCreatePendingFriend(int uniqeId)
	{
		FriendId = "" + uniqeId;
		UserName = string.Format("ユーザー{0}", uniqeId);
		// Level falls in 1 to 99 and FriendPoint in 10 to 29, because the int overload of Range
		// excludes its upper bound.
		Level = UnityEngine.Random.Range(1, 100);
        FriendPoint = UnityEngine.Random.Range(10, 30);
        // Range(1, 10) gives 1 to 9, so FriendMax is a multiple of 5 from 5 to 45.
        FriendMax = UnityEngine.Random.Range(1, 10) * 5;
        // Must come after FriendMax is set; FriendNum is then 0 to FriendMax - 1, e.g. FriendMax
        // 15 gives FriendNum 0 to 14, so it is always below FriendMax.
        FriendNum = UnityEngine.Random.Range(0, FriendMax);
		LastLogin =  string.Empty;
		WhipCount = 0;
		
		FriendHorse = new List<UserHorseCard>();
		IsFriend = true;
		
		if(FriendHorse == null)
			return;
		
		CategoryHorseId = new int[HORSE_CATEGORY];
		if(CategoryHorseId == null)
			return;
		
		int[,] testhorse = new int[,]{
			{214,	7,		134,	202,	282,	91,		58},
			{15,	291,	3,		83,		107,	123,	1253,},
			{1357,	63,		1333,	119,	275,	27,		1086}
		};
				
		for(int j=0; j < HORSE_CATEGORY; ++j){
			int template = UnityEngine.Random.Range(0, 3);
			CategoryHorseId[j] = testhorse[template, j];
		}
		
		for(int j = 0; j < HORSE_CATEGORY; ++j){
			FriendHorse.Add(SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.InitCardData(CategoryHorseId[j]));
		}
		
		if(BestCardList == null)
			BestCardList = new List<UserHorseCard>();
		for(int i = 0;i < FriendHorse.Count;i++){
			BestCardList.Add(FriendHorse[i]);
		}
	}
	
	/**
	 * 相手が承認する必要のあるフレンドデータを作る
	 */
	public void DebugCreateUnapprovedFriend(int uniqeId)
	{
		FriendId = "" + uniqeId;
		UserName = string.Format("ユーザー{0}", uniqeId);
		Level = UnityEngine.Random.Range(1, 100);
        FriendPoint = UnityEngine.Random.Range(10, 30);
        // Same ranges as DebugCreatePendingFriend: FriendMax is a multiple of 5 from 5 to 45, and
        // FriendNum, drawn afterwards, stays below it.
        FriendMax = UnityEngine.Random.Range(1, 10) * 5;
		FriendNum = UnityEngine.Random.Range(0, FriendMax);
		LastLogin =  string.Empty;;
		WhipCount = 0;
		
		FriendHorse = new List<UserHorseCard>();
		IsFriend = true;
		
		if(FriendHorse == null)
			return;
		
		CategoryHorseId = new int[HORSE_CATEGORY];
		if(CategoryHorseId == null)
			return;
		
		int[,] testhorse = new int[,]{
			{214,	7,		134,	202,	282,	91,		58},
			{15,	291,	3,		83,		107,	123,	1253,},
			{1357,	63,		1333,	119,	275,	27,		1086}
		};
				
		for(int j=0; j < HORSE_CATEGORY; ++j){
			int template = UnityEngine.Random.Range(0, 3);
			CategoryHorseId[j] = testhorse[template, j];
		}
		
		for(int j = 0; j < HORSE_CATEGORY; ++j){
			FriendHorse.Add(SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.InitCardData(CategoryHorseId[j]));
		}
		
		if(BestCardList == null)
			BestCardList = new List<UserHorseCard>();
		for(int i = 0;i < FriendHorse.Count;i++){
			BestCardList.Add(FriendHorse[i]);
		}
	}
	
	/**
	 * フレンドかどうかのフラグをセットする
	 */
	public void SetIsFriend(bool flg)
	{
		// Serialize stores this flag as 1 or 0.
		IsFriend = flg;
	}
	
	/**
	 * ムチを打った回数を加算
	 */
	public void AddWhipCount(int addition)
	{
		// No bounds are applied; a negative addition lowers the count.
		WhipCount += addition;
	}
	
	/** 
	 * 適当に選定されたリストの中から馬を返す
	 */
	public UserHorseCard GetRandomCategoryHorse()
	{
		if(CategoryHorseId == null)
			return null;
		
		// Picks a random category slot, then searches FriendHorse for the first card whose CardID
		// equals that id. After Deserialize the two arrays come from separate keys, so the search
		// can find nothing and fall through to null.
		int id = CategoryHorseId[UnityEngine.Random.Range(0, CategoryHorseId.Length)];
		for(int i = 0;i < FriendHorse.Count; i++)
		{
			if(FriendHorse[i].CardID == id)
			{
				return FriendHorse[i];
			}
		}
		
		return null;
	}

	/**
	 * 自分が持つ情報をセーブする時に使用する
	 */
	public virtual System.Collections.Generic.Dictionary<string, object> Serialize()
	{
		var dict = new System.Collections.Generic.Dictionary<string, object>();
		
		dict.Add(keyFriendId, FriendId);
		dict.Add(keyUserName, UserName);
		dict.Add(keyLevel, Level);
		dict.Add(keyFriendPoint, FriendPoint);
		dict.Add(keyWhipCount, WhipCount);
		dict.Add(keyFriendMax, FriendMax);
		dict.Add(keyFriendNum, FriendNum);
		dict.Add(keyLastLogin, LastLogin);
		// The array is stored as-is; Deserialize reads it back through a child accesser element by
		// element.
		dict.Add(keyCategoryHorseId, CategoryHorseId);
		dict.Add(keyIsFriend, IsFriend ? 1 : 0);

		// The count is written before the cards so Deserialize knows how many indexed keys to look
		// up.
		dict.Add(keyFriendHorseNum, FriendHorse.Count);

		for(int j = 0 ; j < FriendHorse.Count ; j++)
		{
			var horsedict = FriendHorse[j].Serialize();
			dict.Add(keyFriendHorse + j, horsedict);
		}

		dict.Add(keyCardListSize, CardListSize);
		
		return dict;
	}
	
	/**
	 * バイナリ情報からゲームデータを復元する
	 */
	public virtual void Deserialize(DataAccesser accesser)
	{
		FriendId = accesser.GetString(keyFriendId, string.Empty);
		UserName = accesser.GetString(keyUserName, string.Empty);
		Level = accesser.GetInt(keyLevel, 0);
		FriendPoint = accesser.GetInt(keyFriendPoint, 0);
		WhipCount = accesser.GetInt(keyWhipCount, 0);
		FriendMax = accesser.GetInt(keyFriendMax, 0);
		FriendNum = accesser.GetInt(keyFriendNum, 0);
		LastLogin = accesser.GetString(keyLastLogin, string.Empty);
		DataAccesser arrayAccesser = accesser.GetAccesser(keyCategoryHorseId);
		// Only a stored 1 means true; a missing key reads as 0 and gives false, unlike the
		// constructors, which default to true.
		IsFriend = accesser.GetInt(keyIsFriend, 0) == 1;

		// When the key is absent, CategoryHorseId keeps whatever value it had before this call.
		if(arrayAccesser != null)
		{
			int count = arrayAccesser.GetChildCount();
			CategoryHorseId = new int[count];
			for(int i = 0 ; i < count ; i++)
			{
				// Elements that cannot be read come back as 0.
				CategoryHorseId[i] = arrayAccesser.GetInt(i, 0);
			}
		}

		int listCount = accesser.GetInt(keyFriendHorseNum, 0);
		FriendHorse = new List<UserHorseCard>();
		for(int i = 0 ; i < listCount ; i++)
		{
			// Missing entries are skipped rather than added as null, so FriendHorse can end up
			// shorter than listCount.
			var cardAccesser = accesser.GetAccesser(keyFriendHorse + i);
			if(cardAccesser != null)
			{
				var horseCard = new UserHorseCard();
				horseCard.Deserialize(cardAccesser);
				FriendHorse.Add(horseCard);
			}
		}

		// CardListSize is only ever set here; otherwise it keeps its default of 0.
		CardListSize = accesser.GetInt(keyCardListSize, 0);
	}
}
