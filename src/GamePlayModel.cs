/*
 * Serializable shapes for a promo JSON feed. A wrapper holds an enable flag and a list of entries,
 * and each entry holds store ids and image URLs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class GamePromo
{
	public string name;
	public string android_id;
	public string ios_id;
	public string image_portrait;
	public string image_landscape;
	public string image_icon;

	public bool IsAndroidAvailable()
	{
		// Only the exact empty string counts as unavailable, so a null id still returns true.
		return android_id != string.Empty;
	}

	public bool IsIOSAvailable()
	{
		return ios_id != string.Empty;
	}
}

[Serializable]
public class JsonWrapper<T>
{
	public bool enable;
	public List<T> games;

	public JsonWrapper()
	{
		// A newly constructed wrapper starts with an empty, non-null list.
		games = new List<T> ();
	}
}
