/*
 * Shows a TimerHandler's remaining time, redrawn only when the timer raises OnUpdateTime after
 * Init has subscribed.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerLabelHandler : MonoBehaviour
{
    public Text Label;

    private TimerHandler Timer;

    public void Init(TimerHandler timer)
    {
        Timer = timer;
        Timer.OnUpdateTime += UpdateLabel;
    }

    private void UpdateLabel()
    {
        var info = Timer.LabelInfo;
        // Hours, minutes and seconds pad to two digits and days do not, e.g. 1:05:09:03.
        Label.text = string.Format("{0}:{1:00}:{2:00}:{3:00}", info.Day, info.Hour, info.Minute, info.Second);
    }
}
