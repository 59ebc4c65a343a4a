/*
 * Serializable offer record of plain string, integer, double and integer-array fields, with no
 * behavior.
 */
using UnityEngine;

[System.Serializable]
public class SpecialOfferClass
{
    public string oid;
    public string sku;
    public string id;
    public double et;
    public string cc;
    public string pr;
    public int ty;
    public int[] ln;
    public int ot;
}
