/*
 * Fills six race-list cells for a horse and a race: ground, distance category and turn, plus the
 * optional 小, 坂 and 荒 markers, each tinted through SpriteColor by how well the horse suits it.
 * RaceListInfo_Init reads the horse's table values and sets the ability flags from its ability
 * list, then calls one helper per cell. Cell positions 0–5 are shared by InfoData, InfoBase and
 * SpriteColor. The distance colour comes from the static isCategoryTypeColor and retFHData, which
 * read the static minDist and maxDist stored by the latest RaceListInfo_Init call on any instance.
 */
using UnityEngine;

public class RaceListInfo : MonoBehaviour {

	private GameInfo GameData;
	private UserInfo UserData;

	public UILabel[] InfoData;
	public UISprite[] InfoBase;


	public ColorUtil SpriteColor;

	/// <summary>
	/// Ability flags: -1 means no horse, 0 neutral, 1 set by a plus ability and 2 by a minus
	/// ability. SetColorData maps 0, 1 and 2 to green, blue and red.
	/// </summary>
	private int ArebaFlag = -1;
	private int SakaFlag = -1;
	private int KomawariFlag = -1;
	private int StraightFlag = -1;
	private int LeftFlag = -1;
	private int RightFlag = -1;

	/// <summary>
	/// Raw table values. retFHData converts them to metres as 1000 + value * 200.
	/// </summary>
	private static int minDist = 0;
	private static int maxDist = 0;
	
	void Start () {
	}

	public void RaceListInfo_Init( UserHorseCard HorseData, int nKeibajyoNo, int nRaceNo, int courseID, int Baba ){
		UserData = SingletonMonoBehaviour< CommonObject >.Instance.TargetUserInfo;
		GameData = SingletonMonoBehaviour< CommonObject >.Instance.GameInformation;

		int GroundBest = -1;
		int Turf = -1;
		int Dirt = -1;

		// Reset on every call so flags from a previously shown horse never carry over. With no
		// horse they stay -1.
		ArebaFlag = -1;
		SakaFlag = -1;
		KomawariFlag = -1;
		StraightFlag = -1;
		LeftFlag = -1;
		RightFlag = -1;

		minDist = 0;
		maxDist = 0;

		if( HorseData != null ){
			GroundBest = HorseTable.GET_DIST_BEST( (int)(HorseData.HorseDataTableID) );
			minDist = HorseTable.GET_DIST_MIN( (int)(HorseData.HorseDataTableID) );
			maxDist = HorseTable.GET_DIST_MAX( (int)(HorseData.HorseDataTableID) );

			Turf = HorseTable.GET_TURF( (int)(HorseData.HorseDataTableID) );
			Dirt = HorseTable.GET_DIRT( (int)(HorseData.HorseDataTableID) );	

			SetflagData( HorseData );			
		}else{
			// With no horse the six base sprites go back to white. Turf, Dirt and GroundBest stay
			// -1, so the ground and distance helpers do no colouring.
			for( int nCnt = 0; nCnt < 6; nCnt++ )
				InfoBase[nCnt].color = new Color( 1.0f, 1.0f, 1.0f );
		}

		InfoData[0].text = Kj_Ground( CourseTable.IS_CD_TURF( courseID ), Turf, Dirt );
		InfoData[1].text = CategoryType(RaceTable.GET_RD_DIST( courseID ), GroundBest );
		InfoData[2].text = Kj_Round( KeibajyoTable.GET_KJ_ROUND(nKeibajyoNo), CourseTable.GET_CD_STRAIGHT( courseID ) );

		if( KeibajyoTable.GET_KJ_SHARP(nKeibajyoNo) == 0 ){
			InfoData[3].text = "小";
			SetColorData( 3, KomawariFlag );
			InfoBase[3].enabled = true;
		}else{
			InfoData[3].text = string.Empty;
			InfoBase[3].enabled = false;
		}
		
		if( KeibajyoTable.GET_KJ_SLOPE_LV(nKeibajyoNo) >= 3 ){
			InfoData[4].text = "坂";
			SetColorData( 4, SakaFlag );
			InfoBase[4].enabled = true;
		}else{
			InfoData[4].text = string.Empty;
			InfoBase[4].enabled = false;
		}
		
		if( Baba != 0 ){
			InfoData[5].text = "荒";
			SetColorData( 5, ArebaFlag  );
			InfoBase[5].enabled = true;
		}else{
			InfoData[5].text = string.Empty;
			InfoBase[5].enabled = false;
		}
	}

