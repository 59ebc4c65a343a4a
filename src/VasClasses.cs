/*
 * Serializable data for a subscription profile; the constructors create the nested Sub and Info
 * objects so they are non-null after construction.
 */
using System;
using UnityEngine;

[Serializable]
public class VasSubClass {
    public bool HaveSub;
    public string PhoneNumber;
    public VASproviderNameEnum CampaignProvierName;
    public VasSubInfoClass Info;

    public VasSubClass() {
        Info = new VasSubInfoClass();
    }
}

[Serializable]
public class VasSubInfoClass {
    public string Token;
    public string OriginalJson;
    public bool Checked;
}

[Serializable]
public class VASProfileClass {
    public int ActiveCount;
    public VasSubClass Sub;
    public VASProfileClass() {
        Sub = new VasSubClass();
    }
}
