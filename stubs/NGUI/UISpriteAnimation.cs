// Stand-in for NGUI's UISpriteAnimation, written for this project from what the game calls (not NGUI's code).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Steps the UISprite on its GameObject through the atlas sprites whose names start with namePrefix,
/// framesPerSecond frames a second. Without such sprites the animation is one frame long.
/// </summary>
public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public string namePrefix = "";
	public bool loop = true;

	UISprite mSprite;
	readonly List<string> mFrames = new List<string>();
	float mElapsed;
	int mIndex;
	bool mActive = true;

	public bool isPlaying { get { return enabled && mActive; } }

	void Start() { Rebuild(); }

	void Update()
	{
		if (!mActive || framesPerSecond <= 0) return;
		if (mSprite == null) Rebuild();
		mElapsed += Time.deltaTime;
		float frameTime = 1f / framesPerSecond;
		while (mActive && mElapsed >= frameTime)
		{
			mElapsed -= frameTime;
			int count = Mathf.Max(1, mFrames.Count);
			if (mIndex + 1 < count) mIndex++;
			else if (loop) mIndex = 0;
			else mActive = false;
			ShowFrame();
		}
	}

	/// <summary>Starts again from the first frame.</summary>
	public void Reset()
	{
		mActive = true;
		mIndex = 0;
		mElapsed = 0f;
		if (mSprite == null) Rebuild();
		ShowFrame();
	}

	void Rebuild()
	{
		mSprite = GetComponent<UISprite>();
		mFrames.Clear();
		if (mSprite == null || mSprite.atlas == null || mSprite.atlas.spriteNames == null) return;
		foreach (string n in mSprite.atlas.spriteNames)
			if (n != null && n.StartsWith(namePrefix ?? "", System.StringComparison.Ordinal)) mFrames.Add(n);
		mFrames.Sort(System.StringComparer.Ordinal);
	}

	void ShowFrame()
	{
		if (mSprite != null && mIndex < mFrames.Count) mSprite.spriteName = mFrames[mIndex];
	}
}
