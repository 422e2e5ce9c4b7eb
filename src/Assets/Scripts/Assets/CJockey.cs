/*
 * Builds a jockey's two models, a race model in resource slot 0 and an event model in slot 1, and
 * colours them through indexed palettes. CreatePaletteTable loads the static palette tables once
 * from colour-lookup images, and every instance shares them. SetPantsType picks a pants variant
 * from the race weather and ground, and that choice is shared too. For each jockey, LoadModel
 * registers the prefab paths; CreateModel then builds the models, caches the hand transforms,
 * fills the 256-entry face and body tables in fixed-size blocks chosen from horse and jockey data,
 * and turns index textures into model textures with them. Later calls drive whip visibility, head
 * animation time, rein hand positions and animation stops.
 */
using UnityEngine;

public class CJockey : CBaseObject
{
	//! 手綱の手タイプ
	public const int	HT_LEFT	   = 0;					//!< 左
	public const int	HT_RIGHT   = 1;					//!< 右

	// 鞭を持ってるか
	private bool	m_bWhipHandLeft;
	//鞭を立ててるか
	private bool	m_bWhipRotUp;
	//手綱を持つ手の位置
	private Vector4	m_vLeftLopePos;
	private Vector4	m_vRightLopePos;

	//持っているトランスフォーム
	private Transform[] m_tLeftHandTrans	= new Transform[2];
	private Transform[] m_tRightHandTrans	= new Transform[2];

	//リソース用
	private static string PREFAB_PATH = "Prefab/Model/gsp_jky_";
	private static string RACE_PATH = "_race";
	private static string EVENT_PATH = "_event";
	/// <summary>
	/// Palette images load from ROOT_PATH + CLUT_PATH, and index textures load from ROOT_PATH +
	/// TGA_PATH.
	/// </summary>
	private static string ROOT_PATH = "character/jockey";
	private static string TGA_PATH = "/tga";
	private static string CLUT_PATH = "/clut";

	/// <summary>
	/// Indexed by the model type from JockeyTable.GET_JD_TYPE; LoadRaceModel and LoadEventModel
	/// accept only 0 to 2, matching these three entries.
	/// </summary>
	private static string[] ModelTypePathArray = {
		"otoko",
		"onna",
		"oyaji",
	};

	/// <summary>
	/// Each table block holds 256 colours; the common table stacks two such blocks and the common
	/// face table stacks three.
	/// </summary>
	private static int PALETTE_SIZE = 256;		//パレットサイズ
	private static int COMMON_PALETTE_SIZE = 2;	//パレットテーブル数
	private static int FACE_PALETTE_SIZE = 3;	//パレットテーブル数
	//各パーツのパレットテーブルサイズ
	private static int CLUT_HELMET_SIZE = 32;			//ヘルメット
	private static int CLUT_HAIR_SIZE = 32;				//髪の毛
	private static int CLUT_BOOTS_SIZE = 32;			//ブーツ
	private static int CLUT_FACE_SIZE = 64;				//顔
	private static int CLUT_PANTS_SIZE = 32;			//パンツ
	private static int CLUT_WHIP_SIZE = 32;				//ムチ
	private static int CLUT_COMMON_COLOR_SIZE = 32;		//共通カラー

	//部位の種類
	public static int PARTS_BODY = 0;
	public static int PARTS_MAX = 1;

	//--アニメーション
	public static byte ANIM_NONE 		= 0;
	public static byte ANIM_BODY 		= 1;
	public static byte ANIM_HEAD   		= 2;
	public static byte ANIM_RHAND 		= 3;
	public static byte ANIM_MAX 		= 4;

	//--マテリアル
	public static int MATERIAL_RACE_FACE		= 0;
	public static int MATERIAL_RACE_BODY		= 1;
	public static int MATERIAL_RACE_MAX			= 2;

	/// <summary>
	/// Material slots on the event model, filled in this order by CreateTexture.
	/// </summary>
	public static int MATERIAL_EVENT_FACE		= 0;
	public static int MATERIAL_EVENT_ARM		= 1;
	public static int MATERIAL_EVENT_BODY		= 2;
	public static int MATERIAL_EVENT_MAX		= 3;

