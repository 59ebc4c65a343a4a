/*
 * A level-map season button that opens its season through the map data when clicked, unless it is
 * inactive or a level-menu animation runs; other code switches its locked, unlocked and current
 * looks and particles.
 */
using DG.Tweening;
using Linker;
using UnityEngine;
using UnityEngine.UI;

public class SeasonButton : MonoBehaviour
{
	public int seasonId;

	public bool Active;

	public MapData currentMapSeason;

	public Image buttonImg;

	public Sprite UnlockImg;

	public Sprite LockImg;

	public ParticleSystem CurrentParticleSeason;

	public ParticleSystem UnlockParticle;

	public GameObject mirza;

	public void SeasonClickBtn()
	{
		if (!Active || Menu<LevelMenu>.Instance.AnimateRun)
		{
			return;
		}
		// After all levels are finished, only seasons below the profile's season still open; any
		// later one shows the finish-game screen instead.
		if (!Link.GameMg.AllLevelsFinished || seasonId < GameManager.Profile.Game.SeasonId)
		{
			currentMapSeason.SeasonCall(seasonId, mirza);
			Link.UiButton.ClickSound();
		}
		else
		{
			Link.MainMapHandel.ShowFinishGame();
		}
	}

	public void CurrentSeason()
	{
		UnLockSeason();
		CurrentParticleSeason.Play();
	}

	public void LockSeason()
	{
		Active = false;
		buttonImg.sprite = LockImg;
	}

	public void UnLockSeason()
	{
		Active = true;
		buttonImg.sprite = UnlockImg;
		CurrentParticleSeason.Stop();
	}

	public void UnlockPaticle()
	{
		Invoke("SetDelay", 1.8f);
	}

	private void SetDelay()
	{
		UnlockParticle.Play();
		SoundManager.Manager.PlaySound(SoundEnum.CorrectWord, true);
	}
}
