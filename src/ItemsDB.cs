/*
 * Looks up an item's prefab or sprite by name in the serialized items array. Instance searches the
 * scene on first use, and again whenever the cached one compares equal to null, as a destroyed
 * object does. An unknown name gives null from either getter.
 */
using System;
using UnityEngine;

public class ItemsDB : MonoBehaviour
{
	[Serializable]
	public class Item
	{
		public string _name;
		public GameObject prefab;
		public Sprite sprite;
	}

	private static ItemsDB instance;

	public static ItemsDB Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<ItemsDB>();
			}
			return instance;
		}
	}

	[SerializeField]
	private Item[] items;

	public GameObject GetIngridientItem(string _name)
	{
		var item = FindItem(_name);
		return item != null ? item.prefab : null;
	}

	public Sprite GetIngridientSprite(string _name)
	{
		var item = FindItem(_name);
		return item != null ? item.sprite : null;
	}

	/// <summary>
	/// Names are compared lower-cased without spaces, the way Storage writes them.
	/// </summary>
	private Item FindItem(string _name)
	{
		_name = _name.ToLower().Replace(" ", string.Empty);
		// Both sides are lower-cased and stripped of spaces, so "Tomato" matches an item named "to
		// mato"; Array.Find returns the first match.
		return Array.Find(items, item => item._name.ToLower().Replace(" ", string.Empty) == _name);
	}
}
