/// <summary>
/// Each frame of a race, once the leader has passed ITIDORI_START_DIST and while meter processing
/// timing is still active, MainOnFrame classifies every non-cancelled horse by position.
/// JudgeItidoriDetails first assigns a fine ItidoriDetails value from gaps at the front and back of
/// the field and from distance and rank fractions. GetItidoriFromDetails then collapses that value
/// into one of four Itidori values. MainOnFrame counts frames per horse and Itidori for
/// GetLongRunItidori, and calls RecordForAbi to update m_bAlwaysTopToStraight. The class is a
/// singleton whose constructor reads horse data from CGeneralPurpose, so that must be ready before
/// the first Instance call.
/// </summary>
class CItidori
{
	public enum Itidori
	{
		TAIL,
		BEHIND,
		PRECEDE,
		HEAD,
		NUM,
	};
	
	public enum ItidoriDetails
	{
		NON,
		OOREAR,
		REAR_1,
		REAR_2,//逃げ以外に最後尾以外で使う
		BACK,
		CENTER,
		GOOD,
		FRONT,
		NIGE_2,
		NIGE_1,
		OONIGE, //大逃げ馬
		NUM,
		/// <summary>
		/// These aliases share the values of existing members, so SHUYO == OONIGE and a switch case
		/// on one also matches the other.
		/// </summary>
		SHUYO = OONIGE, HAYASHIKO = NIGE_1, TOUZENME = OOREAR, NIFUNOASHI = REAR_1,	//特殊逃げ・特殊追込の位置
	};
	
	private	CRsRaceInitData m_inInitData;
	private CGeneralPurpose m_inGene;
	private CProcessUnit m_inProcessUnit;
	// 各馬のポジション取り組みデータを格納
	private Itidori[] m_eItidori = new Itidori[ 18 ];
	private ItidoriDetails[] m_eItidoriDetails = new ItidoriDetails[ 18 ];
	// 各馬のポジション取り組みデータの指定範囲距離を格納
	private int[,]	m_iItidoriDist = new int[ 18, 4 ];
	/// <summary>
	/// Reset on every judgement and set only for the rank-0 horse when its gap to rank 1 is at
	/// least 2.0.
	/// </summary>
	private bool[] m_bTankinigeDist = new bool[ 18 ];
	//大逃げ馬
	private bool[] m_bOonigeDist = new bool[ 18 ];
	//全力最前列かどうか
	private bool[] m_bAlwaysTopToStraight = new bool[ 18 ];
	
	#region パブリック関数
	public Itidori GetItidori( int horse_no ) {
		return m_eItidori[ horse_no ];
	}
	public ItidoriDetails GetItidoriDetails( int horse_no ) {
		return m_eItidoriDetails[ horse_no ];
	}
	public bool isNowTankinige( int horse_no ) {
		return m_bTankinigeDist[ horse_no ];
	}
	public bool isNowOonige( int horse_no ) {
		return m_bOonigeDist[ horse_no ];
	}
	public bool isAlwaysTopToStraight( int horse_no ) {
		return m_bAlwaysTopToStraight[ horse_no ];
	}
	
	public void OnDestroy()
	{
	
	}
	
	/// <summary>
	/// Instance this instance.
	/// </summary>
	public static CItidori Instance()
	{
		if( pInstance == null )
		{
			pInstance = new CItidori();
		}
		return pInstance;
	}
	
	/// <summary>
	/// Destroy this instance.
	/// </summary>
	public static void Destroy()
	{
		if( pInstance != null )
		{
			pInstance.OnDestroy();
		}
		pInstance = null;
	}
	#endregion
	
	//メイン
	public void MainOnFrame()
	{
		int player_no = m_inInitData.GetPlayerID();
		
		//判定タイミングを過ぎたら何もしない
		if( !m_inProcessUnit.isMeterProcessTiming( player_no ) )
			return;
		
		int top_horseno = m_inGene.GetHorseNoFromRank( 0 );
		float top_dist = CHorseMove.Instance().GetDist(top_horseno);
		
		//ポジション取り開始が終わったか、レース中じゃなかったら何もしない
		if( ITIDORI_START_DIST >= top_dist || !m_inGene.isRace() )
			return;
		
		//ポジション取り
		JudgeItidoriDetails();
		
		for( int jj = 0 ; jj < m_inGene.GetHorseNum() ; ++jj ) {
			if (m_inGene.isCancel(jj)) {
				continue;
			}
			
			//ポジション取り組みデータ取得
			m_iItidoriDist[ jj, (int)m_eItidori[ jj ] ]++;

			RecordForAbi(jj);
		}
	}
	
