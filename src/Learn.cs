/*
 * Runs the one-time extra-word tutorial: a pointer hand on the extra-word button plus a message
 * sequence, and when the sequence ends the profile marks it learned and is saved.
 */
using UnityEngine;
using Linker;

public class Learn : MonoBehaviour
{
	public LearnMessage Message;
	public LearnPointerHand PointerHand;
	public Transform ExtraWordButton;
	public string[] ExtraWordMessages =
	{
		"کلمه هایی که در جدول جا ندارند هم کلمه اضافه اند.",
		"هر چند کلمه اضافه که پیدا کنی، با این دکمه سکه جایزه بگیر."
	};

	/// <summary>
	/// Shows the extra-word tutorial once, at the first level where extra words count.
	/// </summary>
	public void CheckExWordTut()
	{
		// The active-message check keeps a second call from starting the tutorial over one still
		// on screen.
		if (GameManager.SelectedSeasonDb == null || GameManager.Profile.Game.ExtraWordLearned ||
			Message.gameObject.activeSelf || !Link.ExtraWordMg.IsExtraWordActive)
			return;

		PointerHand.Show(ExtraWordButton, 150, 0, 0.5f);

		// The texts are converted into a copy, so the inspector array keeps its unconverted text
		// across calls.
		string[] messages = new string[ExtraWordMessages.Length];
		for (int i = 0; i < messages.Length; i++)
			messages[i] = ExtraWordMessages[i].faConvert();
		Message.Show(OnExWordTutFinish, 147, messages);
	}

	private void OnExWordTutFinish()
	{
		PointerHand.Close();
		GameManager.Profile.Game.ExtraWordLearned = true;
		GameManager.SaveUserProfile();
	}
}
