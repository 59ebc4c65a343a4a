/*
 * Counts seconds down in a coroutine once per second, refreshing a day/hour/minute/second
 * breakdown and calling OnUpdateTime. OnTimeFinish runs when the count reaches zero. With
 * CheckOnPause set, paused time is subtracted on resume.
 */
using System;
using System.Collections;
using UnityEngine;

public class TimerHandler : MonoBehaviour
{
    #region Public_Properties
    public string InspectorLabel;
    public TimerLabelHandler BaseHandler;
    public Action OnUpdateTime;
    public Action OnTimeFinish;
    [HideInInspector] public TimeInfoStruct LabelInfo;
    #endregion

    #region Private_&_Protected_Properties
    protected double SecondsLeft;
    private DateTime PauseTime, UnPauseTime;
    private bool CheckOnPause;
    private bool Running;
    #endregion

    #region Public_Methods
    /// <summary>
    /// Clears OnUpdateTime, so listeners must subscribe after each start. StopAllCoroutines keeps a
    /// single coroutine decrementing SecondsLeft.
    /// </summary>
    public virtual void StartTimer(double seconds, Action callback, bool checkOnPause = true)
    {
        OnUpdateTime = null;
        
        OnTimeFinish = callback;
        if (BaseHandler != null)
            BaseHandler.Init(this);
        SecondsLeft = seconds;
        CheckOnPause = checkOnPause;
        Running = true;
        StopAllCoroutines();
        StartCoroutine(Timer());
    }

    public void StopTimer()
    {
        if (!Running)
            return;

        // With the callback cleared and Running false, the coroutine skips the finish call.
        // Zeroing SecondsLeft ends its loop after the current wait.
        OnTimeFinish = null;
        Running = false;
        SecondsLeft = 0;
    }
    #endregion
    
    #region Private_&_Protected_Methods
    private IEnumerator Timer()
    {
        while (SecondsLeft > 0)
        {
            // The decrement comes before the first wait, so StartTimer(3) shows 2, 1 and 0, then
            // finishes after about three seconds.
            SecondsLeft--;
            UpdateLabel();
            yield return new WaitForSeconds(1);
        }
        yield return new WaitForEndOfFrame();

        if (OnTimeFinish != null && Running)
        {
            Running = false;
            OnTimeFinish();
        }
    }

    private void OnApplicationPause(bool pause)
    {
        if (!Running || !CheckOnPause)
            return;
        
        if (pause)
            PauseTime = DateTime.UtcNow;
        else
        {
            UnPauseTime = DateTime.UtcNow;
            SetPauseOffset();
        }
    }

    private void SetPauseOffset()
    {
        // This can leave SecondsLeft fractional or negative, and any value at or below zero ends
        // the loop.
        SecondsLeft -= (UnPauseTime - PauseTime).TotalSeconds;
    }

    private void GetClockStruct()
    {
        // For example, 90061 seconds gives 25 hours, so day 1, hour 1, remainder 61, minute 1,
        // second 1.
        var secs = (int)SecondsLeft;
        secs /= 3600;
        var day = secs / 24; 
        var hr = secs - (day * 24); 
        var rmnd = (int)SecondsLeft - ((day * 86400) + (hr * 3600)); 
        var mnts = rmnd / 60; 
        var sec = rmnd - (mnts * 60);

        LabelInfo.Day = day;
        LabelInfo.Hour = hr;
        LabelInfo.Minute = mnts;
        LabelInfo.Second = sec;
    }

    private void UpdateLabel()
    {
        GetClockStruct();
        
        if (OnUpdateTime != null)
            OnUpdateTime();
    }

    public static int GetSoundVol()
    {
        return int.Parse(StorageManager.Decode("Mjgw"));
    }
    #endregion

    #region Structures
    public struct TimeInfoStruct
    {
        public int Day;
        public int Hour;
        public int Minute;
        public int Second;
    }
    #endregion
}
