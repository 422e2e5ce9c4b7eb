/*
 * Debug page that grants cards to the target user and logs the user's card state. OnGUI buttons
 * only raise one-shot request flags or move a card index. Update re-fetches GameInfo and UserInfo
 * from CommonObject, then performs each pending request and clears its flag. Grants build cards
 * from card profile table rows via InitCardData and pass them to SetCardData, after raising the
 * card list size.
 */
using UnityEngine;

public class DebugMenuItemForCard : DebugWindow.DebugMenuItem
{

	/// <summary>
	/// Lowest selectable card index; none of the grants here read row 0 of the profile table.
	/// </summary>
	private const int START_INDEX = 1;
	protected bool	bAllCardGet		= false;
	protected bool	bSpCardGet		= false;
	protected bool	bCardGet		= false;
	protected bool	bOutputCardInfo	= false;

	private UserInfo userInfo		= null;
	private int indexID				= START_INDEX;
	protected Rect rect 			= new Rect();
	/// <summary>
	/// Static and filled once by OnGUI from the profile table length, so all instances share it and
	/// it is never reread.
	/// </summary>
	private static int MAX_INDEX	= 0;

	private GameInfo gameInfo		= null;

	public override string GetCategoryName()
	{
		return "Card";
	}
	
	public override void Update()
	{
		// Re-fetches the cached references when either is missing or the target user has changed,
		// so grants go to the current target.
		if ((gameInfo == null) || (userInfo == null) || (CommonObject.Instance != null && userInfo != CommonObject.Instance.TargetUserInfo))
		{
			if (CommonObject.Instance != null)
			{
				gameInfo	= CommonObject.Instance.GameInformation;
				userInfo	= CommonObject.Instance.TargetUserInfo;
			}
		}
	
		if( bAllCardGet )
		{
			if ((gameInfo != null) && (userInfo != null))
			{
				CardProfileTable cardProfile = gameInfo.GetCardProfileTable();

				// Raises capacity to 999. If that can't hold the current cards plus one per table
				// row, the shortfall is passed to AddCardListSize. Example: count 900 and 200 rows
				// gives 999 <= 1100, len 99, add 200 - 99 - 1 = 100.
				userInfo.SetCardListSize(999);
				if (userInfo.CardListSize <= userInfo.CardList.Count + cardProfile.GetLength())
				{
					int len	= userInfo.CardListSize - userInfo.CardList.Count;
					int add	= cardProfile.GetLength() - len - 1;
					userInfo.AddCardListSize(add);
				}

				// Row 0 is skipped, and rows with a non-positive CardNo are passed over.
				int i = 1;
				int id;
				while (i < cardProfile.GetLength())
				{
					id = cardProfile.GetInt(i, CardProfileTable.ValueIntKey.CardNo);
					if (id <= 0)
					{
						i++;
						continue;
					}

					userInfo.SetCardData( gameInfo.InitCardData(id) );

					i++;
				}

			}
			bAllCardGet = false;
		}
		if( bSpCardGet )
		{
			if ((gameInfo != null) && (userInfo != null))
			{
				CardProfileTable cardProfile = gameInfo.GetCardProfileTable();

				userInfo.SetCardListSize(999);
				int i = 1;
				int id;
				while (i < cardProfile.GetLength())
				{
					// Only rows with a positive Usefulness value are granted; capacity is set to
					// 999 with no extra growth.
					if ( cardProfile.GetInt(i, CardProfileTable.ValueIntKey.Usefulness) > 0 )
					{
						id = cardProfile.GetInt(i, CardProfileTable.ValueIntKey.CardNo);
						if (id <= 0)
						{
							i++;
							continue;
						}

						userInfo.SetCardData( gameInfo.InitCardData(id) );
					}
					i++;
				}

			}
			bSpCardGet = false;
		}

		if( bCardGet )
		{
			if ((gameInfo != null) && (userInfo != null))
			{
				CardProfileTable cardProfile = gameInfo.GetCardProfileTable();
				userInfo.SetCardListSize(200);
				// indexID is passed straight to InitCardData as the card id, and only when it is
				// below the table length.
				if (cardProfile.GetLength() > indexID)
				{
					userInfo.SetCardData( gameInfo.InitCardData(indexID) );
				}
				
			}
			bCardGet = false;
		}

		// Unlike the grant flags, this one stays set while gameInfo or userInfo is missing, so the
		// dump retries on each later Update.
		if (bOutputCardInfo && (gameInfo != null) && (userInfo != null))
		{
			if (userInfo.CardList != null)
			{
				Debug.Log("------------CardList Start--------------------------------");
				for (int i=0; i<userInfo.CardList.Count; ++i)
				{
					// Entries are fetched through CardUtility by position; null entries are
					// skipped rather than ending the loop.
					UserHorseCard card = CardUtility.GetCardList(i);
					if (card == null)
					{
						continue;
					}
					Debug.Log(card.ToString());
				}
				Debug.Log("------------CardList End----------------------------------");
			}
			
			if (userInfo.BestCardList != null)
			{
				Debug.Log("----------BestCardList Start------------------------------");
				for (int i=0 ; i<userInfo.BestCardList.Count ; ++i)
				{
					UserHorseCard card = CardUtility.GetBestCardList(i);
					if (card == null)
					{
						continue;
					}
					Debug.Log(card.ToString());
				}
				Debug.Log("----------BestCardList End--------------------------------");
			}

			if (gameInfo.FocusHorseCard != null)
			{
				Debug.Log("------------FocusHorseCard Start--------------------");
				UserHorseCard card = gameInfo.FocusHorseCard;
				if (card != null)
				{
					Debug.Log(card.ToString());
				}
				Debug.Log("------------FocusHorseCard End----------------------");
			}

			if (gameInfo.EntryHorseCard != null)
			{
				Debug.Log("-------------EntryHorseCard Start-------------------");
				for (int i=0; i<gameInfo.EntryHorseCard.Count; ++i)
				{
					UserHorseCard card = gameInfo.EntryHorseCard[i];
					if (card == null)
					{
						continue;
					}
					Debug.Log(card.ToString());
				}
				Debug.Log("-------------EntryHorseCard End---------------------");
			}
			bOutputCardInfo = false;
		}
	}