	private void SetflagData( UserHorseCard HorseData ){

		ArebaFlag = 0;
		SakaFlag = 0;
		KomawariFlag = 0;
		StraightFlag = 0;
		LeftFlag = 0;
		RightFlag = 0;

		// Each matching ability overwrites its flag, so when a plus and a minus ability of one
		// kind are both listed, the later one decides. Entries with Id -1 are skipped.
		for( int nClm = 0; nClm < HorseData.AbilityList.Count; nClm++ ){
			if( HorseData.AbilityList[nClm].Id == -1 )
				continue;

			//--荒れ馬場根性＋1・2
			if (HorseData.AbilityList[nClm].Id == 25 || HorseData.AbilityList[nClm].Id == 26) {
				ArebaFlag = 1;
			}

			//--荒れ馬場根性-1
			if (HorseData.AbilityList[nClm].Id == 24) {
				ArebaFlag = 2;
			}

			//--坂根性＋1・2
			if (HorseData.AbilityList[nClm].Id == 76 || HorseData.AbilityList[nClm].Id == 77) {
				SakaFlag = 1;
			}

			//--坂根性-1
			if (HorseData.AbilityList[nClm].Id == 75) {
				SakaFlag = 2;
			}		

			//--小回り根性＋1・2
			if (HorseData.AbilityList[nClm].Id == 91 || HorseData.AbilityList[nClm].Id == 92) {
				KomawariFlag = 1;
			}		
			
			//--小回り根性-1
			if (HorseData.AbilityList[nClm].Id == 90) {
				KomawariFlag = 2;
			}		
			
			//--直線根性＋1・2
			if (HorseData.AbilityList[nClm].Id == 94 || HorseData.AbilityList[nClm].Id == 95) {
				StraightFlag = 1;
			}		
			
			//--直線根性-1
			if (HorseData.AbilityList[nClm].Id == 93) {
				StraightFlag = 2;
			}		

			//--右回き根性＋1・2
			if ( HorseData.AbilityList[nClm].Id == 138 || HorseData.AbilityList[nClm].Id == 139 ) {
				RightFlag = 1;
			}		
			
			//--右回き根性-1
			if (HorseData.AbilityList[nClm].Id == 137) {
				RightFlag = 2;
			}		
			
			//--左回り根性＋1・2
			if ( HorseData.AbilityList[nClm].Id == 141 || HorseData.AbilityList[nClm].Id == 142 ) {
				LeftFlag = 1;
			}		
			
			//--左回り根性-1
			if (HorseData.AbilityList[nClm].Id == 140) {
				LeftFlag = 2;
			}

		}
	}

	private string Kj_Ground( bool Course, int Turf, int Dirt){
		string RetString = string.Empty;
		int CheckGround = 0;
		if(Course == true){
			RetString = "芝";
			CheckGround = Turf;
		}else{
			RetString = "ダ";
			CheckGround = Dirt;
		}
		
		// A value of -1 leaves cell 0 untinted. Otherwise 99 is blue, 75–98 green, 50–74 yellow,
		// and anything else red.
		if(CheckGround != -1){
			if(CheckGround == 99){
				SpriteColor.SetColor( 0, ColorUtil.ColorType.BLUE );
			}else if(75 <= CheckGround && CheckGround <= 98){
				SpriteColor.SetColor( 0, ColorUtil.ColorType.GREEN );
			}else if(50 <= CheckGround && CheckGround <= 74){
				SpriteColor.SetColor( 0, ColorUtil.ColorType.YELLOW );
			}else{
				SpriteColor.SetColor( 0, ColorUtil.ColorType.RED );
			}
		}
		return RetString;
	}

	private string CategoryType( int dist, int BestData){
		string RetString = string.Empty;
		int Distance = 0, RFromDist = 0, RToDist = 0;
		int Category = 0;
		// Under 1400 m is sprint, under 1800 mile, under 2400 middle, and 2400–4000 long. Above
		// 4000 no branch matches, so the label is empty and category 0 is used with the range
		// 0..0.
		if( dist < 1400){
			RetString = "スプリント";
			RFromDist = 1000;
			RToDist = 1200;
			Category = 0;
		}else if( dist < 1800){
			RetString = "マイル";
			RFromDist = 1400;
			RToDist = 1600;
			Category = 1;
		}else if( dist < 2400){
			RetString = "ミドル";
			RFromDist = 1800;
			RToDist = 2200;
			Category = 2;
		}else if( 2400 <= dist && dist <= 4000){
			RetString = "ロング";
			RFromDist = 2400;
			RToDist = 4000;
			Category = 3;
		}
		if(BestData != -1){
			// Example: BestData 3 gives 1000 + 3*200 = 1600, which lies in the mile range
			// 1400–1600 and so is blue.
			Distance = 1000+(BestData*200);
			SpriteColor.SetColor( 1, isCategoryTypeColor( Category, Distance, RFromDist, RToDist )  );
		}
		return RetString;
	}

