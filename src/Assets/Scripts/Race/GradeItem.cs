/*
 * Shows four rank sprites for the selected horse's grading and reveals their panels one after
 * another. Start reads the Start, Itidori, Sikake and Spart points from CRideGrading and turns
 * each into a rank digit in a sprite name. StartSlideIn activates the first panel with a sound,
 * each OnFinishAnimation_ method activates the next, and OnFinishAnimation_Spart sets
 * IsFinishSlideIn for callers to poll.
 */
using UnityEngine;

public class GradeItem : MonoBehaviour
{
	private const int RANK_MAX = 5;
	private const int RANK_SPRITE_START_INDEX = 1;
	private const int START_POINT_MAX = 100;
	private const int ITIDORI_POINT_MAX = 200;
	private const int SIKAKE_POINT_MAX = 100;
	private const int SPART_POINT_MAX = 100;

	private const int START_SPRITE = 0;
	private const int ITIDORI_SPRITE = 1;
	private const int SIKAKE_SPRITE = 2;
	private const int SPART_SPRITE = 3;

	public UISprite[] RankSprite;
	public GameObject[] Contexts;
	public bool IsFinishSlideIn;

	void Start()
	{
		GameInfo game_info = null;
		if (SingletonMonoBehaviour<CommonObject>.Instance != null && SingletonMonoBehaviour<CommonObject>.Instance.GameInformation != null)
		{
			game_info = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		}

		if (game_info != null)
		{
			CRideGrading ride = CRideGrading.Instance();
			// GetSelectUmaban is treated as 1-based, so subtracting 1 gives the index passed to
			// each point getter. RankSprite needs at least four entries, since indexes 0 to 3 are
			// read.
			int umaban = game_info.GetSelectUmaban() - 1;
			if (ride != null && RankSprite != null)
			{
				int startPoint = ride.GetStartPoint(umaban);
				if (RankSprite[0] != null)
				{
					Debug.Log("GradeItem.cs startPoint : " + startPoint);
					SetRankSpriteFromPoint(RankSprite[0], startPoint, START_POINT_MAX, RANK_MAX);
				}

				int itidoriPoint = ride.GetItidoriPoint(umaban);
				if (RankSprite[1] != null)
				{
					Debug.Log("GradeItem.cs itidoriPoint : " + itidoriPoint);
					SetRankSpriteFromPoint(RankSprite[1], itidoriPoint, ITIDORI_POINT_MAX, RANK_MAX);
				}

				int sikakePoint = ride.GetSikakePoint(umaban);
				if (RankSprite[2] != null)
				{
					Debug.Log("GradeItem.cs sikakePoint : " + sikakePoint);
					SetRankSpriteFromPoint(RankSprite[2], sikakePoint, SIKAKE_POINT_MAX, RANK_MAX);
				}

				int spartPoint = ride.GetSpartPoint(umaban);
				if (RankSprite[3] != null)
				{
					Debug.Log("GradeItem.cs spartPoint : " + spartPoint);
					SetRankSpriteFromPoint(RankSprite[3], spartPoint, SPART_POINT_MAX, RANK_MAX);
				}
			}
		}

		enabled = false;
		IsFinishSlideIn = false;
	}

	public void SetRankSpriteFromPoint(UISprite sprite, int point, int point_max, int type_max)
	{
		if (sprite != null)
		{
			// With point_max 200, a point of 150 gives rate 0.75, which falls in the 0.7 band and
			// picks type_max - 2 = 3. Rates below 0.2, including negatives, stay at index 1, and
			// 1.0 or more gives 5.
			float rate = (float)point / (float)point_max;
			int type = RANK_SPRITE_START_INDEX;
			if (1.0f <= rate)
			{
				type = type_max;
			}
			else if (0.9f <= rate)
			{
				type = type_max - 1;
			}
			else if (0.7f <= rate)
			{
				type = type_max - 2;
			}
			else if (0.2f <= rate)
			{
				type = type_max - 3;
			}

			Debug.Log("Rate : " + rate);

			// Drops the sprite name's last character and appends the digit, so the name must end
			// in a one-character index; a trailing 1 becomes 3, for example.
			string sprite_str = sprite.spriteName.Substring(0, sprite.spriteName.Length - 1);
			sprite_str += "" + type;
			sprite.spriteName = sprite_str;
		}
	}

	public void StartSlideIn()
	{
		if (Contexts == null)
		{
			IsFinishSlideIn = true;
		}
		else if (Contexts.Length < 4)
		{
			foreach (GameObject context in Contexts)
			{
				context.SetActive(true);
			}
			IsFinishSlideIn = true;
		}
		else
		{
			GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_RAITING);
			Contexts[START_SPRITE].SetActive(true);
		}
	}

	public void OnFinishAnimation_Start()
	{
		if (Contexts != null && 4 <= Contexts.Length)
		{
			GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_RAITING);
			Contexts[ITIDORI_SPRITE].SetActive(true);
		}
	}

	public void OnFinishAnimation_Itidori()
	{
		if (Contexts != null && 4 <= Contexts.Length)
		{
			GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_RAITING);
			Contexts[SIKAKE_SPRITE].SetActive(true);
		}
	}

	public void OnFinishAnimation_Sikake()
	{
		if (Contexts != null && 4 <= Contexts.Length)
		{
			GRSPSoundPlayer.PlaySE(GRSPSoundPlayer.SE.GSP_RAITING);
			Contexts[SPART_SPRITE].SetActive(true);
		}
	}

	public void OnFinishAnimation_Spart()
	{
		if (Contexts != null && 4 <= Contexts.Length)
		{
			IsFinishSlideIn = true;
		}
	}
}
