/*
 * Generic response wrapper, plus a class pairing raw bytes with an id.
 */
using UnityEngine;

public class ServerResponseClass<T> 
{
	public bool Status;
	public T Result;
	public string Error;
}

public class DownloadResponseClass
{
	public byte[] Res;
	public int Id;

	/// <summary>
	/// Res stays null until assigned.
	/// </summary>
	public DownloadResponseClass(int id)
	{
		Id = id;
	}
}
