/*
 * Draws a rein as a thin box-shaped strip between a hand position and a horse position, built from
 * four meshes of eight quads each. The constructor creates a root object, and Initialize gives
 * each mesh fixed quad indices, zeroed vertices and alternating vertex colors. UpdateLope lays
 * nine points along the hand-to-horse vector and can let CalcNewPos pull them one step under
 * gravity and springs. It then writes the top strip and derives the other three meshes from it.
 * Vertices are offsets from the root, which is moved to the hand and rotated to cancel its
 * parent's rotation.
 */
using System;
using UnityEngine;


/// <summary>
/// メッシュ式の手綱クラス.
/// </summary>
public class CRein
{
	/// <summary>
	/// Multiplied with LOPE_MASS in CalcNewPos into a fixed downward pull of 0.02 * 0.12 = 0.0024
	/// per call.
	/// </summary>
	protected const float	GRAVITY				= 0.12f;// 重力加速度(m/s) (全力で疾走中のウマの速度が60km/hくらいだと仮定)
	protected const float	LOPE_MASS			= 0.02f;// 手綱の重さ
	/// <summary>
	/// Spring rest length per segment in CalcNewPos, and part of its 8.08 total-length limit (0.01
	/// * 8 + 8).
	/// </summary>
	protected const float	LOPE_LENGTH			= 0.01f;// 手綱が持つ固有の長さ
	protected const float	LOPE_ELASTICITY		= 0.075f;// 手綱が持つ弾力性
	/// <summary>
	/// Used both as the sideways width of the strip and as the drop from the upper to the lower
	/// strip.
	/// </summary>
	protected const float	LOPE_WIDTH			= 0.0075f;// 手綱の幅
	protected const int		MESH_NUM			= 4;// メッシュの数.
	/// <summary>
	/// Eight segments per mesh, so nine points are tracked, from the hand at index 0 to the horse
	/// at index 8.
	/// </summary>
	protected const int		POINT_NUM			= 8;// 各メッシュ当たりの長点の数.
	protected const int		TRIANGLE_NUM_PER_POINT	= 6;// 各点当たりのインデックスの数.
	/// <summary>
	/// Each point owns one quad: four vertices and six indices for two triangles.
	/// </summary>
	protected const int		VERTEX_NUM_PER_POINT	= 4;// 各点当たりの頂点の数.

	protected GameObject rootObject;	//手綱のルート

	protected Material sharedMaterial;  //共通マテリアル

	protected CustomMeshHolder[] meshes = new CustomMeshHolder[MESH_NUM];   //メッシュ. 

	/// <summary>
	/// Holds POINT_NUM + 1 points in the root's local space; it is reused on every update and
	/// passed to CalcNewPos as both input and output.
	/// </summary>
	protected Vector3[] temporaryPosition;	//手綱のポジションを一時的に記録するもの.
		

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public CRein(GameObject parent , Material material)
	{

		//親設定.
		rootObject = new GameObject("Rein");

		if (parent != null)
		{
			rootObject.transform.parent = parent.transform;
		}
		
		// 共通マテリアル設定.
		sharedMaterial = material;

		Initialize(rootObject);
	}

