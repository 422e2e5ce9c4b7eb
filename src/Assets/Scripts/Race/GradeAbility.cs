/*
 * Builds the race-result ability panel and animates experience gain. Start reads the player's race
 * data and entry horse card, decides how much experience to add, applies it to each ability whose
 * state is GONE, and records start, current and end values per slot. Update does nothing until
 * StartExpCountUp is called, then counts the gauges up frame by frame, flashes a level-up when an
 * ability's id changes, and fades those abilities in once every slot is done. IsFinishAllAnimation
 * reports that final state to callers. Slots 0 to 7 are horse abilities; slot 8 is a friend
 * ability without a gauge.
 */
using UnityEngine;

public class GradeAbility : MonoBehaviour
{
	public UIAbility[] AbilityArray;
	public TweenAlpha[] AbilityTweenAlpha;
	/// <summary>
	/// Per-slot state written by Start and consumed by Update.
	/// </summary>
	private UpdateParam param = new UpdateParam();
	/// <summary>
	/// Makes the fade-in tweens start only once, on the first frame after all animation finishes.
	/// </summary>
	private bool IsLaunchTweenAlpha = false;

	/// <summary>
	/// Holds eight slots per array, matching the eight horse ability slots; start and end bound the
	/// animation and now is the value currently shown.
	/// </summary>
	private class UpdateParam
	{
		/// <summary>
		/// Fills every slot up front so SetParam can be called on any index without a null check.
		/// </summary>
		public UpdateParam()
		{
			for (int h = 0; h < 8; ++h)
			{
				start[h] = new AbilityParam();
				now[h] = new AbilityParam();
				end[h] = new AbilityParam();
			}
		}

		public int AddExp { get; set; }
		public bool isStartAnimation = false;
		public bool isFinishAllAnimation = false;
		public bool[] isGone = new bool[8];
		public bool[] isFinishAddExpAnimation = new bool[8];
		public bool[] isFinishLevelupAnimation = new bool[8];
		public AbilityParam[] start = new AbilityParam[8];
		public AbilityParam[] now = new AbilityParam[8];
		public AbilityParam[] end = new AbilityParam[8];
	};

	private class AbilityParam
	{
		public AbilityParam()
		{ }

		public void SetParam(HorseAbility horseAbility)
		{
			Exp = horseAbility.Exp;
			ExpMax = horseAbility.ExpMax;
			Id = horseAbility.Id;
		}

		/// <summary>
		/// Only sets Id, so Exp and ExpMax stay at their previous values, which are 0 for a fresh
		/// object.
		/// </summary>
		public void SetParam(int id)
		{
			Id = id;
		}

		public int Exp { get; set; }
		public int ExpMax { get; set; }
		public int Id { get; set; }
	};