	// パンツタイプ
	public static int PANTS_TYPE_NORMAL		= 0;
	public static int PANTS_TYPE_RAIN		= 1;
	public static int PANTS_TYPE_DIRT		= 2;
	public static int PANTS_TYPE_MAX		= 3;

	//パレットテーブル
	private static Color[] facePaletteTable = null;
	private static Color[] bodyPaletteTable = null;

	//作成フラグ
	private static bool CreateFlag = false;

	//パンツ設定
	private static int	PantsType = PANTS_TYPE_NORMAL;
	//共通色情報
	private static Color[] commonPaletteTable = null;

	/// <summary>
	/// Three 256-entry blocks, one per model type, each holding four 64-colour faces.
	/// </summary>
	private static Color[] commonFacePaletteTable = null;

	//髪の毛
	private static TGAImage HairImage = null;
	//パンツ
	private static TGAImage PantsImage = null;

	/// <summary>
	/// Creates the root object and one animation tracker per ANIM_ value below ANIM_MAX.
	/// </summary>
	public CJockey( GameObject rootObject ){

		CreateRootObject( "CJockey" , rootObject );

		CreateTrackerNum(ANIM_MAX);
	}

	//--パレットテーブルをクリエイトする(1度だけ実行される)
	public static void CreatePaletteTable()
	{
		// Runs only once until DeletePaletteTable is called; arrays and images that already exist
		// are reused rather than reallocated.
		if( !CreateFlag )
		{
			//顔用生成
			if( facePaletteTable == null )
			{
				facePaletteTable = new Color[PALETTE_SIZE];
			}

			//ボディ用生成
			if( bodyPaletteTable == null )
			{
				bodyPaletteTable = new Color[PALETTE_SIZE];
			}

			//共通パレットテーブル生成
			if( commonPaletteTable == null )
			{
				commonPaletteTable = new Color[PALETTE_SIZE * COMMON_PALETTE_SIZE];
			}

			//顔共通パレットテーブル生成
			if( commonFacePaletteTable == null )
			{
				commonFacePaletteTable = new Color[PALETTE_SIZE * FACE_PALETTE_SIZE];
			}

			//髪の毛
			if( HairImage == null )
			{
				HairImage = new TGAImage();
			}

			//パンツ
			if( PantsImage == null )
			{
				PantsImage = new TGAImage();
			}

			TGAImage imageBase;

			string path = string.Empty;
			// One image object is reused for every common and face palette load; after each
			// Initialize, only its ColorTable is copied out.
			imageBase = new TGAImage();

			//共通用
			Color[] ClutData = null;

			//髪の毛
			path = ROOT_PATH + CLUT_PATH + "/jky_hair_clt";
			// The hair and pants images are kept whole, because CreateFacePaletteTable later reads
			// blocks out of their ColorTable.
			HairImage.Initialize(path, false);

			// パンツ
			path = ROOT_PATH + CLUT_PATH + "/jky_pants_clt";
			PantsImage.Initialize(path, false);

			//共通色用
			for(int number = 0; number < COMMON_PALETTE_SIZE; ++number)
			{
				// Files jky_color_01_clt and jky_color_02_clt land at offsets 0 and 256 of the
				// common table.
				path = ROOT_PATH + CLUT_PATH + "/jky_color_0" + (number + 1) + "_clt";
				imageBase.Initialize(path, false);

				//カラーテーブル取得
				ClutData = imageBase.ColorTable;

				System.Array.Copy(ClutData, 0, commonPaletteTable, (number * PALETTE_SIZE), ClutData.Length);
			}

			//顔用色用
			for(int number = 0; number < FACE_PALETTE_SIZE; ++number)
			{
				// Face files are numbered from 0, so jky_face00_clt, 01 and 02 fill offsets 0, 256
				// and 512, one block per model type.
				path = ROOT_PATH + CLUT_PATH + "/jky_face0" + number + "_clt";
				imageBase.Initialize(path, false);

				//カラーテーブル取得
				ClutData = imageBase.ColorTable;

				System.Array.Copy(ClutData, 0, commonFacePaletteTable, (number * PALETTE_SIZE), ClutData.Length);
			}

			// Set only after every load above has finished.
			CreateFlag = true;
		}
	}