	//距離同カテゴリかを調べる
	//BestDist:距離別Best距離
	//RaceMinDist:対象レースの距離
	//RaceMaxDist:対象レースの距離
	public static ColorUtil.ColorType isCategoryTypeColor ( int _rCategory, int BestDist, int RaceMinDist, int RaceMaxDist )
	{
		// The colour is blue when the best distance lies in the category's range. Otherwise the
		// retFHData score decides: 0 or more is red, -1 to -200 green, -201 to -500 yellow, and
		// lower red.
		int FHData = 0;
		
		if( (_rCategory == 0) && (RaceMinDist <= BestDist && BestDist <= RaceMaxDist) )
		{	//スプリント
			return ColorUtil.ColorType.BLUE;
		}
		else if( (_rCategory == 1) && (RaceMinDist <= BestDist && BestDist <= RaceMaxDist) )
		{	//マイル
			return ColorUtil.ColorType.BLUE;
		}
		else if( (_rCategory == 2) && (RaceMinDist <= BestDist && BestDist <= RaceMaxDist) )
		{	//ミドル
			return ColorUtil.ColorType.BLUE;
		}
		else if( (_rCategory == 3) && (RaceMinDist <= BestDist && BestDist <= RaceMaxDist) )
		{	//ロング
			return ColorUtil.ColorType.BLUE;
		}
		
		FHData = retFHData( _rCategory, BestDist );
		
		if( 0 <= FHData )
		{
			return ColorUtil.ColorType.RED;
		}
		
		// < ~ 200
		if( FHData >= -200 )
		{	// 緑
			return ColorUtil.ColorType.GREEN;
		}

		// < 201 ~ 500
		if( FHData >= -500 )
		{	// 黄色
			return ColorUtil.ColorType.YELLOW;
		}

		// < 501 ~
		return ColorUtil.ColorType.RED;
	}

	private string Kj_Round( int Round, int Straightaway){
		string RetString = string.Empty;
		int AbilityFlag = 0;
		// A straight course takes precedence over the turn direction. A Round other than 0 or 1
		// leaves the text empty with flag 0, so cell 2 turns green.
		if( Straightaway == 1){
			RetString = "直";
			AbilityFlag = StraightFlag;
		}else if(Round == 0){
			RetString = "左";
			AbilityFlag = LeftFlag;
		}else if(Round == 1){
			RetString = "右";
			AbilityFlag = RightFlag;
		}
		
		SetColorData( 2,  AbilityFlag );
		
		return RetString;
	}


	/// <summary>
	/// A flag of -1 matches no case, so the cell keeps its current colour.
	/// </summary>
	private void SetColorData( int SetNo, int flag ) {
		if( flag == 0 ){
			SpriteColor.SetColor( SetNo, ColorUtil.ColorType.GREEN );
		}
		if( flag == 1 ){
			SpriteColor.SetColor( SetNo, ColorUtil.ColorType.BLUE );
		}
		if( flag == 2 ){
			SpriteColor.SetColor( SetNo, ColorUtil.ColorType.RED );
		}
	}

	/// <summary>
	/// Scores how far the category's reference distance nowB lies from the horse's range. maxB is
	/// the horse's minimum distance, maxKA its maximum and minB its best. The side term costs 0.1
	/// per metre, and the part outside the range costs 2 per metre.
	/// </summary>
	private static int retFHData(int type, int bestDist)
	{
		int FHData = 0;
		float distKA = 0;
		float maxB = 1000+(int)(minDist)*200;
		float minB = bestDist;
		float maxKA = 1000+(int)(maxDist)*200;
		float nowB = 0;
		
		
		switch ( type ){
		case 0:
			nowB = 1200.0f;
			break;
			
		case 1:
			nowB = 1600.0f;
			break;
			
		case 2:
			nowB = 2000.0f;
			break;
			
		case 3:
			nowB = 3000.0f;
			break;
		}
		
		// Example: minDist 2, maxDist 5 and best 1600 give maxB 1400 and maxKA 2000. For category
		// 3, nowB 3000 is beyond maxKA, so the score is -(int)(400*0.1 + 1000*2) = -2040, which is
		// red. For category 2, nowB 2000 scores -40, which is green.
		if ( nowB < maxB )
		{	//おーるうぇよ
			FHData -= (int)( (minB - maxB) * 0.1f + (maxB - nowB) * 2.0f );
		}
		else if ( maxB <= nowB && nowB < minB )
		{	//側
			FHData -= (int)( (minB - maxB) * 0.1f );
		}
		else if ( nowB == minB )
		{	//大
		}
		else if ( minB < nowB && nowB <= maxKA )
		{	//側
			FHData -= (int)( (maxKA - minB) * 0.1f );
		}
		else if ( maxKA < nowB )
		{	//おーるうぇよ
			FHData -= (int)( (maxKA - minB) * 0.1f + (nowB - maxKA) * 2.0f );
		}
		else
		{	//おかしくない？
			Assertion.Assert(false);
		}
		
		return FHData;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