	//詳細ポジションからポジションを取得する
	public Itidori GetItidoriFromDetails( int horse_no, ItidoriDetails eDetails ) {
		// NON and any other value not listed fall to the default case, which asserts and returns
		// HEAD.
		Itidori	ret = Itidori.HEAD;
		switch( eDetails ){
		case ItidoriDetails.NIGE_2: //fall through
		case ItidoriDetails.NIGE_1:
			// A NIGE horse counts as HEAD if its habit is HEAD or it is currently rank 0,
			// otherwise as PRECEDE.
			if(m_inInitData.getHorseAtt(horse_no).habit==HorseAttribute.Habit.HEAD||CHorseMove.Instance().GetRank(horse_no)==0) {
				ret = Itidori.HEAD;
			} else {
				ret = Itidori.PRECEDE;
			}
			break;
		case ItidoriDetails.REAR_2:
			if(m_inInitData.getHorseAtt(horse_no).habit==HorseAttribute.Habit.TAIL) {
				ret = Itidori.TAIL;
			} else {
				ret = Itidori.BEHIND;
			}
			break;
		case ItidoriDetails.OONIGE:
			ret = Itidori.HEAD;
			break;
		case ItidoriDetails.GOOD: //fall through
		case ItidoriDetails.FRONT:
			ret = Itidori.PRECEDE;
			break;
		case ItidoriDetails.BACK: //fall through
		case ItidoriDetails.CENTER:
			ret = Itidori.BEHIND;
			break;
		case ItidoriDetails.OOREAR: //fall through
		case ItidoriDetails.REAR_1:
			ret = Itidori.TAIL;
			break;
		default:
			Assertion.Assert( false );
			break;
		}
		return ret;
	}
	
	//物語設定のポジションと現在のポジションが等しいか
	public bool isItidoriSameHabit( int horse_no ) {
		HorseAttribute.Habit hab = m_inInitData.getHorseAtt( horse_no ).habit;
		if( hab == HorseAttribute.Habit.HEAD && m_eItidori[ horse_no ] == Itidori.HEAD )			return true;
		if( hab == HorseAttribute.Habit.PRECEDE && m_eItidori[ horse_no ] == Itidori.PRECEDE )	return true;
		if( hab == HorseAttribute.Habit.BEHIND && m_eItidori[ horse_no ] == Itidori.BEHIND )	return true;
		if( hab == HorseAttribute.Habit.TAIL && m_eItidori[ horse_no ] == Itidori.TAIL )			return true;
		
		return false;
	}
	
	//適性値0のポジションを走っているか
	public bool isItidoriNeverHabit( int horse_no )
	{
		// True when the horse's aptitude value for its current category is 0.
		if( m_inInitData.getHorseAtt( horse_no ).head == 0 && m_eItidori[ horse_no ] == Itidori.HEAD )			return true;
		if( m_inInitData.getHorseAtt( horse_no ).precede == 0 && m_eItidori[ horse_no ] == Itidori.PRECEDE )	return true;
		if( m_inInitData.getHorseAtt( horse_no ).behind == 0 && m_eItidori[ horse_no ] == Itidori.BEHIND )		return true;
		if( m_inInitData.getHorseAtt( horse_no ).tail == 0 && m_eItidori[ horse_no ] == Itidori.TAIL )			return true;

		return false;
	}
	
	//長くいたポジションを取得
	public Itidori GetLongRunItidori( int horse_no ) {
		// With strict comparison, ties go to the lower index, except that HEAD wins when tied as
		// the starting value; counts {5,5,0,2} give TAIL, all zero gives HEAD.
		Itidori	max = Itidori.HEAD;

		for ( int ii = 0 ; ii < (int)Itidori.NUM ; ++ii ) {
			if( m_iItidoriDist[ horse_no, (int)max ] < m_iItidoriDist[ horse_no, ii ] ) {
				max = (Itidori)ii;
			}
		}
		return max;
	}
	
