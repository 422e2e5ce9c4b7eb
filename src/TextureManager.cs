/*
 * Caches textures by string key in one dictionary for a static instance, rebuilt on each
 * CreateInstance call.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextureManager
{
	private static TextureManager Instance = null;
	public Dictionary<string, Texture> dictionary;
    public static void CreateInstance()
	{
		// Clears the old instance's dictionary before replacing it.
		if (Instance != null)
		{
			Instance.Destructor();
			Instance = null;
		}

		if (Instance == null)
		{
			Instance = new TextureManager();
		}

		if (Instance != null)
		{
			Instance.Constructor();
		}
	}

	public void Constructor()
	{
		dictionary = new Dictionary<string, Texture>();
	}

	public void Destructor()
	{
		RemoveAll();
	}

	public void Add(string key, Texture obj)
	{
		if (dictionary != null)
           dictionary.Add(key, obj);
	}

	public void Remove(string key)
	{
		if (dictionary != null)
        dictionary.Remove(key);
	}

    public UnityEngine.Texture Find(string key)
	{
		if (dictionary != null)
		{
			Texture value = null;
			if (dictionary.TryGetValue(key, out value))
			{
				return value;
			}
			else
			{				
			// A miss is logged and returns null.
			Debug.LogWarning("key:"+key+", TryGetValue = false!!");
			}
		}
		return null;
	}

	public void RemoveAll()
	{
		if (dictionary != null)
		{
			dictionary.Clear();
			dictionary = null;
		}
		// A fresh empty dictionary is always assigned, so the cache is usable again after
		// clearing.
		dictionary = new Dictionary<string, Texture>();
	}

}
