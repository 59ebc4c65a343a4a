/*
 * Plain data holder pairing a word with its tiles, a UI grid layout and an integer id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DCsolvedTileClass
{
    public String Word;
    public List<Tile> Tiles = new List<Tile>();
    public GridLayoutGroup Grid;
    public Int32 TilesId;
}
