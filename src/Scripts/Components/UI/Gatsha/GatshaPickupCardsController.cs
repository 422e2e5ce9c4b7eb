/*
 * Cycles a panel through up to five horse cards. SetCardIDList builds the card list from IDs,
 * Initialize adds the leg-quality icon, and StartShowCard fills the panel from the first card.
 * After DelaySecond, Update calls MoveRight every IntervalSecond, which picks the next index and
 * starts the MoveCard coroutine. MoveCard animates the picture and then fills the labels through
 * SetRareHorseCardInfo, while lockMove keeps two slides from overlapping.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GatshaPickupCardsController : MonoBehaviour {

	/// <summary>
	/// Caps how many cards the carousel cycles through: indices wrap at the smaller of this and the
	/// list size, and PageLabel shows it as the page total.
	/// </summary>
	protected const int FocusRareCardNum = 5;	
		
	public float IntervalSecond;
	public float DelaySecond;
	/// <summary>
	/// Countdown to the next automatic slide; Start seeds it with DelaySecond and Update resets it
	/// to IntervalSecond each time it reaches zero.
	/// </summary>
	protected float waitSecond;
	
	public GameObject LegQualityPrefab;
	
	public GameObject RareCardInfoRightSide;
	public UILabel RareHorseName;
	public UILabel RareLegQualityTitle;
	public UILabel RareCategoryValue;
	public UILabel RareDistanceTitle;
	public UILabel RareDistanceValue;
	public UILabel LegQualityTitle;
	public RaritySpriteController Rarity;
	public UILabel LevelValue;
	public UILabel PageLabel;
	
	public UITexture RareHorsePicture;
	/// <summary>
	/// Resting x of the picture; each slide leaves from here and MoveCard snaps the picture back to
	/// it at the end.
	/// </summary>
	protected float cardSourcePosition = -172f;

	protected LegQuality LegQualityIcon;

	protected int currentFocusCardIndex;
	protected int nextFocusCardIndex;

	/// <summary>
	/// Held true for the whole of MoveCard so MoveLeft and MoveRight return at once; an automatic
	/// slide that fires while locked is skipped, since Update still resets the timer.
	/// </summary>
	protected bool lockMove;
	
	protected float cardTargetPosition;
	protected float cardTarget2Position;

	protected int nextFocusRare;

	protected List<UserHorseCard> cardList = new List<UserHorseCard>();
	
	
	void Start()
	{
		waitSecond = DelaySecond;
	}
	
	void Update()
	{
		if(waitSecond <= 0)
		{
			MoveRight();
			waitSecond = IntervalSecond;
		}
		else
		{
			waitSecond -= Time.deltaTime;
		}
	}	
	
	/// <summary>
	/// Must run before cards are shown, because SetRareHorseCardInfo only updates the leg-quality
	/// icon once it exists.
	/// </summary>
	public void Initialize()
	{	
		LegQualityIcon = GameObjectUtility.InstantiateWithComponent<LegQuality>(LegQualityPrefab);
		if(LegQualityIcon != null)
		{
			LegQualityIcon.transform.parent = RareCardInfoRightSide.transform;
			LegQualityIcon.transform.localPosition = new Vector3(104, -152, -2);
			LegQualityIcon.transform.localScale = new Vector3(0.6f, 0.6f, 1);
		}
	}
	
	public void SetCardIDList(int[] cardIDList)
	{		
		cardList.Clear();
		if(cardIDList != null && 0 < cardIDList.Length)
		{
			for (int loop = 0; loop < cardIDList.Length; loop++) {
				int cardID = cardIDList[loop];
				UserHorseCard userHorseCard = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.InitCardData(cardID);
				cardList.Add(userHorseCard);
			}
		}
	}
	
	public void StartShowCard()
	{		
		if(cardList != null && cardList.Count > 0)
		{
			SetRareHorseCardInfo(cardList[0]);
		}
	}
	
	public void SetVisibleForCardInfoRightSide(bool visibleInfo)
	{
		if(RareCardInfoRightSide != null)
		{
			RareCardInfoRightSide.SetActive(visibleInfo);
		}
	}
	
	public void SetRareHorseCardInfo(UserHorseCard cardInfo)
	{
		if(cardInfo != null)
		{
			if(RareHorsePicture != null)
			{
				HorceCardTexture horceCardTexture = RareHorsePicture.GetComponent<HorceCardTexture>();
				if(horceCardTexture != null)
				{
					HorceCardTexture.SetSpriteCardImage(RareHorsePicture, cardInfo.ImageFileNo, 1, 203f, 145f, false);
				}
			}
		}
		
		if(RareHorseName != null)
		{
			string name = cardInfo == null?string.Empty : HorseTable.GetHorseName(cardInfo.HorseDataTableID);
			RareHorseName.text = name;
		}
		
		if(RareCategoryValue != null)
		{
			if(cardInfo == null)
			{
				RareCategoryValue.text = string.Empty;
				Debug.Log("card is null");
			}
			else
			{
				// Each set bit among the low seven overwrites the label, so the highest one wins:
				// a mask of 5 (bits 0 and 2) shows category 2. With no bit set the label keeps its
				// previous text.
				int category = HorseTable.GET_CATEGORY_TYPE((int)cardInfo.HorseDataTableID);
				for (int i=0; i < 7; i++)
				{
					if(1 == (category >> i & 1))
					{
						string categoryName = HorseTable.GetCategoryName(i);
						RareCategoryValue.text = categoryName;
					}				
				}
			}
		}
		
		if(RareDistanceValue != null)
		{
			if(cardInfo == null)
			{
				RareDistanceValue.text = string.Empty;
			}
			else
			{
				int[] dist = { 1200, 1600, 2200, 4000};
				string[] categories = { "スプリント", "マイル", "ミドル", "ロング"};
				// Maps the best-distance value onto a width and picks the first threshold it does
				// not exceed: a value of 3 gives 1600, which matches index 1; above 15 the width
				// passes 4000 and the label stays empty.
				int width = 1000 + HorseTable.GET_DIST_BEST((int)cardInfo.HorseDataTableID)* 200;
				RareDistanceValue.text = string.Empty;
				for(int i = 0; i < dist.Length; ++i) 
				{
					if(width <= dist[i]) 
					{
						RareDistanceValue.text = categories[i];
						break;
					}
				}			
			}
		}
		
		if(Rarity != null)
		{
			if(cardInfo == null)
			{
				Rarity.SetActive(false);
			}
			else
			{
				Rarity.SetActive(true);
				int maxRarity = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation.CardProfileData.GetInt(cardInfo.CardID, CardProfileTable.ValueIntKey.MaxRarity);
				Rarity.SetRarity(cardInfo.Rera, maxRarity);				
			}
		}
		
		if(LegQualityIcon != null)
		{
			if(cardInfo == null)
			{
				LegQualityIcon.gameObject.SetActive(false);
			}
			else
			{
				LegQualityIcon.gameObject.SetActive(true);
				LegQualityIcon.SetLegQuality((int)cardInfo.HorseDataTableID);
			}
		}
		
		if(LevelValue != null)
		{
			if(cardInfo == null)
			{
				LevelValue.text = string.Empty;
			}
			else
			{
				LevelValue.text = string.Format("Lv.{0}", cardInfo.Level);
			}			
		}

		if(PageLabel != null)
		{
			if(cardInfo == null)
			{
				PageLabel.text = string.Empty;
			}
			else
			{
				PageLabel.text = string.Format("{0} / {1}", currentFocusCardIndex + 1, FocusRareCardNum); 
			}
		}
	}

	protected void MoveLeft()
	{
		if(lockMove || cardList.Count == 0) 
		{
			return;
		}
			
		if(RareHorsePicture != null)
		{
			cardTargetPosition = cardSourcePosition + 600;
			cardTarget2Position = cardSourcePosition - 600;
		}
		
		// Adding the count before the modulo keeps the index non-negative: with three cards, index
		// 0 wraps to 2.
		nextFocusCardIndex = (currentFocusCardIndex - 1 + Mathf.Min(FocusRareCardNum, cardList.Count)) % Mathf.Min(FocusRareCardNum, cardList.Count);
		StartCoroutine(MoveCard());
	}

	protected void MoveRight()
	{
		if(lockMove || cardList.Count == 0)
		{
			return;
		}
		
		if(RareHorsePicture != null)
		{
			cardTargetPosition = cardSourcePosition - 600;
			cardTarget2Position = cardSourcePosition + 600;
		}
		
		// With eight cards the limit is five, so index 4 wraps to 0 and cards beyond the fifth are
		// never shown.
		nextFocusCardIndex = (currentFocusCardIndex + 1) % Mathf.Min(FocusRareCardNum, cardList.Count);		
		StartCoroutine(MoveCard());
	}
	
	/// <summary>
	/// Slides the picture to cardTargetPosition over 0.15 s, swaps its image to the next card,
	/// slides it in from cardTarget2Position, then commits the index and refreshes the labels; the
	/// info panel stays hidden meanwhile.
	/// </summary>
	protected IEnumerator MoveCard()
	{
		lockMove = true;
		
		SetVisibleForCardInfoRightSide(false);
		
		if(RareHorsePicture != null)
		{
			float duration = 0.15f;		
			float pastTime = 0f;
			
			Vector3 pos = Vector3.zero;
			while(pastTime < duration)
			{
				float posX =		
					Mathf.Lerp(cardSourcePosition, cardTargetPosition, Mathf.Clamp01(pastTime/duration));
				
				pos = RareHorsePicture.transform.localPosition;
				pos.Set(posX,pos.y,pos.z);
				RareHorsePicture.transform.localPosition = pos;
				
				pastTime += Time.deltaTime;
				yield return null;
			}
			
			HorceCardTexture cardTexture = RareHorsePicture.GetComponent<HorceCardTexture>();
			if(cardTexture != null)
			{
				HorceCardTexture.SetSpriteCardImage(RareHorsePicture, cardList[nextFocusCardIndex].ImageFileNo, 1, 203f, 145f, false);
			}		
			
			pastTime= 0f;
			while(pastTime < duration)
			{
				float posX =		
					Mathf.Lerp(cardTarget2Position, cardSourcePosition, Mathf.Clamp01(pastTime/duration));
				
				pos = RareHorsePicture.transform.localPosition;
				pos.Set(posX,pos.y,pos.z);
				RareHorsePicture.transform.localPosition = pos;
				
				pastTime += Time.deltaTime;
				yield return null;
			}
			
			// The loop can end before the lerp reaches 1, so the final position is set exactly.
			pos.Set(cardSourcePosition,pos.y,pos.z);
			RareHorsePicture.transform.localPosition = pos;
		}
		
		yield return null;
		
		currentFocusCardIndex = nextFocusCardIndex;
		
		SetRareHorseCardInfo(cardList[currentFocusCardIndex]);
		
		SetVisibleForCardInfoRightSide(true);
		
		lockMove = false;
	}
}