	//--パレットテーブルを削除する
	public static void DeletePaletteTable()
	{
		//パンツ
		if( PantsImage != null ){
			// Dropping these references makes the next CreatePaletteTable allocate and reload
			// everything; until then, the Get...PaletteTable calls return null.
			PantsImage = null;
		}

		//髪の毛
		if( HairImage != null ){
			HairImage = null;
		}

		//顔の色
		if( commonFacePaletteTable != null ){
			commonFacePaletteTable = null;
		}

		//共通色
		if( commonPaletteTable != null ){
			commonPaletteTable = null;
		}

		//ボディ
		if( bodyPaletteTable != null ){
			bodyPaletteTable = null;
		}

		//顔用
		if( facePaletteTable != null ){
			facePaletteTable = null;
		}

		//フラグ
		CreateFlag = false;
	}

	//--顔パレットテーブルにセットする
	public static void SetFacePaletteTable( ref int offset, Color[] table, int index, int size )
	{
		//サイズが足りない場合はエラー
		if( facePaletteTable.Length < offset  || facePaletteTable.Length < offset + size)
		{
			// Rejects a block that would run past the table, for example offset 224 with size 64
			// reaching 288, and leaves offset unchanged. On success, offset advances by size, so
			// consecutive calls pack blocks back to back. The source range index*size to
			// index*size+size must also exist in table, or Array.Copy throws.
			Assertion.Assert(false);
			return;
		}

		//パレットテーブルにセット
		System.Array.Copy( table, index * size, facePaletteTable, offset, size);

		//オフセットシフト
		offset = (offset + size);
	}

	//--ボディパレットテーブルにセットする
	public static void SetBodyPaletteTable( ref int offset, Color[] table, int index, int size )
	{
		//サイズが足りない場合はエラー
		if( bodyPaletteTable.Length < offset  || bodyPaletteTable.Length < offset + size)
		{
			// Same bounds rule and offset advance as SetFacePaletteTable, applied to the body
			// table.
			Assertion.Assert(false);
			return;
		}

		//パレットテーブルにセット
		System.Array.Copy( table, index * size, bodyPaletteTable, offset, size);

		//オフセットシフト
		offset = (offset + size);
	}

	//--パンツ設定処理
	public static void SetPantsType( CSendToBelnelin.RaceInitData raceData )
	{
		// Must run before CreateModel, because CreateFacePaletteTable reads PantsType; the value
		// is shared by all jockeys.
		CRaceInitData.RaceData raceInfo = raceData.stRaceInfo;

		// Rain takes precedence over mud: a stormy or rainy race gets rain pants even on muddy
		// ground, and any other case keeps the normal pants.
		PantsType = PANTS_TYPE_NORMAL;

		// ウェザー雨は雨パンツ
		if( raceInfo.eWeather == (uint)CRaceInitData.Weather.STORM || raceInfo.eWeather == (uint)CRaceInitData.Weather.RAINY )
		{
			PantsType = PANTS_TYPE_RAIN;
		}
		// 砂を被っている場合は砂パンツ
		else if( raceInfo.eGroundInfo == (uint)CRaceInitData.GroundInfo.MUDDY )
		{
			PantsType = PANTS_TYPE_DIRT;
		}
	}
	//--顔用パレットテーブル取得
	public static Color[] GetFacePaletteTable()
	{
		// Returns the shared array itself, so a caller's writes affect every jockey.
		return facePaletteTable;
	}

	//--ボディ用パレットテーブル取得
	public static Color[] GetBodyPaletteTable()
	{
		return bodyPaletteTable;
	}

	//--共通パレットテーブル取得
	public static Color[] GetCommonPaletteTable()
	{
		return commonPaletteTable;
	}

	//--共通顔パレットテーブル取得
	public static Color[] GetCommonFacePaletteTable()
	{
		return commonFacePaletteTable;
	}

	// 鞭を持ってる場合はtrueを返す
	public bool HasWhipHandLeft()
	{
		return m_bWhipHandLeft;
	}

