/// <summary>
/// ChangeScene runs the subclass's OnChangeScene, then ResetChangeSceneInfo, which by default
/// clears BackSceneInfo.
/// </summary>
public abstract class SceneChangeInfo
{
	protected abstract void OnChangeScene();
	
	public void ChangeScene()
	{
		OnChangeScene();
		// Runs after the switch call, so OnChangeScene can still read BackSceneInfo.
		ResetChangeSceneInfo();
	}

    protected virtual void ResetChangeSceneInfo()
    {
        var gameInfo = SingletonMonoBehaviour<CommonObject>.Instance.GameInformation;
        gameInfo.BackSceneInfo = null;
    }
}
