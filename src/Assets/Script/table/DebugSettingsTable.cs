/*
 * Builds a random race card for debug races in place of table data, so Store reads nothing. Setup
 * fills a list of DEBUG_RACE_MAX_ENTRY horses, with gate numbers starting at 1, random horse IDs
 * and random FH values. It then writes the selected and marked gate numbers and the selected horse
 * ID into GameInfo. GetHorseID and GetFH look horses up by gate number, and GetMaxEntry returns
 * the list size, so Setup must run before those calls. The race ID comes from GameInfo, and baba
 * state and weather come from the base class's random helpers.
 */
using System.Collections.Generic;

public class DebugSettingsTable : RaceSettingsTable  
{
	public class HorseData
	{
		public int nHorseId;
		public int nFH;
		public int nUmaban;
		
		public HorseData()
		{
			nHorseId = -1;
			nFH = 0;
			nUmaban = 0;
		}

		public class Comparer : System.Collections.IComparer
		{
			public enum Type
			{
				Non = 0,
				FH,
				Umaban,
				Max,
			}

			private delegate int CompareFunction ( object obj1, object obj2 );
			
			private CompareFunction function;
			
			/// <summary>
			/// Indexed by Comparer.Type, so the order must match the enum, with null at Non.
			/// </summary>
			private CompareFunction[] funcArray = {
				null,
				CompareFH,
				CompareUmaban,
			};
			
			public Comparer ()
			{
			}

			public void SetType ( Type type )
			{
				// Rejects Non and Max. With no type set, Compare returns 0 for every pair.
				if ( type <= Type.Non || Type.Max <= type ){
					Assertion.Assert(false);
					return;
				} 
				
				function = funcArray[(int)type];
				
				if ( function == null ){
					Assertion.Assert(false);
				}
			}
			
			/// <summary>
			/// Sorts FH from high to low. For example, obj1 6500 and obj2 7000 give 500, so obj1
			/// sorts after obj2.
			/// </summary>
			public static int CompareFH ( object obj1, object obj2 ) // in reverse number
			{
				return ((HorseData)obj2).nFH - ((HorseData)obj1).nFH;
			}
			
			public static int CompareUmaban ( object obj1, object obj2 )
			{
				return ((HorseData)obj1).nUmaban - ((HorseData)obj2).nUmaban;
			}
			
			public int Compare ( object obj1, object obj2 )
			{
				// Null or non-HorseData arguments compare as equal instead of throwing.
				if( obj1 == null || obj2 == null ) return 0;
				if( obj1 is HorseData && obj2 is HorseData ){
					if( function != null ){
						return function ( obj1, obj2 );
					}
				}
				return 0;
			}
		};
	};
	
	public const int DEBUG_RACE_MAX_ENTRY = 12;

	private List<HorseData> raceCardList;

	public DebugSettingsTable()
	{
		if( raceCardList == null ) {
			raceCardList = new List<HorseData>();
			raceCardList.Clear();
		}
	}

	protected override bool Store ( DictionaryAccesser accesser )
	{
		return true;
	}

	public override string ToString ()
	{
		string h = base.ToString() + "\n";
		return h;
	}

