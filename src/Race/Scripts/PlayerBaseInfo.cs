//=========================================================================
/// <summary>
/// プレイヤーの基本情報を入れるクラス
/// </summary>
public class PlayerBaseInfo
{
	//プレイヤーID
	public int PlayerID;

	// ウマ移動データ
	public MoveData stHorseMoveData = new MoveData();

	/// <summary>
	/// PlayerID keeps its default 0 until assigned; stHorseMoveData is already created by its field
	/// initializer before this constructor runs.
	/// </summary>
	public PlayerBaseInfo()
	{}
}
//=========================================================================
// End of Source
//=========================================================================