	//初期化処理.
	protected void Initialize(GameObject parent)
	{
		for (int nIndex = 0; nIndex < MESH_NUM; ++nIndex)
		{
			// Each mesh gets its own child under the root, so all four move with it.
			GameObject meshRootObject = new GameObject("mesh" + nIndex);
			if (parent != null)
			{
				meshRootObject.transform.parent = parent.transform;
			}

			Vector3[] meshVertex = new Vector3[VERTEX_NUM_PER_POINT * POINT_NUM];	//各メッシュごとの頂点を作る
			int[] meshIndex = new int[TRIANGLE_NUM_PER_POINT * POINT_NUM];			//各メッシュごとの面情報のインデックスを作る (1点あたり2(Triangle)*3(個)=6個)

			// インデックスを作る
			for (int nIndexPoint = 0; nIndexPoint < POINT_NUM; ++nIndexPoint)
			{
				int nOfsVertex = nIndexPoint * VERTEX_NUM_PER_POINT;
				int nOfsIndex = nIndexPoint * TRIANGLE_NUM_PER_POINT;
				// Quad i uses vertices 4i to 4i+3 as triangles (0,1,2) and (0,2,3); for example,
				// point 2 gets indices 8,9,10 and 8,10,11.
				meshIndex[nOfsIndex]		= nOfsVertex;
				meshIndex[nOfsIndex + 1]	= nOfsVertex + 1;
				meshIndex[nOfsIndex + 2]	= nOfsVertex + 2;
				meshIndex[nOfsIndex + 3]	= nOfsVertex;
				meshIndex[nOfsIndex + 4]	= nOfsVertex + 2;
				meshIndex[nOfsIndex + 5]	= nOfsVertex + 3;
			}

			// UVs stay at zero, so the look comes from the vertex colors and the material color.
			Vector2[] meshUV = new Vector2[VERTEX_NUM_PER_POINT * POINT_NUM];	//各メッシュごとのUVを作る

			meshes[nIndex] = new CustomMeshHolder(meshRootObject, meshVertex, meshIndex, meshUV, sharedMaterial);
			meshes[nIndex].UpdateMesh(InitializeColor , null);
			meshes[nIndex].SetMaterialColor(Color.black);
		}

		temporaryPosition = new Vector3[POINT_NUM + 1];
	}
	/// <summary>
	/// アクティブ設定.
	/// </summary>
	public void SetActive(bool active)
	{
		if (rootObject != null)
		{
			rootObject.SetActive(active);
		}
	}

	/// <summary>
	/// 色設定.
	/// </summary>
	public void SetColor(byte uiRed, byte uiGreen, byte uiBlue)
	{
		// Components are scaled from 0-255 to 0-1, so (255, 128, 0) becomes (1, about 0.502, 0);
		// alpha is 1.
		Color color = new Color(uiRed / 255.0f, uiGreen / 255.0f, uiBlue / 255.0f);

		for (int index = 0; index < MESH_NUM; ++index)
		{
			// Overwrites every vertex color of all four meshes, replacing the alternating shades
			// set by InitializeColor.
			meshes[index].UpdateMesh(UpdateColor , color);
		}
	}

	//色を変えるサンプル.
	protected void UpdateColor(Mesh mesh, object option)
	{
		// option must hold a Color, as SetColor supplies, or the cast throws.
		Color color = (Color)option;

		var colors = mesh.colors;
		for (int nIndex = 0, indexMax = colors.Length; nIndex < indexMax; ++nIndex)
		{
			colors[nIndex] = color;
		}

		mesh.colors = colors;
	}

	//色を変えるサンプル.
	protected void InitializeColor(Mesh mesh, object option)
	{
		float uvBlack	= 110.0f / 255.0f;
		float uvGray	= 95.0f / 255.0f;

		Color[] pColorTbl = 
		{
			new Color(uvGray , uvGray , uvGray),
			new Color(uvBlack , uvBlack , uvBlack),
		};

		var colors = mesh.colors;
		for (int nIndex = 0, indexMax = colors.Length; nIndex < indexMax; ++nIndex)
		{
			// Shades alternate by vertex index, so in each quad vertices 0 and 2 take the first
			// entry and vertices 1 and 3 take the second.
			colors[nIndex] = pColorTbl[nIndex % 2];
		}

		mesh.colors = colors;
	}




