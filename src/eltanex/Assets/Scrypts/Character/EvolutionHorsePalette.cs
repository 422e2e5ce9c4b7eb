/*
 * Builds 256-entry color tables for one horse from TGA color-lookup images and applies them to a
 * horse model's materials as palette-indexed textures. Initialize must run before either Apply
 * method. It reads the body color number from HorseTable and fills the shared cloth and number
 * tables through CreateTable. It then builds the body, tail-plus-face and leg tables, and the body
 * step needs the cloth table that CreateTable just loaded. ApplyBodyTexture and ApplyTailTexture
 * then load index images and render them through those tables onto fixed material slots. One
 * instance can serve several horses, because each Initialize overwrites the same arrays in place.
 */
using UnityEngine;

public class EvolutionHorsePalette
{
private const string TEXTURE_ROOT = "character/uma/tga";
private const string EVENT_ROOT = "/gsp_uma_evnt";
private const string EVENT_BASE_ROOT = "/base";
private const string EVENT_TEX_ROOT = "/tex";
private const string CLUT_ROOT = "/clut";
private const string NUMBER_ROOT = "/number";
private const string RACE_ROOT = "/uma_race_body";

    public const int LOPE_LEFT = 0;
	public const int LOPE_RIGHT = 1;
	public const int LOPE_CENTER = 2;
	public const int LOPE_MAX = 3;

	public const int ANIM_NONE = 0;
	public const int ANIM_NECK = 1;
	public const int ANIM_BODY = 2;
	public const int ANIM_TAIL = 3;
	public const int ANIM_MANE = 4;
	public const int ANIM_MAX = 5;	
	
	public const int PARTS_BODY = 0;
	public const int PARTS_TAIL = 1;
	public const int PARTS_MANE = 2;
	public const int PARTS_MAX = 3;
	
	public const int MATERIAL_BODY = 7;
	public const int MATERIAL_FL_LEG = 1;
	public const int MATERIAL_BR_LEG = 2;
	public const int MATERIAL_FR_LEG = 0;
    public const int MATERIAL_BL_LEG = 3;
	public const int MATERIAL_FACE = 4;
    public const int MATERIAL_NUMBER = 5;
    public const int MATERIAL_NAME = 6;
	public const int MATERIAL_MAX = 8;
	
	public const int MATERIAL_RACE_BODY  = 0;
	public const int MATERIAL_RACE_NUMBER = 1;
	public const int MATERIAL_RACE_MAX = 2;
	
	public const int MATERIAL_TAIL = 0;
	public const int MATERIAL_TAIL_MAX = 4;

	private const int MAX_LEG_COLOR = 4;

 	private const int VANTAGE_COLOR_INDEX_OFFSET = 44;
	private const int VANTAGE_PATTERN_COLOR_INDEX_OFFSET = 60;
	
	private const int MAX_JEKKIN_COLOR = 8;
	private const int MAX_FACE_TYPE = 7;
	private const int MAX_NUMBER_TYPE = 18;
	private const int MAX_SADDLE_COLOR = 8;
	
	private static int PALETTE_SIZE = 256;
	private static int CLOTH_PALETTE_SIZE = 32;
	private static int NUMBER_PALETTE_SIZE = 32;
	private static int NAME_PALETTE_SIZE = 32;
	private static int FACE_PALETTE_SIZE = 96;
	private static int BACK_LEG_PALETTE_SIZE = 128;
	
	/// <summary>
	/// Each offset plus its size is 256, so every slice runs to the end of a 256-entry table:
	/// cloth, number and name use 224..255, face uses 160..255, and back legs use 128..255.
	/// </summary>
	private static int CLOTH_PALETTE_OFFSET = 224;
	private static int NUMBER_PALETTE_OFFSET = 224;
    private static int NAME_PALETTE_OFFSET = 224;
	private static int FACE_PALETTE_OFFSET = 160;
	private static int BACK_LEG_OFFSET = 128;

