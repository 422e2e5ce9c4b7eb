/*
 * Plays a ButtonSE sound id through GRSPSoundPlayer.PlaySE.
 */
using UnityEngine;

public class GSPButtonSE : ButtonSE<GRSPSoundPlayer.SE>
{
	protected override void PlaySE(GRSPSoundPlayer.SE soundID)
	{
		GRSPSoundPlayer.PlaySE(soundID);
	}
}
