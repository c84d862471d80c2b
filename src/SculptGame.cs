/*
 * Builds a square grid puzzle and applies the player's touches to it. Each level it lays out a
 * random connected-ish shape of filled cells, scatters a number of empty cells, and leaves every
 * other cell marked to be changed; the player must clear those cells without touching the shape.
 * ResetLevelParams picks the difficulty and fills shapeMatrix, and GetCurrentLevelParamsCustom
 * then turns that matrix into tiles in the tile set that ResetLevelParams created, so it must run
 * after it. TouchAtPositions and ManageCorrectTouchAt then change the same matrix and tile set in
 * place, counting stepsToWin down to zero.
 */
using System.Collections.Generic;
using UnityEngine;
using ZENLALIA;
using ZENLALIA.Model.Events;

public class SculptGame : MiniGame
{
	//Grid sizes
	int START_ROWS;
	int END_ROWS;
    int START_COLS;
    int END_COLS;  
    

	//matrix
	int stepsToWin;
	/// <summary>
	/// Row-major grid of TileTypeSculpt codes, indexed as row * GRID_COLS + col. It is rebuilt each
	/// level and handed to the level params by reference, so cells cleared by touches show up there
	/// too.
	/// </summary>
	List<int> shapeMatrix;

	//dificultad
	int shapePieces;
	int emptyPieces;
	/// <summary>
	/// Shape cells still to be placed for the current level; ExpandToNeighborsFromRow decrements it
	/// and stops expanding at 0.
	/// </summary>
	int curmis;                               

	//TILES
	int[] supportedGridTypes;
	int totalGridTypes;
	int thisGridStyle;
    
	
	TerrainTileSet tileSet;
    List<TerrainTile> tiles;

    int levelCounter;
    int altTileTypes;

    /// <summary>
    /// Switches between Filled and Filled_alt_a from one level to the next (see ResetLevelParams).
    /// </summary>
    int thisLvlBrickType;

    /// <summary>
    /// Number of cells left as ToChange that the player has to clear; stepsToWin starts from it.
    /// </summary>
    int badOnes;
	int total;

#region implemented abstract members of MiniGame

	/// <summary>
	/// The id code that was defined in the DB as STRING var so sculpt levels can be easily retrieved
	/// </summary>
	/// <value>The game I.</value>
	public override string GameID{ get { return "Sculpt"; }}

    public SculptGame(ZENLALIA.IDifficultyConfig _difficultyConfig, PlaySessionMode _sessionMode, IGameCoreVarProvider _varProvider, InsaneActivationPolicyType _insanePolicy) : base(_difficultyConfig, _sessionMode, _varProvider, _insanePolicy)
    {
        
    }

	protected override void DoInitializeGame ()
	{
		// The first entry becomes the start size and the last the end size, both used by
		// calculateDifficulty; rows and columns are always equal.
		supportedGridTypes = Vars.i.GetIntArray("Sculpt_supported_grid_types");
		totalGridTypes = supportedGridTypes.Length;                                   
		START_ROWS = START_COLS = supportedGridTypes[0];
		END_ROWS = END_COLS = supportedGridTypes [totalGridTypes - 1];
		// Both chances are later compared with Random.Range(0, 100), so they work as percentages.
		expandHor = Vars.i.GetFloat("Sculpt_tiles_expand_hor_chance"); 
		expandVert = Vars.i.GetFloat("Sculpt_tiles_expand_vert_chance"); 
		
        levelCounter = 0;
        // With 2 alternatives the brick type alternates every level.
        altTileTypes = 2; 
        shapeMatrix = new List<int>(10);              
	}

