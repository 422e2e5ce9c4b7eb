/*
 * Draws a test grid of IMGUI buttons, each of which calls the SoundPlayer singleton to play, fade,
 * stop, pause or resume background music and sound effects, using the clips assigned in the
 * inspector.
 */
using UnityEngine;

public class TestSoundMain : MonoBehaviour
{
	public AudioClip BgmClip;
	public AudioClip SeClip1;
	public AudioClip SeClip2;
	public AudioClip SeClip3;
	public AudioClip SeClip4;
	public AudioClip SeClip5;
	public AudioClip SeClip6;
	/// <summary>
	/// Reused for every button: Set overwrites it before each GUI.Button, so positions follow a 100
	/// by 40 grid with x = 100 × column and y = 40 × row.
	/// </summary>
	private Rect buttonRect;

	void OnGUI()
	{
		buttonRect.Set( 0, 0, 100, 40 );
		if( GUI.Button( buttonRect, "play bgm" ) )
		{
			SoundPlayer.Instance.PlayBGM( BgmClip );
		}
		buttonRect.Set( 100, 0, 100, 40 );
		if( GUI.Button( buttonRect, "playfade bgm" ) )
		{
			// Plays the same clip with two extra float arguments, 1.0 and 4.0, which the button
			// label names as the fading form.
			SoundPlayer.Instance.PlayBGM( BgmClip, 1.0f, 4.0f );
		}
		buttonRect.Set( 200, 0, 100, 40 );
		if( GUI.Button( buttonRect, "stop bgm" ) )
		{
			SoundPlayer.Instance.StopBGM();
		}
		buttonRect.Set( 300, 0, 100, 40 );
		if( GUI.Button( buttonRect, "stopfade bgm" ) )
		{
			SoundPlayer.Instance.StopBGM( 4.0f );
		}


		buttonRect.Set( 0, 40, 100, 40 );
		if( GUI.Button( buttonRect, "play se1" ) )
		{
			SoundPlayer.Instance.PlaySE( SeClip1 );
		}
		buttonRect.Set( 100, 40, 100, 40 );
		if( GUI.Button( buttonRect, "play se2" ) )
		{
			SoundPlayer.Instance.PlaySE( SeClip2 );
		}
		buttonRect.Set( 200, 40, 100, 40 );
		if( GUI.Button( buttonRect, "play fade se2" ) )
		{
			// Passes 1.0, false and 2.0 in addition to the clip, while the other effect buttons
			// use the one-argument call.
			SoundPlayer.Instance.PlaySE( SeClip2, 1.0f, false, 2.0f );
		}

		buttonRect.Set( 0, 80, 100, 40 );
		if( GUI.Button( buttonRect, "play se3" ) )
		{
			SoundPlayer.Instance.PlaySE( SeClip3 );
		}
		buttonRect.Set( 100, 80, 100, 40 );
		if( GUI.Button( buttonRect, "play se4" ) )
		{
			SoundPlayer.Instance.PlaySE( SeClip4 );
		}

		buttonRect.Set( 0, 120, 100, 40 );
		if( GUI.Button( buttonRect, "play se5" ) )
		{
			SoundPlayer.Instance.PlaySE( SeClip5 );
		}
		buttonRect.Set( 100, 120, 100, 40 );
		if( GUI.Button( buttonRect, "play se6" ) )
		{
			SoundPlayer.Instance.PlaySE( SeClip6 );
		}
		// Row y = 160 is left empty, so the stop buttons start at y = 200.
		buttonRect.Set( 0, 200, 100, 40 );
		if( GUI.Button( buttonRect, "se stopfade" ) )
		{
			// All six clips are stopped with the same time value.
			var time = 3.0f;
			SoundPlayer.Instance.StopSE( SeClip1, time );
			SoundPlayer.Instance.StopSE( SeClip2, time );
			SoundPlayer.Instance.StopSE( SeClip3, time );
			SoundPlayer.Instance.StopSE( SeClip4, time );
			SoundPlayer.Instance.StopSE( SeClip5, time );
			SoundPlayer.Instance.StopSE( SeClip6, time );
		}
		buttonRect.Set( 100, 200, 100, 40 );
		if( GUI.Button( buttonRect, "se stop" ) )
		{
			SoundPlayer.Instance.StopSEAll();
		}

		buttonRect.Set( 0, 240, 100, 40 );
		if( GUI.Button( buttonRect, "se pause" ) )
		{
			// PauseSEAll(true) and PauseSEAll(false) pause and resume every effect, matching the
			// two button labels.
			SoundPlayer.Instance.PauseSEAll( true );
		}

		buttonRect.Set( 100, 240, 100, 40 );
		if( GUI.Button( buttonRect, "se resume" ) )
		{
			SoundPlayer.Instance.PauseSEAll( false );
		}
	}

}