	/// <summary>
	/// The rc tables come from the clut folder directly under TEXTURE_ROOT, and the ev tables from
	/// the event clut number folder; only the ev tables feed the textures built here.
	/// </summary>
	private UnityEngine.Color[] rcClothPaletteTable;
	private UnityEngine.Color[] rcNumberPaletteTable;
    
	private UnityEngine.Color[] evClothPaletteTable;
	private UnityEngine.Color[] evNumberPaletteTable;
    
	private UnityEngine.Color[] bodyPaletteTable;
	private UnityEngine.Color[] tailPaletteTable;
	private UnityEngine.Color[] leftLegPaletteTable;
	private UnityEngine.Color[] rightLegPaletteTable;

	/// <summary>
	/// Divided by 4 it picks one of the four folder names and the digit in file names; modulo 4
	/// gives the pattern suffix. For example, 9 gives folder index 2 and pattern 1. Values from 16
	/// up index past the four-entry folder arrays.
	/// </summary>
	private int bodyColorNumber;
	/// <summary>
	/// Selects which 32-entry block of evNumberPaletteTable goes into the number and name palettes,
	/// starting at saddleClothNumber * 32. The block fits in the 256-entry table only for values
	/// 0..7.
	/// </summary>
	public int saddleClothNumber;

	public void Initialize(int umaID, int umaban)
	{
		bodyColorNumber = HorseTable.GET_UMA_COL(umaID);
		
		// Must run before CreateBodyPaletteTable, which copies its cloth slice from
		// evClothPaletteTable.
		CreateTable();

		if (!CreateBodyPaletteTable())
		{
			Debug.LogWarning("failture creating");
		}

		int faceType = HorseTable.GET_RYUSEI(umaID);
		// The face colors are merged into tailPaletteTable, which ApplyBodyTexture later uses for
		// the face material.
		if (!CreateHairPaletteTable(faceType))
		{
			Assertion.Assert( false );
		}

		int vanType = HorseTable.GET_VNT_TYPE(umaID);
		if (!CreateLegPaletteTable(vanType, umaban))
		{
			Assertion.Assert( false );
		}
  	}