	//--リソース読込
	public bool LoadModel( int nJockeyNo )
	{
		//騎手タイプを取得
		int modelType = JockeyTable.GET_JD_TYPE(nJockeyNo);

		//レースモデル読込
		LoadRaceModel(modelType);

		//イベントモデル読込
		LoadEventModel(modelType);

		// Race and event prefabs now sit in resource slots 0 and 1, which CreateModel and the
		// other methods address by those numbers.
		return true;
	}

	/// <summary>
	/// Example: model type 2 yields Prefab/Model/gsp_jky_oyaji_race in slot 0; a type outside 0 to
	/// 2 asserts and registers nothing.
	/// </summary>
	public void LoadRaceModel( int ModelNumber )
	{
		//モデル番号Index
		if( (0 <= ModelNumber) && (ModelNumber <= 2) )
		{
			string modelPath = PREFAB_PATH + ModelTypePathArray[ModelNumber] + RACE_PATH;

			//PREFABを追加
			AddResourcePath(0, modelPath);
		}
		else
		{
			Assertion.Assert(false);
		}
	}

	/// <summary>
	/// Same as LoadRaceModel, but registers the _event prefab in slot 1.
	/// </summary>
	public void LoadEventModel( int ModelNumber )
	{
		//モデル番号Index
		if( (0 <= ModelNumber) && (ModelNumber <= 2) )
		{
			string modelPath = PREFAB_PATH + ModelTypePathArray[ModelNumber] + EVENT_PATH;

			//PREFABを追加
			AddResourcePath(1, modelPath);
		}
		else
		{
			Assertion.Assert(false);
		}
	}

	//--ヘルメットカラー
	private int GetHelmetColor( int maxEntry, int number )
	{
		//枠番とカラーの対応リスト
		int[] helmet_color = {	0, 1, 2, 3, 4, 5, 13, 7 };

		// The frame number is 1-based, so it is shifted down to index the eight-entry map; frame 7
		// maps to common block 13, and every other frame maps to frame minus 1.
		int wakuban = RaceUtil.GetWakuban(maxEntry, number);
		wakuban --;

		if( wakuban < 0 || helmet_color.Length <= wakuban )
		{
			Assertion.Assert(false);
		}

		return helmet_color[wakuban];
	}

	//--顔パレットテーブル生成
	private bool CreateFacePaletteTable( int nHorseNo, int nJockeyNo, int maxEntry, int number)
	{
		// Starts from the colour table of the face/boots index image, then overwrites entries 0 to
		// 223 block by block; entries beyond that keep what the image supplied.
		TGAImage imageBase = new TGAImage();

		string path = string.Empty;
		int offset = 0;
		int colorIdx = 0;

		int ModelType = JockeyTable.GET_JD_TYPE(nJockeyNo);

		//--顔以外のインデックス用
		path = ROOT_PATH + TGA_PATH + "/jky_face_boots_index";
		imageBase.Initialize(path, false);

		//パレットテーブルにコピー
		System.Array.Copy(imageBase.ColorTable, facePaletteTable, imageBase.ColorTable.Length);

		//座標0
		offset = 0;

		//--ヘルメット
		colorIdx = GetHelmetColor(maxEntry, number);
		// Layout from offset 0: helmet 0-31, hair 32-63, boots 64-95, face 96-159, pants 160-191,
		// whip 192-223. The order of these calls fixes where each part's texture indexes must
		// point.
		SetFacePaletteTable(ref offset, commonPaletteTable, colorIdx, CLUT_HELMET_SIZE);

		//--髪の毛
		colorIdx = JockeyTable.GET_JD_HAIR(nJockeyNo);
		SetFacePaletteTable(ref offset, HairImage.ColorTable, colorIdx, CLUT_HAIR_SIZE);

		//--ブーツカラー
		colorIdx = HorseTable.GET_WEAR_COL0(nHorseNo);
		// Boots reuse the common block chosen by the horse's first wear colour.
		SetFacePaletteTable(ref offset, commonPaletteTable, colorIdx, CLUT_BOOTS_SIZE);

		//--顔
		colorIdx = ModelType * 4 + JockeyTable.GET_JD_FACE(nJockeyNo);
		// Each model type owns four faces in its 256-entry block; for example, type 1 with face 2
		// gives index 6, which reads entries 384 to 447.
		SetFacePaletteTable(ref offset, commonFacePaletteTable, colorIdx, CLUT_FACE_SIZE);

		//--パンツ(雨 or 砂 or 通常)
		colorIdx = PantsType;
		// PantsType 0 to 2 selects one of the 32-colour blocks of the pants image.
		SetFacePaletteTable(ref offset, PantsImage.ColorTable, colorIdx, CLUT_PANTS_SIZE);

		//--ムチカラー
		colorIdx = 1;
		// The whip takes block 1 of the same pants image, which is the block the rain pants use.
		SetFacePaletteTable(ref offset, PantsImage.ColorTable, colorIdx, CLUT_WHIP_SIZE);

		return true;
	}

