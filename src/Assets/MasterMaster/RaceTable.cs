/// <summary>
/// RaceTable.xlsx
/// Race Table.
/// </summary>
public class RaceTable : BaseTable
{
	//! データ クラス.
	public class Element
	{
		/// <summary>
		/// One slot per integer column, so 13 slots, filled by Store in ValueIntKey order. Read it
		/// through GetInt, which checks the index first.
		/// </summary>
		public int[] valueIntArray = new int[(int)ValueIntKey.KEY_MAX];
		/// <summary>
		/// One slot per string column, so 6 slots, filled by Store in ValueStrKey order. A column
		/// missing from the data leaves string.Empty here, because that is the fallback Store
		/// passes.
		/// </summary>
		public string[] valueStrArray = new string[(int)ValueStrKey.KEY_MAX];
		/// <summary>
		/// Column names in exactly the ValueKey order: Store looks up keyArray[a] for each ValueKey
		/// position a. Any column added, removed or reordered must change ValueKey, the matching
		/// int or string enum, and strKeyArray in Store together.
		/// </summary>
		public static string[] keyArray = new string[]
		{
			"DataNo",
			"RaceName",
			"Grade",
			"Course",
			"CourseName",
			"Conditions",
			"RaceCategory",
			"HiddenCategory",
			"MaxRaceNumber",
			"MinRaceNumber",
			"RuleMaxRaceNumber",
			"G1Conte",
			"Season",
			"Snow",
			"Baba",
			"DecorationR",
			"DecorationL",
			"RaceName12",
			"RaceName6",
		};
	};

	// メンバ.
	protected Element[] elements = new Element[0];

	//! RaceTable の静的インスタンス.
	private static RaceTable m_instance;

	/// <summary>
	/// The constructor is private, so GetInstance is the only way to get a table, and that instance
	/// is always loaded on creation.
	/// </summary>
	private RaceTable() {}
	/// <summary>
	/// Store uses this name to find the table node inside the accesser, and ToString prints it as
	/// the header, e.g. "[Race]".
	/// </summary>
	public static string NameTable = "Race";
	//! 格納
	protected override bool Store(DictionaryAccesser accesser)
	{
		// Looks up the node for this table by name. If it is missing, Store returns false and the
		// elements already held stay as they were.
		DataAccesser da = accesser.GetAccesser(NameTable);
		if(da != null)
		{
			// Looks up the record list under the table node. Each child of it becomes one Element,
			// by index.
			DataAccesser daList = da.GetAccesser(BaseTable.NameRecord);
			if(daList != null)
			{
				// The ValueKey positions of the string columns: RaceName 1, CourseName 4,
				// DecorationR 15, DecorationL 16, RaceName12 17, RaceName6 18. They are ascending,
				// so the nth match lands in valueStrArray[n], which lines up with ValueStrKey.
				// Every other position is read as an int.
				int [] strKeyArray = new int[]{ 1, 4, 15, 16, 17, 18 };

				// A list with zero children gives an empty elements array, and Store still returns
				// true. The getters then return their failure values (null or -1) without
				// asserting.
				int recordCount = daList.GetChildCount();
				// The whole array is replaced, not merged, so a reload drops every record from the
				// earlier load.
				this.elements = new Element[recordCount];
				for(int i = 0; i < recordCount; i++)
				{
					Element v = new Element();

					// Two separate cursors walk the int and string arrays while a walks the
					// combined ValueKey order. For example, at a = 5 (Conditions), positions 0, 2
					// and 3 were ints, so intIdx is 3, which is ValueIntKey.Conditions.
					int intIdx = 0;
					int strIdx = 0;
					// Visits all 19 ValueKey positions once. In total 13 go to valueIntArray and 6
					// go to valueStrArray, matching the two KEY_MAX sizes.
					for(int a=0; a < (int)ValueKey.KEY_MAX; a++)
					{
						bool isStr = false;
						// A linear scan of the six string positions is enough to classify a; break
						// stops at the first match.
						for(int b = 0; b < strKeyArray.Length; b++)
						{
							if(a == strKeyArray[b])
							{
								// Reads the string column for record i by name from keyArray.
								// string.Empty is passed as the fallback value.
								v.valueStrArray[strIdx] = daList.GetString(i, Element.keyArray[a], string.Empty);
								strIdx++;
								isStr = true;
								break;
							}
						}
						// Without this continue, a string column would also be read as an int and
						// shift every later int into the wrong slot.
						if(isStr == true)
						{
							continue;
						}

						// Reads the int column for record i. 0 is passed as the fallback, so a
						// missing column reads the same as a stored 0.
						v.valueIntArray[intIdx] = daList.GetInt(i, Element.keyArray[a], 0);
						intIdx++;
					}

					// Each record is stored at its child index, so a record's position in the list
					// is its element number for GetInt and GetString.
					this.elements[i] = v;
				}
				// True means the table and record nodes were both found, even if the list held no
				// records.
				return true;
			}
		}
		// Reached when either node is missing, for example a data file without a "Race" table.
		return false;
	}

	//! デバッグ用: 文字列化
	public override string ToString()
	{
		// Builds a debug dump: a header line, then two lines per record. The first line holds the
		// 13 ints and the second the 6 strings, each comma-separated in enum order.
		string csv = "[" + RaceTable.NameTable + "]\n";
		// With no records, only the header line is returned.
		if(this.elements != null && 0 < this.elements.Length)
		{
			for(int j = 0; j < this.elements.Length; j++)
			{
				Element v = this.elements[j];
				csv += string.Empty;
				for(int i = 0; i < (int)ValueIntKey.KEY_MAX; i++)
				{
					csv += string.Empty + v.valueIntArray[i];
					// Puts a comma only between values, so a line such as "0,3,12,…" has no
					// trailing comma.
					if(i+1 < (int)ValueIntKey.KEY_MAX)
					{
						csv += ",";
					}
				}
				csv += "\n";
				csv += string.Empty;
				for(int i = 0; i < (int)ValueStrKey.KEY_MAX; i++)
				{
					// A null string slot adds nothing, so it shows as an empty field between
					// commas.
					csv += string.Empty + v.valueStrArray[i];
					if(i+1 < (int)ValueStrKey.KEY_MAX)
					{
						csv += ",";
					}
				}
				csv += "\n";
			}
		}
		return csv;
	}
	/// <summary>
	/// Returns the string column arrayNo of record elementNo. Every failure returns null. An empty
	/// table returns null with no assertion, while an out-of-range record or key also triggers
	/// Assertion.Assert(false).
	/// </summary>
	public string GetString(int elementNo, ValueStrKey arrayNo)
	{
		if(this.elements != null && 0 < this.elements.Length)
		{
			// The valid range is 0 to elements.Length - 1. The static helpers cast a uint race ID
			// to int, so a very large uint arrives negative and is caught here.
			if(elementNo < 0 || this.elements.Length <= elementNo)
			{
				Assertion.Assert(false);
				return null;
			}
			// The upper bound is KEY_MAX (6), the size of valueStrArray, so any key from RaceName
			// through RaceName6 passes.
			if(arrayNo < 0 || ValueStrKey.KEY_MAX <= arrayNo)
			{
				Assertion.Assert(false);
				return null;
			}
			return this.elements[elementNo].valueStrArray[(int)arrayNo];
		}
		return null;
	}

