/*
 * Computes each horse's position and orientation from its distance along a course path of Bezier
 * sections, then writes position, rotation quaternion and display flags into the race data
 * singleton. The class is a lazily created singleton; its constructor caches the other singletons
 * and, only in the title-to-goal state, builds per-horse render info and resets race poses and
 * gate state. MainOnFrame picks a mode from the game state each frame: compute horses, hide
 * everything, or destroy everything. CalcHorseCoord fills position, yaw, lateral offset, pitch and
 * roll, and SetHorsePosRotate turns that into a quaternion and steps the gate display state.
 * GetSlope and GetCurve read the latest results and keep per-horse extremes.
 */
using UnityEngine;

/**
 *	馬の位置計算クラス.
 */
class CHorseRender {
	//! Y値回転スピード
	public const float			Y_ROT_SPD				= 0.005f;
	//! ロール動作開始距離
	public const float			ROLL_CALC_START_DIST	= 20f;
	//! ロール補正倍率
	public const float			ROLL_HOSEI_RATE			= 15f;
	//! ロール動作スピード
	public const float			ROLL_HOSEI_SPD			= 15f;
	//! 引退馬 フィールド地面からのオフセット
	public const float			PDK_HEIGHT_OFFSET		= 0.01f;
	//! レース馬 フィールド地面からのオフセット
	public const float			RACE_HEIGHT_OFFSET		= -0.003f;

	/// <summary>
	/// Singleton references taken once in the constructor and kept for the life of this instance.
	/// </summary>
	private CRsRaceInitData		m_inInitData;
	private CRsBelnelinData		m_inTeData;
	private CGeneralPurpose		m_inGene;
	private CPathData			m_inPathData;
	private CTime				m_inTime;
	/* ゲート表示フラグ */
	public enum GATE_DISP_STA : uint {
		//! 表示準備
		INIT = 0,
		//! 表示中
		RENDER,
		//! 削除中
		DEL,
		NUM
	};
	/* カーテン座標 */
	private Vector4				m_vGatePos;
	/* カーテン角度 */
	private Quaternion			m_qGateQuat;
	/* ゲート表示フラグ */
	private GATE_DISP_STA		m_eGateStatus;

	//! Y値回転制限
	public float				Y_ROT_LIMIT				= Define.D2R(5f);
	//! ロール補正制限
	public float				ROLL_HOSEI_LIMIT		= Define.D2R(7f);

	/* Y値回転 */
	public enum Y_ROT_STA : uint {
		//! 回転なし
		NO = 0,
		//! 右回転
		RIGHT,
		//! 左回転
		LEFT,
		NUM
	};

	/* 馬の表示情報 */
	public class HorseCoord {
		/** ローカル→ワールド　変換行列 */
		public Matrix4x4 local_world;
		/** ローカル2→ワールド　変換行列 */
		public Matrix4x4 local_world2;
		/** 馬の位置情報:XYZ */
		public Vector4 trans;
		/** 前向きベクトル:ZX平面 */
		public Vector4 xd;
		/** 横向きベクトル：ZX平面 */
		public Vector4 zd;
		/** Y回転角度：ここの値を変更して振る */
		public float ry;
		/** Y回転ステータス */
		public int ry_sta;
		/** 回転情報配列 X Y Z+ */
		public float[] rotate = new float[4];
		/// <summary>
		/// rotate holds pitch in index 0, yaw in index 1 and roll in index 2; index 3 is only
		/// copied out by GetRotate.
		/// </summary>
		public HorseCoord() {
			for (int i = 0; i < rotate.Length; i++) {
				rotate[i] = 0f;
			}
		}
	};

	/// <summary>
	/// Pairs one horse's computed pose with its progress along the path; there is one per horse
	/// slot.
	/// </summary>
	public class HorseRenderInfo {
		/** 馬の表示情報 */
		public HorseCoord coord;
		/** パス情報 */
		public CPathData.PathInfo path_info;
		public HorseRenderInfo() {
			coord = new HorseCoord();
			path_info = new CPathData.PathInfo();
		}
	}

