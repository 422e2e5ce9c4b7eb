/*
 * Controls a horse model's body and tail for the evolution scene: it toggles them together with
 * its own object, applies palette textures, and attaches accessories. SetAccessory reserves
 * accessory slots from the horse table's flags, creates them, and finds the face bone once;
 * LateUpdate then moves the accessories to that bone each frame.
 */
using UnityEngine;

public class EvolutionHorseModel : MonoBehaviour
{
	public GameObject HorseBodyObject;
	public GameObject HorseTailObject;

	protected CAccessoryManager accessoryManager;
	protected Transform BoneFaceTrans;

	public void SetActive(bool isActive)
	{
		if (HorseBodyObject != null)
		{
			HorseBodyObject.SetActive(isActive);
		}
		if (HorseTailObject != null)
		{
			HorseTailObject.SetActive(isActive);
		}
		gameObject.SetActive(isActive);
	}

	public void SetTexture(EvolutionHorsePalette paletteInfo)
	{
		paletteInfo.ApplyBodyTexture(HorseBodyObject, 1, 1);
		paletteInfo.ApplyTailTexture(HorseTailObject);
	}

	/// <summary>
	/// The manager is created once, from the body's parent object. Slots 1, 2 and 0 follow the
	/// three table flags; with none set, nothing is created.
	/// </summary>
	public void SetAccessory(int umaID)
	{
		if (accessoryManager == null)
		{
			accessoryManager = new CAccessoryManager(HorseBodyObject.transform.parent.gameObject);
		}

		bool isReserved = false;
		if (HorseTable.GET_SR_FLG(umaID) == 1)
		{
			accessoryManager.ReserveAccessories(1, umaID);
			isReserved = true;
		}
		if (HorseTable.GET_BLNK_FLG(umaID) == 1)
		{
			accessoryManager.ReserveAccessories(2, umaID);
			isReserved = true;
		}
		if (HorseTable.GET_MASK_TYPE(umaID) != 0)
		{
			accessoryManager.ReserveAccessories(0, umaID);
			isReserved = true;
		}

		if (isReserved)
		{
			accessoryManager.CreateAccessories(umaID);

			if (BoneFaceTrans == null)
			{
				GameObject paramObj		= gameObject;
				bool paramIsActive		= paramObj.activeSelf;
				// Activates the object for the search, because GetComponentsInChildren with no
				// arguments skips inactive children, and then restores the previous active state.
				paramObj.SetActive(true);

				Transform[] transforms	= paramObj.GetComponentsInChildren<Transform>();

				for (int i = 0; i < transforms.Length; i++)
				{
					if (string.IsNullOrEmpty(transforms[i].name))
					{
						continue;
					}

					if (transforms[i].name.Equals("BoneR_face"))
					{
						BoneFaceTrans = transforms[i];
						break;
					}
				}
				paramObj.SetActive(paramIsActive);
			}
		}
	}

	protected void LateUpdate()
	{
		if (accessoryManager != null)
		{
			if (BoneFaceTrans != null)
			{
				Transform faceBone = BoneFaceTrans;
				accessoryManager.Update(faceBone.position, faceBone.rotation, Vector3.one);
			}
		}
	}
}
