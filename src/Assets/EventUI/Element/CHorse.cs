/*
 * Builds a horse character with two model variants, race and event. Each variant is instantiated
 * from its own prefab under one root object, and only the parts of the current model type stay
 * visible. Textures are recolored through palettes. Shared static tables are loaded once by
 * CreatePaletteTable, and CreateModel(umaID, umaban) fills per-horse body, hair and leg tables
 * from the horse's body color before binding the race and event textures. CreateModel(int,int)
 * also reserves accessories and hangs a rein anchor off each variant's face bone. Update then lays
 * out three reins around that anchor and passes the face bone pose to the accessories.
 * CreatePaletteTable must run before CreateModel(int,int), because it allocates every table that
 * the texture builders copy into or from.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CHorse : CBaseObject
{
	/// <summary>
	/// Local aliases for the base class model slots; RACE and EVENT index modelRootObj and the
	/// per-slot resource and model lists, and MODEL_MAX bounds the slot loops in CreateModel and
	/// SetModelType.
	/// </summary>
	private const int RACE = MODEL_SLOT_RACE, EVENT = MODEL_SLOT_EVENT, MODEL_MAX = MODEL_SLOT_MAX;	//モデルの種類
		/// <summary>
		/// The root object must exist before GetMyObject is handed to the accessory manager and the
		/// reins, so resource paths and the root come first.
		/// </summary>
		public CHorse(GameObject rootObject)
	{
		// リソースパスを追加
		
		AddResourcePath(RACE, "Prefab/Model/uma_race");		//レース用
		// Each slot gets one prefab path, so CreateModel instantiates exactly one prefab per slot.
		AddResourcePath(EVENT, "Prefab/Model/uma_event");	//イベント用
		
		//
		// ルートオブジェクト生成
		
		CreateRootObject("CHorse", rootObject);
		//
		if (m_AccessoryMgr == null) {
			m_AccessoryMgr = new CAccessoryManager (GetMyObject());	
		}

		CreateTrackerNum(4);
		// One material is loaded once and shared by all three reins.
		Material ReinMat = ResourceLoader.Load ("Material/ReinMaterial") as Material;
		m_Lope[LOPE_LEFT] = new CRein (GetMyObject (), ReinMat);
		m_Lope[LOPE_RIGHT] = new CRein (GetMyObject (), ReinMat);
		m_Lope[LOPE_CENTER] = new CRein (GetMyObject (), ReinMat);
	}	
	//===========================================================================
	//Public
	//===========================================================================
	public const int        LOPE_LEFT = 0;		//左手
	public const int        LOPE_RIGHT = 1;		//右手
	/// <summary>
	/// The centre rein is drawn between the left and right hand positions instead of from a hand to
	/// the rein anchor.
	/// </summary>
	public const int        LOPE_CENTER = 2;	//両手
	public const int        LOPE_MAX = 3;		//手の数
	public const int        ANIM_NONE      = 0;
	public const int        ANIM_NECK      = 1;
	public const int        ANIM_BODY      = 2;
	public const int        ANIM_TAIL      = 3;
	public const int		ANIM_MAX = 		 4;
	public const int        ANIM_MANE      = 0;
	
	public const int        PARTS_BODY     = 0;
	public const int        PARTS_TAIL     = 1;
	public const int		PARTS_MANE = 		2;
	public const int        PARTS_MAX      = 3;
	
	/// <summary>
	/// Material slot indices on the event body model; MATERIAL_RACE_* are the slots on the race
	/// body model.
	/// </summary>
	public const int        MATERIAL_BODY  = 0;
	public const int        MATERIAL_FL_LEG = 1;	//前足左
	public const int        MATERIAL_BR_LEG = 2;	//後足右
	public const int        MATERIAL_FR_LEG = 3;	//前足右
	public const int        MATERIAL_BL_LEG = 4;	//後足左
	public const int        MATERIAL_FACE  = 5;
	public const int        MATERIAL_NUMBER = 6;
	public const int        MATERIAL_NAME = 7;
	public const int        MATERIAL_MAX = 8;
	
	public const int        MATERIAL_RACE_BODY  = 0;
	public const int        MATERIAL_RACE_NUMBER = 1;
	public const int        MATERIAL_RACE_MAX = 2;
	
	public const int        MATERIAL_TAIL  = 0;
	public const int        MATERIAL_TAIL_MAX = 1;
	public const int        MATERIAL_MANE  = 0;
	public const int        MATERIAL_MANE_MAX = 1;	

	private const string	TEXTURE_ROOT = "character/uma/tga";
	private const string	EVENT_ROOT = "/gsp_uma_evnt";
	private const string	EVENT_BASE_ROOT = "/base";
	private const string	EVENT_TEX_ROOT = "/tex";
	private const string	CLUT_ROOT = "/clut";
	private const string	NUMBER_ROOT = "/number";
	private const string	RACE_ROOT = "/uma_race_body";
	private const int       MAX_LEG_COLOR = 4;
	private const int 		VANTAGE_COLOR_INDEX_OFFSET = 44;
	private const int 		VANTAGE_PATTERN_COLOR_INDEX_OFFSET = 60;
	private const int       MAX_JEKKIN_COLOR = 8;
	private const int       MAX_FACE_TYPE = 7;
	private const int       MAX_NUMBER_TYPE = 18;
	private const int 		MAX_SADDLE_COLOR = 8;
	
	private CAccessoryManager m_AccessoryMgr;
	private Transform[] 	BoneFaceTrans;
	private Transform[] 	BoneReinTrans;
	
	private bool			m_LopeActive;
	private CRein[] 		m_Lope = new CRein[LOPE_MAX];
	private Vector4[]		m_vLopeHandPos = new Vector4[LOPE_MAX];
	private bool[]			m_bLopeCalcuPhysics = new bool[LOPE_MAX];
	/// <summary>
	/// One instantiated prefab root per model slot, each parented under this horse's root object.
	/// </summary>
	private GameObject[]	modelRootObj = new GameObject[2];
	
	//パレットサイズ
	private static int PALETTE_SIZE = 0x0100;
	private static int CLOTH_PALETTE_SIZE = 0x20;
	private static int NUMBER_PALETTE_SIZE = 0x20;
	private static int NAME_PALETTE_SIZE = 0x20;
	private static int FACE_PALETTE_SIZE = 0x60;
	private static int BACK_LEG_PALETTE_SIZE = 0x80;
	/// <summary>
	/// Each sub-palette sits at the top end of a 256-entry table: cloth, number and name take the
	/// last 32 entries (offset 0x100 - 0x20 = 224), face the last 96 (offset 160), back leg the
	/// last 128 (offset 128).
	/// </summary>
	private static int CLOTH_PALETTE_OFFSET = PALETTE_SIZE - CLOTH_PALETTE_SIZE;
	private static int NUMBER_PALETTE_OFFSET = PALETTE_SIZE - NUMBER_PALETTE_SIZE;
	private static int NAME_PALETTE_OFFSET = PALETTE_SIZE - NAME_PALETTE_SIZE;
	private static int FACE_PALETTE_OFFSET = PALETTE_SIZE - FACE_PALETTE_SIZE;
	private static int BACK_LEG_OFFSET = PALETTE_SIZE - BACK_LEG_PALETTE_SIZE;
	//パレットテーブルの作成
	private static Color[] rcClothPaletteTable = null;
	/// <summary>
	/// rc* tables hold race palettes and ev* tables hold event palettes, loaded once. The body,
	/// hair and leg tables are refilled for each horse. All of them are static, so every CHorse
	/// instance shares the same arrays.
	/// </summary>
	private static Color[] rcNumberPaletteTable = null;
	private static Color[] evClothPaletteTable = null;
	private static Color[] evNumberPaletteTable = null;
	private static Color[] bodyPaletteTable = null;
	private static Color[] hairPaletteTable = null;
	private static Color[] leftLegPaletteTable = null;
	private static Color[] rightLegPaletteTable = null;	
	
	//static
	private static bool	CreateFlag = false;
	/// <summary>
	/// Static, and set in CreateModel(int,int). bodyColorNumber / 4 picks one of four color folders
	/// and % 4 picks the sub-variant; for example, 6 gives colIndex 1 (/kurige) and subIndex 2.
	/// Values of 16 or more index past colEvntStr and throw.
	/// </summary>
	private static int bodyColorNumber = 0;
	/// <summary>
	/// Cached index of the face bone within each slot's transform list; -1 means not searched yet.
	/// Being static, the index found for the first horse is reused for every later one.
	/// </summary>
	private static int[]	BoneFaceIndex = {-1,-1};
	private static int[]	BoneNeckIndex = {-1,-1};
	/// <summary>
	/// Selects which block in the shared cloth and number tables is copied into a texture's
	/// palette: block n starts at n * size, so 3 with a 32-entry size reads from entry 96.
	/// </summary>
	public static int saddleClothNumber = 0;
	
	//------------------------------------------------------

	//外部から参照している
	public static void CreatePaletteTable()
	{
		//テーブルの作成
		if(!CreateFlag)
		{
			// CreateFlag makes repeat calls a no-op until DeletePaletteTable clears it. All eight
			// tables are allocated here, but only the four shared ones are loaded; the others are
			// filled per horse. One TGAImage is reused, and each Initialize replaces its
			// ColorTable.
			TGAImage paletteTarga = new TGAImage();
			string paletteFileName = "";
			if(rcClothPaletteTable == null)
			{
				rcClothPaletteTable = new Color[PALETTE_SIZE];
			}
			if(rcNumberPaletteTable == null)
			{
				rcNumberPaletteTable = new Color[PALETTE_SIZE];
			}
			if(evClothPaletteTable == null)
			{
				evClothPaletteTable = new Color[PALETTE_SIZE];
			}
			if(evNumberPaletteTable == null)
			{
				evNumberPaletteTable = new Color[PALETTE_SIZE];
			}
			if(bodyPaletteTable == null)
			{
				bodyPaletteTable = new Color[PALETTE_SIZE];
			}
			if(hairPaletteTable == null)
			{
				hairPaletteTable = new Color[PALETTE_SIZE];
			}
			if(leftLegPaletteTable == null)
			{
				leftLegPaletteTable = new Color[PALETTE_SIZE];
			}
			if(rightLegPaletteTable == null)
			{
				rightLegPaletteTable = new Color[PALETTE_SIZE];
			}
			
			//レース用ネームプレート
			paletteFileName = TEXTURE_ROOT + CLUT_ROOT + "/uma" + "_nuno" + "_color";
	        paletteTarga.Initialize(paletteFileName, false);
	        // Array.Copy copies the whole loaded palette, so a palette longer than the 256-entry
	        // table makes Array.Copy throw.
	        Array.Copy(paletteTarga.ColorTable, rcClothPaletteTable, paletteTarga.ColorTable.Length);
	        
	        //レース用背番号
	        paletteFileName = TEXTURE_ROOT + CLUT_ROOT + "/uma_number";
	        paletteTarga.Initialize(paletteFileName, false);
	        Array.Copy(paletteTarga.ColorTable, rcNumberPaletteTable, paletteTarga.ColorTable.Length);
	        
	        //ネームプレートパレット
	        paletteFileName = TEXTURE_ROOT + EVENT_ROOT + CLUT_ROOT + NUMBER_ROOT + "/uma" + "_nuno" + "_color";
	        paletteTarga.Initialize(paletteFileName, false);
	        Array.Copy(paletteTarga.ColorTable, evClothPaletteTable, paletteTarga.ColorTable.Length);
	        
	        //背番号パレット
	        paletteFileName = TEXTURE_ROOT + EVENT_ROOT + CLUT_ROOT + NUMBER_ROOT + "/uma_number";
	        paletteTarga.Initialize(paletteFileName, false);
	        Array.Copy(paletteTarga.ColorTable, evNumberPaletteTable, paletteTarga.ColorTable.Length);
			CreateFlag = true;
		}
	}
	
	//外部から参照している
	public static void DeletePaletteTable()
	{
		// Drops every table reference and clears CreateFlag so the next CreatePaletteTable
		// reloads. Building textures before that reload would pass null tables to Array.Copy,
		// which throws.
		if(rightLegPaletteTable != null)
		{
			rightLegPaletteTable = null;
		}
		if(leftLegPaletteTable != null)
		{
			leftLegPaletteTable = null;
		}
		if(hairPaletteTable != null)
		{
			hairPaletteTable = null;
		}
		if(bodyPaletteTable != null)
		{
			bodyPaletteTable = null;
		}
		if(rcNumberPaletteTable != null)
		{
			rcNumberPaletteTable = null;
		}
		if(rcClothPaletteTable != null)
		{
			rcClothPaletteTable = null;
		}
		if(evNumberPaletteTable != null)
		{
			evNumberPaletteTable = null;
		}
		if(evClothPaletteTable != null)
		{
			evClothPaletteTable = null;
		}
		CreateFlag = false;
	}
	
	/// <summary>
	/// Copies size entries, starting at index * size in sourceTable, into destTable at offset, then
	/// advances offset so a second call would append after the first. For example, offset 224 with
	/// size 32 on a 256-entry table fits, and offset becomes 256. Only the destination is
	/// bounds-checked: on overflow it asserts and returns without copying, and a source block past
	/// the end makes Array.Copy throw.
	/// </summary>
	public static void SetPaletteTable(ref Color[] destTable,ref int offset, Color[] sourceTable, int index, int size)
	{
		if((destTable.Length < offset) || (destTable.Length < (offset + size)))
		{
			Assertion.Assert(false);
			return;
		}
		Array.Copy(sourceTable,index * size,destTable,offset,size);
		offset += size;
	}
	
	/// <summary>
	/// Releases this horse's models, accessories and bone references before the base teardown.
	/// </summary>
	public void OnDestroy()
	{
		Delete();
		base.OnDestroy();
	}
	
	//==========================================================================
	// Private
	//==========================================================================
	private bool CreateBodyPaletteTable()
	{
		// The body palette is the body clut for the color and sub-variant, with its top 32 entries
		// replaced by the same range of the event cloth palette. That range is always the same
		// one; saddleClothNumber is not applied here.
		int colIndex;
		int subIndex;
		string[] colEvntStr = {"/kage","/kurige","/aoge","/asige"};
		TGAImage paletteTarga = new TGAImage();
		string paletteFileName = "";

		colIndex = bodyColorNumber / 4;
		subIndex = bodyColorNumber % 4;

		paletteFileName = TEXTURE_ROOT + EVENT_ROOT + CLUT_ROOT + colEvntStr[colIndex] + "/body/uma_body" + colIndex + "_" + subIndex;
		paletteTarga.Initialize(paletteFileName,false);
		Array.Copy(paletteTarga.ColorTable,bodyPaletteTable,paletteTarga.ColorTable.Length);
		// Copies entries 224 to 255 of evClothPaletteTable over the same positions, leaving
		// entries 0 to 223 from the body clut.
		Array.Copy(evClothPaletteTable,CLOTH_PALETTE_OFFSET,bodyPaletteTable,CLOTH_PALETTE_OFFSET,CLOTH_PALETTE_SIZE);
		return true;
	}
	
	//faceNumber1-8
	private bool CreateHairPaletteTable(int faceNumber)
	{
		// The hair table starts as the tail clut, and its entries 160 to 255 are then overwritten
		// with the same range of the face clut. This lets the tail and the face share one palette.
		int colIndex;
		int subIndex;
		string[] colEvntStr = {"/kage","/kurige","/aoge","/asige"};
		TGAImage paletteTarga = new TGAImage();
		string paletteFileName = "";
		
		colIndex = bodyColorNumber / 4;
		subIndex = bodyColorNumber % 4;
		
		paletteFileName = TEXTURE_ROOT + EVENT_ROOT + CLUT_ROOT + colEvntStr[colIndex] + "/hairs/uma_tail" + colIndex + "_" + subIndex;
		paletteTarga.Initialize(paletteFileName,false);
		Array.Copy(paletteTarga.ColorTable,hairPaletteTable,paletteTarga.ColorTable.Length);
		
		// faceNumber is appended right after colIndex, so colIndex 1, face 3 and subIndex 2 give
		// "uma_face13_2".
		paletteFileName = TEXTURE_ROOT + EVENT_ROOT + CLUT_ROOT + colEvntStr[colIndex] + "/face/uma_face" + colIndex + faceNumber + "_" + subIndex;
		paletteTarga.Initialize(paletteFileName,false);
		Color[] Buffer = new Color[FACE_PALETTE_SIZE];
		int faceoffset = FACE_PALETTE_OFFSET;
		Array.Copy(paletteTarga.ColorTable,FACE_PALETTE_OFFSET,Buffer,0,FACE_PALETTE_SIZE);
		SetPaletteTable(ref hairPaletteTable, ref faceoffset, Buffer, 0, FACE_PALETTE_SIZE);
		return true;
	}
	
	private bool CreateLegPaletteTable(int vntNumber, int number)
	{
		// Each leg table is the front-leg clut with its upper 128 entries (128 to 255) replaced
		// from the back-leg clut. The right table is built from the same two file names as the
		// left. The variant number is appended after subIndex, so color 6 with variant 1 gives
		// "uma_fleg01_21".
		TGAImage paletteTarga = new TGAImage();
		string paletteFileName = "";
		int colIndex;
		int subIndex;
		string[] colEvntStr = {"/kage","/kurige","/aoge","/asige"};
		colIndex = bodyColorNumber / 4;
		subIndex = bodyColorNumber % 4;

		paletteFileName = TEXTURE_ROOT + EVENT_ROOT + CLUT_ROOT + colEvntStr[colIndex] + 
						  "/fleg/uma_fleg0" + colIndex + "_" + subIndex + vntNumber;
		paletteTarga.Initialize(paletteFileName,false);
		Array.Copy(paletteTarga.ColorTable,leftLegPaletteTable,paletteTarga.ColorTable.Length);
		paletteFileName = TEXTURE_ROOT + EVENT_ROOT + CLUT_ROOT + colEvntStr[colIndex] + 
						  "/bleg/uma_bleg0" + colIndex + "_" + subIndex + vntNumber;
		paletteTarga.Initialize(paletteFileName,false);
		// Only entries 128 to 255 come from the back-leg clut, so the front-leg part in entries 0
		// to 127 is kept.
		Array.Copy(paletteTarga.ColorTable,BACK_LEG_OFFSET,leftLegPaletteTable,BACK_LEG_OFFSET,BACK_LEG_PALETTE_SIZE);

		paletteFileName = TEXTURE_ROOT + EVENT_ROOT + CLUT_ROOT + colEvntStr[colIndex] + 
						  "/fleg/uma_fleg0" + colIndex + "_" + subIndex + vntNumber;
		paletteTarga.Initialize(paletteFileName,false);
		Array.Copy(paletteTarga.ColorTable,rightLegPaletteTable,paletteTarga.ColorTable.Length);
		paletteFileName = TEXTURE_ROOT + EVENT_ROOT + CLUT_ROOT + colEvntStr[colIndex] + 
						  "/bleg/uma_bleg0" + colIndex + "_" + subIndex + vntNumber;
		paletteTarga.Initialize(paletteFileName,false);
		Array.Copy(paletteTarga.ColorTable,BACK_LEG_OFFSET,rightLegPaletteTable,BACK_LEG_OFFSET,BACK_LEG_PALETTE_SIZE);

		
		return true;
	}
	
	//
	//
	private bool CreateRaceTexture(int umaban)
	{
		// The race body texture uses an index palette named through HorseTable, with its top 32
		// entries replaced by the saddleClothNumber block of the race cloth table. The race number
		// texture is built the same way from the race number table. The tail and mane are bound
		// from files, so this method only needs the shared tables and can run before the per-horse
		// tables are built.
		string[] colEvntStr = {"/kage","/kurige","/aoge","/asige"};
		Color[] texturePalette = null;
		int offset = 0;
		string textureFileName = "";
		string paletteFileName = "";
		
		Texture texture2D = null;
		ModelObject modelBody = null;
		int colIndex;
		int subIndex;
		TGAImage paletteTarga = new TGAImage();

		
		colIndex = bodyColorNumber / 4;
		subIndex = bodyColorNumber % 4;
		
		//ボディ
		modelBody = GetModelObject(RACE,PARTS_BODY);
			
		paletteFileName = TEXTURE_ROOT + RACE_ROOT + "/uma_race" + "_" + HorseTable.GetRaceTextureText(bodyColorNumber) + "_index";
		paletteTarga.Initialize(paletteFileName,false);
		texturePalette = paletteTarga.ColorTable;
		
		// Starts at 224, so the cloth block fills entries 224 to 255 of the texture's own palette.
		offset = CLOTH_PALETTE_OFFSET;
	    SetPaletteTable(ref texturePalette,ref offset,rcClothPaletteTable,saddleClothNumber,CLOTH_PALETTE_SIZE);
		texture2D = paletteTarga.CreateTexture(texturePalette);

		if(texture2D != null)
		{
			modelBody.SetMainTexture(MATERIAL_RACE_BODY,texture2D);
		}
		
		//ゼッケン
		modelBody = GetModelObject(RACE,PARTS_BODY);
		//番号+ゼッケンのパレットの作成
		//ゼッケン
		if(umaban < 10)
		{
			// Numbers below 10 are zero-padded to two digits: 7 gives "uma_number07_index" and 12
			// gives "uma_number12_index".
			paletteFileName = TEXTURE_ROOT + NUMBER_ROOT + "/uma_number0"+umaban+"_index";	//race number
		}
		else
		{
			paletteFileName = TEXTURE_ROOT + NUMBER_ROOT + "/uma_number"+umaban+"_index";	//race number
		}
		
		paletteTarga.Initialize(paletteFileName,false);
		texturePalette = paletteTarga.ColorTable;
		offset = NUMBER_PALETTE_OFFSET;
	    SetPaletteTable(ref texturePalette,ref offset,rcNumberPaletteTable,saddleClothNumber,NUMBER_PALETTE_SIZE);
		texture2D = paletteTarga.CreateTexture(texturePalette);
		if(texture2D != null)
		{	
			modelBody.SetMainTexture(MATERIAL_RACE_NUMBER,texture2D);
		}
		
		//尻尾
		textureFileName = TEXTURE_ROOT + EVENT_ROOT + EVENT_BASE_ROOT + "/uma_tail";
		paletteFileName = TEXTURE_ROOT + EVENT_ROOT + CLUT_ROOT + colEvntStr[colIndex] + "/hairs/uma_tail" + colIndex + "_" + subIndex;
		modelBody = GetModelObject(RACE,PARTS_TAIL);
		BindTextureWithAlpha(modelBody,textureFileName,paletteFileName,0);

		//たてがみ
		textureFileName = TEXTURE_ROOT + EVENT_ROOT + EVENT_BASE_ROOT + "/uma_mane";
		modelBody = GetModelObject(RACE,PARTS_MANE);
		BindTextureWithAlpha(modelBody,textureFileName,textureFileName,0);
	
		return true;
	} 
	//Event用のテクスチャー
	private bool CreateEventTexture(int faceNumber,int number)
	{
		// Binds the body, the four legs and the face to separate material slots of the one event
		// body model, using the per-horse tables. Both left legs use leftLegPaletteTable and both
		// right legs use rightLegPaletteTable. The tail takes hairPaletteTable, which also carries
		// the face colors in its upper range.
		string[] colEvntStr = {"/kage", "/kurige", "/aoge", "/asige"};
		Color[] textureclut = null;
		int offset = 0;
		string textureFileName = "";
		string paletteFileName = "";

		//ボディパーツ
		Texture texture2D = null;
		ModelObject modelBody = null;
		int colIndex;
		TGAImage paletteTarga = new TGAImage();
		
		colIndex = bodyColorNumber / 4;
		//ボディ
		modelBody = GetModelObject(EVENT,PARTS_BODY);
		textureFileName = TEXTURE_ROOT + EVENT_ROOT + EVENT_TEX_ROOT + colEvntStr[colIndex] + "/body/uma_body" + colIndex;
		BindTexture(modelBody,textureFileName,bodyPaletteTable,MATERIAL_BODY);
		
		//左前足
		textureFileName = TEXTURE_ROOT + EVENT_ROOT + EVENT_TEX_ROOT + colEvntStr[colIndex] + "/fleg/uma_fleg0" + colIndex;
		BindTexture(modelBody,textureFileName,leftLegPaletteTable,MATERIAL_FL_LEG);
		
		//右後足
		textureFileName = TEXTURE_ROOT + EVENT_ROOT + EVENT_TEX_ROOT + colEvntStr[colIndex] + "/bleg/uma_bleg1" + colIndex;
		BindTexture(modelBody,textureFileName,rightLegPaletteTable,MATERIAL_BR_LEG);

		//右前足
		textureFileName = TEXTURE_ROOT + EVENT_ROOT + EVENT_TEX_ROOT + colEvntStr[colIndex] + "/fleg/uma_fleg1" + colIndex;
		BindTexture(modelBody,textureFileName,rightLegPaletteTable,MATERIAL_FR_LEG);
		
		//左後足
		textureFileName = TEXTURE_ROOT + EVENT_ROOT + EVENT_TEX_ROOT + colEvntStr[colIndex] + "/bleg/uma_bleg0" + colIndex;
		BindTexture(modelBody,textureFileName,leftLegPaletteTable,MATERIAL_BL_LEG);

		//顔パーツ
		if(colIndex == 3)
		{
			// Only color group 3 has a "_0" suffix on the face texture name.
			textureFileName = TEXTURE_ROOT + EVENT_ROOT + EVENT_TEX_ROOT + colEvntStr[colIndex] + "/face/uma_face" + colIndex + faceNumber + "_0";
		}
		else
		{
			textureFileName = TEXTURE_ROOT + EVENT_ROOT + EVENT_TEX_ROOT + colEvntStr[colIndex] + "/face/uma_face" + colIndex + faceNumber;
		}
		BindTexture(modelBody,textureFileName,hairPaletteTable,MATERIAL_FACE);
		
		//番号の作成
		if(number < 10)
		{
			// Same two-digit padding as the race number; the palette's top 32 entries come from
			// the saddleClothNumber block of the event number table.
			paletteFileName = TEXTURE_ROOT + EVENT_ROOT + EVENT_TEX_ROOT + NUMBER_ROOT + "/uma_number0" + number;
		}
		else
		{
			paletteFileName = TEXTURE_ROOT + EVENT_ROOT + EVENT_TEX_ROOT + NUMBER_ROOT + "/uma_number" + number;
		}
		
		paletteTarga.Initialize(paletteFileName,false);
		textureclut = paletteTarga.ColorTable;

	    offset = NUMBER_PALETTE_OFFSET;
	    SetPaletteTable(ref textureclut,ref offset,evNumberPaletteTable,saddleClothNumber,NUMBER_PALETTE_SIZE);
		
		texture2D = paletteTarga.CreateTexture(textureclut);
		
		if(texture2D != null)
		{	
			modelBody.SetMainTexture(MATERIAL_NUMBER,texture2D);
		}
		
		//名前
		paletteFileName = TEXTURE_ROOT + EVENT_ROOT + EVENT_BASE_ROOT + "/uma_name";
		paletteTarga.Initialize(paletteFileName,false);
		textureclut = paletteTarga.ColorTable;

	    offset = NAME_PALETTE_OFFSET;
	    // The name plate also draws from evNumberPaletteTable, using the same block and offset 224
	    // as the number.
	    SetPaletteTable(ref textureclut,ref offset,evNumberPaletteTable,saddleClothNumber,NAME_PALETTE_SIZE);
		
		texture2D = paletteTarga.CreateTexture(textureclut);
		
		if(texture2D != null)
		{	
			modelBody.SetMainTexture(MATERIAL_NAME,texture2D);
		}
		
		//尻尾
		textureFileName = TEXTURE_ROOT + EVENT_ROOT + EVENT_BASE_ROOT + "/uma_tail";
		modelBody = GetModelObject(EVENT,PARTS_TAIL);
		BindTextureWithAlpha(modelBody,textureFileName,hairPaletteTable,0);

		//たてがみ
		textureFileName = TEXTURE_ROOT + EVENT_ROOT + EVENT_BASE_ROOT + "/uma_mane";
		modelBody = GetModelObject(EVENT,PARTS_MANE);
		BindTextureWithAlpha(modelBody,textureFileName,textureFileName,0);
		
		return true;
	}

//===========================================================================
//Public
	public bool CreateModel()
	{
		// For each slot, loads every registered prefab path, instantiates it under the horse root,
		// and appends each registered part that has a ModelObject to that slot's model list. Parts
		// of slots other than the current model type start hidden, and a failed load is logged and
		// skipped. Afterwards the mane of every slot is hidden.
		ModelObject modelConponents = null;
		int m = 0;
		int i = 0;
	    List<ModelObject> BodyObjList = null;
		List<string> ModelPath = null;

		for(m= 0; m < MODEL_MAX; m++)
		{
			BodyObjList = GetModelList(m);
			ModelPath = GetResourcePathList(m);
			
			for(i = 0; i < ModelPath.Count;i++)
			{
				UnityEngine.Object resource = ResourceLoader.Load(ModelPath[i]);
				if(resource == null)//unity用のバインド方法
				{
					Debug.LogError("ResourceLoader.Load(" + ModelPath[i] +") Failed!!");
					continue;
				}
				modelRootObj[m] = UnityEngine.Object.Instantiate(resource) as GameObject;//unity用のバインド方法
				RegistTargetObject partsObj =  modelRootObj[m].GetComponent<RegistTargetObject>();
				modelRootObj[m].transform.parent= GetMyObject().transform;
				for( int j = 0; j < partsObj.GetPartsCount(); j++ )
				{
					modelConponents = partsObj.GetRegistObject(j).GetComponent<ModelObject>();
					if(modelConponents == null)
					{
						continue;
					}	
					if(GetModelType() != m)
					{
						modelConponents.SetVisible(false);
					}
					BodyObjList.Add(modelConponents);
				}
			}
		}
		for( m = 0; m < MODEL_MAX; m++)
		{
			// Hiding the manes runs after both slots are built, so manes of the active slot end up
			// hidden as well.
			modelConponents = GetModelObject(m, PARTS_MANE);
			if(modelConponents != null)
			{
				modelConponents.SetVisible(false);
			}
		}
		return true;
	}
	
	//＜概　要＞指定した馬IDの生成
	//＜引　数＞
	//          umaID
	//＜戻り値＞
	//           true:正常　flase:異常
	public bool CreateModel(int umaID,int umaban)
	{
		//モデルを検索
		bool flag = CreateModel();
		// Step order matters: the race texture needs only the shared tables, while the body, hair
		// and leg tables must be filled before CreateEventTexture reads them. Otherwise the event
		// textures would use the previous horse's colors.
		if(flag)
		{
			bodyColorNumber = HorseTable.GET_UMA_COL(umaID);
			//共有テクスチャーをバインドする
			if(!CreateRaceTexture(umaban))
			{
				Assertion.Assert(false);
			}
			if(!CreateBodyPaletteTable())
			{
				Assertion.Assert(false);
			}
			int ryusei = HorseTable.GET_RYUSEI(umaID);
			if(!CreateHairPaletteTable(ryusei))
			{
				Assertion.Assert(false);
			}
			int umaVnt = HorseTable.GET_VNT_TYPE(umaID);
			if(!CreateLegPaletteTable(umaVnt,umaban))
			{
				Assertion.Assert(false);
			}
			if(!CreateEventTexture(ryusei,umaban))
			{
				Assertion.Assert(false);
			}
			// Each HorseTable flag reserves one accessory kind, and a single CreateAccessories
			// call then builds everything reserved.
			bool isCreateAccessories = false;
			if(HorseTable.GET_SR_FLG(umaID) == 1)	//SR装備
			{
				m_AccessoryMgr.ReserveAccessories(1u, umaID);
				isCreateAccessories = true;
			}
			if(HorseTable.GET_BLNK_FLG(umaID) == 1)	//ブリンカー
			{
				m_AccessoryMgr.ReserveAccessories(2u, umaID);
				isCreateAccessories = true;
			}
			if(HorseTable.GET_MASK_TYPE(umaID) != 0)	//メンコ
			{
				m_AccessoryMgr.ReserveAccessories(0u, umaID);
				isCreateAccessories = true;
			}
			if(isCreateAccessories)
			{
				m_AccessoryMgr.CreateAccessories(umaID);
			}
			
			//
			BoneFaceTrans = new Transform[2];
			BoneReinTrans = new Transform[2];
			
			//手綱固定用ボーン生成
			for(int modelType = 0; modelType < 2; modelType++)
			{
				ModelObject MC = GetModelObject(modelType, 0);
				// Each slot's body part is made visible while its transforms are gathered, so the
				// bone search sees the hierarchy even when that slot is hidden; the earlier active
				// state is then restored.
				bool active = MC.gameObject.activeSelf;
				MC.SetVisible(true);
				Transform [] bones = MC.GetComponentsInChildren<Transform>();
				MC.SetVisible(active);
				// The first search finds "BoneR_face" by name and caches its position in the
				// static index. Later horses reuse that index and assert if the transform there
				// has a different name, which relies on every horse having the same hierarchy
				// order.
				if(BoneFaceIndex[modelType] == -1)
				{
					for(int i = 0; i < bones.Length; i++)
					{
						if(string.IsNullOrEmpty(bones[i].name))
						{
							continue;
						}
						if(bones[i].name.Equals("BoneR_face"))
						{
							BoneFaceTrans[modelType] = bones[i];
							BoneFaceIndex[modelType] = i;
							break;
						}
					}
				}
				else
				{
					if(BoneFaceIndex[modelType] < 0 || 
					   bones.Length <= BoneFaceIndex[modelType] ||
					   !bones[BoneFaceIndex[modelType]].name.Equals("BoneR_face")
					   )
					{
						Assertion.Assert(false);
					}
					BoneFaceTrans[modelType] = bones[BoneFaceIndex[modelType]];
				}
				// The anchor is a child of the face bone, offset in the bone's local space with
				// unit scale and no rotation, so it follows the head.
				if(BoneReinTrans[modelType] == null && BoneFaceTrans[modelType] != null)
				{
					GameObject child = new GameObject("Bone_Rein");
					child.transform.parent = BoneFaceTrans[modelType].transform;
					Vector3 offset = child.transform.localPosition;
					offset.Set(-0.03464556f, -0.008255991f, 0.0f);
					child.transform.localPosition = offset;
					child.transform.localScale = Vector3.one;
					child.transform.localRotation = Quaternion.identity;
					BoneReinTrans[modelType] = child.transform;
				}
			}
		}
		return flag;
	}
	// 手綱の手の位置を更新
	public void SetLopeHandPos(int nLopeIndex, Vector4 vHandPos, bool bCalcPhysics)
	{
		// Stores the hand position and physics flag for one rein; indices outside 0 to 2 throw.
		// Physics is always forced off for the centre rein.
		m_vLopeHandPos[nLopeIndex] = vHandPos;
		m_bLopeCalcuPhysics[nLopeIndex] = bCalcPhysics;
		if(nLopeIndex == LOPE_CENTER)
		{
			// 両手の手綱はカルクを行わないようにする
			m_bLopeCalcuPhysics[nLopeIndex] = false;
		}
	}
	
	//外部から参照されている
	public void Update()
	{
		// Reins are updated only after CreateModel(int,int) has made the anchors. The side reins
		// run from each hand to a point beside the anchor. That point is offset by 0.125 times the
		// cross product of (anchor - hand) with world up, added for the left rein and subtracted
		// for the right. For example, (0,0,2) crossed with up gives (-2,0,0), so the left end
		// moves by -0.25 on x and the right end by +0.25.
		if(BoneReinTrans != null)
		{
			for(int nLopeIndex = 0; nLopeIndex < LOPE_MAX; ++nLopeIndex)
			{
				if(m_Lope[nLopeIndex] == null)
				{
					continue;
				}
				m_Lope[nLopeIndex].SetActive(m_LopeActive);
			}
			if(m_LopeActive)
			{
				Transform bone = BoneReinTrans[GetModelType()];
				for(int nLopeIndex = 0; nLopeIndex < LOPE_MAX; ++nLopeIndex)
				{
					if(nLopeIndex == LOPE_CENTER)
					{
						// 手綱の位置決定
						if(m_Lope[nLopeIndex] != null)
						{
							m_Lope[nLopeIndex].UpdateLope(m_vLopeHandPos[LOPE_LEFT]
							                              , m_vLopeHandPos[LOPE_RIGHT]
							                              , m_bLopeCalcuPhysics[nLopeIndex]);
						}
					}
					else
					{
						// 馬の現在位置から座標を算出
						Vector4 vBonePos = bone.position;
						Vector3 vCross = Vector3.Cross(vBonePos - m_vLopeHandPos[nLopeIndex], Vector3.up);
						Vector4 vCross2 = Vector4.zero;
						vCross2.Set(vCross.x, vCross.y, vCross.z, 0.0f);
						if(nLopeIndex == LOPE_LEFT)
						{
							vBonePos += vCross2 * 0.125f;
						}
						else
						{
							vBonePos -= vCross2 * 0.125f;
						}
						// 手綱の位置決定
						if(m_Lope[nLopeIndex] != null)
						{
							m_Lope[nLopeIndex].UpdateLope(m_vLopeHandPos[nLopeIndex]
							                              , vBonePos
							                              , m_bLopeCalcuPhysics[nLopeIndex]);
						}
					}
				}
			}
		}
		// Accessories follow the face bone of the current model type; this runs only after
		// CreateModel(int,int) has filled BoneFaceTrans.
		if(BoneFaceTrans != null)
		{
			Transform bone = BoneFaceTrans[GetModelType()];
			m_AccessoryMgr.Update(bone.position, bone.rotation);
		}
	}
	
	public void Render()
	{
	}
	
	//外部から参照されている
	public void Delete()
	{
		//モデル破棄
		base.Delete();
		
		// The base models are deleted first. The accessory manager is then torn down and dropped,
		// and the face bone references are cleared so Update skips the accessories.
		if(m_AccessoryMgr != null)
		{
			m_AccessoryMgr.DeleteAccessories();
			m_AccessoryMgr = null;
		}
		//手綱固定用ボーン解除
		if(BoneFaceTrans != null)
		{
			for(int i = 0; i < BoneFaceTrans.Length; i++)
			{
				BoneFaceTrans[i] = null;
			}
			BoneFaceTrans = null;
		}
	}
	
	//アニメーションを止める
	//外部から参照されている
	public void StopAnimation()
	{
		// Stops the neck and body animations on the body part and the tail animation on the tail
		// part.
		base.StopAnimation();
		ModelObject ParentObject = null;
		//体アニメーション
		ParentObject = GetModelObject(PARTS_BODY);
		ParentObject.StopModelAnimation(ANIM_NECK);
		ParentObject.StopModelAnimation(ANIM_BODY);
		//尻尾アニメーション
		ParentObject = GetModelObject(PARTS_TAIL);
		ParentObject.StopModelAnimation(ANIM_TAIL);
	}
	
	//モデルタイプの設定
	public void SetModelType(int type)
	{
		// Switches the base and accessory model type together. Switching may show the parts of the
		// new slot, so all manes are hidden again and the reins are turned off.
		GetMySelf().SetModelType(type);
		m_AccessoryMgr.SetModelType(type);
		//たてがみを非表示にする
		int pType;
		for (pType = 0; pType < MODEL_MAX; pType ++)
		{
			ModelObject ParentObject = GetModelObject(pType, PARTS_MANE);
			if(ParentObject != null)
			{
				ParentObject.SetVisible(false);
			}
		}
		m_LopeActive = false;
	}

	// 馬の角度を取得
	public Quaternion GetHorseRotation()
	{
		// Returns the world rotation of model part 0, or identity when no model object is found.
		ModelObject Obj = GetModelObject(0);
		if(Obj == null)
		{
			return Quaternion.identity;
		}
		return Obj.gameObject.transform.rotation;
	}

};