	/// <summary>
	/// Entries stay null until InitRenderInfo allocates them, so the getters and MainOnFrame need
	/// it to have run for each horse they touch.
	/// </summary>
	private HorseRenderInfo[]	m_stRenderInfo = new HorseRenderInfo[ COMMON_DEF.MAX_UMA_NUM ];

	private static CHorseRender	pInstance = null;
	/// <summary>
	/// Sign of the quarter-turn in CalcHorseCoord, indexed by rotate direction: 0 gives +1 and 1
	/// gives -1, so any other direction value is out of range.
	/// </summary>
	private static int[]			mul = new int[]{ 1, -1};

	/// <summary>
	/// Scratch quaternions that SetHorsePosRotate overwrites on every call.
	/// </summary>
	private Quaternion				qX = Quaternion.identity;
	private Quaternion				qY = Quaternion.identity;
	private Quaternion				qZ = Quaternion.identity;
	private Quaternion				qA = Quaternion.identity;
	private Quaternion				qB = Quaternion.identity;

	/// <summary>
	/// Per-horse extremes that only change when GetSlope or GetCurve is called.
	/// </summary>
	private	float[]					m_fMaxSlope = new float[ COMMON_DEF.MAX_UMA_NUM ];
	private	float[]					m_fMinSlope = new float[ COMMON_DEF.MAX_UMA_NUM ];
	private	float[]					m_fMaxCurve = new float[ COMMON_DEF.MAX_UMA_NUM ];

	/// <summary>
	/// 指定した馬の馬情報座標を取得する.
	/// </summary>
	/// <returns>馬情報座標.</returns>
	/// <param name="horse_no">馬番（0〜）.</param>
	public HorseCoord GetHorseCoord( int horse_no ) {
		// horse_no must be below MAX_UMA_NUM, and the entry must have been initialized, or this
		// throws.
		return m_stRenderInfo[horse_no].coord;
	}

	/// <summary>
	/// 指定した馬のローカル回転情報を取得する.
	/// </summary>
	/// <param name="vec">ローカル回転情報格納先.</param>
	/// <param name="horse_no">馬番（0〜）.</param>
	public void GetRotate(ref Vector4 vec, int horse_no) {
		vec.Set(
			m_stRenderInfo[horse_no].coord.rotate[0],
			m_stRenderInfo[horse_no].coord.rotate[1],
			m_stRenderInfo[horse_no].coord.rotate[2],
			m_stRenderInfo[horse_no].coord.rotate[3] );
	}

	/// <summary>
	/// 指定した馬のローカル座標を取得する.
	/// </summary>
	/// <param name="vec">ローカル座標格納先.</param>
	/// <param name="horse_no">馬番（0〜）.</param>
	public void GetTrans(ref Vector4 vec, int horse_no) {
		CMathLib.CopyVector( ref vec, m_stRenderInfo[horse_no].coord.trans );
	}

	/// <summary>
	/// 指定した馬の前向きベクトル（XZ平面）を取得する.
	/// </summary>
	/// <param name="vec">格納先座標.</param>
	/// <param name="horse_no">馬番（0〜）.</param>
	public void GetX_Vector(ref Vector4 vec, int horse_no) {
		CMathLib.CopyVector( ref vec, m_stRenderInfo[horse_no].coord.xd );
	}

	/// <summary>
	/// 指定した馬の横向きベクトル（XZ平面）を取得する.
	/// </summary>
	/// <param name="vec">格納先座標.</param>
	/// <param name="horse_no">馬番（0〜）.</param>
	public void GetZ_Vector(ref Vector4 vec, int horse_no) {
		CMathLib.CopyVector( ref vec, m_stRenderInfo[horse_no].coord.zd );
	}

	public float GetMaxSlope(int horse_no) {
		return m_fMaxSlope[horse_no];
	}

	public float GetMinSlope(int horse_no) {
		return m_fMinSlope[horse_no];
	}

	public float GetMaxCurve(int horse_no) {
		return m_fMaxCurve[horse_no];
	}

