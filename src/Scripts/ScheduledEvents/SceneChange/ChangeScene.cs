/// <summary>
/// Three SceneChangeInfo subclasses each choose a destination scene. The race scene name comes from
/// game information. Before loading Gatsha, a card-list check flag is set and CardSizeOver is
/// zeroed. ItemBox loads directly.
/// </summary>
public class RaceMenuSceneChangeInfo : SceneChangeInfo
{
	protected override void OnChangeScene()
	{
		var gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		SceneChanger.ChangeScene(gameInfo.GetRaceSceneName());
	}
}

public class GatshaSceneChangeInfo : SceneChangeInfo
{
	protected override void OnChangeScene()
	{
        Gatsha.DoCheckCardListCount = true;
        var gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
		// Zeroed before the switch so the Gatsha scene does not read a value set earlier.
		gameInfo.CardSizeOver = 0;
		SceneChanger.ChangeScene("Gatsha");
	}
}

public class ItemBoxSceneChangeInfo : SceneChangeInfo
{
    protected override void OnChangeScene()
    {
        SceneChanger.ChangeScene("ItemBox");
    }
}