	void Start()
	{
		GameInfo game_info = null;
		if (SingletonMonoBehaviour<CommonObject>.Instance != null && SingletonMonoBehaviour<CommonObject>.Instance.GameInformation != null)
		{
			game_info = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		}

		// Hides every widget first; only occupied slots are switched back on below, so an early
		// return leaves the panel empty.
		for (int i = 0; i < AbilityArray.Length; ++i)
		{
			AbilityArray[i].gameObject.SetActive(false);
		}

		UserHorseCard entryHorseCard = null;
		if (game_info != null)
		{
			entryHorseCard = game_info.GetEntryHorseCard();
		}
		CRaceCore race_core = CRaceCore.GetInstance();
		if (race_core != null && game_info != null)
		{
			CSendToBelnelin.RaceInitData  race_init_data = race_core.GetSystem().GetRaceInitData();
			CRaceInitData.RacePlayerData player = race_init_data.stEntryPlayer[race_init_data.ID];

			CRaceMain race_main = CRaceMain.Instance();
			CAbility ability = CAbility.Instance();
			if (ability == null || player == null || race_main == null || race_main.GetRideGrowth() == null)
			{
				return;
			}

			if (race_core.GetRaceUI().IsFinishRideGradeEffect)
			{
				param.AddExp = 0;
			}
			else
			{
				// Converts the grade total into experience by integer division, e.g. 47 points
				// gives 9, then moves the static total into param and clears it so it is not
				// applied twice.
				HorseAbility.AddExp += (CRideGrading.GetTotalGradePoint(race_init_data.ID) / 5);
				param.AddExp = HorseAbility.AddExp;
				HorseAbility.AddExp = 0;
			}
			// The tutorial forces a fixed amount, but the WIN5 and debug check comes after it and
			// wins, setting 0.
			if (race_core.IsRunningTutorialNo29)
			{
				param.AddExp = 1000;
			}
			if (game_info.IsWinFiveRace() || game_info.IsDebugRace())
            {
                param.AddExp = 0;
			}
			Debug.Log("GradeAbility.cs param.AddExp : " + param.AddExp);

			// Starts as finished; any slot that actually receives experience clears it.
			param.isFinishAllAnimation = true;
			for (int i = 0; i < 8; ++i)
			{
				param.isGone[i] = false;
				// A negative index marks an empty slot.
				if (player.eAbiIndex[i] <= -1)
				{
					continue;
				}

				CAbility.AbilityData abiData = ability.getAbiData(race_init_data.ID, i);
				if (abiData == null)
				{
					continue;
				}

				param.isGone[i] = player.eAbiState[i] == RaceEnum.ABI_STATE.GONE ? true : false;
				if (race_core != null && race_core.IsRunningTutorialNo29) param.isGone[i] = true;

				if (param.isGone[i])
				{
					HorseAbility horseAbility = FindHorseAbility(entryHorseCard, player.eAbiIndex[i]);
					if (horseAbility != null)
					{
						// Start and now are captured before CalcExp so the gauge animates from the
						// old value.
						param.start[i].SetParam(horseAbility);
						param.now[i].SetParam(horseAbility);
						horseAbility.CalcExp(param.AddExp);
						// On evolution the slot switches to the new ability id; if that ability
						// cannot evolve further, its gauge is filled to maximum.
						if (horseAbility.IsEvolution())
						{
							horseAbility.SetupEvolution((int)abiData.evolution);
							// Writing the new id back keeps later FindHorseAbility lookups for
							// this slot on the evolved ability.
							player.eAbiIndex[i] = horseAbility.Id;
							abiData = CAbility.getAbiData(abiData.evolution);
							if (abiData.evolution == HorseTable.ABI.NOTHING)
							{
								horseAbility.CalcExp(horseAbility.ExpMax);
							}
						}
						param.end[i].SetParam(horseAbility);
					}
					else
					{
						param.start[i].SetParam(player.eAbiIndex[i]);
						param.now[i].SetParam(player.eAbiIndex[i]);
						param.end[i].SetParam(player.eAbiIndex[i]);
					}

					// With no experience to add the slot is marked done, so it never animates.
					if (0 < param.AddExp)
					{
						param.isFinishAddExpAnimation[i] = false;
						param.isFinishLevelupAnimation[i] = false;
						param.isFinishAllAnimation = false;
					}
					else
					{
						param.isFinishAddExpAnimation[i] = true;
						param.isFinishLevelupAnimation[i] = true;
					}
				}
				else
				{
					HorseAbility horseAbility = FindHorseAbility(entryHorseCard, player.eAbiIndex[i]);
					if (horseAbility != null)
					{
						param.start[i].SetParam(horseAbility);
						param.now[i].SetParam(horseAbility);
						param.end[i].SetParam(horseAbility);
					}
					else
					{
						param.start[i].SetParam(player.eAbiIndex[i]);
						param.now[i].SetParam(player.eAbiIndex[i]);
						param.end[i].SetParam(player.eAbiIndex[i]);
					}
					param.isFinishAddExpAnimation[i] = true;
					param.isFinishLevelupAnimation[i] = true;
				}
			}

			Color grayColor = new Color(0.25f, 0.25f, 0.25f);

			// Counts only occupied slots, so widgets are filled in order without gaps.
			int abilityArrayNo = 0;
			for (int i = 0; i < 8; ++i)
			{
				if (player.eAbiIndex[i] <= -1)
				{
					continue;
				}

				// Shows the pre-evolution id; Update switches to the end id during the level-up
				// flash.
				AbilityArray[abilityArrayNo].SetAbilityNumber(param.now[i].Id);

				{
					HorseAbility horseAbility = FindHorseAbility(entryHorseCard, player.eAbiIndex[i]);
					if (horseAbility != null)
					{
						if (param.isGone[i])
						{
							// GONE slots start from their recorded starting experience so the
							// count-up begins there.
							AbilityArray[abilityArrayNo].SetExp(param.now[i].Exp, param.now[i].ExpMax);
						}
						else
						{
							AbilityArray[abilityArrayNo].SetExp(horseAbility.Exp, horseAbility.ExpMax);
						}
					}

					//WIN5・デバッグレースではゲージを見えなくさせる処理
					if (game_info.IsWinFiveRace() || game_info.IsDebugRace())
					{
						AbilityArray[abilityArrayNo].VisibleExp(false);
					}

					// Abilities not in the GONE state are grayed out, except during tutorial 29.
					if (!(race_core != null && race_core.IsRunningTutorialNo29) && player.eAbiState[i] != RaceEnum.ABI_STATE.GONE)
					{
						AbilityArray[abilityArrayNo].SetColor(grayColor);
						Debug.Log("不発アビリティID : " + player.eAbiIndex[i]);
					}
				}
				AbilityArray[abilityArrayNo].gameObject.SetActive(true);
				++abilityArrayNo;
			}
			// Index 8 is the friend ability: it only gets an icon and gray tint, no experience.
			abilityArrayNo = 8;
			if (player.eAbiIndex[abilityArrayNo] <= -1)
			{
				AbilityArray[abilityArrayNo].gameObject.SetActive(false);
			}
			else
			{
				AbilityArray[abilityArrayNo].SetAbilityNumber(player.eAbiIndex[abilityArrayNo]);
				AbilityArray[abilityArrayNo].gameObject.SetActive(true);

				if (player.eAbiState[abilityArrayNo] != RaceEnum.ABI_STATE.GONE)
				{
					AbilityArray[abilityArrayNo].SetColor(grayColor);
					Debug.Log("不発フレンドアビリティID : " + player.eAbiIndex[abilityArrayNo]);
				}
			}
		}

		// Tutorial 16 hides the panel and marks everything finished so callers waiting on
		// IsFinishAllAnimation can continue.
		if (race_core != null && race_core.IsRunningTutorialNo16)
		{
        	gameObject.SetActive(false);
			param.isStartAnimation = true;
			param.isFinishAllAnimation = true;
		}
	}