	/// <summary>
	/// 馬の情報を初期化する.
	/// </summary>
	public void InitRenderInfo() {
		// Cancelled horses are skipped and keep whatever entry they already had.
		for (int horse = 0; horse < COMMON_DEF.MAX_UMA_NUM; horse++) {
			if( m_inGene.isCancel( horse ) == true ) {
				continue;
			}
			if( m_stRenderInfo[horse] != null ) {
				m_stRenderInfo[horse] = null;
			}
			m_stRenderInfo[horse] = new HorseRenderInfo();
			HorseCoord			p_coord	= m_stRenderInfo[horse].coord;
			CPathData.PathInfo	p_path	= m_stRenderInfo[horse].path_info;
			if (p_coord == null || p_path == null) {
				continue;
			}
			// Every horse starts on link 0; if it is missing, the entry keeps its zero defaults.
			p_path.link = m_inPathData.GetLinkDataAddr(0);
			//! エラー対策：リンクデータがなければ処理抜け
			if( p_path.link == null ) {
				continue;
			}

			// With the spline at 0, GetNowSectDist gives the start length, and that length is
			// converted back into a spline parameter further down.
			p_path.now_spline = 0f;
			p_path.now_length = m_inPathData.GetNowSectDist(p_path.now_spline);
			p_path.now_curve  = 0f;

			for (int i = 0; i < p_coord.rotate.Length; i++) {
				p_coord.rotate[i] = 0f;
			}
			p_coord.trans = Vector4.zero;
			CMathLib.SetVector( ref p_coord.zd, 0f, 0f, 1.0f, 1.0f);
			CMathLib.SetVector( ref p_coord.xd, 1.0f, 0f, 0f, 1.0f);
			p_coord.local_world  = Matrix4x4.zero;
			p_coord.local_world2 = Matrix4x4.zero;

			p_path.now_spline = m_inPathData.GetSectSplineParameter( p_path );
			if( p_path.link.data != null ) {
				// The tangent at the start parameter seeds xd, and its angle becomes the initial
				// yaw, so the first running frame's turn delta starts small.
				CMathLib.GetBezierCurve2D(ref p_coord.xd, p_path.link.data.bezier_point, p_path.now_spline);
			}
			p_coord.rotate[1] = GetHorseY_Angle(p_coord.xd);
		}
	}

	/// <summary>
	/// プライベートコンストラクタ.
	/// </summary>
	private CHorseRender() {
		m_inInitData		= CRsRaceInitData.Instance();
		m_inTeData			= CRsBelnelinData.Instance();
		m_inGene			= CGeneralPurpose.Instance();
		m_inPathData		= CPathData.Instance();
		m_inTime			= CTime.Instance();

		// Slope extremes start at 0, so recorded extremes always include 0; the curve minimum
		// starts at 1, the value GetCurve returns for zero curve.
		for( int horse = 0; horse < COMMON_DEF.MAX_UMA_NUM; horse++ ) {
			m_fMaxSlope[ horse ] = 0f;
			m_fMinSlope[ horse ] = 0f;
			m_fMaxCurve[ horse ] = 1f;
		}
		// Outside the title-to-goal state, render info and gate state are left unset.
		if( m_inGene.isTitleToGoaled() == true ) {
			InitRenderInfo();
			for(int i = 0; i < COMMON_DEF.MAX_UMA_NUM; i++) {
				m_inTeData.SetRacePos(i, Vector4.zero);
				Quaternion q = Quaternion.identity;
				CMathLib.SetQuaternion(ref q, 0f, 1f, 0f, 0f);
				m_inTeData.SetRaceRotate(i, q);
			}
			CMathLib.SetVector( ref m_vGatePos, 0, 0, 0, 0 );
			CMathLib.SetQuaternion( ref m_qGateQuat, 0, 1, 0, 0 );
			m_eGateStatus = GATE_DISP_STA.INIT;
		}
	}

	/// <summary>
	/// デストラクタで行う処理.
	/// </summary>
	public void OnDestroy() {
	}

	/// <summary>
	/// インスタンス取得.
	/// </summary>
	public static CHorseRender Instance() {
		// Built on first use; the constructor reads other singletons, so they must be obtainable
		// at this point.
		if( pInstance == null ) {
			pInstance = new CHorseRender();
		}
		return pInstance;
	}

