/*
 * Drives the word-drawing line from level events. A drag start seeds two points at the origin, and
 * the last point then follows the pointer through OnCreatingWord. Entering a new character pins
 * that point there and pauses following; leaving it adds a fresh moving end. DrawPaused carries
 * the pause from OnEnterMainChar to OnExitChar, and word result events recolour the line.
 */
using System.Collections.Generic;
using UnityEngine;
using Linker;
using UnityEngine.UI;
using DG.Tweening;

public class LineDrawer : BaseLineDrawer
{
	private Animation Anim;

	private void Start()
	{
		Anim = GetComponent<Animation>();
		Linker.Link.LevelMg.OnCreatingWordStart += OnCreatingWordStart;
		Linker.Link.LevelMg.OnCreatingWordFinish += OnCreatingWordFinished;
		Linker.Link.LevelMg.OnExitChar += OnExitChar;

		Linker.Link.LevelMg.OnWordFound += LineColorOnwordFound;
		Linker.Link.LevelMg.OnWordNotFound += LineColorOnwordNotFound;
		Linker.Link.ExtraWordMg.OnExWordFound += LineColorOnwordExtra;
		Linker.Link.CrossyLevelHandler.OnExWordFound += LineColorOnwordExtra;

	}
	bool DrawPaused = false;
	private void OnCreatingWordStart(Transform origin)
	{
		DisableLine();
		Anim.Stop();
		LineManager.color = Color.white;
		// Removing before adding keeps GetLinePoint subscribed once, even if an earlier drag left
		// it attached.
		Linker.Link.LevelMg.OnCreatingWord -= GetLinePoint;
		Linker.Link.LevelMg.OnCreatingWord += GetLinePoint;
		// The first point is the fixed anchor and the second is the end that GetLinePoint keeps
		// moving.
		CreatePoint(origin.position);
		CreatePoint(origin.position);
	}
	public void OnEnterMainChar(MainChar enteredChar)
	{
		// A character not yet in the word becomes a fixed corner: the moving end snaps to it and
		// following stops until OnExitChar.
		if (!Linker.Link.LevelMg.CharExistBefore(enteredChar))
		{
			MainPoints[MainPoints.Count - 1] = enteredChar.transform.localPosition;
			UpdateCurveLine();
			Linker.Link.LevelMg.OnCreatingWord -= GetLinePoint;
			DrawPaused = true;
		}

		else if (Linker.Link.LevelMg.UnSelectChar(enteredChar))
		{
			// Runs only when UnSelectChar accepts a character already in the word; the moving end
			// is dropped.
			MainPoints.RemoveAt(MainPoints.Count - 1);
			LineManager.SetVerticesDirty();
			Linker.Link.LevelMg.OnUnselectChar(enteredChar);
		}
	}
	public void OnExitChar(MainChar exitedChar)
	{
        if (DrawPaused)
        {
            CreatePoint(exitedChar.transform.position);
            UpdateCurveLine();
            Linker.Link.LevelMg.OnCreatingWord += GetLinePoint;
            DrawPaused = false;
        }
		
	}
	private void OnCreatingWordFinished()
	{
		DrawPaused = false;
		Anim.Play();
	}
	private void DisableLine()
	{
		ClearLine();
	}
	private void LineColorOnwordNotFound()
	{
		LineManager.color = Linker.Link.InGameAnimCtrl.WordNotFoundColorLabel;
	}
	private void LineColorOnwordFound(int wordid, List<Tile> tiles, bool duplicated)
	{
		if (!duplicated)
		{
			LineManager.color = Linker.Link.InGameAnimCtrl.WordFoundColorLabel;
		}
		else
			LineManager.color = Linker.Link.InGameAnimCtrl.WordDuplicatedColorLabel;


	}
	private void LineColorOnwordExtra(bool duplicated)
	{
		if (!duplicated)
		{
			LineManager.color = Linker.Link.InGameAnimCtrl.WordExtraColorLabel;

		}
		else
			LineManager.color = Linker.Link.InGameAnimCtrl.WordDuplicatedColorLabel;

	}


}