    /// <summary>
    /// Normal rounds map the level linearly onto an index into supportedGridTypes, floored, and
    /// scale the piece counts with level progress; insane rounds read separate insane ranges and
    /// draw the counts at random.
    /// </summary>
    virtual protected void setDifficulty()
    {
        // 1 - Seteamos por LVL 
		if (!GetStats().InsaneRound)
        {               
        //Tamanio grilla
        thisGridStyle = Mathf.FloorToInt(Interpolation.Interpolate (0, totalGridTypes - 1, TotalLevelsToReachMaxDifficulty, GetStats().Level, Interpolation.type.Linear));        
        
		    // Grids are square, so the column count is reused for the rows and total is their
		    // product.
		    GRID_COLS = supportedGridTypes[thisGridStyle]; 
		    GRID_ROWS = GRID_COLS; 
		    total = GRID_ROWS * GRID_COLS;

		    //Dificultad
		    Range shapePies = Vars.i.GetRange("Sculpt_shape_pieces");
		    Range badPies = Vars.i.GetRange("Sculpt_bad_pieces");
		        
		    shapePieces = (int)getLvlProgressParam(shapePies);
		    badOnes = (int)getLvlProgressParam(badPies);            
        } 
        else 
        {  
        //Tamanio grilla                 
        thisGridStyle = (GetStats().Level > TotalLevelsToReachMaxDifficulty) ? (totalGridTypes  - 1) : Mathf.FloorToInt(Interpolation.Interpolate (0, totalGridTypes - 1, 0, TotalLevelsToReachMaxDifficulty, GetStats().Level, Interpolation.type.Linear));        
        
		    // thisGridStyle was pinned to the largest grid once the level passes
		    // TotalLevelsToReachMaxDifficulty, otherwise interpolated as in normal rounds.
		    GRID_COLS = supportedGridTypes[thisGridStyle]; 
		    GRID_ROWS = GRID_COLS; 
		    total = GRID_ROWS * GRID_COLS;

		    //Dificultad
		    Range shapePies = Vars.i.GetRange("Sculpt_insane_shape_pieces");
		    Range badPies = Vars.i.GetRange("Sculpt_insane_bad_pieces"); 
		        
		    // Insane counts are not tied to the level; each level draws fresh values within the
		    // range.
		    shapePieces = shapePies.RandomValueInt();
		    badOnes = badPies.RandomValueInt();            
        }
             
    }    

#endregion

	/// <summary>
	/// Order matters here: setDifficulty must set the grid size and total before the counts are
	/// clamped and the matrix is sized.
	/// </summary>
	protected override void ResetLevelParams ()
	{                  
        levelCounter++;
        // Worked: the first level gives levelCounter 1, so 1 + 1 % 2 = 2 (Filled_alt_a); the
        // second gives 1 + 0 = 1 (Filled).
        thisLvlBrickType = TileTypeSculpt.Filled + (levelCounter % altTileTypes);

		setDifficulty ();  

		// Keeps shape and bad cells within the grid, leaving no empty cells. Example: 16 cells, 10
		// shape, 8 bad gives badOnes 6 and emptyPieces 0.
		if (shapePieces + badOnes >= total)
		{
			badOnes =total - shapePieces;
		}               

		emptyPieces = total - badOnes - shapePieces;  
        
		calculateDifficulty();
        		//Total de respuestas
		stepsToWin = badOnes;           
		// ExpandToNeighborsFromRow counts this down while placing the shape.
		curmis = shapePieces;                              
		// Every cell starts as ToChange; shape and empty cells are carved out of it, so the cells
		// that stay ToChange are the badOnes cells the player must clear.
		shapeMatrix.Clear();
		for (int i = 0; i < GRID_ROWS; i++) 
		{
			for (int j = 0; j < GRID_COLS; j++)
			{
				shapeMatrix.Add(TileTypeSculpt.ToChange); // SET all tiles so they can be changed                    
			}
		}
		// Inicializamos los tiles
		// ------INICIO setupTiles
		tileSet = new TerrainTileSet(GRID_ROWS, GRID_COLS);
		// Empty tiles get weight 0 and both brick types weight 1 in the tile set's transitions.
		tileSet.AddTransitionWeight(0, TileTypeSculpt.Empty);                

		tileSet.AddTransitionWeight(1, TileTypeSculpt.Filled);
		tileSet.AddTransitionWeight(1, TileTypeSculpt.Filled_alt_a);                
		// ------FIN
		//Generamos una zona 
		while (curmis > 0) //Armamos la forma
		{
			// A random seed can land on an already Filled cell, which places nothing, so the loop
			// keeps seeding until curmis shape cells exist.
			int tempRow = Random.Range(0, GRID_ROWS);
			int tempCol = Random.Range(0, GRID_COLS);             
			ExpandToNeighborsFromRow(tempRow, tempCol);
		}                                                                                          
           		
		
		// Empty cells only replace ToChange cells, never shape cells; a random pick on any other
		// cell is simply retried.
		int curEmp = emptyPieces;
		while (curEmp > 0)
		{
			//Ubica las piezas vacias random en la grilla
			int tempRow = Random.Range(0, GRID_ROWS);
			int tempCol = Random.Range(0, GRID_COLS);
			if (shapeMatrix[tempRow * GRID_COLS + tempCol] == TileTypeSculpt.ToChange)
			{
				shapeMatrix[tempRow * GRID_COLS + tempCol] = TileTypeSculpt.Empty;
				curEmp--;
			}

		}//Salimos del while (emptypieces>0) ubicamos todas las piezas vacias desde el principio del mapa
	}   
    /// <summary>
    /// Sums a density term of 0.1 to 0.3, scaled by grid area between the start and end sizes, and
    /// a shape term of 0.1 to 0.4, scaled by shapePieces within the normal range; the insane
    /// adjustment is applied last.
    /// </summary>
    public override void calculateDifficulty() 
	{
		// The normal-round range is used even when the counts came from the insane ranges.
		Range shape_pieces = Vars.i.GetRange("Sculpt_shape_pieces");
		
		float densityDifficulty; //peso 25%
		float shapeDifficulty; //peso 25%
		
		
		float tileCount = GRID_COLS * GRID_ROWS;               
		
		//Interpolo en que porcentaje de complejidad estan el miniJuego
		float startCount = START_ROWS * START_COLS;
		float endCount = END_ROWS * END_COLS;                
        
		densityDifficulty = Interpolation.Interpolate (0.1f, 0.3f, startCount, endCount, tileCount, Interpolation.type.Linear);
		
		
		float shapePiInd = shapePieces;
		float shhMin = shape_pieces.min;
		float shhMax = shape_pieces.max;
		
		shapeDifficulty = Interpolation.Interpolate (0.1f, 0.4f, shhMin, shhMax, shapePiInd, Interpolation.type.Linear);                
                
		//Seteo la dificultad acumulada del mini juego
		scoreDifficultyParams.levelDifficulty = 0;
		// Reset to 0 first so that repeated calls do not add up.
		scoreDifficultyParams.levelDifficulty += densityDifficulty;
		scoreDifficultyParams.levelDifficulty += shapeDifficulty;                
		checkAdjustDifficultyForInsaneRound();	
	}
    
