/*
 * Serializable level data: the wheel's letters and its answer words, read by
 * LevelManager.StartLevel.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SeasonLevelClass
{
	public string Letters;
	public List<string> Words = new List<string>();
}
