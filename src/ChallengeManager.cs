/*
 * Base Unity component holding a shared points table, current step id, today's challenge data, and
 * an empty virtual hook for derived managers.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChallengeManager : MonoBehaviour
{
	/// <summary>
	/// Only keys 2 through 7 exist, so indexing any other key throws KeyNotFoundException.
	/// </summary>
	public static readonly Dictionary<int, int> Points = new Dictionary<int, int>
	{
		{ 2, 15 },
		{ 3, 20 },
		{ 4, 25 },
		{ 5, 35 },
		{ 6, 55 },
		{ 7, 75 }
	};

	[HideInInspector]
    public int CurStepId;
    [HideInInspector] public DailyChallangeDataModel TodayChallange;
    protected bool IsDateSet;
    public virtual void CheckForStartNewStep() { }
}
