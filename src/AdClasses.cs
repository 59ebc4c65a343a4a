/*
 * Serializable data classes that nest into one tree. AdsInfoClass holds four integers and an
 * AdsStageClass, which splits into a VideoStageClass and a NativeBannerStageClass. Each of those
 * holds named AdsStageOption slots, every one with three integers and a string id. PartnerClass
 * reuses the same option shape outside this tree.
 */
using UnityEngine;

[System.Serializable]
public class AdsInfoClass
{
    public int adV;
    public int adB;
    public int adSB;
    public int tp;

    public AdsStageClass stg;
}

[System.Serializable]
public class PartnerClass
{
    public AdsStageOption dokan;
}

[System.Serializable]
public class AdsStageClass
{
    public VideoStageClass vid;
    public NativeBannerStageClass navbn;
}

[System.Serializable]
public class NativeBannerStageClass
{
	public AdsStageOption ba;
    public AdsStageOption mg;
    public AdsStageOption gm;
    public AdsStageOption el;
    public AdsStageOption es;
    public AdsStageOption sh;
    public AdsStageOption ma;
    /// <summary>
    /// Only this slot is declared as the subclass, so a serializer that works from declared field
    /// types can fill et here and nowhere else.
    /// </summary>
    public AdsBillboardStageOption bi;
    public AdsStageOption st_el;
    public AdsStageOption st_gm;
    public AdsStageOption st_es;
    public AdsStageOption st_sh;
    public AdsStageOption elc;
    public AdsStageOption st_elc;
    public AdsStageOption inlvlc;
    public AdsStageOption cmnu;
}

[System.Serializable]
public class VideoStageClass
{
    public AdsStageOption gm;
    public AdsStageOption el;
    public AdsStageOption dr;
    public AdsStageOption elc;
}

[System.Serializable]
public class AdsStageOption
{
    public int st;
    public int cnt;
    public int tf;
    public string id;
}

[System.Serializable]
public class AdsBillboardStageOption : AdsStageOption
{
    public double et;
}