	//--レーステクスチャ名作成
	private string GetRaceTextureName( int nHorseNo )
	{
		//レースの服パターン取得
		int wearType = HorseTable.GET_WEAR_TYPE(nHorseNo);
		// Pads wear types below 100 to three digits: 5 gives /for_race/jky_race_body005_index, and
		// 12 gives jky_race_body012_index.
		string body;

		//レース用装備水玉パターン
		if(wearType < 10)
			body = "/for_race/jky_race_body" + "00" + wearType + "_index";
		else
			body = "/for_race/jky_race_body" + "0" + wearType + "_index";

		return body;
	}

	//--イベント服名作成
	private string GetEventArmTextureName( int nHorseNo )
	{
		//アクセサリータイプ
		int accType = HorseTable.GET_ARM_TYPE(nHorseNo);
		// Pads the arm number to two digits: 3 gives /for_event/jky_arm03_index, and 12 gives
		// jky_arm12_index.
		string body;

		//イベント用装備水玉パターン
		if(accType < 10)
			body = "/for_event/jky_arm0" + accType + "_index";
		else
			body = "/for_event/jky_arm" + accType + "_index";

		return body;
	}

	//--イベントボディテクスチャ名制作
	private string GetEventBodyTextureName( int nHorseNo )
	{
		//レースの服パターン取得
		int wearType = HorseTable.GET_WEAR_TYPE(nHorseNo);
		// Uses the same three-digit padding as the race name, under /for_event/jky_body.
		string body;

		//イベント用装備水玉パターン
		if(wearType < 10)
			body = "/for_event/jky_body" + "00" + wearType + "_index";
		else
			body = "/for_event/jky_body" + "0" + wearType + "_index";

		return body;
	}

	//--ボディパレットテーブル生成
	private bool CreateBodyPaletteTable( int nHorseNo )
	{
		// Seeds the table from the event body index image's colours, then writes eight 32-colour
		// common blocks over entries 0 to 255: four wear colours, then four arm colours. Each
		// colour is a block number that must stay within the 16 blocks of the 512-entry common
		// table.
		TGAImage imageBase = new TGAImage();

		string path = string.Empty;
		int offset = 0;
		int colorIdx = 0;

		//ボディーテクスチャファイル名
		string bodyTexureName = GetEventBodyTextureName(nHorseNo);

		//--ボディ用モデルマテリアルインデックス
		path = ROOT_PATH + TGA_PATH + bodyTexureName;
		imageBase.Initialize(path, false);

		//ボディパレットテーブルにコピー
		System.Array.Copy(imageBase.ColorTable, bodyPaletteTable, imageBase.ColorTable.Length);

		//座標0
		offset = 0;

		//--WEAR_COL0
		colorIdx = HorseTable.GET_WEAR_COL0(nHorseNo);
		// For example, wear colour 3 copies common entries 96 to 127 into entries 0 to 31.
		SetBodyPaletteTable(ref offset, commonPaletteTable, colorIdx, CLUT_COMMON_COLOR_SIZE);

		//--WEAR_COL1
		colorIdx = HorseTable.GET_WEAR_COL1(nHorseNo);
		SetBodyPaletteTable(ref offset, commonPaletteTable, colorIdx, CLUT_COMMON_COLOR_SIZE);

		//--WEAR_COL2
		colorIdx = HorseTable.GET_WEAR_COL2(nHorseNo);
		SetBodyPaletteTable(ref offset, commonPaletteTable, colorIdx, CLUT_COMMON_COLOR_SIZE);

		//--WEAR_COL3
		colorIdx = HorseTable.GET_WEAR_COL3(nHorseNo);
		SetBodyPaletteTable(ref offset, commonPaletteTable, colorIdx, CLUT_COMMON_COLOR_SIZE);

		//--ARM_COL0
		colorIdx = HorseTable.GET_ARM_COL0(nHorseNo);
		SetBodyPaletteTable(ref offset, commonPaletteTable, colorIdx, CLUT_COMMON_COLOR_SIZE);

		//--ARM_COL1
		colorIdx = HorseTable.GET_ARM_COL1(nHorseNo);
		SetBodyPaletteTable(ref offset, commonPaletteTable, colorIdx, CLUT_COMMON_COLOR_SIZE);

		//--ARM_COL2
		colorIdx = HorseTable.GET_ARM_COL2(nHorseNo);
		SetBodyPaletteTable(ref offset, commonPaletteTable, colorIdx, CLUT_COMMON_COLOR_SIZE);

		//--ARM_COL3
		colorIdx = HorseTable.GET_ARM_COL3(nHorseNo);
		SetBodyPaletteTable(ref offset, commonPaletteTable, colorIdx, CLUT_COMMON_COLOR_SIZE);

		return true;
	}