	public override void Setup ( int currentNo )
	{
		// Each call throws away the previous card and deals a new random one.
		if ( raceCardList != null ){
			raceCardList.Clear();
			raceCardList = null;
		}
		
		if ( raceCardList == null ){
			raceCardList = new List<HorseData>();
			
			int maxEntry = DEBUG_RACE_MAX_ENTRY;
			int horseMax = HorseTable.GetLength ();
			
			// 番組表内の情報を適当に入れる
			for( int i=0; i<maxEntry; i++ )
			{
				HorseData horseData = new HorseData();
				// UnityEngine.Random.Range with ints excludes the max, so IDs run from 1 to
				// horseMax-1 and FH from 6000 to 7499.
				horseData.nHorseId = UnityEngine.Random.Range( 1, horseMax ); // 疑似番組情報用馬番データをコピー
				horseData.nFH = UnityEngine.Random.Range( 6000, 7500 );
				horseData.nUmaban = i + 1;

				raceCardList.Add( horseData );
			}

			// 情報のセット
			GameInfo gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;

			// GameInfo holds a 1-based gate number. A value of 0 or less fails the assertion and
			// falls back to a random gate.
			int selectFreeIndex = gameInfo.GetSelectUmaban() - 1;
			if( selectFreeIndex < 0 ) {
				// デフォルト設定エラー
				Assertion.Assert(false);
				selectFreeIndex = UnityEngine.Random.Range( 0, raceCardList.Count );
			}
			HorseData horseData1 = raceCardList[ selectFreeIndex ];
			{
				int userUmaban = selectFreeIndex + 1;
				gameInfo.SetSelectUmaban( userUmaban );
				gameInfo.SetSelectHorseID( horseData1.nHorseId );
			}

			int markFreeIndex = 0;
			// Draws again until the marked gate differs from the selected one.
			while ( true ){
				markFreeIndex = UnityEngine.Random.Range ( 0, raceCardList.Count );
				if( markFreeIndex != selectFreeIndex ){
					break;
				}
			} 

			int markUmaban = markFreeIndex + 1;
			gameInfo.SetMarkUmaban ( markUmaban );

		}
		return;
	}

	public override void Release()
	{
		base.Release();
	} 

	public override int GetRaceID ( int elementsNo )
	{
		if ( SingletonMonoBehaviour<CommonObject>.Instance == null || 
		     SingletonMonoBehaviour<CommonObject>.Instance.GameInformation == null )
		{
			Assertion.Assert(false);
			return -1;
		}
		return SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.GetRaceID();
	}
	
	/// <summary>
	/// Gives 0 if Setup has not run yet.
	/// </summary>
	public override int GetMaxEntry ( int elementsNo ) // 出走頭数 = 番組表のサイズ
	{
		return raceCardList.Count;
	}

	// この番組（番組テーブルに格納された数値）でユーザーが何番目の番組順？
	public override int GetUserUmaban ( int elementsNo ){
		Assertion.Assert(false);
		return 0;
	}

	public override int GetHorseID ( int elementsNo, int umaban )
	{ 
		if ( raceCardList != null ){
			// Gate numbers are 1-based, so gate 3 is list index 2.
			int umabanIndex = umaban - 1;
			if ( umabanIndex < 0 || raceCardList.Count <= umabanIndex ){
				Assertion.Assert( false );
				return -1;
			}
			
			HorseData horseData = raceCardList[umabanIndex];
			return horseData.nHorseId;
		}
		return -1;
	} 

	protected override int GetBabaState ( int elementsNo )
	{
		return GetRandomBabaState();
	} 

	protected override int GetWeather( int elementsNo )
	{
		return GetRandomWeather();
	}
	

	public override float GetOdds ( int elementsNo, int arrayNo )
	{
		return 0;
	} 

	public override int GetFH( int elementsNo, int umaban )
	{
		if ( raceCardList != null )
		{
			int umabanIndex = umaban - 1;
			if ( umabanIndex < 0 || raceCardList.Count <= umabanIndex )
			{
				Assertion.Assert( false );
				return -1;
			}
			
			HorseData horseData = raceCardList[umabanIndex];
			return horseData.nFH;
		}
		
		return -1;
	}

	public override int GetDifficulty ( int elementsNo )
	{
		return 0;
	} 

	public override float GetExpRate ( int elementsNo )
	{
		return 1;
	} 

	public override string GetInRaceBGMFilename()
	{
		return string.Empty;
	}	
	
	public override string GetRaceResultBGMFilename()
	{
		return string.Empty;
	}
	
	////////// 賞金取得
	public override int GetPrize( int elementsNo )
	{
		Assertion.Assert(false);
		return -1;
	}

	public override int GetDifficultyFH ( int elementsNo )
	{
		return 0;
	}
	
	
	/// 全体のサイズ取得
	public override int GetLength ()
	{
		return 0;
	}
}
