/*
 * Serializable holder for a single Hat sprite reference, no behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class PointClass
{
	public Sprite Hat;
}
