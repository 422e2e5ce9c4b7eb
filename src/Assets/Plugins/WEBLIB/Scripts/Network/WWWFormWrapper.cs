/*
 * Keeps form fields in the order they were added, duplicates included. Each CreateForm call builds
 * a new WWWForm from them, so the same wrapper can produce the form again when a request is
 * resent.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 送信フォーム.
/// 項目を順に保持し、送信時に WWWForm を作る.
/// </summary>
public class WWWFormWrapper
{
	protected List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

	public void Add(string key, string value)
	{
		fields.Add(new KeyValuePair<string, string>(key, value));
	}

	public void Add(string key, int value)
	{
		Add(key, value.ToString());
	}

	/// <summary>
	/// 送信用の WWWForm を作る
	/// </summary>
	public WWWForm CreateForm()
	{
		WWWForm form = new WWWForm();
		foreach (KeyValuePair<string, string> field in fields)
		{
			// Fields are added in insertion order, and a repeated key is sent twice.
			form.AddField(field.Key, field.Value);
		}
		return form;
	}
}
