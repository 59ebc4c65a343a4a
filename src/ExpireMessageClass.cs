/*
 * ExpireMsgClass carries a flag and an ExpireInfoClass.
 */
using UnityEngine;


[System.Serializable]
public class ExpireInfoClass
{
	public int IsForce;
	/// <summary>
	/// Only the value 1 reads true; 0, 2 or -1 all read false.
	/// </summary>
	public bool Force => IsForce == 1;
	public string Definition;
}


[System.Serializable]
public class ExpireMsgClass
{
	public bool exp;
	public ExpireInfoClass inf;
}
