/*
 * Unity asset describing one season: its id, coin and point values, level background sprite,
 * levels and extra-word strings.
 */
using System.Collections.Generic;
using UnityEngine;

public class SeasonDatabase : ScriptableObject
{
	public int SeasonId, Coin, Point;
	public Sprite LevelBackground;
	public List<SeasonLevelClass> Levels = new List<SeasonLevelClass>();
	public List<string> ExtraWords = new List<string>();
}