	/// <summary>
	/// インスタンス解放.
	/// 「pInstance = null」するのはこのクラス内だけ
	/// </summary>
	public static void	Destroy()
	{
		if( pInstance != null )
		{
			pInstance.OnDestroy();
		}
		// After this, the next Instance call runs the constructor again and resets all state.
		pInstance = null;	
	}

	/// <summary>
	/// 馬の座標更新.
	/// </summary>
	public void MainOnFrame() {
		/* ゴールオペ */
		if (m_inGene.isWinningRun() || m_inGene.isLoseRun() ) {
			// Winning or losing run: only the player's horse is computed, and every other horse is
			// destroyed.
			for (int horse = 0; horse < m_inGene.GetHorseNum(); ++horse) {
				//! エラー対策：中止設定なら馬非表示
				if( m_inGene.isCancel( horse ) == true ) {
					SetHorseDestroy( horse );
					continue;
				}
				/* 画面内の馬だけ描画*/
				if (m_inGene.isPlayer(horse)) {
					/* 馬の情報計算 */
					CalcHorseCoord( horse, ref m_stRenderInfo[horse]);
					/* 馬のポジションと角度を適応 */
					SetHorsePosRotate( horse, m_stRenderInfo[horse].coord );
				}
				else {
					/* 馬を消す */
					SetHorseDestroy(horse);
					// Called once for each non-player horse, but it only sets the same gate flag
					// each time.
					SetGateDestroy();
				}
			}
		/* タイトルから */
		}
		else if ( m_inGene.isTitle() ) {
			// Title: all horses and the gate are hidden, with flag 1, and no pose is computed.
			for (int horse = 0; horse < m_inGene.GetHorseNum(); ++horse) {
				SetHorseInvisible(horse);
			}
			SetGateInvisible();
			return;
		}
		// レース終了(GO!)
		else if (m_inGene.isResult()) {
			// Result: all horses and the gate are destroyed, with flag 2.
			for (int horse = 0; horse < m_inGene.GetHorseNum(); ++horse) {
				SetHorseDestroy(horse);
			}
			SetGateDestroy();
			return;
		}
		else {
			// Normal race: every non-cancelled horse is computed and applied.
			for (int horse = 0; horse < m_inGene.GetHorseNum(); ++horse) {
				//! エラー対策：中止設定なら馬非表示
				if( m_inGene.isCancel( horse ) == true ) {
					SetHorseDestroy( horse );
					continue;
				}
				/* 馬の情報計算 */
				CalcHorseCoord( horse, ref m_stRenderInfo[horse] );
				/* 馬のポジションと角度を適応 */
				SetHorsePosRotate( horse, m_stRenderInfo[horse].coord );
			}
		}
	}