	//--テクスチャクリエイト
	private bool CreateTexture( int nHorseNo )
	{
		string path = string.Empty;
		Texture texture = null;
		ModelObject modelObject = null;

		//レースの服テクスチャファイル名
		string raceBodyTexureName = GetRaceTextureName(nHorseNo);

		//--レース用
		string[] fileNameData = {
			"/jky_face_boots_index",		//顔・ブーツ
			raceBodyTexureName,				//胴体テクスチャ
		};

		// Palettes pair with file names by position: on the race model, material 0 gets the
		// face/boots texture with the face palette, and material 1 gets the race body texture with
		// the body palette.
		Color[][] PaletteTableTbl = {facePaletteTable, bodyPaletteTable};

		TGAImage imageBase = new TGAImage();

		modelObject = GetModelObject(0, PARTS_BODY);

		for(int number = 0; number < fileNameData.Length; ++number)
		{
			path = ROOT_PATH + TGA_PATH + fileNameData[number];
			imageBase.Initialize(path, false);

			// A null texture leaves that material's current texture in place.
			texture = imageBase.CreateTexture(PaletteTableTbl[number]);

			//テクスチャーをセット
			if(texture != null)
			{
				modelObject.SetMainTexture(number, texture);
			}
		}

		//イベント服テクスチャ
		string ArmTexureName = GetEventArmTextureName(nHorseNo);
		//イベントボディテクスチャファイル名
		string eventBodyTexureName = GetEventBodyTextureName(nHorseNo);

		//--イベント用
		string[] fileNameDataEvent = {
			"/jky_face_boots_index",		//顔・ブーツ
			ArmTexureName,					//アクセサリータイプ
			eventBodyTexureName,			//ウェアタイプ
		};

		// On the event model, face/boots uses the face palette, while arm and body both use the
		// body palette, in materials 0, 1 and 2.
		Color[][] PaletteTableTblEvent = {facePaletteTable, bodyPaletteTable, bodyPaletteTable};
		TGAImage imageEvent = new TGAImage();

		// 競争シーン/結果シーンモデル取得
		modelObject = GetModelObject(1, PARTS_BODY);

		for(int number = 0; number < fileNameDataEvent.Length; ++number)
		{
			path = ROOT_PATH + TGA_PATH + fileNameDataEvent[number];
			imageEvent.Initialize(path, false);

			texture = imageEvent.CreateTexture(PaletteTableTblEvent[number]);

			//テクスチャーをセット
			if(texture != null)
			{
				modelObject.SetMainTexture(number, texture);
			}
		}

		return true;
	}