    /// <summary>
    /// The body, leg and face images are rendered with alpha through the tables built by
    /// Initialize. The number and name images keep their own colors except for entries 224..255,
    /// which are replaced with the saddle-cloth block.
    /// </summary>
    public void ApplyBodyTexture(GameObject horseObject, int faceNumber, int number)
    {
        if (horseObject == null)
        {
            UnityEngine.Debug.LogWarning("horseObject is null");
            return;
        }
        
        string[] prefab = new string[4]
                    {
            "/kage",
            "/kurige",
            "/aoge",
            "/asige",
        };
        
        UnityEngine.Color[] pallet = null;
        
        string texPath = TEXTURE_ROOT + EVENT_ROOT + EVENT_TEX_ROOT;
        string paletName = string.Empty;
        int offset = 0;
        Texture tex = null;
        TGAImage tgaImage = new TGAImage();

        GameObject localHorseObj = horseObject;
        // For example, bodyColorNumber 6 gives 1, so the body path becomes
        // ".../kurige/body/uma_body1".
        int colorindex = bodyColorNumber / 4;

        paletName = texPath + prefab[colorindex] + "/body/uma_body" + colorindex;
        BindTexture(localHorseObj, paletName, bodyPaletteTable, MATERIAL_BODY);

        // Leg images whose file name ends in 0 use leftLegPaletteTable, and those ending in 1 use
        // rightLegPaletteTable.
        paletName = texPath + prefab[colorindex] + "/fleg/uma_fleg0" + colorindex;
        BindTexture(localHorseObj, paletName, leftLegPaletteTable, MATERIAL_FL_LEG);

        paletName = texPath + prefab[colorindex] + "/bleg/uma_bleg1" + colorindex;
        BindTexture(localHorseObj, paletName, rightLegPaletteTable, MATERIAL_BR_LEG);

        paletName = texPath + prefab[colorindex] + "/fleg/uma_fleg1" + colorindex;
        BindTexture(localHorseObj, paletName, rightLegPaletteTable, MATERIAL_FR_LEG);

        paletName = texPath + prefab[colorindex] + "/bleg/uma_bleg0" + colorindex;
        BindTexture(localHorseObj, paletName, leftLegPaletteTable, MATERIAL_BL_LEG);
        
        // Color index 3 adds a "_0" suffix. Color index 3 with face 2 gives "uma_face32_0", while
        // color index 1 with face 2 gives "uma_face12".
        if (colorindex == 3)
        {
            paletName = texPath + prefab[colorindex] + "/face/uma_face" + colorindex + faceNumber + "_0";
        }
        else
        {
            paletName = texPath + prefab[colorindex] + "/face/uma_face" + colorindex + faceNumber;
        }
        
        // The face uses the tail table because CreateHairPaletteTable wrote the face colors into
        // its entries 160..255.
        BindTexture(localHorseObj, paletName, tailPaletteTable, MATERIAL_FACE);
        
        // Numbers below 10 are zero-padded, so 7 gives "uma_number07" and 12 gives "uma_number12".
        if (number < 10)
        {
            paletName = texPath + "/number/uma_number0" + number;
        }
        else
        {
            paletName = texPath + "/number/uma_number" + number;
        }

        tgaImage.Initialize(paletName,false);
        pallet = tgaImage.ColorTable;
        offset = NUMBER_PALETTE_OFFSET;
        // Overwrites entries 224..255 of the image's color table. For example, saddleClothNumber 2
        // copies evNumberPaletteTable entries 64..95. If the image's table has fewer than 256
        // entries, SetPaletteTable asserts and leaves the colors unchanged.
        SetPaletteTable(ref pallet, ref offset, evNumberPaletteTable, saddleClothNumber, NUMBER_PALETTE_SIZE);

        tex = tgaImage.CreateTexture(pallet);

        if (tex != null)
        {
            localHorseObj.renderer.materials[MATERIAL_NUMBER].mainTexture = tex;
        }

        paletName = TEXTURE_ROOT + EVENT_ROOT + EVENT_BASE_ROOT + "/uma_name";

        tgaImage.Initialize(paletName, false);
        pallet = tgaImage.ColorTable;
        offset = NAME_PALETTE_OFFSET;
        // Uses the same saddle-cloth block as the number, so the name and number textures share
        // those colors.
        SetPaletteTable(ref pallet, ref offset, evNumberPaletteTable, saddleClothNumber, NAME_PALETTE_SIZE);

        tex = tgaImage.CreateTexture(pallet);

        if (tex != null)
        {
            localHorseObj.renderer.materials[MATERIAL_NAME].mainTexture = tex;
        }
    }

    /// <summary>
    /// Renders the base tail image with alpha through tailPaletteTable. The low entries of that
    /// table hold tail colors and entries 160..255 hold face colors.
    /// </summary>
    public void ApplyTailTexture(GameObject horseObject)
    {

        if (horseObject == null)
        {
            UnityEngine.Debug.LogWarning("horseObject is null");
            return;
        }

        string textureName = TEXTURE_ROOT + EVENT_ROOT + EVENT_BASE_ROOT + "/uma_tail";

        GameObject localHorseObj = horseObject;

        BindTextureWithAlpha(localHorseObj, textureName, tailPaletteTable, MATERIAL_TAIL);
    }

