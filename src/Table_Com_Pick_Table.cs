/*
 * Builds ComList, a list of candidate indices, by filtering the card profile table or the horse
 * table against the current race read from the CommonObject singleton. SetupComId stores the
 * race's condition code in SexCondition, and isBaseConditions reads it. SetupComId must therefore
 * run before the horse searches if the sex filter is to match the race. Every Find method appends
 * to the same list and never clears it first, so callers use ClearList between searches and read
 * the results through GetList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// COM牙グループテーブル基底クラス
/// </summary>
public class ComGroupTable : BaseTable
{
	// パラメータ比較時の基準値
	private const int PARAMETER_REFERENCE_VALUE	= 95;

	// 適正コースの判定表示に関する定数
	private const int INDEX_SPEED		= 0;
	private const int INDEX_TENACITY	= 1;
	private const int INDEX_DASH		= 2;
	private const int INDEX_ACCEL		= 3;
	private const int INDEX_POWER		= 4;
	private const int INDEX_HERMONY		= 5;
	private const int INDEX_FIGHT		= 6;
	private const int INDEX_PATIENCE	= 7;
	private const int INDEX_STABILITY	= 8;

	// 前残し選択用
	private const int COM_FOOT_NIGE		= 0;
	private const int COM_FOOT_SENKO	= 1;
	private const int COM_FOOT_SASI		= 2;
	private const int COM_FOOT_OIKOMI	= 3;

	/// <summary>
	/// Race condition code from RaceTable; it stays 0 until SetupComId runs.
	/// </summary>
	protected int		SexCondition;
	/// <summary>
	/// Holds card indices after FindCardList and horse indices after the FindHorseData* methods.
	/// GetList returns this live list, not a copy.
	/// </summary>
	private List<int>	ComList = new List<int>();
	
	/// <summary>
	/// 0.Staticで呼び出し禁止。ver1111までにセットアップの名前で共通化。
	/// 1.Loadで呼び出す(レース毎)ことが前提になっているが、使っていないので注意
	/// </summary>
	public ComGroupTable()
	{
	}

	/// <summary>
	/// 指定レースにあったIDを内部でセット
	/// 	base.Loadでメモリに一時展開します！
	/// </summary>
	/// <param name="groupId">Table Id.</param>
	/// <param name="entryNum">Entry number.</param>
	public virtual void SetupComId(int groupId, int entryNum, int Foot, ref RaceElement[] entryArray, ref int index)
	{
		// 実際の出走馬に対して目安となるパラメータを与える
		Debug.Log ("ComGroupTable : call SetupComId");
		// If the singleton or its game info is missing, raceID stays 0 and the condition is looked
		// up for race 0.
		int raceID = 0;
		if (SingletonMonoBehaviour<CommonObject>.Instance != null 
			&& SingletonMonoBehaviour<CommonObject>.Instance.GameInformation != null)
		{
			raceID = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.GetRaceID();
		}
		SexCondition = RaceTable.GET_RD_CND(raceID);	// 競争条件
	}

	/// <summary>
	/// カードIDから馬IDを出力する(-1はレジェンドカードID)
	/// </summary>
	/// <returns>The cardID to horseID.</returns>
	/// <param name="cardId">Card ID.</param>
	public int GetCardIdToHorseId(int cardId)
	{
		// Returns the card's HorseDataNo column, or -1 when the singleton is missing.
		if (SingletonMonoBehaviour<CommonObject>.Instance != null)
		{

			GameInfo gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
						CardProfileTable cardProfileTable = gameInfo.GetCardProfileTable();
			return cardProfileTable.GetInt(cardId, CardProfileTable.ValueIntKey.HorseDataNo);

		}
		return -1;
	}
	
	/// <summary>
	/// リストのクリア
	/// </summary>
	public void ClearList()
	{
		if (ComList != null)
		{
			ComList.Clear ();
		}
	}
	
	/// <summary>
	/// リストの取得
	/// </summary>
	/// <returns>The list.</returns>
	public List<int> GetList()
	{
		return ComList;
	}

	/// <summary>
	/// レース情報を取り出す
	/// </summary>
	/// <param name="Dist">Dist.</param>
	/// <param name="TurfOrDirt">Turf or dirt.</param>
	public void GetRaceInfo(ref int Dist, ref int TurfOrDirt)
	{
		GameInfo gameInfo = null;
		if(SingletonMonoBehaviour<CommonObject>.Instance == null
			|| SingletonMonoBehaviour<CommonObject>.Instance.GameInformation == null)
		{
			// On failure the ref arguments keep whatever the caller passed, which is 0 in every
			// caller here.
			Assertion.Assert(false);
			return;
		}
		gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		
		// レース情報を取り出す
		int nRaceID = gameInfo.GetRaceID();
		// Distance and ground come from the race's course ID, not from the race ID itself.
		int couseid = RaceTable.GET_RD_CRS_ID(nRaceID);
		Dist = RaceTable.GET_RD_DIST(couseid);
		TurfOrDirt = RaceTable.GET_RD_GROUND(couseid); // 0:芝 1:ダート
	
	}

	/// <summary>
	/// カード検索
	/// </summary>
	/// <param name="Foot">Foot.</param>
	/// <param name="levelList">Level list.</param>
	/// <param name="rarityList">Rarity list.</param>
	public void FindCardList(int Foot, List<int> levelList, List<int> rarityList)
	{
		CardProfileTable	cardProfileTable = null;
		if(SingletonMonoBehaviour<CommonObject>.Instance == null
			|| SingletonMonoBehaviour<CommonObject>.Instance.GameInformation == null)
		{
			Assertion.Assert(false);
			return;
		}
		cardProfileTable = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.GetCardProfileTable();
	
		// rarityで一致するのを集める
		// レジェンドカードは除外
		for(int j = 0; j < rarityList.Count; ++j)
		{
			// Index 0 is never visited. Each rarity value makes its own full pass, so a repeated
			// rarity in rarityList adds the same cards twice.
			for (int i = 1; i < cardProfileTable.GetLength(); ++i)
			{
				int Rarity	= cardProfileTable.GetInt(i, CardProfileTable.ValueIntKey.Rarity);
				if (rarityList[j] != Rarity)
				{
					continue;
				}
				ComList.Add(i);
			}
		}
		
		// 入力リストからレベルデータを抽出
		if (levelList.Count < 2 || 2 < levelList.Count)
		{
			Assertion.Assert(false);
			return;
		}
		int NizeBegin = levelList[0];
		int NizeEnd = levelList[1];		

		for (int n = 0; n < ComList.Count; ++n)
		{
			int Level = cardProfileTable.GetInt(ComList[n], CardProfileTable.ValueIntKey.StartLevel);

			// Levelのソート
			if (Level < NizeBegin || NizeEnd < Level)
			{
				ComList.RemoveAt(n);
				// RemoveAt shifts the next card into slot n, so n is decremented to test that slot
				// on the next pass.
				n--;
				continue;
			}
			
			// Levelのソート(最高値を使った方がissue出にくいのでやめとく「早い内に一致を探して抜ける」の条件追加)
			int Level2 = cardProfileTable.GetInt(ComList[n], CardProfileTable.ValueIntKey.StartLevel);
			if (Level2 < NizeBegin || NizeEnd < Level2)
			{
				ComList.RemoveAt(n);
				n--;
				continue;
			}			
		}
	}

	/// <summary>
	/// レース条件とのすり合わせを行う
	/// </summary>
	/// <returns><c>true</c>, if conditions was baseed, <c>false</c> otherwise.</returns>
	/// <param name="nHorseNo">馬番号</param>
	/// <param name="TurfOrDirt">ダート=1/芝=0</param>
	private bool isBaseConditions(int nHorseNo, int TurfOrDirt, int Dist)
	{
		// xは排除する性別
		int Sex = HorseTable.GET_SEX(nHorseNo);	// 牡=0 牝=1 セ=2
		// Each sex value (0, 1, 2) has its own set of SexCondition codes that reject it; 2 shares
		// every code of 0 and 1 except 6.
		if ((Sex == 1) && (SexCondition == 2 || SexCondition == 6 || SexCondition == 7 || SexCondition == 13))
		{
			return false;
		}
		if ((Sex == 0) && (SexCondition == 9 || SexCondition == 12 || SexCondition == 1 || SexCondition == 3))
		{
			return false;
		}
		if ((Sex == 2) && (SexCondition == 1 || SexCondition == 2 || SexCondition == 3 || SexCondition == 7
		                   || SexCondition == 9 || SexCondition == 12 || SexCondition == 13))
		{
			return false;
		}

		// 芝苦手
		if(TurfOrDirt == 0)
		{
			// Ground aptitude below 95 rejects the horse. A TurfOrDirt value other than 0 or 1
			// skips this check.
			int Turf = HorseTable.GET_TURF(nHorseNo);
			if (Turf < PARAMETER_REFERENCE_VALUE)
			{
				return false;
			}
		}
		else if (TurfOrDirt == 1)
		{
			// ダート苦手
			int Dirt = HorseTable.GET_DIRT(nHorseNo);
			if (Dirt < PARAMETER_REFERENCE_VALUE)
			{	
				return false;
			}
		}
		
		// 距離単価
		int MinDist =  1000 + HorseTable.GET_DIST_MIN(nHorseNo)*200;
		// Both limits are 200 m steps above 1000 and inclusive: a minimum of 3 and a maximum of 6
		// allow 1600–2200, so a 2400 race rejects the horse.
		int MaxDist = 1000 + HorseTable.GET_DIST_MAX(nHorseNo)*200;

		if (Dist < MinDist || MaxDist < Dist)
		{ 
			return false;
		}
		return true;
	}

	/// <summary>
	/// 馬データ検索
	/// </summary>
	/// <param name="rankList">Rank list.</param>
	/// <param name="Foot">Foot.</param>
	public void FindHorseDataList(List<int> rankList, int Foot)
	{
		int TurfOrDirt = 0;
		int Dist = 0;
		// A horse is kept when its rank equals any entry in rankList and it passes
		// isBaseConditions; an empty rankList adds nothing.
		GetRaceInfo(ref Dist, ref TurfOrDirt);
			
			for (int i = 0; i < HorseTable.GetLength(); ++i)
			{
				// ランク語分析
				bool Eq = false;
				for (int n = 0; n < rankList.Count; ++n)
				{
				if (rankList[n] == HorseTable.GET_RANK(i))
				{
					Eq = true;
					break;
				}
				}
				if (Eq == false)
				{
					continue;
				}
	
				// レース条件分析
				if (isBaseConditions(i, TurfOrDirt, Dist) == false)
				{
					continue;
				}
				
				// ここでどうしても除外できないものは除外する
				ComList.Add(i);
				
			}
	}
	
	/// <summary>
	/// パラメータ検索
	/// </summary>
	/// <param name="ParameterList">Parameter list.</param>
	public void FindHorseDataListFromParam(List<int> ParameterList)
	{
		int TurfOrDirt = 0;
		int Dist = 0;
		// ParameterList needs at least nine entries, each a minimum the horse must reach. Base and
		// max speed are compared after adding UD_BASE_PARAM to the table value.
		GetRaceInfo(ref Dist, ref TurfOrDirt);

		int ParaINIT = 0;
		int ParaMAXSPD = 0;
		int ParaDASH = 0;
		int ParaRESPONSE = 0;
		int ParamPOWER = 0;
		int ParaORIAI = 0;
		int ParaGUTS = 0;
		int ParaNEBARI = 0;
		int ParaTEMPER = 0;
		
		for (int i = 0; i < HorseTable.GetLength(); ++i)
		{
			// レース条件分析
			if (isBaseConditions(i, TurfOrDirt, Dist) == false)
			{
				continue;
			}

			ParaINIT = ParameterList[0];
			if (HorseTable.UD_BASE_PARAM+HorseTable.GET_BASE_SPD(i) < ParaINIT) continue;
			
			ParaMAXSPD = ParameterList[1];
			if (HorseTable.UD_BASE_PARAM+HorseTable.GET_MAX_SPD(i) < ParaMAXSPD) continue;
			
			ParaDASH = ParameterList[2];
			if (HorseTable.GET_DASH(i) < ParaDASH) continue;
			
			ParaRESPONSE = ParameterList[3];
			if (HorseTable.GET_RESPONSE(i) < ParaRESPONSE) continue;
			
			ParamPOWER = ParameterList[4];
			if ( HorseTable.GET_POWER(i) < ParamPOWER) continue;

			// Index 6 is compared with GET_GUTS and index 5 with GET_ORIAI, so this order sets
			// which threshold applies to which stat.
			ParaORIAI = ParameterList[6];
			if (HorseTable.GET_GUTS(i) < ParaORIAI) continue;
	
			ParaGUTS = ParameterList[5];
			if (HorseTable.GET_ORIAI(i) < ParaGUTS) continue;
			
			ParaNEBARI = ParameterList[7];
			if (HorseTable.GET_NEBARI(i) < ParaNEBARI) continue;

			ParaTEMPER = ParameterList[8];
			if (HorseTable.GET_TEMPER(i) < ParaTEMPER) continue;
			
			// ここでどうしても除外できないものは除外する
			ComList.Add(i);
			
		}
	}
	
	/// <summary>
	/// 前残し検索
	/// </summary>
	/// <param name="FootList">Foot list.</param>
	public void FindHorseDataListFromFoot(List<int> FootList)
	{
		int TurfOrDirt = 0;
		int Dist = 0;
		// FootList works as a quota per running style and is decremented in place, so the caller's
		// list is used up. With {1, 2, 0, 0}, the first horse with Foot above 10 is taken and
		// later ones are skipped.
		GetRaceInfo(ref Dist, ref TurfOrDirt);
		
		int Foot;
		
		for (int i = 0; i < HorseTable.GetLength(); ++i)
		{
			// レース条件分析
			if (isBaseConditions(i, TurfOrDirt, Dist) == false)
			{
				continue;
			}
			
			// Foot above 10 uses slot 0, 7–10 slot 1, 3–6 slot 2 and 0–2 slot 3. A negative Foot
			// matches no band and is added with no quota check.
			Foot = HorseTable.GET_FOOT(i);
			if (10 < Foot)
			{
				if (0 < FootList[COM_FOOT_NIGE])
				{
					FootList[COM_FOOT_NIGE]--;
				}
				else
				{
					continue;
				}
			}
			else if ( 7 <= Foot && Foot <= 10)
			{
				if (0 < FootList[COM_FOOT_SENKO])
				{
					FootList[COM_FOOT_SENKO]--;
				}
				else
				{
					continue;
				}
			}
			else if (3 <= Foot && Foot <= 6)
			{
				if (0 < FootList[COM_FOOT_SASI])
				{
					FootList[COM_FOOT_SASI]--;
				}
				else
				{
					continue;
				}
			}
			else if (0 <= Foot && Foot <= 2)
			{
				if (0 < FootList[COM_FOOT_OIKOMI])
				{
					FootList[COM_FOOT_OIKOMI]--;
				}
				else
				{
					continue;
				}
			}

			// ここでどうしても除外できないものは除外する
			ComList.Add(i);
		}
	}
}