	//-- モデル作成
	public bool CreateModel(int nHorseNo, int nJockeNo, int maxEntry, int number)
	{
		// Nothing else runs unless the base build succeeds. The resource paths from LoadModel, the
		// tables from CreatePaletteTable and PantsType from SetPantsType must already be set. The
		// static face and body tables are rebuilt for this jockey and used by CreateTexture within
		// the same call.
		bool bRet = GetMySelf().CreateModel();
		if (bRet)
		{
			// 手綱を持つトランスフォームを取得しておく
			// マテリアル数分
			for (int type = 0 ; type < 2; type++)
			{
			  ModelObject modelObj = GetModelObject(type, PARTS_BODY);

				// 左
				if (m_tLeftHandTrans[type] == null)
				{
					string[] search	= { "ctrl_l_arm" };
					GameObject findObj = GameObjectUtility.Find(modelObj.gameObject, search[0]);
					if (findObj != null)
						m_tLeftHandTrans[type] = findObj.transform;
				}
				// 右
				if (m_tRightHandTrans[type] == null)
				{
					string[] search	= { "ctrl_r_arm" };
					GameObject findObj = GameObjectUtility.Find(modelObj.gameObject, search[0]);
					if (findObj != null)
						m_tRightHandTrans[type] = findObj.transform;
				}
			}

			//--テクスチャクリエイト
			if(!CreateFacePaletteTable(nHorseNo, nJockeNo, maxEntry, number)){
				Assertion.Assert(false);
			}

			//--ボディテクスチャクリエイト
			if(!CreateBodyPaletteTable(nHorseNo)){
				Assertion.Assert(false);
			}

			//--テクスチャクリエイト
			if(!CreateTexture(nHorseNo)){
				Assertion.Assert(false);
			}
		}
		return bRet;
	}

	//--鞭持ち設定
	public void SetWhipHandLeft(bool bWhipHandLeft)
	{
		// Both model slots must be ModelObjectForJockey, or the casts throw; the stored flag is
		// what HasWhipHandLeft reports.
		m_bWhipHandLeft = bWhipHandLeft;

		//--本体
		ModelObjectForJockey modelObject = (ModelObjectForJockey)GetModelObject(1, PARTS_BODY);
		modelObject.SetVisibleLeftWhip(bWhipHandLeft);


		//--本体
		modelObject = (ModelObjectForJockey)GetModelObject(0, PARTS_BODY);
		modelObject.SetVisibleLeftWhip(bWhipHandLeft);
	}

	//--上下運動
	public void SetHeadDirection( float fDirectionPercent)
	{
		//--モーション該当時間を計算
		if( fDirectionPercent < 0.0f || fDirectionPercent > 1.0f) return;

		//レース・本体のアニメーション時間を設定
		SetCurAniTime(0, ANIM_HEAD, fDirectionPercent);
	}

	//--更新
	public void Update()
	{
		// モデル情報取得
		GetMySelf().Update();
	}

	//--握っている位置
	public void GetLopePosAndRot(int eHandType, ref Vector4 pvHandPos)
	{
		// GetModelType() indexes the two-slot transform cache. A missing transform yields the
		// origin, w is always 0, and the vector is also kept in the matching m_v...LopePos field.
		switch(eHandType)
		{
		case HT_LEFT:
			Vector3 lpos = (m_tLeftHandTrans[GetModelType()] == null) ? Vector3.zero : m_tLeftHandTrans[GetModelType()].position;
			m_vLeftLopePos.Set(lpos.x, lpos.y, lpos.z, 0.0f);
			pvHandPos = m_vLeftLopePos;
			break;
		case HT_RIGHT:
			Vector3 rpos = (m_tRightHandTrans[GetModelType()] == null) ? Vector3.zero : m_tRightHandTrans[GetModelType()].position;
			m_vRightLopePos.Set(rpos.x, rpos.y, rpos.z, 0.0f);
			pvHandPos = m_vRightLopePos;
			break;
		}
	}

	//--アニメーションをストップ
	public void StopAnimation()
	{
		// Stops the base animation first, then the body, head and right-hand tracks of the model
		// returned for PARTS_BODY.
		base.StopAnimation();

		//モデルオブジェクト
		ModelObject modelObject = null;

		// 競争シーン
		modelObject = GetModelObject(PARTS_BODY);
		modelObject.StopModelAnimation((int)ANIM_BODY);
		modelObject.StopModelAnimation((int)ANIM_HEAD);
		modelObject.StopModelAnimation((int)ANIM_RHAND);
	}

}
