/*
 * Builds the answer area's letter tiles and records them in LevelMg.Tiles, one list per word, with
 * each word's ActiveWords entry holding its tiles and that list index. CreatePattern lays words
 * out in colCount columns sized to fit AnswerSection. It reuses the tiles of words already in
 * ActiveWords, so a relayout moves tiles instead of recreating them. DrawCrossyPattern builds a
 * crossword table: it sizes square cells, computes each cell's centre, then places each design
 * word's tiles and shares one tile where two words cross. Letters run right to left in both
 * layouts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Linker;

public class PatternDrawer : MonoBehaviour
{
	public   GridLayoutGroup EmptyGrid;
	public   Tile            TilePrefab;
	public   RectTransform   EmptyPrefab;

	/// <summary>
	/// Centre of each crossword cell, indexed [row, column], and whether a tile already occupies
	/// it.
	/// </summary>
	private CrossyTilePosStruct[,] CrosstTilePos;
	/// <summary>
	/// Side of one square crossword cell, set by GetCellSizeCount before SetPositions reads it.
	/// </summary>
	private float                 CrossyCellSizePixel;
	/// <summary>
	/// Parent of all crossword tiles; each DrawCrossyPattern call makes a new one, and OnDisable
	/// destroys it.
	/// </summary>
	private RectTransform         CrossyCellsHolder;

	/// <summary>
	/// Kept across CreatePattern calls so a word's tiles can be reused; lookups match on Word, so
	/// the first match wins.
	/// </summary>
	[HideInInspector]
	public List<DCsolvedTileClass> ActiveWords = new List<DCsolvedTileClass>();

	/// <summary>
	/// TilesCount is the letter total of the fullest row; the array holds the lengths of that row's
	/// words except the last, which are used to align the columns.
	/// </summary>
	private struct BiggestRowStruct
	{
		public int   TilesCount;
		public int[] MostColsWordsOnMostRowCount;
	}

	private struct CrossyTilePosStruct
	{
		public Vector2 Pos;
		public bool    IsFillded;
	}

	// For Circle Pattern
	#region DrawDepedency
	private BiggestRowStruct GetBiggestRowInfo( List<string> sortedWords, int colCount )
	{
		// Rows are runs of colCount consecutive words, and the row with the most letters wins, the
		// first on a tie. Example: colCount 2 and lengths 2, 3, 4, 2 give rows of 5 and 6, so
		// TilesCount is 6 and the array is [4]. With no words, TilesCount stays 0 and the array
		// stays null.
		BiggestRowStruct biggestRowStruct = new BiggestRowStruct();
		for ( int rowStart = 0; rowStart < sortedWords.Count; rowStart += colCount )
		{
			int tileCount = 0;
			for ( int i = 0; i < colCount; i++ )
			{
				if ( rowStart + i < sortedWords.Count )
				{
					tileCount += sortedWords[rowStart + i].Length;
				}
			}
			if ( tileCount > biggestRowStruct.TilesCount )
			{
				biggestRowStruct.TilesCount                  = tileCount;
				biggestRowStruct.MostColsWordsOnMostRowCount = GetMostColsWordsOnMostRowCount( rowStart, colCount, sortedWords );
			}
		}
		return biggestRowStruct;
	}

	private int[] GetMostColsWordsOnMostRowCount( int i, int colCount, List<string> sortedWords )
	{
		// The last column's width never shifts another column, so colCount minus 1 lengths are
		// enough; a missing word leaves 0.
		int[] wordsLenght = new int[colCount - 1];
		for ( int j = 0; j < colCount - 1; j++ )
		{
			if ( i + j < sortedWords.Count )
			{
				wordsLenght[j] = sortedWords[i + j].Length;
			}
		}
		return wordsLenght;
	}

	/// <summary>
	/// Example: 9 words in 2 columns give 4.5, so 5 rows.
	/// </summary>
	private int GetRowCount( int colCount, List<string> sortedWords ) => RoundUpToInt( sortedWords.Count / (float)colCount );

	private int RoundUpToInt( float value )
	{
		// Truncates, then adds one if anything was cut off, which is a ceiling for the
		// non-negative counts passed here.
		int count = (int)value;
		if ( count < value )
		{
			count++;
		}
		return count;
	}

	/// <summary>
	/// Half the parent's width and height minus offset, which is the top-right tile centre when
	/// positions are measured from the parent's centre.
	/// </summary>
	private Vector3 StartAt( RectTransform parent, float offset ) => new Vector3( ( parent.rect.width / 2 ) - offset, ( parent.rect.height / 2 ) - offset );
	private Vector3 StartAt( RectTransform parent, RectTransform child ) => parent.localPosition + new Vector3( ( parent.rect.width / 2 ) - ( child.rect.width / 2 ), 0 );
	#endregion

	public void CreatePattern( int colCount, List<string> sortedWords )
	{
		// Default gap between rows, which the fit checks below may widen; yOffset only caps that
		// widened gap, at 15, in the multi-column case.
		float spaceBetweenTile = 5;
		float yOffset          = 20;

		// Clear Pattern
		DCsolvedTileClass solvedWord = null;
		// LevelMg.Tiles is rebuilt on every call, while ActiveWords keeps tile objects from
		// earlier calls.
		Linker.Link.LevelMg.Tiles.Clear();

		float tileWidth; // Calculated
		float widthLimit;
		float heightLimit;

		if ( colCount == 1 )
		{
			float limit              = 100;
			// The last word is taken as the longest, so sortedWords is expected in ascending
			// length.
			int   biggestWrodCount   = sortedWords[sortedWords.Count - 1].Length;
			int   wordsCount         = sortedWords.Count;
			int   spaceBetweenChilds = 20;

			// The tile side is the smaller of the width fit and the height fit, each capped at
			// 100. Example: a 300 by 400 section with a longest word of 6 letters and 3 words
			// gives 50 and 133, capped to 100, so tiles are 50.
			widthLimit  = Mathf.Clamp( Linker.Link.LevelMg.AnswerSection.rect.width / biggestWrodCount, 0, limit );
			heightLimit = Mathf.Clamp( Linker.Link.LevelMg.AnswerSection.rect.height / wordsCount, 0, limit );
			if ( widthLimit > heightLimit )
			{
				tileWidth = heightLimit;
			}
			else
			{
				tileWidth      = widthLimit;
				// When width limits the tile, spare height is spread as row gaps, capped at 20: in
				// the example, 400 minus 150 over 2 gaps is 125, so the gap is 20.
				spaceBetweenTile = Linker.Link.LevelMg.AnswerSection.rect.height - ( wordsCount * widthLimit );
				spaceBetweenTile   = Mathf.Clamp( spaceBetweenTile / ( wordsCount - 1 ), 0, spaceBetweenChilds );
			}
			// Rows are centred horizontally, and the first row sits at the top, inset by half a
			// tile.
			Vector3 initPos = new Vector3( 0, StartAt( Linker.Link.LevelMg.AnswerSection, tileWidth / 2 ).y );
			for ( int i = 0; i < sortedWords.Count; i++ )
			{
				GridLayoutGroup grid = null;
				// A word seen before reuses its entry, grid and tiles; otherwise a new entry is
				// appended and filled below.
				solvedWord = ActiveWords.Find( x => x.Word == sortedWords[i] );
				if ( solvedWord != null )
				{
					if ( solvedWord.Grid != null )
					{
						grid = solvedWord.Grid;
					}
				}
				else
				{
					ActiveWords.Add( new DCsolvedTileClass() );
					ActiveWords[ActiveWords.Count - 1].Word = sortedWords[i];
				}

				if ( grid == null )
				{
					// The GridLayoutGroup's centred alignment places the tiles in a centred row
					// without explicit positions.
					grid                                             = Instantiate( EmptyGrid, Linker.Link.LevelMg.AnswerSection, false );
					( solvedWord ?? ActiveWords[ActiveWords.Count - 1] ).Grid = grid;
				}
				grid.gameObject.transform.localPosition = initPos;
				grid.cellSize                           = new Vector3( tileWidth, tileWidth );
				grid.childAlignment                     = TextAnchor.MiddleCenter;

				List<Tile> tiles = new List<Tile>();
				for ( int j = 0; j < sortedWords[i].Length; j++ )
				{
					Tile tile;
					if ( solvedWord != null )
					{
						tile = solvedWord.Tiles[j];
						tile.transform.SetParent( grid.gameObject.transform );
					}
					else
					{
						tile = Instantiate( TilePrefab, grid.gameObject.transform, false );
						ActiveWords[ActiveWords.Count - 1].Tiles.Add( tile );
					}

					tile.GetComponent<RectTransform>().sizeDelta = new Vector2( tileWidth, tileWidth );
					tiles.Add( tile );
				}
				// The index of this new list becomes the word's TilesId.
				Linker.Link.LevelMg.Tiles.Add( tiles );
				( solvedWord ?? ActiveWords[ActiveWords.Count - 1] ).TilesId = Linker.Link.LevelMg.Tiles.Count - 1;
				initPos                                                -= new Vector3( 0, tileWidth + spaceBetweenTile );
			}
		}
		else
		{
			float xOffset = 20;
			BiggestRowStruct biggestRowInfo = GetBiggestRowInfo( sortedWords, colCount );

			// The width fit spreads the fullest row's letters over the width left after the
			// 20-unit column gaps; the height fit shares the height among the rows after the
			// 5-unit gaps. Example: 600 wide, 2 columns and 12 letters give 48.3; 400 high and 5
			// rows give 76, so tiles are 48.3.
			widthLimit  = ( ( Linker.Link.LevelMg.AnswerSection.rect.width - ( ( colCount - 1 ) * xOffset ) ) / biggestRowInfo.TilesCount );
			heightLimit = ( ( Linker.Link.LevelMg.AnswerSection.rect.height - ( ( GetRowCount( colCount, sortedWords ) - 1 ) * spaceBetweenTile ) ) / GetRowCount( colCount, sortedWords ) );
			if ( widthLimit > heightLimit )
			{
				tileWidth = heightLimit;
			}
			else
			{
				tileWidth      = widthLimit;
				// Leftover height becomes the row gap, capped at 15: 400 minus 5 times 48.3, over
				// 4 gaps, is about 39.6, so the gap is 15.
				spaceBetweenTile = Linker.Link.LevelMg.AnswerSection.rect.height - ( GetRowCount( colCount, sortedWords ) * widthLimit );
				spaceBetweenTile   = Mathf.Clamp( spaceBetweenTile / ( GetRowCount( colCount, sortedWords ) - 1 ), 0, ( yOffset - 5 ) );
			}
			Vector3 initPos = StartAt( Linker.Link.LevelMg.AnswerSection, tileWidth / 2 );

			int rowOffset = 0;
			for ( int i = 0; i < sortedWords.Count; i += colCount )
			{
				// Set RowInitPos
				Vector3 addedVector = initPos - new Vector3( 0, rowOffset * ( tileWidth + spaceBetweenTile ) );
				// Each row starts at the right edge, lowered by one tile plus the gap for each
				// earlier row.
				Vector3 tilePos     = addedVector;
				for ( int j = 0; j < colCount; j++ )
				{
					if ( i + j < sortedWords.Count )
					{
						solvedWord = ActiveWords.Find( x => x.Word == sortedWords[i + j] );
						if ( solvedWord == null )
						{
							ActiveWords.Add( new DCsolvedTileClass() );
							ActiveWords[ActiveWords.Count - 1].Word = sortedWords[i + j];
						}
						List<Tile> tiles = new List<Tile>();
						for ( int k = 0; k < sortedWords[i + j].Length; k++ )
						{
							Tile tile;
							if ( solvedWord != null )
							{
								tile = solvedWord.Tiles[k];
								// Reused tiles move straight under AnswerSection, out of any grid
								// left by a single-column layout.
								tile.transform.SetParent( Linker.Link.LevelMg.AnswerSection );
							}
							else
							{
								tile = Instantiate( TilePrefab, Linker.Link.LevelMg.AnswerSection, false );
								ActiveWords[ActiveWords.Count - 1].Tiles.Add( tile );
							}
							tile.GetComponent<RectTransform>().sizeDelta = new Vector2( tileWidth, tileWidth );
							tile.transform.localPosition                 = tilePos;
							// Letters are placed leftwards, one tile width apart with no gap.
							tilePos -= new Vector3( tileWidth, 0 );
							tiles.Add( tile );
						}
						Linker.Link.LevelMg.Tiles.Add( tiles );
						( solvedWord ?? ActiveWords[ActiveWords.Count - 1] ).TilesId = Linker.Link.LevelMg.Tiles.Count - 1;

						// Each later column starts past the fullest row's earlier words plus 20
						// units per gap, so columns line up across rows. Example: 40-wide tiles
						// and a 5-letter first word in that row put column two 220 units left of
						// the row start.
						if ( j != colCount - 1 )
						{
							float addLenght = xOffset * ( j + 1 );
							for ( int k = 0; k <= j; k++ )
							{
								addLenght += biggestRowInfo.MostColsWordsOnMostRowCount[k] * tileWidth;
							}
							tilePos = new Vector3( addedVector.x - addLenght, addedVector.y );
						}

						// If solved word before and grid existed, delete grid
						if ( solvedWord != null && solvedWord.Grid != null )
						{
							// The grid is destroyed only after its tiles were reparented above;
							// destroyed with the tiles still inside, it would take them with it.
							Destroy( solvedWord.Grid.gameObject );
							solvedWord.Grid = null;
						}
					}
				}
				rowOffset++;
			}
		}
	}

	// For Crossy Pattern

	public int GetColCount( int wordsCount )
	{
		// Up to 7 words use one column, 8 to 20 use two, and more use three.
		int colCount = 1;
		if ( wordsCount > 7 )
		{
			if ( wordsCount <= 20 )
			{
				colCount = 2;
			}
			else
			{
				colCount = 3;
			}
		}
		return colCount;
	}
	public void DrawCrossyPattern( Sprite tileSprite )
	{
		Linker.Link.LevelMg.Tiles.Clear();
		// The cell size must exist before the centres are computed, and the centres before tiles
		// are placed.
		CrossyCellsHolder = Instantiate( EmptyPrefab, Linker.Link.LevelMg.AnswerSection );
		GetCellSizeCount();
		SetPositions();
		DrawPattern( tileSprite );
	}
	public void FillWordTile( int wordId )
	{
		int x = (int)Linker.Link.CrossyHandler.CrossyInfo.DesignModel.Words[wordId].Pattern.Position.y;
		int y = (int)Linker.Link.CrossyHandler.CrossyInfo.DesignModel.Words[wordId].Pattern.Position.x;
		for ( int i = 0; i < Linker.Link.CrossyHandler.CrossyInfo.DesignModel.Words[wordId].word.Length; i++ )
		{
			if ( Linker.Link.CrossyHandler.CrossyInfo.DesignModel.Words[wordId].Pattern.Direction == 0 )
			{
				x++;
			}
			else
			{
				y++;
			}
		}
	}
	private void SetPositions()
	{
		// TableSize.x counts rows and TableSize.y counts columns, so the holder is as wide as the
		// columns and as high as the rows.
		CrossyCellsHolder.sizeDelta = new Vector2( CrossyCellSizePixel * Linker.Link.CrossyHandler.CrossyInfo.DesignModel.Options.Pattern.TableSize.y,
												   CrossyCellSizePixel * Linker.Link.CrossyHandler.CrossyInfo.DesignModel.Options.Pattern.TableSize.x );
		CrosstTilePos = new CrossyTilePosStruct[(int)Linker.Link.CrossyHandler.CrossyInfo.DesignModel.Options.Pattern.TableSize.x, (int)Linker.Link.CrossyHandler.CrossyInfo.DesignModel.Options.Pattern.TableSize.y];

		// Cells fill from the top-right centre, leftwards along a row and downwards between rows.
		// Example: 3 rows, 4 columns and a 50 cell give a 200 by 150 holder, with [0,0] at (75,
		// 50), [0,3] at (-75, 50) and [2,0] at (75, -50).
		Vector3 initPos = new Vector3( CrossyCellsHolder.rect.width / 2 - ( CrossyCellSizePixel / 2 ),
									   CrossyCellsHolder.rect.height / 2 - ( CrossyCellSizePixel / 2 ) );
		float xPos = initPos.x;
		float yPos = initPos.y;

		for ( int i = 0; i < (int)Linker.Link.CrossyHandler.CrossyInfo.DesignModel.Options.Pattern.TableSize.x; i++ )
		{
			for ( int j = 0; j < Linker.Link.CrossyHandler.CrossyInfo.DesignModel.Options.Pattern.TableSize.y; j++ )
			{
				CrosstTilePos[i, j].Pos   =  new Vector2( xPos, yPos );
				xPos                     -= CrossyCellSizePixel;
			}
			xPos =  initPos.x;
			yPos -= CrossyCellSizePixel;
		}
	}
	private void DrawPattern( Sprite tileSprite )
	{
		// Index k of LevelMg.Tiles matches design word k, because the list was cleared before this
		// loop and gets one list per word in order.
		for ( int i = 0; i < Linker.Link.CrossyHandler.CrossyInfo.DesignModel.Words.Count; i++ )
		{
			ActiveWords.Add( new DCsolvedTileClass() );
			ActiveWords[ActiveWords.Count - 1].Word = Linker.Link.CrossyHandler.CrossyInfo.DesignModel.Words[i].word;
			List<Tile> tiles = new List<Tile>();
			// Position.x is the word's start row and Position.y its start column in CrosstTilePos.
			int        x     = (int)( Linker.Link.CrossyHandler.CrossyInfo.DesignModel.Words[i].Pattern.Position.x );
			int        y     = (int)( Linker.Link.CrossyHandler.CrossyInfo.DesignModel.Words[i].Pattern.Position.y );
			for ( int j = 0; j < Linker.Link.CrossyHandler.CrossyInfo.DesignModel.Words[i].word.Length; j++ )
			{
				Tile tile = null;
				// A free cell gets a new tile, which records its cell in Pos.
				if ( !CrosstTilePos[x, y].IsFillded )
				{
					CrosstTilePos[x, y].IsFillded = true;
					tile                        = Instantiate( TilePrefab, CrossyCellsHolder, false );
					tile.transform.localPosition  = new Vector3( CrosstTilePos[x, y].Pos.x, CrosstTilePos[x, y].Pos.y );
					tile.GetComponent<RectTransform>().sizeDelta = new Vector2( CrossyCellSizePixel, CrossyCellSizePixel );
					tile.Pos                                   = new Vector2( x, y );
				}
				else
				{
					// An occupied cell belongs to an earlier word, so its tile is found by Pos
					// among the earlier lists; l tracks the letter index inside word k.
					bool isFound = false;
					for ( int k = 0; k < Linker.Link.LevelMg.Tiles.Count; k++ )
					{
						if ( isFound ) break;
						int l = 0;
						foreach ( Tile mainTile in Linker.Link.LevelMg.Tiles[k] )
						{
							if ( mainTile.Pos.x == x && mainTile.Pos.y == y )
							{
								string ch    = Linker.Link.CrossyHandler.CrossyInfo.DesignModel.Words[i].word[j].ToString();
								string mChar = Linker.Link.CrossyHandler.CrossyInfo.DesignModel.Words[k].word[l].ToString();

								// Where the crossing letters differ, both words' answer labels get
								// a fixed character at the shared index.
								if ( ch != mChar )
								{
									Linker.Link.LevelMg.LabelAnswerWords[i] = ReplaceCharAtIndex( Linker.Link.LevelMg.LabelAnswerWords[i], 'ا', j );
									Linker.Link.LevelMg.LabelAnswerWords[k] = ReplaceCharAtIndex( Linker.Link.LevelMg.LabelAnswerWords[k], 'ا', l );
								}

								// The crossing tile is shared, so it appears in both words' lists.
								tile      = mainTile;
								isFound = true;
								break;
							}
							l++;
						}
					}
				}
				tile.SpriteTileSet( tileSprite );
				tiles.Add( tile );
				ActiveWords[ActiveWords.Count - 1].Tiles.Add( tile );
				// Direction 0 steps to the next column, drawn leftwards; any other value steps
				// down to the next row.
				if ( Linker.Link.CrossyHandler.CrossyInfo.DesignModel.Words[i].Pattern.Direction == 0 )
				{
					y++;
				}
				else
				{
					x++;
				}
			}
			Linker.Link.LevelMg.Tiles.Add( tiles );
			ActiveWords[ActiveWords.Count - 1].TilesId = Linker.Link.LevelMg.Tiles.Count - 1;
		}
	}

	/// <summary>
	/// Works through a char array because strings are immutable; a pos outside the word throws.
	/// </summary>
	private string ReplaceCharAtIndex( string word, char newChar, int pos )
	{
		char[] letters = word.ToCharArray();
		letters[pos] = newChar;
		return new string( letters );
	}
	private void GetCellSizeCount() // Row * Col
	{
		// Cells are square and take the smaller of width per column and height per row, so the
		// whole table fits. Example: 600 by 400 with 5 rows and 8 columns gives 75 and 80, so 75.
		if ( ( Linker.Link.LevelMg.AnswerSection.rect.width / Linker.Link.CrossyHandler.CrossyInfo.DesignModel.Options.Pattern.TableSize.y )
		 > ( Linker.Link.LevelMg.AnswerSection.rect.height / Linker.Link.CrossyHandler.CrossyInfo.DesignModel.Options.Pattern.TableSize.x ) )
		{
			CrossyCellSizePixel = Linker.Link.LevelMg.AnswerSection.rect.height / Linker.Link.CrossyHandler.CrossyInfo.DesignModel.Options.Pattern.TableSize.x;
		}
		else
		{
			CrossyCellSizePixel = Linker.Link.LevelMg.AnswerSection.rect.width / Linker.Link.CrossyHandler.CrossyInfo.DesignModel.Options.Pattern.TableSize.y;
		}
	}

	private void OnDisable()
	{
		// Disabling this component removes the crossword tiles along with their holder.
		if ( CrossyCellsHolder != null )
		{
			Destroy( CrossyCellsHolder.gameObject );
			CrossyCellsHolder = null;
		}
	}
}
