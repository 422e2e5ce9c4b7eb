/*
 * Fills the grading labels once at startup. Every label is hidden first, then each ride content
 * from CRideGrading other than NOTING is shown in the label at the same position, and the
 * component then disables itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class GradeContent : MonoBehaviour
{
	public UILabel[] ContentLabel;

	void Start()
	{
		CRideGrading ride = CRideGrading.Instance();
		if (ContentLabel != null && ride != null)
		{
			string[] Note_text = new string[]{
				"",
				"[FFB51F]♪[-]",
				"",
				"",
				"[EEFF00]！[-]",
				"[FFB51F]♪[-]",
				"",
				"",
				"",
				"[EEFF00]！[-]",
				"[FFB51F]♪[-]",
				"[FFB51F]♪[-]",
				"",
				"",
				"",
				"[EEFF00]！[-]",
				"[EEFF00]！[-]",
				"[EEFF00]！[-]",
                "[EEFF00]！[-]"
			};

			for (int i = 0; i < ContentLabel.Length; ++i)
			{
				ContentLabel[i].gameObject.SetActive(false);
			}

			List<RaceEnum.RideContents> contents = ride.getRideContents();
			for (int i = 0, size = contents.Count; i < size; ++i)
			{
				if (contents[i] != RaceEnum.RideContents.NOTING)
				{
					// The content's enum value indexes both Note_text and
					// RaceTextManager.contentsText, so ContentLabel needs at least as many entries
					// as the content list.
					ContentLabel[i].text = Note_text[(int)contents[i]] + RaceTextManager.contentsText[(int)contents[i]];
					ContentLabel[i].gameObject.SetActive(true);
				}
			}
		}

		enabled = false;
	}
}