    /// <summary>
    /// Actualiza las piezas de terreno correspondientes
    /// </summary>
    public void UpdateTileIncludingBadPieces()
    {       
        // ToChange and Filled cells both get the level's brick type, so the cells still to clear
        // look the same as shape cells; all others show as empty. The event is sent once, after
        // every tile is updated.
        int val;
        for (int r = 0; r < GRID_ROWS; r++)
        {
            for (int c = 0; c < GRID_COLS; c++)
            {
                TerrainTile tile = tileSet.GetTileAtRow(r, c);
                val = shapeMatrix[r * GRID_COLS + c];                
                
                if(val == TileTypeSculpt.ToChange || val == TileTypeSculpt.Filled)
                {
                    tile.tileType = thisLvlBrickType;    
                }
                else{
                    tile.tileType = TileTypeSculpt.Empty;    
                }                
            }
        }     
        DispatchEvent(new SculptAwayTilesUpdated());                   
    }
	protected override LevelParams GetCurrentLevelParamsCustom ()
	{                                
        // Rows are used for both dimensions, which matches because grids are square.
        SculptLevelParams lp = new SculptLevelParams();
		                
        lp.gridRows = GRID_ROWS;
        lp.gridColumns = GRID_ROWS;
        lp.shapePieces = shapePieces;
        lp.thisGridStyle = thisGridStyle;
        //difine % de bloques de farfalla irregulares 0 = todos son iguales
        int blockRegularPercent = Mathf.RoundToInt(100 * (Vars.i.GetFloat("Sculpt_base_texture_frequency")));
		tiles = new List<TerrainTile>(GRID_ROWS * GRID_COLS);
        for(int i = 0; i < shapeMatrix.Count;i++)
        {
            // Only Filled is mapped to the level's brick type; ToChange cells keep their own code
            // as the tile type.
            System.Int32 tileType = shapeMatrix[i];
            if(tileType == TileTypeSculpt.Filled){
                tileType = thisLvlBrickType;
            }                
            // Empty tiles always get variation 0; other tiles get 0 with blockRegularPercent
            // chance, otherwise a random 0 to 9.
            int baseTextureVariation = tileType == TileTypeSculpt.Empty ? 0 : (Random.Range(0,100) < blockRegularPercent) ? 0 : Random.Range(0, 10);
            tiles.Add(new SquareTerrainTile(tileType,baseTextureVariation));               
        }

		// Fills the tile set created in ResetLevelParams; each call builds a new tiles list and
		// rolls the variations again.
		tileSet.SetupWith1DArray (tiles);
		lp.tileSet = tileSet;
        lp.thisLvlBrickType = thisLvlBrickType;  
     	lp.shapeMatrix = shapeMatrix;  
		return lp;
	}              

	private void ManageWrongTouchAt(int row, int col)
    {                  
        // The wrong-answer event is sent before the base class handles the miss.
        DispatchEvent(new GridWrongAnswer(row, col));
		ManageWrongTouch();
	}

	private void ManageCorrectTouchAt(int row, int col) 
	{                                                
        // The cell is cleared in both the matrix and the tile, so a second touch on it is ignored
        // by TouchAtPositions.
        shapeMatrix[row * GRID_COLS + col] = TileTypeSculpt.Empty;
        SquareTerrainTile tile = (SquareTerrainTile)tileSet.GetTileAtRow(row, col);
        tile.tileType = TileTypeSculpt.Empty;
        
        stepsToWin--;
        // A correct touch keeps the level going; ManageCorrectTouch is only called once the last
        // bad cell is cleared.
        levelState = GameplayState.KeepPlaying;

        DispatchEvent(new GridCorrectAnswer(row, col));
		
        if (stepsToWin == 0)
        {
            ManageCorrectTouch();
        }
	}              	                        

