using System.Collections;
using UnityEngine;

/// <summary>
/// Spins the prize wheel by the swipe's speed class and pays the prize of the sector it stops on.
/// </summary>
public class WheelRotateManager : MonoBehaviour
{
    public Transform wheel;
    // Sector i spans from angle i to angle i + 1; the last one from 0 to the first angle.
    public float[] _sectorsAngles;
    public int[] Prizes;
    public float SpinTime = 4f;

    public void CallWheel(string speed, bool turnRight)
    {
        int turns;
        switch (speed)
        {
            case "Ultra": turns = 5; break;
            case "High": turns = 4; break;
            case "Medium": turns = 3; break;
            case "Slow": turns = 2; break;
            default: turns = 1; break;
        }

        int sector = Random.Range(0, _sectorsAngles.Length);
        bool last = sector == _sectorsAngles.Length - 1;
        float target = ((last ? 0 : _sectorsAngles[sector]) + _sectorsAngles[last ? 0 : sector + 1]) / 2;
        float start = wheel.eulerAngles.z;

        // Right turns go clockwise, so the angle falls; the extra turns come on top of the way to the sector.
        float way = turnRight ? -(turns * 360 + Mathf.Repeat(start - target, 360)) : turns * 360 + Mathf.Repeat(target - start, 360);
        Debug.Log(string.Format("Wheel spin {0} ({1} turns)", speed, turns));
        StartCoroutine(Spin(start, way, sector));
    }

    private IEnumerator Spin(float start, float way, int sector)
    {
        float time = 0;
        while (time < SpinTime)
        {
            time += Time.deltaTime;
            float t = Mathf.Clamp(time / SpinTime, 0, 1);
            // Slows down towards the end.
            wheel.eulerAngles = new Vector3(0, 0, start + way * (1 - (1 - t) * (1 - t)));
            yield return null;
        }

        SoundManager.Manager.PlaySound(SoundEnum.WheelPrize, true);
        Debug.Log(string.Format("Wheel stopped on sector {0}: prize {1}", sector, Prizes[sector]));
        SoomlaAccess.SetCoin(Prizes[sector], false, true, true);
    }
}
