using UnityEngine;

/// <summary>
/// シーンに一つだけ存在し、シーン切り替えの際にも破棄されないMonoBehaviour.
/// 二つ目以降に生成されたものは破棄する.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
{
	protected static T instance;

	/// <summary>
	/// 唯一のインスタンス. 未生成または破棄済みならnull.
	/// </summary>
	public static T Instance
	{
		get { return instance; }
	}

	protected void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = (T)this;
		DontDestroyOnLoad(gameObject);
		Initialize();
	}

	/// <summary>
	/// 初期化する. 生成時に一度だけ呼ばれる.
	/// </summary>
	protected virtual void Initialize()
	{
	}
}