    public int GetTotalChangedTiles()
    {
        // Returns the level's starting count of cells to clear, not how many are left.
        return badOnes;
    }

    int GetRemainingChangedTiles()
    {
        // Cells still to clear this level.
        return stepsToWin;
    }
               	                
	/// <summary>
	/// Marks a cell as part of the shape and recursively tries each in-bounds neighbour with the
	/// expand chances. Cells that are already Filled end that branch, and the whole recursion stops
	/// once curmis reaches 0.
	/// </summary>
	void ExpandToNeighborsFromRow(int row, int col)
	{   
		if (curmis <= 0) return;				
		int index = row * GRID_COLS + col;              
        
		if(shapeMatrix[index] != TileTypeSculpt.Filled)
		{                                                                                     
			shapeMatrix[index] = TileTypeSculpt.Filled;
            curmis--;                                      			
			//Vecinos del objetivo inicial, Left, Right, Down, Up
			int nLeft, nRight, nDown, nUp;

			//Nos aseguramos estar dentro de los limites de la matrix
			if (row > 0) 
				nUp = row - 1;
			else 
				nUp = -1;
			// A neighbour index of -1 means that side is past the grid edge and is skipped.
			if (row < GRID_ROWS-1) 
				nDown = row + 1;
			else 
				nDown = -1;

			if (col > 0) 
				nLeft = col - 1;
			else 
				nLeft = -1;
			if (col < GRID_COLS - 1) 
				nRight = col + 1;
			else 
				nRight = -1;
			
			//Aca random expande o no a la derecha, izq, arriba y abajo
			if (nLeft != -1 && Random.Range(0, 100) < expandHor)
			{
				// Each direction rolls independently: left and right use expandHor, down and up
				// use expandVert, each compared with a roll from 0 to 99.
				ExpandToNeighborsFromRow(row, nLeft);
			}
			if (nRight != -1 && Random.Range(0, 100) < expandHor)
			{
				ExpandToNeighborsFromRow(row, nRight);
			}
			if (nDown != -1 && Random.Range(0, 100) < expandVert)
			{
				ExpandToNeighborsFromRow(nDown, col);
			}
			if (nUp != -1 && Random.Range(0, 100) < expandVert)
			{
				ExpandToNeighborsFromRow(nUp, col);
			}
		}

	}
    /// Touches made by the user
    public void TouchAtPositions (List<Vector2> positions)
	{                 
		// Handles the positions in order. The first one on a ToChange cell counts as correct and
		// ends the call; if none is, the last one on a Filled cell is reported as a wrong touch.
		// Touches on empty cells are ignored.
		bool wrongTouch = false;         
		Vector2 errorPos = new Vector2 (-1, -1);
		foreach (Vector2 pos in positions) 
		{
			// x is taken as the row and y as the column.
			int row = (int) pos.x;
			int col = (int) pos.y;
			
			// Negative coordinates are clamped to 0, and ones past the edge to the last row or column.
			if (row < 0) row = 0; if (col < 0) col = 0;
			// Example: on a 6 by 6 grid, (-3, 9) becomes row 0, column 5.
			if (row >= GRID_ROWS) row = GRID_ROWS - 1; if (col >= GRID_COLS) col = GRID_COLS - 1;

			int val = shapeMatrix [row * GRID_COLS + col];
			if (val == TileTypeSculpt.ToChange) 
			{
				// Only one correct cell is handled per call, even if more positions hit ToChange
				// cells.
				ManageCorrectTouchAt (row, col); 
				return;
			} 
			else if (val == TileTypeSculpt.Filled) 
			{
				wrongTouch = true;
				errorPos = new Vector2 (row, col);
			} 
		}
		// errorPos is only set together with wrongTouch, so both checks pass whenever a shape cell
		// was hit.
		if (wrongTouch && errorPos.x != -1 && errorPos.y != -1) 
		{
			ManageWrongTouchAt ((int) errorPos.x, (int) errorPos.y);
		}
	}
    
}

/// <summary>
/// Cell codes for shapeMatrix. Tiles take the brick types 1 and 2, and ToChange marks the cells the
/// player has to clear.
/// </summary>
public static class TileTypeSculpt
{
	/// <summary>
	/// -0 as an int is 0.
	/// </summary>
	public static readonly int Empty = -0;
	public static readonly int ToChange = -1; //Para mantenernos dentro de los requerimientos donde solo puede existir 2 tipos de tiles
	public static readonly int Filled = 1;
    public static readonly int Filled_alt_a = 2;
}