    /// <summary>
    /// Tables are allocated only when null, so repeated calls reuse the same arrays. The four clut
    /// images are reloaded on every call. Array.Copy copies the image's full color count, so more
    /// than 256 colors throws, and fewer leaves the remaining entries from earlier contents.
    /// </summary>
    protected void CreateTable()
    {
        if (rcClothPaletteTable == null)
        {
            rcClothPaletteTable = new UnityEngine.Color[PALETTE_SIZE];
        }

        if (rcNumberPaletteTable == null)
        {
            rcNumberPaletteTable = new UnityEngine.Color[PALETTE_SIZE];
        }

        if (evClothPaletteTable == null)
        {
            evClothPaletteTable = new UnityEngine.Color[PALETTE_SIZE];
        }

        if (evNumberPaletteTable == null)
        {
            evNumberPaletteTable = new UnityEngine.Color[PALETTE_SIZE];
        }

        if (bodyPaletteTable == null)
        {
            bodyPaletteTable = new UnityEngine.Color[PALETTE_SIZE];
        }

        if (tailPaletteTable == null)
        {
            tailPaletteTable = new UnityEngine.Color[PALETTE_SIZE];
        }

        if (leftLegPaletteTable == null)
        {
            leftLegPaletteTable = new UnityEngine.Color[PALETTE_SIZE];
        }

        if (rightLegPaletteTable == null)
        {
            rightLegPaletteTable = new UnityEngine.Color[PALETTE_SIZE];
        }

        TGAImage tgaImage = new TGAImage();
        string filePath = string.Empty;

        filePath = TEXTURE_ROOT + CLUT_ROOT + "/uma_nuno_color";
        tgaImage.Initialize(filePath,false);

        System.Array.Copy(tgaImage.ColorTable, rcClothPaletteTable, tgaImage.ColorTable.Length);

        filePath = TEXTURE_ROOT + CLUT_ROOT + "/uma_number";
        tgaImage.Initialize(filePath,false);

        System.Array.Copy(tgaImage.ColorTable, rcNumberPaletteTable, tgaImage.ColorTable.Length);

        filePath = TEXTURE_ROOT + EVENT_ROOT + CLUT_ROOT + NUMBER_ROOT + "/uma_nuno_color";
        tgaImage.Initialize(filePath, false);

        System.Array.Copy(tgaImage.ColorTable, evClothPaletteTable, tgaImage.ColorTable.Length);

        filePath = TEXTURE_ROOT + EVENT_ROOT + CLUT_ROOT + NUMBER_ROOT + "/uma_number";
        tgaImage.Initialize(filePath, false);

        System.Array.Copy(tgaImage.ColorTable, evNumberPaletteTable, tgaImage.ColorTable.Length);
    }

    /// <summary>
    /// Copies size entries, starting at index * size in sourceTable, into destTable at offset, then
    /// advances offset so that consecutive calls fill consecutive slices. For example, offset 224,
    /// size 32 and index 1 copy source entries 32..63 into 224..255 and leave offset at 256. If the
    /// slice would pass the end of destTable, it asserts and returns without copying. The source
    /// range is not checked here.
    /// </summary>
    public void SetPaletteTable(ref UnityEngine.Color[] destTable, ref int offset, UnityEngine.Color[] sourceTable, int index, int size)
    {
        if (destTable.Length < offset || destTable.Length < (offset + size))
        {
            Assertion.Assert(false);
            return;
        }

        System.Array.Copy(sourceTable, (index * size), destTable, offset, size);

        offset += size;
    }

	private bool CreateBodyPaletteTable()
	{
		string[] prefab = new string[4]
					{
			"/kage",
			"/kurige",
			"/aoge",
			"/asige",
		};
		
		TGAImage tgaImage = new TGAImage();

		int col = bodyColorNumber / 4;
		int pat = bodyColorNumber % 4;

		string filePath =  string.Empty;

        // For example, bodyColorNumber 5 (folder 1, pattern 1) loads
        // ".../clut/kurige/body/uma_body1_1".
        filePath = "character/uma/tga/gsp_uma_evnt/clut" + prefab[col] + "/body/uma_body" + col + "_" + pat;
		tgaImage.Initialize( filePath,false );
		
		System.Array.Copy(tgaImage.ColorTable, bodyPaletteTable, tgaImage.ColorTable.Length);
		
		// Replaces entries 224..255 with the event cloth colors, so this must follow CreateTable.
		System.Array.Copy(evClothPaletteTable, CLOTH_PALETTE_OFFSET, bodyPaletteTable, CLOTH_PALETTE_OFFSET, CLOTH_PALETTE_SIZE);
		
		return true;
	}