	/// <summary>
	/// 手綱のポジションを更新する.
	/// </summary>
	public void UpdateLope(Vector3 vLopeHandPos , Vector3 vLopeHorsePos , bool bCalcPhysics)
	{
		// All vertices written below are offsets from the hand.
		rootObject.transform.position = vLopeHandPos;

		Vector3 vLopeVec						= vLopeHorsePos - vLopeHandPos;					// 手から馬まで伸びるベクトル.

		// Horizontal direction across the rein; if the hand-to-horse vector is vertical, the cross
		// product is zero and the strip gets no width.
		Vector3 vLopeNormal						= Vector3.Cross(vLopeVec, Vector3.up);			// 手綱の横方向を向いている法線ベクトル
		vLopeNormal.Normalize();

		// The ends are pinned: point 0 at the hand and point 8 at the horse.
		temporaryPosition[0]= Vector3.zero;
		temporaryPosition[POINT_NUM] = vLopeVec;

		//バッファを取る.
		Vector3[] oldVertex = meshes[0].GetVertex();
		Vector3[] meshVertex1 = meshes[1].GetVertex();
		Vector3[] meshVertex2 = meshes[2].GetVertex();
		Vector3[] meshVertex3 = meshes[3].GetVertex();

		//Physicsを使用する場合.
		if (bCalcPhysics == true)
		{
			//各頂点の初期値を設定する(頂点の初期座標は適当の値 z成分はベクトルのZにいれる)
			for (int nIndexPoint = 1; nIndexPoint < POINT_NUM; ++nIndexPoint)
			{
				float dz = (float)nIndexPoint / (float)POINT_NUM;//各頂点でのベクトルの割合を計算

				temporaryPosition[nIndexPoint] = vLopeVec * dz;
				// Height comes from the previous update's vertex for this point, so the sag builds
				// up over successive calls at one CalcNewPos step each; on the first call it is 0.
				temporaryPosition[nIndexPoint].y = oldVertex[nIndexPoint*VERTEX_NUM_PER_POINT].y;	// 高さは適当な値を使う. この後やり直される.
			}

			// The same array is both input and output, so each point is relaxed against a neighbor
			// that has already moved in this pass.
			CalcNewPos(temporaryPosition, ref temporaryPosition, POINT_NUM + 1);
		}
		else
		{
			//各頂点の初期値を設定する(頂点の初期座標は適当の値 z成分はベクトルのZにいれる)
			for (int nIndexPoint = 1; nIndexPoint < POINT_NUM; ++nIndexPoint)
			{
				float dz = (float)nIndexPoint / (float)POINT_NUM;//各頂点でのベクトルの割合を計算
				// A straight line without sag; for example, point 4 sits at half of vLopeVec.
				temporaryPosition[nIndexPoint] = vLopeVec * dz;
			}
		}


		//各頂点の座標をセット
		for (int nIndexPoint = 0; nIndexPoint < POINT_NUM; ++nIndexPoint)
		{
			// Quad i spans points i and i+1. Vertex 0 is point i, and vertex 1 steps one eighth of
			// vLopeVec in x and z but takes point i+1's height. Vertices 3 and 2 are those two
			// moved sideways by LOPE_WIDTH.
			int nOfsVertex = nIndexPoint * VERTEX_NUM_PER_POINT;

			oldVertex[nOfsVertex].x				= temporaryPosition[nIndexPoint].x;
			oldVertex[nOfsVertex].y				= temporaryPosition[nIndexPoint].y;
			oldVertex[nOfsVertex].z				= temporaryPosition[nIndexPoint].z;
			oldVertex[nOfsVertex + 1].x			= oldVertex[nOfsVertex].x + vLopeVec.x / (float)POINT_NUM;
			oldVertex[nOfsVertex + 1].y			= temporaryPosition[nIndexPoint + 1].y;
			oldVertex[nOfsVertex + 1].z			= oldVertex[nOfsVertex].z + vLopeVec.z / (float)POINT_NUM;
			oldVertex[nOfsVertex + 2].x			= oldVertex[nOfsVertex + 1].x - vLopeNormal.x * LOPE_WIDTH;
			oldVertex[nOfsVertex + 2].y			= oldVertex[nOfsVertex + 1].y - vLopeNormal.y * LOPE_WIDTH;
			oldVertex[nOfsVertex + 2].z			= oldVertex[nOfsVertex + 1].z - vLopeNormal.z * LOPE_WIDTH;
			oldVertex[nOfsVertex + 3].x			= oldVertex[nOfsVertex].x - vLopeNormal.x * LOPE_WIDTH;
			oldVertex[nOfsVertex + 3].y			= oldVertex[nOfsVertex].y - vLopeNormal.y * LOPE_WIDTH;
			oldVertex[nOfsVertex + 3].z			= oldVertex[nOfsVertex].z - vLopeNormal.z * LOPE_WIDTH;

			// 側面.
			meshVertex1[nOfsVertex].x			= oldVertex[nOfsVertex].x;
			// The second mesh copies the top strip LOPE_WIDTH lower, with the same winding.
			meshVertex1[nOfsVertex].y			= oldVertex[nOfsVertex].y - LOPE_WIDTH;
			meshVertex1[nOfsVertex].z			= oldVertex[nOfsVertex].z;
			meshVertex1[nOfsVertex + 1].x		= oldVertex[nOfsVertex + 1].x;
			meshVertex1[nOfsVertex + 1].y		= oldVertex[nOfsVertex + 1].y - LOPE_WIDTH;
			meshVertex1[nOfsVertex + 1].z		= oldVertex[nOfsVertex + 1].z;
			meshVertex1[nOfsVertex + 2].x		= oldVertex[nOfsVertex + 2].x;
			meshVertex1[nOfsVertex + 2].y		= oldVertex[nOfsVertex + 2].y - LOPE_WIDTH;
			meshVertex1[nOfsVertex + 2].z		= oldVertex[nOfsVertex + 2].z;
			meshVertex1[nOfsVertex + 3].x		= oldVertex[nOfsVertex + 3].x;
			meshVertex1[nOfsVertex + 3].y		= oldVertex[nOfsVertex + 3].y - LOPE_WIDTH;
			meshVertex1[nOfsVertex + 3].z		= oldVertex[nOfsVertex + 3].z;


			// 裏面.
			meshVertex2[nOfsVertex].x			= oldVertex[nOfsVertex + 1].x;
			meshVertex2[nOfsVertex].y			= oldVertex[nOfsVertex + 1].y;
			meshVertex2[nOfsVertex].z			= oldVertex[nOfsVertex + 1].z;
			meshVertex2[nOfsVertex + 1].x		= oldVertex[nOfsVertex].x;
			meshVertex2[nOfsVertex + 1].y		= oldVertex[nOfsVertex].y;
			meshVertex2[nOfsVertex + 1].z		= oldVertex[nOfsVertex].z;
			meshVertex2[nOfsVertex + 2].x		= meshVertex1[nOfsVertex].x;
			meshVertex2[nOfsVertex + 2].y		= meshVertex1[nOfsVertex].y;
			meshVertex2[nOfsVertex + 2].z		= meshVertex1[nOfsVertex].z;
			meshVertex2[nOfsVertex + 3].x		= meshVertex1[nOfsVertex + 1].x;
			meshVertex2[nOfsVertex + 3].y		= meshVertex1[nOfsVertex + 1].y;
			meshVertex2[nOfsVertex + 3].z		= meshVertex1[nOfsVertex + 1].z;

			// ねじり部分.
			meshVertex3[nOfsVertex].x			= oldVertex[nOfsVertex + 3].x;
			meshVertex3[nOfsVertex].y			= oldVertex[nOfsVertex + 3].y;
			meshVertex3[nOfsVertex].z			= oldVertex[nOfsVertex + 3].z;
			meshVertex3[nOfsVertex + 1].x		= oldVertex[nOfsVertex + 2].x;
			meshVertex3[nOfsVertex + 1].y		= oldVertex[nOfsVertex + 2].y;
			meshVertex3[nOfsVertex + 1].z		= oldVertex[nOfsVertex + 2].z;
			meshVertex3[nOfsVertex + 2].x		= meshVertex1[nOfsVertex + 2].x;
			meshVertex3[nOfsVertex + 2].y		= meshVertex1[nOfsVertex + 2].y;
			meshVertex3[nOfsVertex + 2].z		= meshVertex1[nOfsVertex + 2].z;
			meshVertex3[nOfsVertex + 3].x		= meshVertex1[nOfsVertex + 3].x;
			meshVertex3[nOfsVertex + 3].y		= meshVertex1[nOfsVertex + 3].y;
			meshVertex3[nOfsVertex + 3].z		= meshVertex1[nOfsVertex + 3].z;
		}


		//頂点データの更新.
		meshes[0].SetToMesh(oldVertex);
		meshes[1].SetToMesh(meshVertex1);
		meshes[2].SetToMesh(meshVertex2);
		meshes[3].SetToMesh(meshVertex3);


		
		// Gives the root an identity world rotation, so the local offsets above act as world
		// directions; this requires the root to have a parent.
		rootObject.transform.localRotation = Quaternion.Inverse(rootObject.transform.parent.rotation);
	
	}





