/*
 * Serializable data holder pairing a SeasonId with a Point value.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelUpInfoClass
{
	public int SeasonId;
	public int Point;
}
