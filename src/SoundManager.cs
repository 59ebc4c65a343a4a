using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class SoundClass
{
    /// <summary>
    /// Key that PlaySound compares against when it searches the matching list; the first entry with
    /// this value is used.
    /// </summary>
    public SoundEnum Name;
    public AudioClip Sound;
    /// <summary>
    /// Loop and Volume are applied only for environment sounds; background music fades toward
    /// MusicVolume instead.
    /// </summary>
    public bool Loop ;
    public float Volume = 1;
}

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to the instance whose Awake ran last.
    /// </summary>
    public static SoundManager Manager;

    #region Visual

    public Sprite MuteMusicSprite, MuteSoundSprite;
    public Sprite MusicSprite, SoundSprite;
    public Image MusicBtnMenu;

    public string MusicName, MusicalName;

    public Image SoundBtnMenu;

    #endregion

    #region EnvSounds

    public AudioSource EnvSound;

    public List<SoundClass> EnvironmentSounds = new List<SoundClass> ();

    #endregion

    #region BackgroundSounds

    public AudioSource BackSound;

    public List<SoundClass> BackgroundSounds = new List<SoundClass>();

    public float TimerSmoothVolume = 0.1f;

    private WaitForSeconds Timer;

    #endregion

    public float MusicVolume;
    private void Awake()
    {
        Manager = this;

        // Loading can call SetMute, which writes to the button Images, so those must already be
        // assigned before Awake runs.
        LoadSoundSettings(PrefsEnum.Sound);
        LoadSoundSettings(PrefsEnum.Music);

        // TimerSmoothVolume is read once here, so later changes to it do not alter the fade step
        // delay.
        Timer = new WaitForSeconds(TimerSmoothVolume);
    }

    public bool SoundCurrentMuteState, MusicCurrentMuteState;
    

    /// <summary>
    /// envSound picks the channel: true swaps the clip on EnvSound at once, false crossfades
    /// BackSound through VolumeSmoothChange.
    /// </summary>
    public void PlaySound(SoundEnum name, bool envSound = true)
    {
        List<SoundClass> SoundsList;
        AudioSource source;

        if (envSound)
        {
            SoundsList = EnvironmentSounds;
            source = EnvSound;

            foreach (var sound in SoundsList)
            {
                if (sound.Name == name)
                {
                    source.clip = sound.Sound;
                    source.loop = sound.Loop;
                    source.volume = sound.Volume;
                    break;
                }
            }

            // Runs even without a match, so the source replays whatever clip it already held.
            source.Play();
        }
        else
        {
            SoundsList = BackgroundSounds;
            source = BackSound;

            foreach (var sound in SoundsList)
            {
                if (sound.Name == name)
                {
                    StartCoroutine(VolumeSmoothChange(source, sound.Sound));
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Lowers volume by 0.1 per Timer wait until it drops below zero, swaps and starts the new
    /// clip, then raises it by 0.1 per wait back toward MusicVolume; with MusicVolume 0.3 the
    /// fade-out takes about four steps.
    /// </summary>
    private IEnumerator VolumeSmoothChange(AudioSource MusicSource, AudioClip NewMusic)
    {
        float volumefix = MusicVolume;

        while (volumefix >= 0)
        {
            volumefix -=0.1f;
            MusicSource.volume = volumefix;
            yield return Timer;
        }

        yield return Timer;

        MusicSource.clip = NewMusic;
        MusicSource.Play();

        while (volumefix <= MusicVolume)
        {
            volumefix += 0.1f;
            MusicSource.volume = volumefix;
            yield return Timer;
        }
    }

    public void SetMute(PrefsEnum soundType, bool mute = true)
    {
        Image SpritePlacement;
        Sprite CurrentSprite;

        // Stored value is 0 for muted and 1 for unmuted, the encoding LoadSoundSettings reads
        // back.
        var SaveCode = 0;

        if (soundType == PrefsEnum.Music)
        {
            BackSound.mute = mute;
            SpritePlacement = MusicBtnMenu;
            CurrentSprite = MusicSprite;
            MusicCurrentMuteState = mute;
        }
        else
        {
            EnvSound.mute = mute;
            SpritePlacement = SoundBtnMenu;
            CurrentSprite = SoundSprite;
            SoundCurrentMuteState = mute;
        }

        // Muted shows the mute sprite of that channel; unmuted restores the normal one.
        if (mute)
        {
            if (soundType == PrefsEnum.Music)
                SpritePlacement.sprite = MuteMusicSprite;
            else
                SpritePlacement.sprite = MuteSoundSprite;
        }
        else
        {
            SpritePlacement.sprite = CurrentSprite;
            SaveCode = 1;
        }

        PlayerPrefsEnum.SetInt(soundType, SaveCode);
    }

    private void LoadSoundSettings(PrefsEnum soundType)
    {
        // A missing key counts as unmuted and is written as 1, and any stored value other than 1
        // mutes; the unmuted path leaves the sprites as assigned.
        var state = 1;

        if (PlayerPrefsEnum.HasKey(soundType))
        {
            state = PlayerPrefsEnum.GetInt(soundType);
        }
        else
        {
            PlayerPrefsEnum.SetInt(soundType, 1);
        }

        if (state != 1)
        {
            SetMute(soundType, true);
        }
    }
}

/// <summary>
/// Holds coin count and price as text, plus an action to invoke.
/// </summary>
public class OneTimeOfferPackClass
{
    public string CoinCount;
    public string Price;
    public Action Callback;
}