	/**
	 * 重力+バネの伸びる効果を計算.
	 */
	protected void CalcNewPos(Vector3[] pvOldPos, ref Vector3[] pvNewPos, int nPointNum)
	{
		float		dLen0						= 0.0f;
		float		dLen1						= 0.0f;

		Vector3		vUnitVec0					= Vector3.zero;
		Vector3		vUnitVec1					= Vector3.zero;

		// A fixed pull of (0, -0.0024, 0) added to every interior point.
		Vector3		vWeight						= new Vector3(0.0f, -1.0f, 0.0f) * LOPE_MASS * GRAVITY;	// 物体の重さによる影響を計算

		Vector3		vDiff0						= Vector3.zero;


		// Straight line from the first point to the last, used by the reset at the end.
		Vector3 vDir						= pvOldPos[nPointNum - 1] - pvOldPos[0];
		float		dTotalVertexLen				= 0.0f;	// 頂点間の距離の合計.

		float		rate						= 0.0f;


		// The two end points are copied unchanged; only interior points move.
		pvNewPos[0]							= pvOldPos[0];
		pvNewPos[nPointNum - 1]				= pvOldPos[nPointNum - 1];

		for (int nIndex = 1; nIndex < nPointNum - 1; ++nIndex)
		{
			// 前に向かう頂点とのベクトル.
			vUnitVec0			= pvOldPos[nIndex - 1] - pvOldPos[nIndex];
			dLen0				= Vector3.Magnitude(vUnitVec0);

			// A neighbor at the same spot leaves a zero vector, so it adds no pull.
			if (dLen0 != 0.0f)
			{
				vUnitVec0.Normalize();
			}

			// 後ろに向かう頂点とのベクトル.
			vUnitVec1			= pvOldPos[nIndex + 1] - pvOldPos[nIndex];
			dLen1				= Vector3.Magnitude(vUnitVec1);

			if (dLen1 != 0.0f)
			{
				vUnitVec1.Normalize();
			}


			// Each neighbor pulls along its direction by 0.075 * (1.2 * distance - 0.01), gravity
			// is added, and 30% of the sum is applied. Example: neighbors 0.5 away on opposite
			// sides each pull 0.04425 and cancel, so the point moves 0.3 * -0.0024 = -0.00072 in
			// y. If the two neighbors are 3.02 or more apart in total, the point jumps to their
			// midpoint instead.
			if ((dLen0 + dLen1) < 3.02f)
			{
				vDiff0 = vUnitVec0 * LOPE_ELASTICITY * (dLen0 * 1.2f - LOPE_LENGTH) + vUnitVec1 * LOPE_ELASTICITY * (dLen1 * 1.2f - LOPE_LENGTH) + vWeight; // b3dPoint0の次に進むべき差分ベクトルを求めている.

				pvNewPos[nIndex]			= pvOldPos[nIndex] + vDiff0 * 0.3f;
			}
			else
			{
				pvNewPos[nIndex]			= (pvOldPos[nIndex + 1] + pvOldPos[nIndex - 1]) * 0.5f;
			}

			// Sums each distance to the previous point; after the loop, the last dLen1 adds the
			// final segment.
			dTotalVertexLen += dLen0;
		}
		dTotalVertexLen += dLen1;

		// If the whole chain is longer than 8.08 units, interior points go back to an even
		// straight line; for example, point 4 of 9 sits at rate 4 / 8 = 0.5.
		if (dTotalVertexLen > LOPE_LENGTH * (nPointNum - 1) + 8.0f)
		{
			for (int nIndex = 1; nIndex < nPointNum - 1; ++nIndex)
			{
				rate = (float)nIndex / (float)(nPointNum - 1);
				pvNewPos[nIndex] = pvOldPos[0] + vDir * rate;
			}
		}
	}
 }