	/// <summary>
	/// Same lookup as the overload above, but for the race that GameInformation.GetRaceID names. A
	/// bad key or missing game state returns string.Empty, while an empty table returns null, so
	/// callers may see either.
	/// </summary>
	public string GetString(ValueStrKey arrayNo)
	{
		if(this.elements != null && 0 < this.elements.Length)
		{
			if(arrayNo < 0 || ValueStrKey.KEY_MAX <= arrayNo)
			{
				Assertion.Assert(false);
				return string.Empty;
			}
			int elementNo = 0;

			// Both the CommonObject singleton and its GameInformation must exist before the
			// current race can be found. This overload therefore depends on game state being set
			// up, unlike the indexed one.
			if(SingletonMonoBehaviour<CommonObject>.Instance == null || SingletonMonoBehaviour<CommonObject>.Instance.GameInformation == null)
			{
				Assertion.Assert(false);
				return string.Empty;
			}
			// The race ID is cast to int and used directly as the element index, so it must be the
			// record position Store assigned.
			elementNo = (int)SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.GetRaceID();

			return this.elements[elementNo].valueStrArray[(int)arrayNo];
		}
		return null;
	}
	/// <summary>
	/// Returns the int column arrayNo of record elementNo, or -1 on an empty table, a bad record
	/// index or a bad key. Only the last two also assert.
	/// </summary>
	public int GetInt(int elementNo, ValueIntKey arrayNo)
	{
		if(this.elements != null && 0 < this.elements.Length)
		{
			if(elementNo < 0 || this.elements.Length <= elementNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			// The upper bound is ValueIntKey.KEY_MAX (13), the size of valueIntArray.
			if(arrayNo < 0 || ValueIntKey.KEY_MAX <= arrayNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			return this.elements[elementNo].valueIntArray[(int)arrayNo];
		}
		return -1;
	}
	/// <summary>
	/// Same lookup as the overload above, for the current race from GameInformation.GetRaceID.
	/// Every failure path returns -1, so unlike the string version its failure value is uniform.
	/// </summary>
	public int GetInt(ValueIntKey arrayNo)
	{
		if(this.elements != null && 0 < this.elements.Length)
		{
			if(arrayNo < 0 || ValueIntKey.KEY_MAX <= arrayNo)
			{
				Assertion.Assert(false);
				return -1;
			}
			int elementNo = 0;

			// As in the string overload, this needs CommonObject and its GameInformation to be
			// present. If either is null, the result is -1 with an assertion.
			if(SingletonMonoBehaviour<CommonObject>.Instance == null || SingletonMonoBehaviour<CommonObject>.Instance.GameInformation == null)
			{
				Assertion.Assert(false);
				return -1;
			}
			elementNo = (int)SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.GetRaceID();

			return this.elements[elementNo].valueIntArray[(int)arrayNo];
		}
		return -1;
	}
	// Table が持つデータ数を取得.
	public int GetElementCount()
	{
		// elements starts as an empty array, so this returns 0 before any successful Store. It
		// does not trigger loading, unlike the static GetLength.
		return this.elements.Length;
	}

	/// <summary>
	/// Creates and loads the table on first use and caches it. Every later call returns that same
	/// object until ResetInstance clears it.
	/// </summary>
	public static RaceTable GetInstance()
	{
		if ( RaceTable.m_instance == null )
		{
			RaceTable.m_instance = new RaceTable();
			// Loads from the resource path "Table/Download/Race". The instance is cached before
			// this call, so the same object is returned even if loading found no records.
			RaceTable.m_instance.Load("Table/Download/Race", true);
		}
		return RaceTable.m_instance;
	}

	/// <summary>
	/// Clears the cached table, so the next GetInstance builds and loads a new one. References that
	/// callers already hold still point to the old data.
	/// </summary>
	public static void ResetInstance()
	{
		RaceTable.m_instance = null;
	}

	/// <summary>
	/// The RN_ constants number the races consecutively from 0. These are the race numbers the
	/// table's records are indexed by.
	/// </summary>
	public const int RN_JUNIOR = 0;
	public const int RN_KYOTO_KIMPAI = 1;
	public const int RN_NAKA_KIMPAI = 2;
	public const int RN_SHINZAN_K = 3;
	public const int RN_MANYO = 4;
	public const int RN_GARNET = 5;
	public const int RN_KOBAI = 6;
	public const int RN_KEISEI_HAI = 7;
	public const int RN_YODO_TANKYORI = 8;
	public const int RN_NEW_YEAR = 9;
	public const int RN_NIKKEI_SNSYUN = 10;
	public const int RN_NANOHANA = 11;
	public const int RN_WAKAGOMA = 12;
	public const int RN_HEIAN = 13;
	public const int RN_AJCC = 14;
	public const int RN_KAWASAKI_K = 15;
	public const int RN_VIOLET = 16;
	public const int RN_CROCUS = 17;
	public const int RN_NEGISHI = 18;
	public const int RN_KYOTO_HIMBA = 19;
	public const int RN_TOK_SHIMBUN = 20;
	public const int RN_TCK_JYO = 21;
	public const int RN_ELFIN = 22;
	public const int RN_KYODO_TU_4S = 23;
	public const int RN_SHIRAFUJI = 24;
	public const int RN_SILK_ROAD = 25;
	public const int RN_KOK_DSHOTEN = 26;
	public const int RN_KISARAGI = 27;
	public const int RN_SUBARU = 28;
	public const int RN_DIAMOND = 29;
	public const int RN_HYACINTH = 30;
	public const int RN_QUEEN_C = 31;
	public const int RN_KYOTO_K = 32;
	public const int RN_FEBRUARY = 33;
	public const int RN_EMPRESS_HAI = 34;
	public const int RN_SUMIRE = 35;
	public const int RN_ARLINGTON_C = 36;
	public const int RN_HANKYU_HAI = 37;
	public const int RN_NAKAYAMA_K = 38;
	public const int RN_TULIP = 39;
	public const int RN_YAYOI = 40;
	public const int RN_OCEAN = 41;
	public const int RN_NIGAWA = 42;
	public const int RN_CHUKYO_K = 43;
	public const int RN_NAG_DSHOTEN = 44;
	public const int RN_ANEMONE = 45;
	public const int RN_FILLIES_REV = 46;
	public const int RN_OSAKAJYO = 47;
	public const int RN_NAKA_HIN = 48;
	public const int RN_WAKABA = 49;
	public const int RN_FLOWER_C = 50;
	public const int RN_SPRING_S = 51;
	public const int RN_KOCHI = 52;
	public const int RN_HAN_DSHOTEN = 53;
	public const int RN_DIOLITE_K = 54;
	public const int RN_MAINICHI_HAI = 55;
	public const int RN_MARCH = 56;
	public const int RN_NIKKEI_SHO = 57;
	public const int RN_T_MIYA_KINEN = 58;
	public const int RN_MARGUERITE = 59;
	public const int RN_FUKURYU = 60;
	public const int RN_CORAL = 61;
	public const int RN_DERBY_KYO = 62;
	public const int RN_OSAKA_HAI = 63;
	public const int RN_WASURENAGUSA = 64;
	public const int RN_NZT = 65;
	public const int RN_OKA_SHO = 66;
	public const int RN_FUK_MIMPO_H = 67;
	public const int RN_APRIL = 68;
	public const int RN_OSAKA_HAMBURG = 69;
	public const int RN_BENJAMIN = 70;
	public const int RN_SATSUKI_SHO = 71;
	public const int RN_KEIYO = 72;
	public const int RN_MILERS_C = 73;
	public const int RN_TACHIBANA = 74;
	public const int RN_FLORA = 75;
	public const int RN_AUSTRALIA_T = 76;
	public const int RN_METRO = 77;
	public const int RN_FUKU_HINBA_S = 78;
	public const int RN_ANTARES = 79;
	public const int RN_MARINE_C = 80;
	public const int RN_TANGO = 81;
	public const int RN_SWEETPEA = 82;
	public const int RN_AOBA = 83;
	public const int RN_TANIGAWA = 84;
	public const int RN_HARU_TEN = 85;
	public const int RN_KAKITSUBATA = 86;
	public const int RN_PRINCIPAL = 87;
	public const int RN_KYOTO_SHIMB = 88;
	public const int RN_NHK_MILE = 89;
	public const int RN_SAUDI_RC = 90;
	public const int RN_MIYAKOOJI = 91;
	public const int RN_AOI = 92;
	public const int RN_RITTO = 93;
	public const int RN_NIG_DSHOTEN = 94;
	public const int RN_KEIO_SC = 95;
	public const int RN_SHORYU = 96;
	public const int RN_JPN_OAKS = 97;
	public const int RN_TV_AICHI = 98;
	public const int RN_TOKAI = 99;
	public const int RN_MEGURO_K = 100;
	public const int RN_SHIRAYURI = 101;
	public const int RN_JPN_DERBY = 102;
	public const int RN_KEYAKI = 103;
	public const int RN_KINKO_SHO = 104;
	public const int RN_KASHIWA_K = 105;
	public const int RN_UNICORN = 106;
	public const int RN_AICHI_HAI = 107;
	public const int RN_YASUDA_K = 108;
	public const int RN_FALCON = 109;
	public const int RN_BRILLIANT = 110;
	public const int RN_EPSOM_C = 111;
	public const int RN_KANTO_OAKS = 112;
	public const int RN_BADEN_BADEN = 113;
	public const int RN_ONUMA = 114;
	public const int RN_PROCYON = 115;
	public const int RN_TEIO_SHO = 116;
	public const int RN_FUKUSHIMA_TV = 117;
	public const int RN_TAKARAZUKA = 118;
	public const int RN_DC_SPRINT = 119;
	public const int RN_DC_DISTAF = 120;
	public const int RN_DC_DIRT_SPRINT = 121;
	public const int RN_DC_DISTANCE = 122;
	public const int RN_DC_MILE = 123;
	public const int RN_DC_DIRT = 124;
	public const int RN_DC_CLASSIC = 125;
	public const int RN_RADIO_T = 126;
	public const int RN_YONAGO = 127;
	public const int RN_HAK_SPRINT = 128;
	public const int RN_JPN_DT_DERBY = 129;
	public const int RN_NADA = 130;
	public const int RN_TOMOE = 131;
	public const int RN_MERMAID = 132;
	public const int RN_TANABATA = 133;
	public const int RN_NST_OP = 134;
	public const int RN_MARINE = 135;
	public const int RN_KITAKYUSYU_K = 136;
	public const int RN_SPARKING_LADY = 137;
	public const int RN_MERCURY_C = 138;
	public const int RN_LAVENDER = 139;
	public const int RN_MARY_GOLD = 140;
	public const int RN_HOKURIKU = 141;
	public const int RN_KBC_HAI = 142;
	public const int RN_HAKODATE_K = 143;
	public const int RN_UHB_HAI = 144;
	public const int RN_SEKIYA_K = 145;
	public const int RN_PHOENIX = 146;
	public const int RN_HAK_2S = 147;
	public const int RN_KOK_NIKKEI_OP = 148;
	public const int RN_KANETSU = 149;
	public const int RN_MINAMIHOKKAIDO = 150;
	public const int RN_DAHLIA = 151;
	public const int RN_QUEEN_S = 152;
	public const int RN_KOKURA_K = 153;
	public const int RN_CLUSTER_C = 154;
	public const int RN_B_GOLD_C = 155;
	public const int RN_ASO = 156;
	public const int RN_IBIS_SD = 157;
	public const int RN_SAPPORO_K = 158;
	public const int RN_CLOVER = 159;
	public const int RN_KITAKYUSHU_TANKYORI = 160;
	public const int RN_NIIGATA_K = 161;
	public const int RN_KOK_2S = 162;
	public const int RN_NIG_2S = 163;
	public const int RN_ELM = 164;
	public const int RN_COSMOS = 165;
	public const int RN_SHION = 166;
	public const int RN_SAP_NIKKEI_OP = 167;
	public const int RN_CENTAUR = 168;
	public const int RN_KEISEI_HAI_AH = 169;
	public const int RN_ASAHI_CC = 170;
	public const int RN_NIHON_TV_H = 171;
	public const int RN_CANNA = 172;
	public const int RN_NOJIGIKU = 173;
	public const int RN_ROSE = 174;
	public const int RN_ST_LITE_K = 175;
	public const int RN_DERBY_GP = 176;
	public const int RN_SAKITAMA = 177;
	public const int RN_KOBE_SHIMB = 178;
	public const int RN_ALL_COMERS = 179;
	public const int RN_QUEEN_SHO = 180;
	public const int RN_SUZURAN = 181;
	public const int RN_KIKYO = 182;
	public const int RN_FUYO = 183;
	public const int RN_SAP_2S = 184;
	public const int RN_PORT_ISLAND = 185;
	public const int RN_PERSEIDS = 186;
	public const int RN_SIRIUS = 187;
	public const int RN_SPRINTERS = 188;
	public const int RN_MAINICHI_OKAN = 189;
	public const int RN_KYOTO_DSHOTEN = 190;
	public const int RN_TOKYO_HAI = 191;
	public const int RN_NAMBU_HAI = 192;
	public const int RN_HAKUSAN_DSHOTEN = 193;
	public const int RN_DAILY_H_2S = 194;
	public const int RN_SYUKA_SHO = 195;
	public const int RN_ENIF = 196;
	public const int RN_FUCHU_HINBA = 197;
	public const int RN_KIKKA_SHO = 198;
	public const int RN_FUK_MINYU_C = 199;
	public const int RN_OPAL = 200;
	public const int RN_FUJI = 201;
	public const int RN_ICHO = 202;
	public const int RN_HAGI = 203;
	public const int RN_MUSASHINO = 204;
	public const int RN_SWAN = 205;
	public const int RN_AKI_TEN = 206;
	public const int RN_JBC_SPRINT = 207;
	public const int RN_JBC_CLASSIC = 208;
	public const int RN_FANTASY = 209;
	public const int RN_CASSIOPEIA = 210;
	public const int RN_ARGENTIN = 211;
	public const int RN_FUK_2S = 212;
	public const int RN_KEIO_H_2S = 213;
	public const int RN_ORO_C = 214;
	public const int RN_FUKSHIMA_K = 215;
	public const int RN_ELI_JO = 216;
	public const int RN_TOK_SP_2S = 217;
	public const int RN_SHIMOTSUKI = 218;
	public const int RN_TOPAZE = 219;
	public const int RN_MILE_CS = 220;
	public const int RN_URAWA_K = 221;
	public const int RN_KYO_2S = 222;
	public const int RN_ANDROMEDA = 223;
	public const int RN_CAPITAL = 224;
	public const int RN_KEIHAN_HAI = 225;
	public const int RN_JAPAN_C_DT = 226;
	public const int RN_JAPAN_CUP = 227;
	public const int RN_HAN_JF = 228;
	public const int RN_TURQUOISE = 229;
	public const int RN_STAYERS = 230;
	public const int RN_ASAHI_FS = 231;
	public const int RN_GALAXY = 232;
	public const int RN_SIWASU = 233;
	public const int RN_CHUNICHI_SHIMB = 234;
	public const int RN_NARUO_K = 235;
	public const int RN_ZN2_YUSHUN = 236;
	public const int RN_SAZANKA = 237;
	public const int RN_CHU_2S = 238;
	public const int RN_FAIRY = 239;
	public const int RN_DECEMBER = 240;
	public const int RN_CBC = 241;
	public const int RN_HAN_HINBA = 242;
	public const int RN_NAGOYA_GP = 243;
	public const int RN_CHRISTMAS_ROSE = 244;
	public const int RN_HOPEFUL = 245;
	public const int RN_RADIO_T_2S = 246;
	public const int RN_ARIMA_KINEN = 247;
	public const int RN_FINAL = 248;
	public const int RN_TOK_DSHOTEN = 249;
	public const int RN_DS_SPRINT = 250;
	public const int RN_DS_DISTAF = 251;
	public const int RN_DS_DIRT_SPRINT = 252;
	public const int RN_DS_DISTANCE = 253;
	public const int RN_DS_MILE = 254;
	public const int RN_DS_DIRT = 255;
	public const int RN_DS_CLASSIC = 256;
	public const int RN_SANTA_ANITA_OAKS = 257;
	public const int RN_AUSTRALIA = 258;
	public const int RN_DUBAI_GS = 259;
	public const int RN_DUBAI_DF = 260;
	public const int RN_DUBAI_WC = 261;
	public const int RN_DUBAI_SC = 262;
	public const int RN_SANTA_ANITA_DERBY = 263;
	public const int RN_QES_C = 264;
	public const int RN_GANE = 265;
	public const int RN_ENG_1000G = 266;
	public const int RN_ENG_2000G = 267;
	public const int RN_K_OAKS = 268;
	public const int RN_KEN_DERBY = 269;
	public const int RN_FRA_1000G = 270;
	public const int RN_FRA_2000G = 271;
	public const int RN_ISPAHAN = 272;
	public const int RN_PREAKNESS = 273;
	public const int RN_SANTARARI = 274;
	public const int RN_SINGAPORE_AI_C = 275;
	public const int RN_IRL_1000G = 276;
	public const int RN_IRL_2000G = 277;
	public const int RN_SBC_MILE = 278;
	public const int RN_TATASO = 279;
	public const int RN_JYANBURA = 280;
	public const int RN_FRA_DERBY = 281;
	public const int RN_EICORN = 282;
	public const int RN_FRA_OAKS = 283;
	public const int RN_ENG_OAKS = 284;
	public const int RN_BELMONT = 285;
	public const int RN_ENG_DERBY = 286;
	public const int RN_CORO_C = 287;
	public const int RN_SAINT_J = 288;
	public const int RN_QUEEN_ANNE = 289;
	public const int RN_PRINCE_WE = 290;
	public const int RN_CORO_S = 291;
	public const int RN_PARI_DSHOTEN = 292;
	public const int RN_G_JYUBIRY = 293;
	public const int RN_ASCOT_GOLD = 294;
	public const int RN_MATHER_G = 295;
	public const int RN_IRL_DERBY = 296;
	public const int RN_SAINT_CLOUD = 297;
	public const int RN_AMERICAN_OAKS = 298;
	public const int RN_IRL_OAKS = 299;
	public const int RN_JURAI = 300;
	public const int RN_HOL_GOLD_C = 301;
	public const int RN_CCA = 302;
	public const int RN_K_GEORGE = 303;
	public const int RN_IRL_PHOENIX = 304;
	public const int RN_MA_DE_GHEEST = 305;
	public const int RN_JACQUES_LE_MA = 306;
	public const int RN_BIVARI = 307;
	public const int RN_ARLINGTON_M = 308;
	public const int RN_YORKTHIRE_OAKS = 309;
	public const int RN_NUNTHOPE_S = 310;
	public const int RN_ENG_INTERNATIONAL_S = 311;
	public const int RN_MORUNI = 312;
	public const int RN_MOIGUREA = 313;
	public const int RN_MOULIN_DE_LON = 314;
	public const int RN_WOOD_WORD = 315;
	public const int RN_MANNOWAR = 316;
	public const int RN_IRL_NATIONAL = 317;
	public const int RN_VERMEILLE = 318;
	public const int RN_MANIKATO = 319;
	public const int RN_IRL_SAINT = 320;
	public const int RN_CHEBARY = 321;
	public const int RN_FILLES_MILE = 322;
	public const int RN_QE2_S = 323;
	public const int RN_YELLOW_RIBBON_S = 324;
	public const int RN_CL_HIRSH = 325;
	public const int RN_TURF_CLASSIC = 326;
	public const int RN_M_BUSAKKU = 327;
	public const int RN_MIDDLE_PARK = 328;
	public const int RN_SYAPEN = 329;
	public const int RN_A_LONGCHAMP = 330;
	public const int RN_BERUDEIMU = 331;
	public const int RN_OPERA = 332;
	public const int RN_JCGC = 333;
	public const int RN_GAISENMON = 334;
	public const int RN_FORE = 335;
	public const int RN_FRA_GRAND_C = 336;
	public const int RN_DUHASU = 337;
	public const int RN_ENG_CHAMP = 338;
	public const int RN_COX_PLATE = 339;
	public const int RN_ROYEL_OAK = 340;
	public const int RN_BC_JF = 341;
	public const int RN_BC_JUVENILE = 342;
	public const int RN_BC_SPRINT = 343;
	public const int RN_BC_MILE = 344;
	public const int RN_BC_DISTAF = 345;
	public const int RN_BC_CLASSIC = 346;
	public const int RN_BC_FILLIES = 347;
	public const int RN_BC_TURF = 348;
	public const int RN_C_INTER = 349;
	public const int RN_CRITERI_SC = 350;
	public const int RN_HOL_DERBY = 351;
	public const int RN_MATRIARCH_S = 352;
	public const int RN_HOL_STARLET_S = 353;
	public const int RN_HOL_FUTURITY = 354;
	public const int RN_HK_SPRINT = 355;
	public const int RN_HK_MILE = 356;
	public const int RN_HK_CUP = 357;
	public const int RN_HK_VASE = 358;
	public const int RN_CHIBA = 359;
	public const int RN_OGURI_KINEN = 360;
	public const int RN_VICTORIA = 361;
	public const int RN_HOKKAIDO_SP_CUP = 362;
	public const int RN_SHIRAKABA = 363;
	public const int RN_KEENLAND_CUP = 364;
	public const int RN_BSN = 365;
	public const int RN_EDELWEISS = 366;
	public const int RN_HOKKAIDO_2_YUSYUN = 367;
	public const int RN_HANSHIN_CUP = 368;
	public const int RN_OWARI = 369;
	public const int RN_SANTA_ANITA_H = 370;
	public const int RN_GODOLPHIN_MILE = 371;
	public const int RN_UAE_DERBY = 372;
	public const int RN_CHAMPIONS_MILE = 373;
	public const int RN_TURF_CLASSIC_S = 374;
	public const int RN_PIMLICO_SP_H = 375;
	public const int RN_METROPOLITAN_H = 376;
	public const int RN_C_WHITTINGHAM_M_H = 377;
	public const int RN_MANHATTAN_H = 378;
	public const int RN_KINGS_STAND_S = 379;
	public const int RN_STEPHEN_FOSTER_H = 380;
	public const int RN_ARL_CLASSIC_S = 381;
	public const int RN_CASHCALL_MILE = 382;
	public const int RN_SUBURBAN_H = 383;
	public const int RN_AMERICAN_DERBY = 384;
	public const int RN_SECRETARIAT_S = 385;
	public const int RN_BROOKLYN_H = 386;
	public const int RN_FOY = 387;
	public const int RN_ENG_SAINT = 388;
	public const int RN_JBC_SPRINT_MOR = 389;
	public const int RN_JBC_CLASSIC_MOR = 390;
	public const int RN_JBC_SPRINT_KAW = 391;
	public const int RN_JBC_CLASSIC_KAW = 392;
	public const int RN_JBC_SPRINT_NAG = 393;
	public const int RN_JBC_CLASSIC_NAG = 394;
	public const int RN_JBC_SPRINT_FUN = 395;
	public const int RN_JBC_CLASSIC_FUN = 396;
	public const int RN_JBC_SPRINT_URA = 397;
	public const int RN_JBC_CLASSIC_URA = 398;
	public const int RN_JBC_SPRINT_ASA = 399;
	public const int RN_JBC_CLASSIC_ASA = 400;
	public const int RN_JBC_SPRINT_KAN = 401;
	public const int RN_JBC_CLASSIC_KAN = 402;
	public const int RN_JBC_SPRINT_KAS = 403;
	public const int RN_JBC_CLASSIC_KAS = 404;
	public const int RN_BC_JF_HOL = 405;
	public const int RN_BC_JUVENILE_HOL = 406;
	public const int RN_BC_SPRINT_HOL = 407;
	public const int RN_BC_MILE_HOL = 408;
	public const int RN_BC_DISTAF_HOL = 409;
	public const int RN_BC_CLASSIC_HOL = 410;
	public const int RN_BC_FILLIES_HOL = 411;
	public const int RN_BC_TURF_HOL = 412;
	public const int RN_BC_JF_CHD = 413;
	public const int RN_BC_JUVENILE_CHD = 414;
	public const int RN_BC_SPRINT_CHD = 415;
	public const int RN_BC_MILE_CHD = 416;
	public const int RN_BC_DISTAF_CHD = 417;
	public const int RN_BC_CLASSIC_CHD = 418;
	public const int RN_BC_FILLIES_CHD = 419;
	public const int RN_BC_TURF_CHD = 420;
	public const int RN_BC_JF_BEL = 421;
	public const int RN_BC_JUVENILE_BEL = 422;
	public const int RN_BC_SPRINT_BEL = 423;
	public const int RN_BC_MILE_BEL = 424;
	public const int RN_BC_DISTAF_BEL = 425;
	public const int RN_BC_CLASSIC_BEL = 426;
	public const int RN_BC_FILLIES_BEL = 427;
	public const int RN_BC_TURF_BEL = 428;
	public const int RN_BC_JF_ARL = 429;
	public const int RN_BC_JUVENILE_ARL = 430;
	public const int RN_BC_SPRINT_ARL = 431;
	public const int RN_BC_MILE_ARL = 432;
	public const int RN_BC_DISTAF_ARL = 433;
	public const int RN_BC_CLASSIC_ARL = 434;
	public const int RN_BC_FILLIES_ARL = 435;
	public const int RN_BC_TURF_ARL = 436;
	public const int RN_BC_JF_ANI = 437;
	public const int RN_BC_JUVENILE_ANI = 438;
	public const int RN_BC_SPRINT_ANI = 439;
	public const int RN_BC_MILE_ANI = 440;
	public const int RN_BC_DISTAF_ANI = 441;
	public const int RN_BC_CLASSIC_ANI = 442;
	public const int RN_BC_FILLIES_ANI = 443;
	public const int RN_BC_TURF_ANI = 444;
	public const int RN_DC_SPRINT_NIGHTMARE = 445;
	public const int RN_DC_DISTAF_NIGHTMARE = 446;
	public const int RN_DC_DIRT_SPRINT_NIGHTMARE = 447;
	public const int RN_DC_DISTANCE_NIGHTMARE = 448;
	public const int RN_DC_MILE_NIGHTMARE = 449;
	public const int RN_DC_DIRT_NIGHTMARE = 450;
	public const int RN_DC_CLASSIC_NIGHTMARE = 451;
	public const int RN_DS_SPRINT_NIGHTMARE = 452;
	public const int RN_DS_DISTAF_NIGHTMARE = 453;
	public const int RN_DS_DIRT_SPRINT_NIGHTMARE = 454;
	public const int RN_DS_DISTANCE_NIGHTMARE = 455;
	public const int RN_DS_MILE_NIGHTMARE = 456;
	public const int RN_DS_DIRT_NIGHTMARE = 457;
	public const int RN_DS_CLASSIC_NIGHTMARE = 458;
	/// <summary>
	/// One past the last race number (458), so it equals the number of RN_ constants and can size
	/// arrays indexed by them.
	/// </summary>
	public const int RACE_NO_MAX = 459;

	/// <summary>
	/// Grade values. GetGradeText uses them as indexes into its label array, e.g. RD_G1 = 3 gives
	/// the fourth label.
	/// </summary>
	public const int RD_GOPEN = 0;
	public const int RD_G3 = 1;
	public const int RD_G2 = 2;
	public const int RD_G1 = 3;
	public const int RD_UNDER_1600 = 4;
	public const int RD_UNDER_1000 = 5;
	public const int RD_UNDER_500 = 6;
	/// <summary>
	/// Count of grades. GetGradeText rejects any grade of 7 or more.
	/// </summary>
	public const int RD_GRADE_MAX = 7;

	/// <summary>
	/// Course IDs numbered consecutively from 0. GET_RD_CRS_ID returns a Course column value, and
	/// the CourseData helpers take it as courseID.
	/// </summary>
	public enum CRS
	{
		TOK_CRS_T1400 = 0,
		TOK_CRS_T1600,
		TOK_CRS_T1800,
		TOK_CRS_T2000,
		TOK_CRS_T2400,
		TOK_CRS_T2500,
		TOK_CRS_T3400,
		TOK_CRS_D1400,
		TOK_CRS_D1600,
		TOK_CRS_D2100,
		NAK_CRS_T1200,
		NAK_CRS_T1600,
		NAK_CRS_T1800,
		NAK_CRS_T2000,
		NAK_CRS_T2200,
		NAK_CRS_T2500,
		NAK_CRS_T3600,
		NAK_CRS_D1200,
		NAK_CRS_D1800,
		HAN_CRS_T1200,
		HAN_CRS_T1400,
		HAN_CRS_T1600,
		HAN_CRS_T2000,
		HAN_CRS_T2200,
		HAN_CRS_T2500,
		HAN_CRS_T3000,
		HAN_CRS_D1400,
		HAN_CRS_D1800,
		KYO_CRS_T1200,
		KYO_CRS_T1400,
		KYO_CRS_T1600,
		KYO_CRS_T1800,
		KYO_CRS_T2000,
		KYO_CRS_T2200,
		KYO_CRS_T2400,
		KYO_CRS_T3000,
		KYO_CRS_T3200,
		KYO_CRS_D1200,
		KYO_CRS_D1400,
		KYO_CRS_D1800,
		KYO_CRS_D1900,
		CHU_CRS_T1200,
		CHU_CRS_T1800,
		CHU_CRS_T2000,
		CHU_CRS_D1700,
		CHU_CRS_D2300,
		NIG_CRS_T1000,
		NIG_CRS_T1200,
		NIG_CRS_T1400,
		NIG_CRS_T1600,
		NIG_CRS_T2000,
		NIG_CRS_D1200,
		NIG_CRS_D1800,
		KOK_CRS_T1200,
		KOK_CRS_T1800,
		KOK_CRS_T2000,
		KOK_CRS_D1700,
		FUK_CRS_T1200,
		FUK_CRS_T1800,
		FUK_CRS_T2000,
		FUK_CRS_T2600,
		SAP_CRS_T1200,
		SAP_CRS_T1500,
		SAP_CRS_T1800,
		SAP_CRS_T2000,
		SAP_CRS_T2600,
		SAP_CRS_D1000,
		SAP_CRS_D1700,
		HAK_CRS_T1200,
		HAK_CRS_T1800,
		HAK_CRS_T2000,
		HAK_CRS_T2600,
		HAK_CRS_D1700,
		OHI_CRS_D1800,
		OHI_CRS_D2000,
		NOI_CRS_D1200,
		NOI_CRS_D2000,
		KAW_CRS_D1600,
		KAW_CRS_D2100,
		NKA_CRS_D1600,
		NKA_CRS_D2100,
		MOR_CRS_D1200,
		MOR_CRS_D1600,
		MOR_CRS_D2000,
		NAG_CRS_D1400,
		NAG_CRS_D1900,
		NAG_CRS_D2500,
		FUN_CRS_D1200,
		FUN_CRS_D1600,
		FUN_CRS_D1800,
		FUN_CRS_D2000,
		FUN_CRS_D2400,
		LON_CRS_T1400,
		LON_CRS_T1600,
		LON_CRS_T1850,
		LON_CRS_T2000,
		LON_CRS_T2100,
		LON_CRS_T2400,
		LON_CRS_T3100,
		LOS_CRS_T1000,
		DEA_CRS_T1200,
		DEA_CRS_T1300,
		DEA_CRS_T1600,
		SAN_CRS_T1600,
		SAN_CRS_T2000,
		SAN_CRS_T2400,
		CHA_CRS_T1600,
		CHA_CRS_T2100,
		NWJ_CRS_T1200,
		NWR_CRS_T1200,
		NWR_CRS_T1400,
		NWR_CRS_T1600,
		NWR_CRS_T2000,
		ASC_CRS_T1000,
		ASC_CRS_T1200,
		ASC_CRS_T1600,
		ASC_CRS_T2000,
		ASC_CRS_T2400,
		ASC_CRS_T4000,
		EPS_CRS_T2400,
		CUR_CRS_T1200,
		CUR_CRS_T1400,
		CUR_CRS_T1600,
		CUR_CRS_T2100,
		CUR_CRS_T2400,
		CUR_CRS_T2800,
		ARL_CRS_T1600,
		ARL_CRS_T1700,
		ARL_CRS_T1900,
		ARL_CRS_T2000,
		ARL_CRS_T2400,
		ARL_CRS_D1200,
		ARL_CRS_D1800,
		ARL_CRS_D2000,
		BEL_CRS_T1600,
		BEL_CRS_T2000,
		BEL_CRS_T2200,
		BEL_CRS_T2400,
		BEL_CRS_D1200,
		BEL_CRS_D1600,
		BEL_CRS_D1700,
		BEL_CRS_D1800,
		BEL_CRS_D2000,
		BEL_CRS_D2400,
		CHD_CRS_T1600,
		CHD_CRS_T1800,
		CHD_CRS_T2200,
		CHD_CRS_T2400,
		CHD_CRS_D1200,
		CHD_CRS_D1700,
		CHD_CRS_D1800,
		CHD_CRS_D2000,
		PIM_CRS_D1900,
		UAE_CRS_T1777,
		UAE_CRS_T2400,
		UAE_CRS_D1200,
		UAE_CRS_D1600,
		UAE_CRS_D1800,
		UAE_CRS_D2000,
		SHA_CRS_T1200,
		SHA_CRS_T1600,
		SHA_CRS_T2000,
		SHA_CRS_T2400,
		GAL_CRS_T1000,
		GAL_CRS_T1600,
		GAL_CRS_T2000,
		GAL_CRS_T2400,
		GAL_CRS_T3200,
		GAL_CRS_D1200,
		GAL_CRS_D2000,
		ANI_CRS_T1600,
		ANI_CRS_T2000,
		ANI_CRS_T2400,
		ANI_CRS_D1200,
		ANI_CRS_D1700,
		ANI_CRS_D1800,
		ANI_CRS_D2000,
		HOL_CRS_T1600,
		HOL_CRS_T2000,
		HOL_CRS_T2400,
		HOL_CRS_D1200,
		HOL_CRS_D1700,
		HOL_CRS_D1800,
		HOL_CRS_D2000,
		URA_CRS_D1400,
		URA_CRS_D2000,
		ASA_CRS_D1400,
		ASA_CRS_D1600,
		ASA_CRS_D2100,
		ASA_CRS_D2300,
		MOO_CRS_T1200,
		MOO_CRS_T2040,
		KRJ_CRS_T2000,
		ORT_CRS_T1000,
		ORT_CRS_T1600,
		ORT_CRS_T2000,
		ORT_CRS_T2400,
		ORT_CRS_T3200,
		ORD_CRS_D1200,
		ORD_CRS_D2000,
		OTK_CRS_T1600,
		OTK_CRS_T1800,
		OTK_CRS_T2000,
		OTK_CRS_T2400,
		OTK_CRS_T2500,
		OTK_CRS_D1600,
		OTK_CRS_D2100,
		KAN_CRS_D1400,
		KAN_CRS_D2100,
		KAS_CRS_D1400,
		KAS_CRS_D1900,
		LST_CRS_T1600,
		LST_CRS_T2200,
		LST_CRS_T2400,
		LST_CRS_D1200,
		LST_CRS_D1700,
		LST_CRS_D1800,
		LST_CRS_D2000,
		YOR_CRS_T1000,
		YOR_CRS_T2100,
		YOR_CRS_T2400,
		YOR_CRS_T2900,
		MDT_CRS_T1000,
		MDT_CRS_T1600,
		MDT_CRS_T2000,
		MDT_CRS_T2400,
		MDT_CRS_T3200,
		MDD_CRS_D1200,
		MDD_CRS_D2000,
		NHN_CRS_T1200,
		NHN_CRS_T1400,
		NHN_CRS_T1600,
		NHN_CRS_T1800,
		NHN_CRS_T2000,
		NHN_CRS_T2200,
		NHN_CRS_T2400,
		NHN_CRS_T3000,
		NHN_CRS_D1200,
		NHN_CRS_D1400,
		NHN_CRS_D1800,
		NHN_CRS_D2000,
		NCU_CRS_T1200,
		NCU_CRS_T1400,
		NCU_CRS_T1600,
		NCU_CRS_T2000,
		NCU_CRS_D1400,
		NCU_CRS_D1800,
		MDN_CRS_T1200,
		MDN_CRS_T1800,
		MDN_CRS_T2410,
		MDN_CRS_T3200,
		MDN_CRS_D1200,
		MDN_CRS_D1600,
		MDN_CRS_D1900,
		MDN_CRS_D2000,
		/// <summary>
		/// Comes after the last course, so its value is the number of courses.
		/// </summary>
		COURSE_ID_MAX,
	};

	/// <summary>
	/// A separate set of values 0 to 15 with no closing count constant, so no check in this class
	/// limits them.
	/// </summary>
	public const int RD_JREG = 0;
	public const int RD_JCLC = 1;
	public const int RD_JODO = 2;
	public const int RD_JLCL = 3;
	public const int RD_CREG = 4;
	public const int RD_CODO = 5;
	public const int RD_WREG = 6;
	public const int RD_WBOCLC = 7;
	public const int RD_WHINCLC = 8;
	public const int RD_WSPRNT = 9;
	public const int RD_WTURF = 10;
	public const int RD_WDIRT = 11;
	public const int RD_GWSS = 12;
	public const int RD_GWST = 13;
	public const int RD_GWSD = 14;
	public const int RD_WODO = 15;

	/// <summary>
	/// Numbers for the racecourses, 0 to 51, consecutive.
	/// </summary>
	public const int TOKYO = 0;
	public const int NAKAYAMA = 1;
	public const int HANSHIN = 2;
	public const int KYOTO = 3;
	public const int CHUKYO = 4;
	public const int NIIGATA = 5;
	public const int KOKURA = 6;
	public const int FUKUSHIMA = 7;
	public const int SAPPORO = 8;
	public const int HAKODATE = 9;
	public const int OHI = 10;
	public const int OHI_N = 11;
	public const int KAWASAKI = 12;
	public const int KAWASAKI_N = 13;
	public const int MORIOKA = 14;
	public const int NAGOYA = 15;
	public const int FUNABASHI = 16;
	public const int LONGCHANP = 17;
	public const int LONGCHANP_S = 18;
	public const int DEAUVILLE = 19;
	public const int SAINTCLOUD = 20;
	public const int CHANTILLY = 21;
	public const int NEWMARKET_J = 22;
	public const int NEWMARKET_R = 23;
	public const int ASCOT = 24;
	public const int EPSOM = 25;
	public const int CURRAGH = 26;
	public const int ARLINGTON = 27;
	public const int BELMONT = 28;
	public const int CHURCHILL = 29;
	public const int PIMLICO = 30;
	public const int NADALSHEBA = 31;
	public const int SHATIN = 32;
	public const int GALLOP = 33;
	public const int SANTAANITA = 34;
	public const int HOLLYWOOD = 35;
	public const int URAWA = 36;
	public const int ASAHIKAWA = 37;
	public const int MOONEE = 38;
	public const int KRANJI = 39;

	/// <summary>
	/// Continues the same numbering after KRANJI without a gap, up to MEYDAN at 51.
	/// </summary>
	public const int ORIGINAL_TURF = 40;
	public const int ORIGINAL_DIRT = 41;
	public const int OLD_TOKYO = 42;
	public const int KANAZAWA = 43;
	public const int KASAMATSU = 44;
	public const int LONESTAR = 45;
	public const int YORK = 46;
	public const int NIGHTRIDE_TURF = 47;
	public const int NIGHTRIDE_DIRT = 48;
	public const int NEW_HANSHIN = 49;
	public const int NEW_CHUKYO = 50;
	public const int MEYDAN = 51;
	/// <summary>
	/// Count of racecourse values, one past MEYDAN.
	/// </summary>
	public const int KEIBAJO_MAX = 52;

	/// <summary>
	/// Values 0 to 14 with no count constant.
	/// </summary>
	public const int KON = 0;
	public const int HIN = 1;
	public const int BOKON = 2;
	public const int HINKON = 3;
	public const int CHICHI = 4;
	public const int BOHINSEN = 5;
	public const int BOSENKON = 6;
	public const int BOHINKON = 7;
	public const int KOKUSAI = 8;
	public const int HINKOKUSAI = 9;
	public const int KON_HIN = 10;
	public const int KON_HINGAI = 11;
	public const int HINKON_GAI = 12;
	public const int BOHINKON_HIN_GAI = 13;
	public const int KOKUSAI_HIN = 14;

	/// <summary>
	/// Ground-state values. The first four index the labels in GetBabaStateText.
	/// </summary>
	public const int RYOU_BABA = 0;
	public const int YAYA_BABA = 1;
	public const int OMO_BABA = 2;
	public const int FURYOU_BABA = 3;
	/// <summary>
	/// BABA_RANDOM (4) has no label, so passing it to GetBabaStateText asserts and returns
	/// string.Empty.
	/// </summary>
	public const int BABA_RANDOM = 4;
	public const int BABA_MAX = 5;

	/// <summary>
	/// Weather values. 0 to 5 match the six labels in GetWeatherText.
	/// </summary>
	public const int WEATHER_FINE = 0;
	public const int WEATHER_CLOUD = 1;
	public const int WEATHER_RAIN = 2;
	public const int WEATHER_SNOW = 3;
	public const int WEATHER_LIGHT_RAIN = 4;
	public const int WEATHER_LIGHT_SNOW = 5;
	/// <summary>
	/// WEATHER_RANDOM (6) lies outside the six-label array, so GetWeatherText rejects it.
	/// WEATHER_NUM counts all seven values including it.
	/// </summary>
	public const int WEATHER_RANDOM = 6;
	public const int WEATHER_NUM = 7;

	/// <summary>
	/// Season values 0 to 5. GetSeazon returns the Season column, which is read as an int.
	/// </summary>
	public const int SEA_SPRING = 0;	//! 春.
	public const int SEA_SUMMER = 1;	//! 夏.
	public const int SEA_AUTUMN = 2;	//! 秋.
	public const int SEA_WINTER = 3;	//! 冬.
	public const int SEA_SAKURA = 4;	//! 桜並木.
	public const int SEA_KOUYOU = 5;	//! 紅葉並木.

	/// <summary>
	/// Off and on values, 0 and 1.
	/// </summary>
	public const int SNOW_OFF = 0;
	public const int SNOW_ON = 1;

	/// <summary>
	/// Off and on values, 0 and 1.
	/// </summary>
	public const int BABA_OFF = 0;
	public const int BABA_ON = 1;

	/// <summary>
	/// The combined column order, which must match Element.keyArray entry for entry. Store walks it
	/// from 0 to KEY_MAX (19).
	/// </summary>
	public enum ValueKey
	{
		KEY_START = 0,
		DataNo = KEY_START,
		RaceName,
		Grade,
		Course,
		CourseName,
		Conditions,
		RaceCategory,
		HiddenCategory,
		MaxRaceNumber,
		MinRaceNumber,
		RuleMaxRaceNumber,
		G1Conte,
		Season,
		Snow,
		Baba,
		DecorationR,
		DecorationL,
		RaceName12,
		RaceName6,
		/// <summary>
		/// 19 = 13 int columns + 6 string columns. This only holds while ValueIntKey and
		/// ValueStrKey split ValueKey between them.
		/// </summary>
		KEY_MAX,
	}

	//int
	public enum ValueIntKey
	{
		KEY_START = 0,
		DataNo = KEY_START,
		Grade,
		Course,
		Conditions,
		RaceCategory,
		HiddenCategory,
		MaxRaceNumber,
		MinRaceNumber,
		RuleMaxRaceNumber,
		G1Conte,
		Season,
		Snow,
		Baba,
		KEY_MAX,
	}

	//string
	public enum ValueStrKey
	{
		/// <summary>
		/// KEY_START and RaceName both equal 0, so GetRaceTitleNameInRace, which passes KEY_START,
		/// reads the RaceName column.
		/// </summary>
		KEY_START = 0,
		RaceName = KEY_START,
		CourseName,
		DecorationR,
		DecorationL,
		RaceName12,
		RaceName6,
		KEY_MAX,
	}

	/// <summary>
	/// 天候の文字列取得
	/// </summary>
	/// <param name="weather"></param>
	/// <returns></returns>
	public static string GetWeatherText(byte weather)
	{
		// The label array is rebuilt on each call. Its six entries line up with WEATHER_FINE
		// through WEATHER_LIGHT_SNOW.
		string[] DESIGN_WEATHER_TEXT =
		{
			"晴",
			"曇",
			"雨",
			"雪",
			"小雨",
			"小雪",
		};
		// weather is a byte, so it cannot be negative. This single upper check covers the whole
		// range, and any value of 6 or more asserts and returns string.Empty.
		if (weather < DESIGN_WEATHER_TEXT.Length)
		{
			// Light rain shares the rain label: 4 returns the label at index 2, not the one at
			// index 4.
			if (weather == WEATHER_LIGHT_RAIN)
			{
				return DESIGN_WEATHER_TEXT[WEATHER_RAIN];
			}
			// Likewise light snow (5) returns the snow label at index 3.
			if (weather == WEATHER_LIGHT_SNOW)
			{
				return DESIGN_WEATHER_TEXT[WEATHER_SNOW];
			}
			return DESIGN_WEATHER_TEXT[weather];
		}
		Assertion.Assert(false);
		return string.Empty;
	}

	/// <summary>
	/// グレードの文字列取得
	/// </summary>
	/// <param name="grade"></param>
	/// <returns></returns>
	public static string GetGradeText(uint grade)
	{
		// grade is a uint, so there is no lower check. Values 0 to 6 map directly to labels, e.g.
		// 4 gives the RD_UNDER_1600 label.
		if (grade < RD_GRADE_MAX)
		{
			string[] DESIGN_GRADE_TEXT =
			{
				"ＯＰＥＮ",
				"ＧⅢ",
				"ＧⅡ",
				"ＧⅠ",
				"1600万下",
				"1000万下",
				"500万下",
			};
			return DESIGN_GRADE_TEXT[grade];
		}
		Assertion.Assert(false);
		return string.Empty;
	}

	/// <summary>
	/// レース名取り出し(12文字制限) 新規に使用する場合は　GetRaceTitleName6　を使用してください
	/// </summary>
	/// <param name="raceID">レースID(1stタンク)</param>
	/// <returns>レース名（全半角12文字以内）</returns>
	public static string GetRaceTitleName12(uint raceID)
	{
		// Triggers the lazy load if needed. A failed lookup returns null from GetString, not
		// string.Empty.
		RaceTable table = RaceTable.GetInstance();
		// The uint race ID is cast to int. A value above int.MaxValue becomes negative, fails the
		// range check in GetString and returns null.
		return table.GetString((int)raceID, RaceTable.ValueStrKey.RaceName12);
	}

	/// <summary>
	/// レース名取り出し(6文字制限)
	/// </summary>
	/// <param name="raceID">レースID(1stタンク)</param>
	/// <returns>レース名（全半角6文字以内）</returns>
	public static string GetRaceTitleName6(uint raceID)
	{
		RaceTable table = RaceTable.GetInstance();
		// Same path as GetRaceTitleName12, but reads the RaceName6 column.
		return table.GetString((int)raceID, RaceTable.ValueStrKey.RaceName6);
	}
	/// <summary>
	/// Returns the full RaceName column, since KEY_START is 0, for the given record. It returns
	/// null on a bad ID.
	/// </summary>
	public static string GetRaceTitleNameInRace(uint raceID)
	{
		RaceTable table = RaceTable.GetInstance();
		return table.GetString((int)raceID, RaceTable.ValueStrKey.KEY_START);
	}

	/// <summary>
	/// 開催条件"秋・シ　牡牝"のような表示テキスト取得
	/// </summary>
	/// <param name="raceID"></param>
	/// <returns></returns>
	public static string GetHoldingConditionText(uint raceID)
	{
		RaceTable table = RaceTable.GetInstance();
		// Reads the CourseName string column, not a value built from the int columns.
		return table.GetString((int)raceID, RaceTable.ValueStrKey.CourseName);
	}

	/// <summary>
	/// 馬場状態""(良稍重重不良)の文字列取得
	/// </summary>
	/// <param name="babaState"></param>
	/// <returns></returns>
	public static string GetBabaStateText(int babaState)
	{
		string[] DESIGN_BABA_TEXT =
		{
			"良",
			"稍重",
			"重",
			"不良",
		};
		// Unlike the uint and byte helpers, this takes an int, so it checks both ends. -1 or 4 and
		// above asserts and returns string.Empty.
		if (babaState < 0 || DESIGN_BABA_TEXT.Length <= babaState)
		{
			Assertion.Assert(false);
			return string.Empty;
		}

		return DESIGN_BABA_TEXT[babaState];
	}

	//! RD_CRS_ID 取得.
	public static short GET_RD_CRS_ID(int nRaceNo)
	{
		RaceTable table = RaceTable.GetInstance();
		// GetInt's -1 failure value stays -1 after the cast to short, so callers can still detect
		// it.
		return (short)table.GetInt(nRaceNo, RaceTable.ValueIntKey.Course);
	}

	//! RD_CND    取得.
	public static short GET_RD_CND(int nRaceNo)
	{
		RaceTable table = RaceTable.GetInstance();
		// Reads the Conditions int column, narrowed to short. As above, a failure still yields -1.
		return (short)table.GetInt(nRaceNo, RaceTable.ValueIntKey.Conditions);
	}

	//! RD_GRADE  取得.
	public static int GET_RD_GRADE(int nRaceNo)
	{
		RaceTable table = RaceTable.GetInstance();
		// Raw grade number from the table. Pass it to GetGradeText for a label, after checking it
		// is not the -1 failure value.
		return table.GetInt(nRaceNo, RaceTable.ValueIntKey.Grade);
	}

	//! RD_CATEGORY  取得（通常レース配列）.
	public static int GET_RD_CATEGORY(int nRaceNo)
	{
		RaceTable table = RaceTable.GetInstance();
		// RaceCategory int column. -1 if the table is empty or nRaceNo is out of range.
		return table.GetInt(nRaceNo, RaceTable.ValueIntKey.RaceCategory);
	}

	//! RD_HIDDEN  取得（特殊レース使用フラグ）.
	public static int GET_RD_HIDDEN(int nRaceNo)
	{
		RaceTable table = RaceTable.GetInstance();
		// HiddenCategory int column, with the same -1 failure value.
		return table.GetInt(nRaceNo, RaceTable.ValueIntKey.HiddenCategory);
	}

	//! RD_ENTMAX  取得.
	public static int GET_RD_ENTMAX(int nRaceNo)
	{
		RaceTable table = RaceTable.GetInstance();
		// MaxRaceNumber int column for nRaceNo.
		return table.GetInt(nRaceNo, RaceTable.ValueIntKey.MaxRaceNumber);
	}

	//! RD_ENTMIN  取得.
	public static int GET_RD_ENTMIN(int nRaceNo)
	{
		RaceTable table = RaceTable.GetInstance();
		// MinRaceNumber int column for nRaceNo.
		return table.GetInt(nRaceNo, RaceTable.ValueIntKey.MinRaceNumber);
	}

	//! RD_ENT_CONTE  取得.
	public static int GET_RD_ENT_CONTE(int nRaceNo)
	{
		RaceTable table = RaceTable.GetInstance();
		// G1Conte int column for nRaceNo.
		return table.GetInt(nRaceNo, RaceTable.ValueIntKey.G1Conte);
	}

	//! RD_RULE_ENT_MAX  取得  フォーメーション登録の上限数.
	public static int GET_RD_RULE_ENT_MAX(int nRaceNo)
	{
		RaceTable table = RaceTable.GetInstance();
		// RuleMaxRaceNumber int column for nRaceNo.
		return table.GetInt(nRaceNo, RaceTable.ValueIntKey.RuleMaxRaceNumber);
	}

	/// <summary>
	/// Does not touch the race table. It takes a course ID, such as the result of GET_RD_CRS_ID,
	/// and passes it straight to CourseData.
	/// </summary>
	public static int GET_RD_TRACKID(int courseID)
	{
		return CourseData.GetCourseTrackId(courseID);
	}

	/// <summary>
	/// Also keyed by course ID rather than race number, and answered entirely by CourseData.
	/// </summary>
	public static int GET_RD_DIST(int courseID)
	{
		return CourseData.GetDist(courseID);
	}

	public static int GET_RD_GROUND(int courseID)
	{
		// Turns CourseData's dirt check into a number: 1 for a dirt course, 0 otherwise.
		int ground = CourseData.IsDirtCourse(courseID) ? 1 : 0;

		return ground;
	}

	//! 右側シーニック景色
	public static string GetDecorationR(int raceID)
	{
		RaceTable table = RaceTable.GetInstance();
		// DecorationR string column for raceID. It returns null on an empty table or bad index.
		return table.GetString(raceID, RaceTable.ValueStrKey.DecorationR);
	}

	//! 左側シーニック景色
	public static string GetDecorationL(int raceID)
	{
		RaceTable table = RaceTable.GetInstance();
		// DecorationL string column, with the same null failure value.
		return table.GetString(raceID, RaceTable.ValueStrKey.DecorationL);
	}

	//! 季節情報を取得
	public static int GetSeazon(int raceID)
	{
		RaceTable table = RaceTable.GetInstance();
		// Season int column for raceID. -1 on failure, which is outside the SEA_ values 0 to 5.
		return table.GetInt(raceID, RaceTable.ValueIntKey.Season);
	}

	/// <summary>
	/// Static counterpart of GetElementCount. It loads the table first if needed, so it reports the
	/// loaded record count and returns 0 only if nothing was stored.
	/// </summary>
	public static int GetLength()
	{
		RaceTable table = RaceTable.GetInstance();
		int ret = 0;
		// elements never starts null and Store only ever replaces it with an array, so in practice
		// this just reads the record count.
		if (table != null && table.elements != null)
		{
			ret = table.elements.Length;
		}

		return ret;
	}
}
