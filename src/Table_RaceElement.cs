/*
 * Holds an entry's ID, an FH value and a flag for whether the ID refers to a card.
 */
using UnityEngine;

public class RaceElement
{
	public RaceElement()
	{
		// An Id of -1 marks an unset entry.
		Id = -1;
		FH = 0;
		bCard = false;
	}
	public int Id { get; private set; }
	public int FH { get; private set; }
	public bool bCard { get; private set; }
	
	public void SetId(int id)
	{
		// This overload leaves bCard as it was.
		Id = id;
	}
	public void SetId(int id, bool card)
	{
		Id = id;
		bCard = card;
	}
	public void SetFH(int v)
	{
		FH = v;
	}
	public bool IsCard()
	{
		return bCard;
	}
	public int GetId()
	{
		return Id;
	}

}