	private bool CreateHairPaletteTable(int faceNumber)
	{
		string[] prefab = new string[4]
					{
			"/kage",
			"/kurige",
			"/aoge",
			"/asige",
		};
		
		TGAImage tgaImage = new TGAImage();

		int col = bodyColorNumber / 4;
		int pat = bodyColorNumber % 4;
		
		string filePath =  string.Empty ;
 
        // The tail clut fills the whole table first, and the face slice is then written over its
        // upper part.
        filePath = "character/uma/tga/gsp_uma_evnt/clut" + prefab[col] + "/hairs/uma_tail" + col + "_" + pat;
		tgaImage.Initialize( filePath,false );
		
		System.Array.Copy(tgaImage.ColorTable, tailPaletteTable, tgaImage.ColorTable.Length);
		
        // For example, folder 2, face 3 and pattern 0 give "uma_face23_0".
        filePath = "character/uma/tga/gsp_uma_evnt/clut" + prefab[col] + "/face/uma_face" + col + faceNumber + "_" + pat;
		tgaImage.Initialize( filePath,false );
		 
		UnityEngine.Color[] tempPalette = new UnityEngine.Color[FACE_PALETTE_SIZE];
		int offset = FACE_PALETTE_OFFSET;

		// Takes face clut entries 160..255 into a 96-entry buffer. SetPaletteTable then places
		// that buffer, as block index 0, back at offset 160 of the tail table. The face image's
		// table must have at least 256 entries.
		System.Array.Copy(tgaImage.ColorTable, FACE_PALETTE_OFFSET, tempPalette, 0, FACE_PALETTE_SIZE);
		SetPaletteTable(ref tailPaletteTable, ref offset, tempPalette, 0, FACE_PALETTE_SIZE);
		
		return true;
	}

	/// <summary>
	/// Each leg table gets a full front-leg clut, and then entries 128..255 are replaced by the
	/// back-leg clut. ApplyBodyTexture relies on that split when it uses one table for a front and
	/// a back leg material.
	/// </summary>
	private bool CreateLegPaletteTable(int vntNumber, int number)
	{
		TGAImage tgaImage = new TGAImage();
		string filePath = string.Empty;
		
		int col = bodyColorNumber / 4;
		int pat = bodyColorNumber % 4;
		string[] filename = new string[]{"/kage","/kurige","/aoge","/asige"};
 
        // The variant number follows the pattern digit. For example, folder 0, pattern 2 and
        // variant 1 give "uma_fleg00_21".
        filePath = "character/uma/tga/gsp_uma_evnt/clut" + filename[col] + "/fleg/uma_fleg0" + col + "_" + pat + vntNumber;
		tgaImage.Initialize( filePath,false );
		 
		System.Array.Copy(tgaImage.ColorTable, leftLegPaletteTable, tgaImage.ColorTable.Length);
		
        filePath = "character/uma/tga/gsp_uma_evnt/clut" + filename[col] + "/bleg/uma_bleg0" + col + "_" + pat + vntNumber;
		tgaImage.Initialize( filePath,false );
		
		System.Array.Copy(tgaImage.ColorTable, BACK_LEG_OFFSET, leftLegPaletteTable, BACK_LEG_OFFSET, BACK_LEG_PALETTE_SIZE);
		
        filePath = "character/uma/tga/gsp_uma_evnt/clut" + filename[col] + "/fleg/uma_fleg0" + col + "_" + pat + vntNumber;
		tgaImage.Initialize( filePath,false );
		
		System.Array.Copy(tgaImage.ColorTable, rightLegPaletteTable, tgaImage.ColorTable.Length);
		
        filePath = "character/uma/tga/gsp_uma_evnt/clut" + filename[col] + "/bleg/uma_bleg0" + col + "_" + pat + vntNumber;
		tgaImage.Initialize( filePath,false );
		
		System.Array.Copy(tgaImage.ColorTable, BACK_LEG_OFFSET, rightLegPaletteTable, BACK_LEG_OFFSET, BACK_LEG_PALETTE_SIZE);
		
		return true;
	}

