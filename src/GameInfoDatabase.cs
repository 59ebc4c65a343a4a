/*
 * Unity asset holding game-wide configuration: a list of season entries, each with a sprite, a map
 * id and a level count, plus extra-word settings and lists.
 */
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class SeasonInfoClass
{
	public Sprite SeasonName;
	public int MapId;
	public int LevelCount;
}


public class GameInfoDatabase : ScriptableObject
{
	public List<SeasonInfoClass> Seasons = new List<SeasonInfoClass>();

	public int ExtraWordSeasonId;
	public int ExtraWordStartLevelId;
	public List<string> GlobalExtraWord = new List<string>();

	public List<ExtraWordLevelStruct> ExtraWordLevels = new List<ExtraWordLevelStruct>();
}