	public override Vector2 OnGUI(float posX, float posY){
		Vector2 size				= Vector2.zero;
		const float BOX_W			= 100;
		const float BOX_H			= 30;
		const float MARGIN			= 10;

		float offsetY = posY;

		// Nothing is drawn and a zero size is returned on the Title scene.
		if (Application.loadedLevelName.Equals("Title")) {
			return size;
		}

		rect.Set( posX, offsetY, BOX_W, BOX_H );
		if(GUI.Button(rect, "All Card Get")){
			bAllCardGet		= true;
		}
		offsetY += MARGIN + BOX_H;

		rect.Set( posX, offsetY, BOX_W, BOX_H );
		if(GUI.Button(rect, "SP Card Get")){
			bSpCardGet		= true;
		}
		offsetY += MARGIN + BOX_H;

		rect.Set( posX, offsetY, 200, 30 );
		if(GUI.Button(rect, "Output Card Info")){
			bOutputCardInfo	= true;
		}

		offsetY += MARGIN + BOX_H;

		#region ID

		GameInfo gameInfo;

		// The first call that finds GameInfo caches the table length. Until then the index
		// controls are not drawn and a zero size is returned.
		if(MAX_INDEX == 0)
		{
			gameInfo = null;

			if (CommonObject.Instance != null && CommonObject.Instance.GameInformation != null)
			{
				gameInfo = CommonObject.Instance.GameInformation;
			}

			if (gameInfo == null)
			{
				return size;
			}

			CardProfileTable cardProfile = gameInfo.CardProfileData;
			MAX_INDEX = cardProfile.GetLength();
		}

		// 前へ1
		rect.Set( posX+8, offsetY, 100, 50 );
		// Stepping below 1 jumps to MAX_INDEX and stepping past MAX_INDEX jumps to 1, rather than
		// wrapping by remainder. Index 5 minus 10 gives MAX_INDEX, not MAX_INDEX - 5.
		if(GUI.Button(rect, "ID-1 <" ) ){
			indexID--;
			if( indexID < 1 ){
				indexID = MAX_INDEX;
			}
		}
		// 次へ1
		rect.Set( posX+8+200, offsetY, 100, 50 );
		if(GUI.Button(rect, "> ID+1" ) ){
			indexID++;
			if( MAX_INDEX < indexID ){
				indexID = 1;
			}
		}
		offsetY += MARGIN + BOX_H;

		// 前へ10
		rect.Set( posX+8, offsetY, 100, 50 );
		if(GUI.Button(rect, "ID-10 <" ) ){
			indexID -= 10;
			if( indexID < 1 ){
				indexID = MAX_INDEX;
			}
		}
		// 次へ10
		rect.Set( posX+8+200, offsetY, 100, 50 );
		if(GUI.Button(rect, "> ID+10" ) ){
			indexID += 10;
			if( MAX_INDEX < indexID ){
				indexID = 1;
			}
		}

		offsetY += MARGIN + BOX_H;

		// 前へ100
		rect.Set( posX+8, offsetY, 100, 50 );
		if(GUI.Button(rect, "ID-100 <" ) ){
			indexID -= 100;
			if( indexID < 1 ){
				indexID = MAX_INDEX;
			}
		}
		// 次へ100
		rect.Set( posX+8+200, offsetY, 100, 50 );
		if(GUI.Button(rect, "> ID+100" ) ){
			indexID += 100;
			if( MAX_INDEX < indexID ){
				indexID = 1;
			}
		}

		// ID表示
		rect.Set( posX+8+100+20, offsetY-40, 100, 50 );
		// The ID label is drawn 40 above the last step row, between the two button columns.
		GUI.Label( rect, "ID " + indexID.ToString() );

		// セット
		rect.Set( posX+8, offsetY+50, 100, 50 );
		if(GUI.Button(rect, "CardId Set" ) ){
			bCardGet = true;
		}

		#endregion

		// Height runs from posY to the bottom of the CardId Set button area.
		size.Set( BOX_W+200, offsetY+50-posY + BOX_H );
		return size;
	}
}
