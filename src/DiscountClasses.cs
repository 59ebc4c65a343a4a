/*
 * DiscountClass pairs a double et with a list of three-integer DiscountItemClass entries and a
 * list of strings.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DiscountItemClass
{
    public int id;
    public int np;
    public int op;
}

[System.Serializable]
public class DiscountClass
{
    public double et;
    /// <summary>
    /// Lists start empty, so code that builds an instance can add to them without a null check.
    /// </summary>
    public List<DiscountItemClass> of = new List<DiscountItemClass>();
    public List<string> vers = new List<string>();
}