    void Update()
    {
		if (param.isStartAnimation == false)
		{
			return;
		}

		if (param.isFinishAllAnimation)
		{
			if (IsLaunchTweenAlpha == false)
			{
				// Treats the tween array as nine equal groups, one per widget; e.g. 18 tweens
				// gives 2 per slot, slot 3 using indices 6 and 7.
				int num = AbilityTweenAlpha.Length / 9;
				IsLaunchTweenAlpha = true;
				for (int i = 0; i < param.isGone.Length; ++i)
				{
					if (param.isGone[i])
					{
						for (int j = 0; j < num; ++j)
						{
							int index = i * num + j;
							if (index < AbilityTweenAlpha.Length && AbilityTweenAlpha[index] != null)
							{
								AbilityTweenAlpha[index].from = 0.5f;
								AbilityTweenAlpha[index].to = 1.0f;
								AbilityTweenAlpha[index].Play(true);
							}
						}
					}
				}
			}
			return;
		}

		// Reset every frame; any slot still animating clears it again.
		param.isFinishAllAnimation = true;
		for (int i = 0; i < 8; ++i)
		{
			if (param.isGone[i] == false)
			{
				continue;
			}

			if (param.isFinishAddExpAnimation[i] == false)
			{
				// Each frame adds one fifteenth of the total, at least 1; e.g. AddExp 100 adds 6
				// per frame.
				param.now[i].Exp += Mathf.Max(1, param.AddExp / 15);
				// 同じレベルの場合
				if (param.now[i].Id == param.end[i].Id)
				{
					if (param.end[i].Exp < param.now[i].Exp)
					{
						param.now[i].Exp = param.end[i].Exp;
						param.isFinishAddExpAnimation[i] = true;
						param.isFinishLevelupAnimation[i] = true;
					}
				}
				// 違うレベルの場合
				else
				{
					// The id changes: fill the gauge to its maximum, then hand over to the
					// level-up phase.
					if (param.now[i].ExpMax <= param.now[i].Exp)
					{
						param.now[i].Exp = param.now[i].ExpMax;
						param.isFinishAddExpAnimation[i] = true;
						param.isFinishLevelupAnimation[i] = false;
					}
				}

				int exp = param.now[i].Exp;
				int expMax = param.now[i].ExpMax;
				AbilityArray[i].SetExp(exp, expMax);

				//WIN5・デバッグレースではゲージを見えなくさせる処理
				if (SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.IsWinFiveRace() ||
					SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.IsDebugRace())
				{
					AbilityArray[i].VisibleExp(false);
				}

				param.isFinishAllAnimation = false;
			}
			else if (param.isFinishLevelupAnimation[i] == false)
			{
				// Runs one frame after the gauge fills: swaps to the evolved id and flashes once.
				AbilityArray[i].SetAbilityNumber(param.end[i].Id);
				AbilityArray[i].LaunchLevelupFlash();
				param.isFinishLevelupAnimation[i] = true;
				param.isFinishAllAnimation = false;
			}
		}
	}

	public void StartExpCountUp()
	{
		param.isStartAnimation = true;
	}

	/// <summary>
	/// Linear search by ability id; returns null when the card is null or no ability matches.
	/// </summary>
	private HorseAbility FindHorseAbility(UserHorseCard horseCard, int eAbiIndex)
	{
		if (horseCard != null)
		{
			for (int i = 0; i < horseCard.AbilityList.Count; ++i)
			{
				HorseAbility horseAbility = horseCard.AbilityList[i];
				if (eAbiIndex == horseAbility.Id)
				{
					return horseAbility;
				}
			}
		}
		return null;
	}

	public bool IsFinishAllAnimation()
	{
		return param.isFinishAllAnimation;
	}
}
