/*
 * Wraps a list so it can be JSON-serialized, and saves it under a key during construction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SerializableListClass<T>
{
	public List<T> SerializableList = new List<T>();

	public SerializableListClass(string key, List<T> list, bool en = false)
	{
		SerializableList = list;
		Save(key, en);
	}

	void Save(string key, bool en)
	{
		// en chooses StorageManager.Encode over plain Save.
		if (!en)
		{
			StorageManager.Save(key, StorageManager.ToJson(this));
		}
		else
		{
			StorageManager.Encode(key, StorageManager.ToJson(this));
		}
	}
}