	/// <summary>
	/// 指定した馬の座標・角度を計算する.
	/// </summary>
	public void CalcHorseCoord(int horse_no, ref HorseRenderInfo render_info) {
		HorseCoord p_coord = render_info.coord;
		CPathData.PathInfo p_path = render_info.path_info;
		// Distance along the course and sideways offset both come from CHorseMove each frame.
		float		now_dist	= CHorseMove.Instance().GetDist(horse_no);
		float		now_x_far	= CHorseMove.Instance().GetX_far(horse_no);
		m_inPathData.UpdateSectInfo(ref render_info.path_info, now_dist);
		// Re-read after the ref call, since UpdateSectInfo may replace what the field holds.
		p_path = render_info.path_info;
		if (p_path.link != null && p_path.link.data != null) {
			// Only X and Z come from the Bezier curve here; Y is set later by GetUmaPitchInfo.
			CMathLib.GetBezierPos2D(ref p_coord.trans, p_path.link.data.bezier_point, p_path.now_spline);
		}

		if ( m_inGene.isHorseRunning() ) {
			// 今回分カーブ量を取得するためのデータ
			float prev_rot = p_coord.rotate[1];

			if (p_path.link != null && p_path.link.data != null) {
				CMathLib.GetBezierCurve2D(ref p_coord.zd, p_path.link.data.bezier_point, p_path.now_spline);
			}
			float future_rot = GetHorseY_Angle(p_coord.zd);
			// The turn is wrapped into -π..π so the yaw goes the short way; with yaw 3.0 and
			// target -3.0 the raw delta -6.0 becomes 0.283, the yaw becomes 3.283, and that wraps
			// to -3.0.
			float calc_rot = GetHorseRotAdjust(future_rot - p_coord.rotate[1]);
			p_coord.rotate[1] += calc_rot;
			p_coord.rotate[1] = GetHorseRotAdjust( p_coord.rotate[1] );

			//! カーブ量を設定する
			p_path.now_curve = p_coord.rotate[1] - prev_rot;
		}
		else {
			//! カーブベクトル
			if (p_path.link != null && p_path.link.data != null) {
				CMathLib.GetBezierCurve2D(ref p_coord.zd, p_path.link.data.bezier_point, p_path.now_spline);
			}
			// When horses are not running, the yaw snaps straight to the tangent with no
			// smoothing.
			p_coord.rotate[1] = GetHorseY_Angle(p_coord.zd);
		}

		/* ーーー加工してよう回転ーーー*/
		switch (p_coord.ry_sta) {
			// ry_sta 1 adds and 2 subtracts 0.005 rad per frame; any other value eases ry back
			// toward 0. The clamp of 5° (about 0.087 rad) is reached after about 18 steps. ry_sta
			// is cleared every frame, so a caller must set it again each frame to keep turning.
			case 1: p_coord.ry += Y_ROT_SPD; break;
			case 2: p_coord.ry -= Y_ROT_SPD; break;
			default: p_coord.ry = Mathf.MoveTowards(p_coord.ry, 0f, Y_ROT_SPD); break;
		}
		p_coord.ry = Define.LimitRange(p_coord.ry, -Y_ROT_LIMIT, Y_ROT_LIMIT);
		p_coord.ry_sta = 0;

		/* ーーー曲がったとき外側に傾く（左回りと右回りで足す引くを反対に）ーーー*/
		p_path.now_curve = GetHorseRotAdjust(p_path.now_curve);
		int m_rot_dir = 0;
		// The paddock always uses direction 0, which flips the sign of the curve.
		if( m_inGene.isPaddock() == true ) {
			m_rot_dir = 0;
		}
		else {
			m_rot_dir = m_inInitData.GetRotateInfo();
		}
		if (m_rot_dir == 0) p_path.now_curve *= (-1);



		/* ーーーーー実装ーーーーー */
		CMathLib.GetRotVectorY(ref p_coord.xd, p_coord.zd, 1.570796f * mul[m_rot_dir]);
		p_coord.trans[0] += p_coord.xd[0] * now_x_far;
		p_coord.trans[2] += p_coord.xd[2] * now_x_far;

		/* 振りのピッチ計算 */
		GetUmaPitchInfo( ref p_coord, p_path );
		/* 振りのロール計算 */
		if (now_dist >= ROLL_CALC_START_DIST) {
			GetUmaRollInfo( ref p_coord, p_path, m_rot_dir );
		}
	}

	/// <summary>
	/// XZ平面ベクトルv0を渡すと、向いている方向に対するY軸の角度rad(-π〜π)を返す.
	/// </summary>
	public float GetHorseY_Angle(Vector4 v0) {
		// Clamping z keeps Acos in its domain. Unit input such as (1,0,0) gives π/2 and (0,0,-1)
		// gives π; a vector that is not unit length gives a wrong angle.
		v0.z = Define.LimitRange(v0.z, -1, 1);
		if (v0[0] != 0) {
			return (v0[0] > 0 ? 1 : -1) * Mathf.Acos(v0[2]);
		}
		else {
			return (v0[2] > 0f ? 0f : 3.141592f);
		}
	}

	/// <summary>
	/// Y回転の結果-π〜πの範囲に調整.
	/// </summary>
	private float GetHorseRotAdjust(float rot) {
		// Only one wrap is applied: 4.0 becomes -2.283, but anything beyond ±3π stays out of
		// range.
		if (rot > 3.141592f) {
			return -2*3.141592f + rot;
		}
		else if (rot < -3.141592f) {
			return 2*3.141592f + rot;
		}
		else return rot;
	}