	public ModelObject GetModelObject(int nPartIndex)
	{
		return null;
    }

  	/// <summary>
  	/// Loads a finished Texture through ResourceLoader with no palette step. It asserts when the
  	/// name is empty, the load yields null or the model is null.
  	/// </summary>
  	public void BindTexture(GameObject model, string textureName, int materialNo)
  	{
  		Texture tex = null;
  		
  		if( !string.IsNullOrEmpty(textureName) )
  		{
			tex = (Texture) ResourceLoader.Load(textureName);
		}		
		
  		if( tex != null && model != null )
  		{
  			model.renderer.materials[materialNo].mainTexture = tex;
  		}else{
  			Assertion.Assert( false );
		}
  	}

	/// <summary>
	/// Builds the texture from one TGA's pixel indices and a second TGA's color table, so the
	/// palette file alone decides the colors.
	/// </summary>
	public void BindTexture(GameObject model, string imageName,  string paletteName, int materialNo)
  	{
		TGAImage	image		= null;
		TGAImage	palette	= null;
  		
  		if( !string.IsNullOrEmpty(imageName) )
  		{
			image = new TGAImage() ;
			image.Initialize(imageName, false);
		}
		
		if( !string.IsNullOrEmpty(paletteName) )
		{
			palette = new TGAImage() ;
			palette.Initialize( paletteName ,false);
		}
		
  		if( image != null && palette != null && model != null )
  		{
  			Texture tex = image.CreateTexture(palette.ColorTable);
  			
  			model.renderer.materials[materialNo].mainTexture = tex;
  		}else{
  			Assertion.Assert( false );
		}
	}

	/// <summary>
	/// Same as the two-file BindTexture, but built with CreateTextureWithAlpha.
	/// </summary>
	public void BindTextureWithAlpha(GameObject model, string imageName,  string paletteName, int materialNo)
  	{
		TGAImage 	image		= null;
		TGAImage	palette		= null;
  		
  		if( !string.IsNullOrEmpty(imageName) )
  		{
			image = new TGAImage() ;
			image.Initialize( imageName,false );
		}
		
		if( !string.IsNullOrEmpty(paletteName) )
		{
			palette = new TGAImage() ;
			palette.Initialize( paletteName, false );
		}
		
  		if( image != null && palette != null && model != null )
  		{
  			Texture tex = image.CreateTextureWithAlpha(palette.ColorTable);
  			model.renderer.materials[materialNo].mainTexture = tex;
  		}else{
  			Assertion.Assert( false );
		}
	}
	
	/// <summary>
	/// Renders through CreateTextureWithAlpha, so it differs from the Color[] overload of
	/// BindTextureWithAlpha only in that a failure logs nothing.
	/// </summary>
	public void BindTexture(GameObject model, string texturePath, Color[] table, int materialNo)
	{
		TGAImage image = null;
		if( !string.IsNullOrEmpty(texturePath) )
		{
			image = new TGAImage();
			image.Initialize(texturePath,false);
		}
		
		if( image != null && null != model)
		{
			Texture tex = image.CreateTextureWithAlpha(table);
			model.renderer.materials[materialNo].mainTexture = tex;
		}
		else
		{
			Assertion.Assert(false);
		}
	}
	
	/// <summary>
	/// On failure it logs the image name, and a note if the model is null, before asserting.
	/// </summary>
	public void BindTextureWithAlpha(GameObject model, string imageName,  Color[] table, int materialNo)
  	{
		TGAImage image = null;
		
		if (!string.IsNullOrEmpty(imageName))
		{
			image = new TGAImage();
			image.Initialize(imageName, false);
		}
		
		if (image != null && model != null)
  		{
  			Texture tex = image.CreateTextureWithAlpha(table);
  			model.renderer.materials[materialNo].mainTexture = tex;
		}
		else
		{
			if (model == null)
			{
				Debug.Log("model is null");
			}
			Debug.Log("imagename:" + imageName);
  			Assertion.Assert( false );
		}
	}
}
