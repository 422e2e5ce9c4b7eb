/*
 * Holds the RaceAbility this effect belongs to; SetRaceAbility sets it, and OnDestroy clears it.
 */
using UnityEngine;

/// <summary>
/// アビリティ発動の演出。どのアビリティ (RaceAbility) の演出かを持つ。
/// </summary>
public class RacePerformanceAbility : MonoBehaviour
{
	protected RaceAbility raceAbility;

	public void SetRaceAbility(RaceAbility ability)
	{
		raceAbility = ability;
	}

	public void OnDestroy()
	{
		raceAbility = null;
	}
}