	/// <summary>
	/// Ｘ回転角度情報を取得（傾斜と違って角度が急すぎてもピッチが減らない）.
	/// </summary>
	private void GetUmaPitchInfo( ref HorseCoord coord, CPathData.PathInfo path ) {
		// 取得しやすいから
		CPathData.PathSect sect = path.link.data;
		// path.link itself must be non-null, since only link.data is checked. On return, height
		// and pitch keep their previous values.
		if (sect == null) return;

		// セクションごとのスプライン取得
		float			this_sect_sp_sum	= path.now_length + 0.65f;
		float			this_sect_sp		= this_sect_sp_sum/sect.length;
		float			next_sect_sp_sum	= path.now_length - 0.65f;
		float			next_sect_sp		= next_sect_sp_sum/sect.length;
		float			height0;
		float			height1;

		/* 今のスプラインのセクションと、次のスプラインのセクションの高低差 */
		if ( 1f <= this_sect_sp ) {
			CPathData.PathSect	next_sect	= path.link.next.data;
			height0 = m_inPathData.GetCrsHeight( next_sect, ( this_sect_sp_sum - sect.length ) / next_sect.length );
		} else {
			height0 = m_inPathData.GetCrsHeight( sect, this_sect_sp );
		}
		if ( next_sect_sp < 0f ) {
			if( path.link.last != null ) {
				CPathData.PathSect	last_sect	= path.link.last.data;
				height1 = m_inPathData.GetCrsHeight( last_sect, 1f  + next_sect_sp_sum /last_sect.length );
			}
			else {
				height1 = sect.height[0];
			}
		}
		else {
			height1 = m_inPathData.GetCrsHeight( sect, next_sect_sp );
		}
		float		sa			= height0 - height1;
		/* ーーー高低差と、現在位置によって、y座標を調整するーーー */
		coord.trans[1] = -1.0f * ((height0 + height1)/2) + GetHorseHeightOffset();
		/* ーーー振りピッチを設定するーーー */
		coord.rotate[0] = Mathf.Asin(sa / Mathf.Sqrt( 1.3f * 1.3f + sa*sa ) );

	}

	/// <summary>
	/// The paddock sits slightly above the ground and the race slightly below it.
	/// </summary>
	private float GetHorseHeightOffset() {
		if( m_inGene.isPaddock() == true ) {
			return PDK_HEIGHT_OFFSET;
		}
		else {
			return RACE_HEIGHT_OFFSET;
		}
	}

	/// <summary>
	/// Ｚ回転角度情報を取得.
	/// </summary>
	private void GetUmaRollInfo(ref HorseCoord coord, CPathData.PathInfo path, int rot_dir) {
		/* タイトルからレース終了まで */
		if ( !m_inGene.isTitleToGoaled() ) return;

		/* バグ対策 */
		if (path.link == null || path.link.data == null) return;

		// The target roll grows as section curve falls below 1 and is clamped to ±7°: curve 0.99
		// gives 0.15, which clamps to 0.122 rad. Its sign then flips with course direction and
		// with the sign of now_curve.
		float hosei_roll = (1 - path.link.data.curve) * ROLL_HOSEI_RATE;
		hosei_roll = Define.LimitRange(hosei_roll, -ROLL_HOSEI_LIMIT, ROLL_HOSEI_LIMIT);

		if (rot_dir == 0) {
			hosei_roll *= (-1f);
		}
		if (path.now_curve < 0f) {
			hosei_roll *= (-1f);
		}

		/* ーーーーー実装ーーーーー */
		coord.rotate[2] += (hosei_roll - coord.rotate[2])/ROLL_HOSEI_SPD;
	}

	/// <summary>
	/// 馬のローカル座標系を設定する.
	/// </summary>
	private void SetHorseLocalMatrix(ref HorseCoord coord, float ry) {
		// Rotations are applied in call order: roll, pitch, then yaw plus ry. local_world2 keeps
		// the rotation-only matrix before translation is added.
		Matrix4x4 rot_X = Matrix4x4.identity;
		CMathLib.GetUnitMatrix( ref rot_X );
		CMathLib.GetRotMatrixZ( ref coord.local_world, rot_X, coord.rotate[2] );
		CMathLib.GetRotMatrixX( ref coord.local_world, coord.local_world, coord.rotate[0] );
		float rot_y = GetHorseRotAdjust(coord.rotate[1] + ry);
		CMathLib.GetRotMatrixY( ref coord.local_world, coord.local_world, rot_y );
		CMathLib.CopyMatrix( ref coord.local_world2, coord.local_world );
		CMathLib.ParallelMoveMatrix( ref coord.local_world, coord.local_world, coord.trans );
	}

