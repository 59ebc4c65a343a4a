/*
 * Drives a horizontal map of season buttons by shifting contentPanel so the chosen button sits at
 * MiddlePos, with CurrentSasonIndex tracking which button is centered. Moves are DOTween tweens.
 * Animated transitions first lock input through DisableSwap, which sets LevelMenu's AnimateRun and
 * disables SwapMechanic. A delayed Invoke of EnableSwapMap, timed after the tween, unlocks it
 * again. Picking a season loads it, shows the level menu and slides the map down out of view, and
 * MapComeNormalForScroll slides it back. The next-map button is animated on unlock and only works
 * once the profile's SeasonId is past the last listed season.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MapData : MonoBehaviour
{
    public SeasonButton[] seasonbuttonList;
    public Transform contentPanel;

    /// <summary>
    /// Index into seasonbuttonList of the centered button; the next and previous moves keep it
    /// between 0 and Length - 1.
    /// </summary>
    public int CurrentSasonIndex;
    public Transform MiddlePos;
    public MapHandler MapHandel;
    public GameObject NextMapButton;
    public GameObject PreviousMapButton;
    public Sprite UnLockNextMapSprite, LockNextMapSprite;
    public ParticleSystem PartilceUnlockNextMap, ParticleGlowNextMap;
    public SwapSystem SwapMechanic;

    public void SeasonCall(int id, GameObject MirzaCharacter)
    {       
        // The season is loaded before the level menu is shown and prepared, then the map is pushed
        // out of view.
        Linker.Link.GameMg.LoadSeason(id);
        SimpleMenu<LevelMenu>.Show(); 
        Menu<LevelMenu>.Instance.Prepare(MirzaCharacter);
        MapPrepareForLevelMenu();       
    }


    public void FirstSetToSeason(SeasonButton targeSeasonForStart)
    {
        // set content for start
        
        var newTargetPosition = MiddlePos.localPosition.x - targeSeasonForStart.transform.localPosition.x;
        // Offset that centers the button: with MiddlePos at x 0 and the button at x 600, content
        // moves to -600.
        contentPanel.localPosition = new Vector2(newTargetPosition, 0);

        // Set Season Index
        for (int x = 0; x < seasonbuttonList.Length; x++)
        {
            // If no id matches, the index is left unchanged; if ids repeat, the last match wins.
            if (seasonbuttonList[x].seasonId == targeSeasonForStart.seasonId)
            {
                CurrentSasonIndex = x;
            }
        }

    }

    public void AutomaticMoveToNext(int indexSeason)
    {
        DisableSwap();

        // Starts from zero scale so the bounce grows the button in. The 1.8 s delay lands near the
        // end of the 0.8 s scroll invoked at 1.2 s.
        seasonbuttonList[indexSeason].transform.localScale = new Vector3(0, 0, 0);
 
        //---------- animate seasonBtn
        seasonbuttonList[indexSeason].transform.DOScale(new Vector3(1,1,1), 1.5f).SetEase(Ease.OutBounce).SetDelay(1.8f);
        seasonbuttonList[indexSeason].UnlockPaticle();

        // Invoke looks the method up by name string, so renaming MoveToNextSeason breaks this
        // without a compile error.
        Invoke("MoveToNextSeason", 1.2f);

    }

    public void ReadyForNextMap() // Next Map Btn (Particle & Animate)
    {
        // Particle
        if (!Linker.Link.GameMg.AllLevelsFinished)
        {               
            // Hides the button at zero scale now, and 1.2 s later NextMapParticleAndSoundHandel
            // swaps the sprite, plays effects and grows it back.
            Invoke("NextMapParticleAndSoundHandel", 1.2f);

            NextMapButton.transform.localScale = new Vector3(0, 0, 0);
        }

    }

    private void NextMapParticleAndSoundHandel()
    {
        NextMapBtnImg(true);
        PartilceUnlockNextMap.Play();
        ParticleGlowNextMap.Play();
        SoundManager.Manager.PlaySound(SoundEnum.CorrectWord, true);

        //----- animate
        NextMapButton.transform.DOScale(new Vector3(1, 1, 1), 1).SetEase(Ease.OutBounce);

    }

    public void NextMapBtnImg(bool Unlock)
    {
        if (Unlock)
        {
            NextMapButton.GetComponent<Image>().sprite = UnLockNextMapSprite;
            ParticleGlowNextMap.Play();

        }
        else
        {
            NextMapButton.GetComponent<Image>().sprite = LockNextMapSprite;
            ParticleGlowNextMap.Stop();
        }

    }


    public void MoveToNextSeason()
    {
        // At the last index nothing advances; the panel only springs back to the current season.
        if (CurrentSasonIndex != seasonbuttonList.Length - 1)
        {
            CurrentSasonIndex = CurrentSasonIndex + 1;       

            // Movement
            Vector2 targetSeasonPosition = new Vector2(MiddlePos.localPosition.x - seasonbuttonList[CurrentSasonIndex].transform.localPosition.x, 0);
            // OutBack with overshoot 2 gives a stronger bounce than the 1 used by StayInSeason.
            contentPanel.DOLocalMove(targetSeasonPosition, 0.8f).SetEase(Ease.OutBack, 2f);

            // Can Run again
            Invoke("EnableSwapMap", 1f);
        }
        else
        {
            StayInSeason();// Stay in current position
        }
     
    }

    public void MoveToPreviousSeason()
    {
        // MoveToPreviousSeason changes the index without calling DisableSwap or EnableSwapMap.
        if (CurrentSasonIndex != 0)
        {
            CurrentSasonIndex = CurrentSasonIndex - 1;
           

            // Movement
            Vector2 targetSeasonPosition = new Vector2(MiddlePos.localPosition.x - seasonbuttonList[CurrentSasonIndex].transform.localPosition.x, 0);
            contentPanel.DOLocalMove(targetSeasonPosition, 0.8f).SetEase(Ease.OutBack, 2f);
        }
        else
        {
            StayInSeason();// Stay in current position
        }

    }

    /// <summary>
    /// Re-centers the current index, used when a move cannot go further in that direction.
    /// </summary>
    public void StayInSeason()
    {
        // Movement
        Vector2 targetSeasonPosition = new Vector2(MiddlePos.localPosition.x - seasonbuttonList[CurrentSasonIndex].transform.localPosition.x, 0);
        contentPanel.DOLocalMove(targetSeasonPosition, 0.4f).SetEase(Ease.OutBack, 1f);
    }

    public void NextMapBtn()
    {
        // Clicks are ignored while AnimateRun is set by DisableSwap.
        if (!Menu<LevelMenu>.Instance.AnimateRun)
        {
            if (BoolCanGoNExtMap())
            {
                MapHandel.NextMap();
                Linker.Link.UiButton.ClickSound();
            }           
        }
    }

    public void PreviousMapBtn()
    {
        if (!Menu<LevelMenu>.Instance.AnimateRun)
        {          
            MapHandel.PreviousMap();
            Linker.Link.UiButton.ClickSound();
        }
    }

    public bool BoolCanGoNExtMap()
    {
        // True only when the profile has passed this map's last season. For example, a last
        // seasonId of 8 with profile 9 gives true, and with profile 8 it gives false.
        if (seasonbuttonList[seasonbuttonList.Length - 1].seasonId < GameManager.Profile.Game.SeasonId)
        {
            return true;
        }
        return false;
    }

    public void MapPrepareForLevelMenu()
    {
        DisableSwap();
        Menu<LevelMenu>.Instance.DisableAndEnableButtonLevel(false);
        // Slides the whole map 1500 units down over 1.1 s; input returns at 1.2 s, after the
        // slide.
        transform.DOLocalMove(new Vector3(0, -1500, 0), 1.1f);
        Invoke("EnableSwapMap", 1.2f);
    }
      
    void DisableSwap()
    {
        Menu<LevelMenu>.Instance.AnimateRun = true;
        SwapMechanic.enabled = false;

    }

    public void MapComeNormalForScroll(Action HidePanel)
    {
        DisableSwap();
        this.transform.DOLocalMove(new Vector3(0, 0, 0), 0.8f).
            OnComplete(() =>
            {
                // Runs when the 0.8 s slide ends, before EnableSwapMap at 1 s.
                HidePanel();
            });
        Invoke("EnableSwapMap", 1f);
    }

    void EnableSwapMap()
    {
        Menu<LevelMenu>.Instance.AnimateRun = false;
        SwapMechanic.enabled = true;
    }
}
