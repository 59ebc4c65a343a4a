/*
 * Serializable data for a step-based invite cycle: a list of entries with step and gift values,
 * plus a stop flag. It also defines a MonoBehaviour that holds a share picture.
 */
using SimpleJSON;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class InviteByStepInfoClass
{
    public int step;
    public int gift;
    public int temp_step = 0;
}

[Serializable]
public class InviteByStepClass
{
    public bool stop = false;
    public List<InviteByStepInfoClass> cycle = new List<InviteByStepInfoClass>();
}

public class InviteByStepHandler : MonoBehaviour
{
    public Texture2D SharePic;
}