	/// <summary>
	/// 馬のポジションと角度を適応.
	/// </summary>
	private void SetHorsePosRotate( int horse_no, HorseCoord coord ) {
		/* ーーー レースデータに設定するーーー */
		m_inTeData.SetRacePos(horse_no, coord.trans);

		// Yaw is offset by π before conversion, and roll is taken about the negative Z axis; the
		// product is qX·qY, then multiplied by qZ.
		CMathLib.MakeRotationalQuaternion( ref qX, 0f, 1f, 0f, 0f );
		CMathLib.MakeRotationalQuaternion( ref qY, coord.rotate[1] + 3.141592f, 0f, 1f, 0f );
		CMathLib.MakeRotationalQuaternion( ref qZ, coord.rotate[2], 0f, 0f, -1f );
		CMathLib.GetMultiQuaternion( ref qA, qX, qY );
		CMathLib.GetMultiQuaternion( ref qB, qA, qZ );
		m_inTeData.SetRaceRotate(horse_no, qB);

		// 馬表示
		m_inTeData.SetRaceHorseFlag( horse_no, 0 );

		// ゲート表示フラグ更新
		if( m_inInitData.GetGateNo(horse_no) == 0 ) {	// ゲート番号が0の場合のみ反映
			// Only the horse with gate number 0 drives the gate. INIT places the gate at that
			// horse's pose and shows it; RENDER asks for deletion once more than 0.5 s of real
			// time has passed since start; DEL stays until the constructor resets it.
			if( m_eGateStatus == GATE_DISP_STA.INIT ) {
				m_inTeData.SetRaceGatePos(coord.trans);
				m_inTeData.SetRaceGateRotate(qB);
				m_inTeData.SetRaceGateFlag(0);
				m_eGateStatus = GATE_DISP_STA.RENDER;
			}
			else if( m_eGateStatus == GATE_DISP_STA.RENDER ) {
				if (m_inTime.GetRealTimeExcStart(m_inInitData.GetPlayerID()) > 0.5f) {
					m_inTeData.SetRaceGateFlag(2);	// 削除
					m_eGateStatus = GATE_DISP_STA.DEL;
				}
			}
		}
	}

	/// <summary>
	/// 馬を見えなくする.
	/// </summary>
	private void SetHorseInvisible( int horse_no ) {
		m_inTeData.SetRaceHorseFlag(horse_no, 1);
	}

	/// <summary>
	/// 馬を削除する.
	/// </summary>
	private void SetHorseDestroy( int horse_no ) {
		m_inTeData.SetRaceHorseFlag(horse_no, 2);
	}

	/// <summary>
	/// ゲートを見えなくする.
	/// </summary>
	private void SetGateInvisible() {
		m_inTeData.SetRaceGateFlag(1);
	}

	/// <summary>
	/// ゲートを削除する.
	/// </summary>
	private void SetGateDestroy() {
		m_inTeData.SetRaceGateFlag(2);
	}

	public float GetSlope( int horse_no ) {
		int					p_info	= m_inInitData.GetRotateInfo();
		float				result;

		// セクションが反対方向に進んでいるので掛け算
		result = m_stRenderInfo[ horse_no ].coord.rotate[0] * -1f;

		// 更新する
		if ( result > m_fMaxSlope[horse_no] ) {
			m_fMaxSlope[horse_no] = result;
		}
		if( result < m_fMinSlope[horse_no] ) {
			m_fMinSlope[horse_no] = result;
		}

		return result;
	}

	public float GetCurve( int horse_no ) {
		// Returns 1 minus this frame's curve and keeps the smallest value seen, despite the field
		// name; a now_curve of 0.02 gives 0.98.
		float result = 1f - m_stRenderInfo[ horse_no ].path_info.now_curve;

		if (result < m_fMaxCurve[horse_no]) {
			m_fMaxCurve[horse_no] = result;
		}

		return result;
	}
}
