/// <summary>
/// Holds one scene object reference, null until a caller assigns it.
/// </summary>
public class DuplicateFriendData
{
	public UnityEngine.GameObject	DuplicateFriend;
	
	public DuplicateFriendData()
	{
		DuplicateFriend = null;
	}
}
