using System.Collections.Generic;

/// <summary>
/// The first key selects an inner dictionary and the second key selects an entry in it.
/// </summary>
public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="MultiKeyDictionary`3"/> class.
	/// </summary>
	public MultiKeyDictionary () : base ()
	{
	}
        
	/// <summary>
	/// Gets the <see cref="Dictionary&lt;TKey1, TValue&gt; "/> with the specified key.
	/// </summary>
	/// <param name="key">Key.</param>
	public new Dictionary<T2, T3> this [T1 key]
	{
		get
		{
			// Reading an absent first key adds an empty inner dictionary, so lookups grow the
			// outer map.
			if (!ContainsKey (key))
				Add (key, new Dictionary<T2, T3> ());
            
			Dictionary<T2, T3> tDictionary = null;

			TryGetValue (key, out tDictionary);
            
			return tDictionary;
		}
	}
        
	/// <summary>
	/// Unlike the indexer, this check never adds entries.
	/// </summary>
	public bool ContainsKey (T1 key1, T2 key2)
	{
		Dictionary<T2, T3> tDictionary = null;

		base.TryGetValue (key1, out tDictionary);
        
		if (tDictionary == null)
			return false;
        
		return tDictionary.ContainsKey (key2);
	}
}