	#region プライベート関数
	private CItidori()
	{
		m_inInitData = CRsRaceInitData.Instance();
		m_inGene = CGeneralPurpose.Instance();
		m_inProcessUnit = CProcessUnit.Instance();
		for( int ii = 0 ; ii < m_inGene.GetHorseNum() ; ++ii )
		{
			if (m_inGene.isCancel(ii)) {
				continue;
			}
			
			m_eItidoriDetails[ ii ] = ItidoriDetails.NON;
			// NUM marks a horse that has not yet been judged; cancelled horses keep array
			// defaults.
			m_eItidori[ ii ] = Itidori.NUM;
			m_bTankinigeDist[ ii ] = false;
			m_bOonigeDist[ ii ] = false;
			m_bAlwaysTopToStraight[ ii ] = true;
			for ( int jj = 0 ; jj < (int)Itidori.NUM ; ++jj )
			{
				m_iItidoriDist[ ii, jj ] = 0;
			}
		}
	}	// コンストラクタ
 
	private static CItidori pInstance = null;
	#endregion
	
		
	private const float ITIDORI_START_DIST = 50;


	private void JudgeItidoriDetails() {
		//初期化
		for( int ii = 0 ; ii < m_inGene.GetHorseNum() ; ++ii )
		{
			if (m_inGene.isCancel(ii)) {
				continue;
			}
			
			// Clearing to NON lets the later loop tell which horses are still unassigned.
			m_eItidoriDetails[ ii ] = ItidoriDetails.NON;
		}
		
		//逃げの上下境界
		float nige_top_border = 0.0f;
		float nige_down_border = 0.0f;
		
		//逃げ馬と大逃げ馬
		int nige_horseno = m_inGene.GetHorseNoFromRank( 0 );
		int oonige_horseno = m_inGene.GetHorseNoFromRank( 1 );
		
		float nige_dist = CHorseMove.Instance().GetDist( nige_horseno );
		float oonige_dist = CHorseMove.Instance().GetDist( oonige_horseno );
		
		//大逃げ馬は、一位と二位の距離が３バ身以上あるとき
		float mabashi_diff = m_inGene.GetBasinDiff( nige_horseno, oonige_horseno );
		// With a front gap of 3.0 or more, the leader becomes OONIGE and the NIGE zone is measured
		// from the second horse instead.
		if( mabashi_diff >= 3.0f )
		{
			m_eItidoriDetails[nige_horseno] = ItidoriDetails.OONIGE;
			m_eItidoriDetails[oonige_horseno] = ItidoriDetails.NIGE_1;
			
			// Horses ahead of this border, within 3.64 of the reference horse, become NIGE_2.
			nige_top_border = oonige_dist - 3.64f;
		}
		else
		{
			m_eItidoriDetails[nige_horseno] = ItidoriDetails.NIGE_1;
			
			nige_top_border = nige_dist - 3.64f;
		}
		
		for( int ii = 0 ; ii < m_inGene.GetHorseNum() ; ++ii )
		{
			m_bTankinigeDist[ ii ] = false;
			m_bOonigeDist[ ii ] = false;
		}
		
		//一位と二位の距離が２バ身以上
		if( mabashi_diff >= 2.0f )
		{
			m_bTankinigeDist[nige_horseno] = true;
		}
		//一位と二位の馬身が５バ身以上
		if( mabashi_diff >= 5.0f )
		{
			m_bOonigeDist[nige_horseno] = true;
		}
		
		//最後尾と後ろから二番目の差が３バ身以上で大追込み
		int back_no = m_inGene.GetHorseNumExcCancel();
		// The last two ranks among running horses; this needs at least two non-cancelled horses.
		int back_horse_no = m_inGene.GetHorseNoFromRank( back_no - 1 );
		int back_horse_no2 = m_inGene.GetHorseNoFromRank( back_no - 2 );
		
		float back_dist = CHorseMove.Instance().GetDist( back_horse_no );
		float back_dist2 = CHorseMove.Instance().GetDist( back_horse_no2 );

		float back_mabashi_diff = m_inGene.GetBasinDiff( back_horse_no, back_horse_no2 );
		// This mirrors the front: a back gap of 3.0 or more makes the last horse OOREAR and
		// measures the REAR_2 zone from the second-last.
		if( back_mabashi_diff >= 3.0f )
		{
			m_eItidoriDetails[back_horse_no] = ItidoriDetails.OOREAR;
			m_eItidoriDetails[back_horse_no2] = ItidoriDetails.REAR_1;
			
			//追込み下境界
			nige_down_border = back_dist2 + 3.64f;
		}
		//大きな差が無く、通常位置に追い込み馬がいる場合
		else
		{
			m_eItidoriDetails[back_horse_no] = ItidoriDetails.REAR_1;
			//追込み下境界
			nige_down_border = back_dist + 3.64f;
		}
		
		// Example: nige_dist 400, back_dist 360, back_no 16 gives restdist 40, goodborder 390,
		// frontborder 384, centerborder 370, goodrate 4, frontrate 6.4, centerrate 12.
		float restdist = nige_dist-back_dist;
		float goodborder = nige_dist - restdist / 4.0f;
		float frontborder = nige_dist - restdist * 2.0f / 5.0f;
		float centerborder = nige_dist - restdist * 3.0f / 4.0f;
		float goodrate = back_no/4.0f;
		float frontrate = back_no*2.0f/5.0f;
		float centerrate = back_no*3.0f/4.0f;
		
		//残りの馬を格納していく
		for( int ii = 0 ; ii < m_inGene.GetHorseNum() ; ++ii )
		{
			if (m_inGene.isCancel(ii)) {
				continue;
			}
			
			// Skips horses already given a front or back value above.
			if (m_eItidoriDetails[ii] != ItidoriDetails.NON) {
				continue;
			}
			
			float dist = CHorseMove.Instance().GetDist( ii );
			int rank = CHorseMove.Instance().GetRank( ii );
			
			// The first matching test wins, and each later test passes on distance or rank alone;
			// in the example, rank 3 becomes FRONT even at distance 380, since 4 > 3.
			if( nige_top_border < dist ) {
				m_eItidoriDetails[ii] = ItidoriDetails.NIGE_2;
			}
			else if( nige_down_border > dist ) {
				m_eItidoriDetails[ii] = ItidoriDetails.REAR_2;
			}
			else if( goodborder < dist || goodrate > rank ) {
				m_eItidoriDetails[ii] = ItidoriDetails.FRONT;

			}
			else if( frontborder < dist || frontrate > rank ) {
				m_eItidoriDetails[ii] = ItidoriDetails.GOOD;
			}
			else if( centerborder > dist || centerrate < rank ) {
				// A horse behind centerborder or ranked after centerrate is BACK; the rest become
				// CENTER.
				m_eItidoriDetails[ii] = ItidoriDetails.BACK;
			}
			else {
				m_eItidoriDetails[ii] = ItidoriDetails.CENTER;
			}
		}
		
		for( int ii = 0 ; ii < m_inGene.GetHorseNum() ; ++ii )
		{
			if (m_inGene.isCancel(ii)) {
				continue;
			}
			
			// The coarse Itidori is derived only after every detail value is set, because the NIGE
			// case reads the current rank.
			m_eItidori[ ii ] = GetItidoriFromDetails( ii, m_eItidoriDetails[ ii ] );
		}
	}
	
	
	private void RecordForAbi(int horse_no ) {
		// A horse loses the flag the first time it is beyond 600, still has more than the
		// straight's length left, and is not rank 0; the flag never returns to true.
		if (m_bAlwaysTopToStraight[horse_no] && 
			600 < CHorseMove.Instance().GetDist(horse_no) && 
		    m_inGene.GetStraightDist() < m_inGene.GetRestDist(horse_no)
		    && CHorseMove.Instance().GetRank(horse_no) != 0 ) {
			m_bAlwaysTopToStraight[horse_no] = false;
		}
	}
}
