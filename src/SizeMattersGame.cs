/*
 * Generates two square grids holding shapes of different sizes and judges which one the player
 * picks. Difficulty settings fix the grid size, the base shape size and how much larger the
 * correct grid's shape is; GenerateLevel first grows clusters shared by both grids up to a
 * similarity share, then grows each grid separately to its own target. Cells are grown as Filled
 * and later colored with two brick types, optionally in a checker pattern, before being put into
 * two tile sets. A touch passes an index that is cast to Pos and compared with correctIndex.
 */
using System.Collections.Generic;
using ZENLALIA.Model.Events;
using UnityEngine;
using ZENLALIA;

public class SizeMattersGame : MiniGame
{

	/*
	 Grid start configurations
	 */

	private int[] SUPPORTED_GRID_TYPES;
    /// <summary>
    /// Every size from config gets 2 added, one border cell on each side that cluster growth never
    /// fills.
    /// </summary>
    private int MAX_GRID_ROWS;
    private int MIN_GRID_ROWS;
    private int MAX_GRID_COLS;
    private int MIN_GRID_COLS;

    int MIX_SHAPE_COLORS_AT_LEVEL;
    float MIX_SHAPE_COLORS_CHANCE;

    int totalGridTypes;

    private float gridSizeDiffPercent;

	//Cluster Shapes
	private float shapeSimilarity; 
    /// <summary>
    /// Half the rounded-up extra size; ResetLevelParams rounds it up again before adding it to the
    /// correct grid's target.
    /// </summary>
    private float shapeSizeDifference;
    int maxClusters;
    int targetShapeSize;



	//Matrizes de Cada una de las grillas
	Pos correctIndex;
	/// <summary>
	/// Row-major TileTypeSizeM codes for the upper and lower grids, index row * GRID_COLS + col.
	/// </summary>
	int[] gridCodesUp;
	int[] gridCodesDown;

	/// <summary>
	/// Piece targets per grid; the one matching correctIndex is the larger.
	/// </summary>
	int targetPcsUp;
	int targetPcsDown;
	
	int piecesUp;
	int piecesDown;

	/// <summary>
	/// Clusters started per grid; once maxClusters is reached, growth continues from existing
	/// roots.
	/// </summary>
	int clustersUp;
	int clustersDown;
    bool useMixedColorShapes;

	//tiles
	TerrainTileSet tileSetUp, tileSetDn;
    /// <summary>
    /// Starting cells of the clusters, stored with the row in x and the column in y.
    /// </summary>
    List<UnityEngine.Vector2> clusterRootsUp = new List<UnityEngine.Vector2>();
    List<UnityEngine.Vector2> clusterRootsDown = new List<UnityEngine.Vector2>();
    List<TerrainTile> terrainTilesUp = new List<TerrainTile>();
    List<TerrainTile> terrainTilesDn = new List<TerrainTile>();

    /// <summary>
    /// Values match the index ManageTouchAt receives and the correctIndex sent in the level params.
    /// </summary>
    public enum Pos : int
	{
		UP = 2, DOWN = 1, BOTH = 0


	}

	#region implemented abstract members of MiniGame
	public override string GameID{ get { return "SizeMatters"; }}

    public SizeMattersGame(ZENLALIA.IDifficultyConfig _difficultyConfig, PlaySessionMode _sessionMode, IGameCoreVarProvider _varProvider, InsaneActivationPolicyType _insanePolicy) : base(_difficultyConfig, _sessionMode, _varProvider, _insanePolicy)
    {
        
    }
    

	protected override void DoInitializeGame ()
	{
		// Grid sizes come from config; the first entry sets the minimum and the last the maximum.
		SUPPORTED_GRID_TYPES = Vars.i.GetIntArray("SizeMatters_supported_types");
        MIX_SHAPE_COLORS_AT_LEVEL = Vars.i.GetInt("SizeMatters_mix_shape_colors_after_level");

        totalGridTypes = SUPPORTED_GRID_TYPES.Length;                                   
		MAX_GRID_ROWS = MAX_GRID_COLS = SUPPORTED_GRID_TYPES[totalGridTypes - 1] + 2;
		MIN_GRID_ROWS = MIN_GRID_COLS = SUPPORTED_GRID_TYPES[0] + 2;
        
        MIX_SHAPE_COLORS_CHANCE = Vars.i.GetFloat("SizeMatters_mix_shape_colors_chance");
	}
    /// <summary>
    /// Normal rounds pick the grid index with QuintIn interpolation over the level and scale every
    /// shape setting with level progress; insane rounds use the insane ranges with random values.
    /// </summary>
    virtual protected void setDifficulty()
    {
        int gridType;                   
        
        if (!GetStats().InsaneRound) 
        {
            gridType = (int) Mathf.Round(Interpolation.Interpolate (0, totalGridTypes - 1, TotalLevelsToReachMaxDifficulty, GetStats().Level, Interpolation.type.QuintIn));

            // Example: a supported size of 6 gives an 8 by 8 grid.
            this.GRID_ROWS = GRID_COLS = SUPPORTED_GRID_TYPES[gridType] + 2; //2 es para q la grilla siempre tenga espacio a los lados

            // Mixed colors need the level past the config threshold and then pass a random chance.
            useMixedColorShapes = (GetStats().Level > MIX_SHAPE_COLORS_AT_LEVEL && Random.Range(0f,1f) < MIX_SHAPE_COLORS_CHANCE);

            //Dificultad Global

            //Requerimientos aportados desde el mini juego
            Range shpMatrixFormula = Vars.i.GetRange("SizeMatters_shape_pieces");
            Range maxClusters = Vars.i.GetRange("SizeMatters_max_clusters");
            Range shpSimF = Vars.i.GetRange("SizeMatters_shape_similarity_factor");
            Range branchHF = Vars.i.GetRange("SizeMatters_shape_branch_h_factor");
            Range branchVF = Vars.i.GetRange("SizeMatters_shape_branch_v_factor");
            Range shDifRatio = Vars.i.GetRange("SizeMatters_shape_diff_ratio");            

            expandHor = getLvlProgressParam(branchHF);
            expandVert = getLvlProgressParam(branchVF);
            this.maxClusters = (int)getLvlProgressParam(maxClusters);
            this.targetShapeSize = (int)getLvlProgressParam(shpMatrixFormula);
            this.shapeSimilarity = getLvlProgressParam(shpSimF);
            float shDifRat = getLvlProgressParam(shDifRatio);                           
            // Example: target 10 and ratio 0.3 gives Ceil(3) / 2 = 1.5.
            this.shapeSizeDifference = Mathf.Ceil(targetShapeSize * shDifRat)/2;
        } 
        else 
        {

            // Evaluated at TotalLevelsToReachMaxDifficulty whatever the current level is, so
            // insane rounds get the grid at the top of the curve.
            gridType = (int)Mathf.Round(Interpolation.Interpolate (0, totalGridTypes - 1, TotalLevelsToReachMaxDifficulty, TotalLevelsToReachMaxDifficulty, Interpolation.type.QuintIn));

            this.GRID_ROWS = GRID_COLS =  SUPPORTED_GRID_TYPES[gridType] + 2; //2 es para q la grilla siempre tenga espacio a los lados

            // Insane rounds always use checker-colored shapes.
            useMixedColorShapes = true;

            //Dificultad Global

            //Requerimientos aportados desde el mini juego
            Range shpMatrixFormula = Vars.i.GetRange("SizeMatters_insane_shape_pieces");
            Range maxClusters = Vars.i.GetRange("SizeMatters_insane_max_clusters");
            Range shpSimF = Vars.i.GetRange("SizeMatters_insane_shape_similarity_factor");
            Range branchHF = Vars.i.GetRange("SizeMatters_insane_shape_branch_h_factor");
            Range branchVF = Vars.i.GetRange("SizeMatters_insane_shape_branch_v_factor");
            Range shDifRatio = Vars.i.GetRange("SizeMatters_insane_shape_diff_ratio");            

            expandHor = branchHF.RandomValueFloat();
            expandVert = branchVF.RandomValueFloat();
            this.maxClusters = maxClusters.RandomValueInt();
            this.targetShapeSize = shpMatrixFormula.RandomValueInt();
            this.shapeSimilarity = shpSimF.RandomValueFloat();
            float shDifRat = shDifRatio.RandomValueFloat();                           
            this.shapeSizeDifference = Mathf.Ceil(targetShapeSize * shDifRat)/2;
        }
        
    }

#endregion

	/// <summary>
	/// Chooses which grid is correct, sets the targets and counters, then generates both grids.
	/// </summary>
	protected override void ResetLevelParams ()
	{
        setDifficulty();
		// Rolls 51 to 99 make up the upper grid correct; rolls 0 to 50 make the lower one correct,
		// so the lower grid is slightly more likely.
		int upOrDown = UnityEngine.Random.Range(0, 100);

		if (upOrDown > 50) 
			correctIndex = Pos.UP;
		else 			
			correctIndex = Pos.DOWN;
		
		if (correctIndex == Pos.UP) 
		{
			// With shapeSizeDifference 1.5 and target 10, the correct grid aims for 12 pieces and
			// the other for 10.
			targetPcsUp = targetShapeSize + Mathf.CeilToInt(shapeSizeDifference);
			targetPcsDown = targetShapeSize;
		}
		else 
		{
			targetPcsUp = targetShapeSize;
			targetPcsDown = targetShapeSize + Mathf.CeilToInt(shapeSizeDifference);
		}

		// Counters must be zero before GenerateLevel, because its loops compare them with the
		// targets.
		piecesUp = piecesDown = 0;
		clustersUp = clustersDown = 0;

		GenerateLevel ();
		newLevelIsReady = true;
	}

	/// <summary>
	/// Builds both grids in three phases: shared clusters up to byMin pieces, then the upper grid
	/// grown to its target, then the lower grid grown to its own. It then colors the cells, builds
	/// both tile sets and scores difficulty.
	/// </summary>
	private void GenerateLevel()
	{        
        newLevelIsReady = true;
		clusterRootsUp.Clear();
		clusterRootsDown.Clear();
				
		int sz = GRID_ROWS * GRID_COLS;
		gridCodesUp = new int[sz];
		gridCodesDown = new int[sz];

		for (int i = 0; i < sz; i++) 
		{
			gridCodesUp [i] = gridCodesDown [i] = TileTypeSizeM.Empty;
		}
        
		// Example: similarity 0.5 and target 10 gives 5 cells shared by both grids.
		int byMin = (int) (Mathf.Round(shapeSimilarity * targetShapeSize));

        
		// Shared growth fills both grids at once, so it ends as soon as either count reaches
		// byMin.
		while (piecesDown < byMin && piecesUp < byMin) 
        {
			// A shared root is started only while a grid has no cluster; after that, shared growth
			// continues from an upper root.
			if (clustersUp == 0 || clustersDown == 0) 
            {                               
				StartClusterAtShape(Pos.BOTH);
			} 
            else 
            {
                               
				ContinueClusterAtShape(Pos.BOTH);
			}
		}
        
		while (piecesUp < targetPcsUp) 
        {
			// New clusters are started until maxClusters; after that, pieces are added by growing
			// from existing roots.
			if (clustersUp < maxClusters) 
            {                
				StartClusterAtShape (Pos.UP);
			}
            else 
            {                
				ContinueClusterAtShape (Pos.UP);
			}
		}

		while (piecesDown < targetPcsDown) 
        {
			if (clustersDown < maxClusters) 
            {                
				StartClusterAtShape (Pos.DOWN);
			} 
            else 
            {
                
				ContinueClusterAtShape(Pos.DOWN);
			}
		}
		
		//Coloring
		int BrickTypeA = TileTypeSizeM.A;
		int BrickTypeB = TileTypeSizeM.B; 
		// Rolls 51 to 99 swap which brick type the upper and lower grids use.
		int coin = UnityEngine.Random.Range(0, 100);
		if (coin > 50) {
			BrickTypeB = TileTypeSizeM.A;
			BrickTypeA = TileTypeSizeM.B;
		}
		
		for (int i = 0; i < GRID_ROWS; i++) 
		{
			for (int j = 0; j < GRID_COLS; j++) 
			{
				int cell = GRID_COLS * i + j;
                
				int cellVal = gridCodesUp [cell];
				if (cellVal != TileTypeSizeM.Empty) 
                {                    
					cellVal = BrickTypeA;
					// With mixed colors, cells where row and column differ by an odd number take
					// the other type, for example (2, 3) but not (2, 4).
					if (useMixedColorShapes && Mathf.Abs (i - j) % 2 != 0) 
                    {						
						cellVal = BrickTypeB;
					}
				}
				gridCodesUp [cell] = cellVal;


				cellVal = gridCodesDown [cell];
				if (cellVal != TileTypeSizeM.Empty) 
                {
					// The lower grid starts from the opposite type, so the two grids differ in
					// color.
					cellVal = BrickTypeB;
					if (useMixedColorShapes && Mathf.Abs (i - j) % 2 != 0) 
                    {
						cellVal = BrickTypeA;
					}
				}
				gridCodesDown [cell] = cellVal;
			}
		}
            
		// ------INICIO setupTiles
		tileSetDn = new TerrainTileSet(GRID_ROWS, GRID_COLS);
		// Empty gets weight 0 and both brick types weight 1, the same for both tile sets.
		tileSetDn.AddTransitionWeight(0, TileTypeSizeM.Empty);        
		tileSetDn.AddTransitionWeight(1, TileTypeSizeM.A);
		tileSetDn.AddTransitionWeight(1, TileTypeSizeM.B);    

        tileSetUp = new TerrainTileSet(GRID_ROWS, GRID_COLS);
		tileSetUp.AddTransitionWeight(0, TileTypeSizeM.Empty);        
		tileSetUp.AddTransitionWeight(1, TileTypeSizeM.A);
		tileSetUp.AddTransitionWeight(1, TileTypeSizeM.B);
		

		terrainTilesUp.Clear();terrainTilesDn.Clear();
        //difine % de bloques de farfalla irregulares 0 = todos son iguales
        int blockRegularPercent = Mathf.RoundToInt(100 * (Vars.i.GetFloat("SizeMatters_base_texture_frequency")));
		// Empty tiles get variation 0; filled tiles get 0 with blockRegularPercent chance,
		// otherwise a random 0 to 9.
		for (int r = 0; r < GRID_ROWS*GRID_COLS; r++)
		{                        
			int tileUp = gridCodesUp[r];            
            int baseTextureVariationUp = tileUp == TileTypeSizeM.Empty ? 0 : (Random.Range(0,100) < blockRegularPercent) ? 0 : Random.Range(0, 10); 
            
            int tileDown = gridCodesDown[r];
            int baseTextureVariationDn = tileDown == TileTypeSizeM.Empty ? 0 : (Random.Range(0,100) < blockRegularPercent) ? 0 : Random.Range(0, 10);
                                    

            // The tile type is passed to the constructor and assigned again right after.
            SquareTerrainTile tile = new SquareTerrainTile(gridCodesUp[r], baseTextureVariationUp);
            SquareTerrainTile tileD = new SquareTerrainTile(gridCodesDown[r], baseTextureVariationDn);
            tile.tileType = tileUp;
            tileD.tileType = tileDown;
            terrainTilesUp.Add(tile);
            terrainTilesDn.Add(tileD);                        
		}          
        // Tile sets are only filled here, after coloring, so they carry A and B rather than
        // Filled.
        tileSetUp.SetupWith1DArray (terrainTilesUp);
        tileSetDn.SetupWith1DArray (terrainTilesDn);        

		// ------FIN          
        calculateDifficulty();
	}
    /// <summary>
    /// Adds five weighted terms from the pieces actually placed, grid area, size gap, similarity
    /// and mixed colors, then applies the insane adjustment. The ranges are always read from the
    /// normal-round keys.
    /// </summary>
    public override void calculateDifficulty() 
	{
        Range shape_pieces = Vars.i.GetRange("SizeMatters_shape_pieces");
        Range shapeSimF = Vars.i.GetRange("SizeMatters_shape_similarity_factor");
        Range shDifRatio = Vars.i.GetRange("SizeMatters_shape_diff_ratio");
		
        //Difficultys
        float shapePiecesDifficulty; //peso 25%
		float GridSizeDifficulty; //peso 15%
		float shapeDifferenceDifficulty; //peso 20% Mas diferencia es menos dificil
		float shapeSimilarityDifficulty; //peso 20% Menos igual-> mas dificil
		float mixedColorShapes; //peso 10%
                


		//resolvemos dificultad dependiendo de la cantidad de piezas de los shapes (objetivos)        
		float shA = (piecesUp + piecesDown)/2;        		        
        // shA is worked out with integer division before it becomes a float, so 11 + 14 pieces
        // gives 12.
        float shaMin = shape_pieces.min;
        float shaMax = shape_pieces.max;        
        shapePiecesDifficulty = Interpolation.Interpolate (0.1f, 0.4f, shaMin, shaMax, shA, Interpolation.type.SineIn);

        //calculamos el peso de acuerdo al tamanio de la grid
		float totalLvlPieces = GRID_ROWS*GRID_COLS;
		// maxGrid holds the smallest grid's area and minGrid the largest's, so the term rises from
		// 0.05 to 0.15 as the grid grows.
		float maxGrid = MIN_GRID_COLS * MIN_GRID_ROWS;
		float minGrid = MAX_GRID_COLS * MAX_GRID_ROWS;               
		GridSizeDifficulty = Interpolation.Interpolate (0.05f, 0.15f, maxGrid, minGrid, totalLvlPieces, Interpolation.type.Linear);
				

        // resolvemos dificultad dependiendo la cantidad de piezas del objetivo comparadas con el otro        
        float shDifInd = Mathf.Abs(piecesUp - piecesDown) / (float)shA;
        float shDifMin = shDifRatio.min;
        float shDifMax = shDifRatio.max;
        shapeDifferenceDifficulty = Interpolation.Interpolate (0.05f, 0.2f, shDifMin, shDifMax, shDifInd, Interpolation.type.SineIn);

        //Resolvemos la dificultad dependiendo del factor de similaridad
        float shSimMin = shapeSimF.min;
        float shSimMax = shapeSimF.max;
        // Compares the similarity used this level against the normal range.
        shapeSimilarityDifficulty = Interpolation.Interpolate (0.05f, 0.2f, shSimMin, shSimMax, shapeSimilarity, Interpolation.type.SineIn);

        // Mixed colors add a flat 0.05.
        mixedColorShapes = 0;if(useMixedColorShapes) mixedColorShapes = 0.05f;

        //Seteo la dificultad acumulada del mini juego
		scoreDifficultyParams.levelDifficulty = 0;
		// The total is reset to 0 before adding each term.
		scoreDifficultyParams.levelDifficulty += shapePiecesDifficulty;
		scoreDifficultyParams.levelDifficulty += GridSizeDifficulty;
		scoreDifficultyParams.levelDifficulty += shapeDifferenceDifficulty;
		scoreDifficultyParams.levelDifficulty += shapeSimilarityDifficulty;
		scoreDifficultyParams.levelDifficulty += mixedColorShapes;
		checkAdjustDifficultyForInsaneRound();	
	}

	/// <summary>
	/// Constructor recursivo que expande posiciones en las direcciones eje x , -x , y , -y
	/// desde una posicion inicial aleatoria
	/// </summary>
	/// <param name="upOrDown">Target</param>
	/// <param name="row">fila.</param>
	/// <param name="col">columna.</param>
	void ExpandClusterAtShape(Pos upOrDown, int row, int col)
	{
		// Stops once the grid being grown has reached its target; shared growth stops when either
		// grid has.
		if (upOrDown == Pos.UP) 
		{
			if (piecesUp >= targetPcsUp) 
			{
				return;
			}
		}
		else if (upOrDown == Pos.DOWN) 
		{
			if (piecesDown >= targetPcsDown) 
			{
				return;
			}
		}
		else if (upOrDown == Pos.BOTH) 
		{
			if (piecesUp >= targetPcsUp || piecesDown >= targetPcsDown) 
			{
				return;
			}
		}
		
		int index = row * GRID_COLS + col;
		
		// A cell is filled and counted only if it is empty in every grid being grown; occupied
		// cells add nothing, but the recursion still goes on from them.
		if ((upOrDown == Pos.UP && gridCodesUp[index] == TileTypeSizeM.Empty)) 
		{
			gridCodesUp[index] = TileTypeSizeM.Filled;
			piecesUp++;
		}
		else if ((upOrDown == Pos.DOWN && gridCodesDown[index] == TileTypeSizeM.Empty)) 
		{
			gridCodesDown[index] = TileTypeSizeM.Filled;
			piecesDown++;
		}
		else if (upOrDown == Pos.BOTH && gridCodesUp[index] == TileTypeSizeM.Empty && gridCodesDown[index] == TileTypeSizeM.Empty)
		{
			gridCodesUp[index] = TileTypeSizeM.Filled;
			piecesUp++;
			gridCodesDown[index] = TileTypeSizeM.Filled;
			piecesDown++;
		}
		
		
		int nLeft, nRight, nDown, nUp;
		
		// Neighbour checks keep growth off the outer border. Example: on an 8 by 8 grid only rows
		// and columns 1 to 6 are filled.
		if (row > 1 && (col != 0)) 
			nUp = row - 1;
		else 
			nUp = -1;
        
        
		if (row < GRID_ROWS-2 && col < GRID_COLS - 1) 
			nDown = row + 1;
		else 
			nDown = -1;
		
		if (col > 1) 
			nLeft = col - 1;
		else 
			nLeft = -1;
		
		if (col < GRID_COLS - 2) 
			nRight = col + 1;
		else 
			nRight = -1;
		
		// Each direction rolls separately against expandHor or expandVert on a 0 to 99 scale, so
		// higher factors give larger, more branched clusters.
		if (nLeft != -1 && Random.Range(0, 100) < expandHor) 
			ExpandClusterAtShape(upOrDown, row, nLeft);

		if (nRight != -1 && Random.Range(0, 100) < expandHor) 
			ExpandClusterAtShape(upOrDown, row, nRight);
		
		if (nDown != -1 && Random.Range(0, 100) < expandVert) 
			ExpandClusterAtShape(upOrDown, nDown, col);
		
		if (nUp != -1 && Random.Range(0, 100) < expandVert)
			ExpandClusterAtShape(upOrDown, nUp, col);
	}

	/// <summary>
	/// Keeps picking random interior cells until one is empty in the requested grid or grids, then
	/// records it as a root and grows from it.
	/// </summary>
	void StartClusterAtShape(Pos upOrDown)
	{
		while (true) 
		{
			// 1 + Random.Range(0, GRID_ROWS - 2) yields 1 to GRID_ROWS - 2, so a root is never on
			// the border.
			int fila = 1 + UnityEngine.Random.Range(0, GRID_ROWS-2);
			int columna = 1 + UnityEngine.Random.Range(0, GRID_COLS-2);

			if (upOrDown == Pos.UP) 
			{
				if (gridCodesUp [fila * GRID_COLS + columna] == TileTypeSizeM.Empty)  
				{
                    UnityEngine.Vector2 tempPos = new UnityEngine.Vector2(fila, columna);
					clusterRootsUp.Add(tempPos);clustersUp++;
					ExpandClusterAtShape (Pos.UP, fila, columna);
 					break;
				}
			} 
			else if (upOrDown == Pos.DOWN) 
			{
				if (gridCodesDown [fila * GRID_COLS + columna] == TileTypeSizeM.Empty) 
				{
                    UnityEngine.Vector2 tempPos = new UnityEngine.Vector2(fila, columna);
					clusterRootsDown.Add(tempPos);clustersDown++;
					ExpandClusterAtShape (Pos.DOWN, fila, columna);
					break;
				}
			} 
			else if (upOrDown == Pos.BOTH) 
			{
				// A shared root must be empty in both grids and is added to both root lists.
				if (gridCodesDown [fila * GRID_COLS + columna] == TileTypeSizeM.Empty &&gridCodesUp [fila * GRID_COLS + columna] == TileTypeSizeM.Empty) 
				{
                    UnityEngine.Vector2 tempPos = new UnityEngine.Vector2(fila, columna);
					clusterRootsDown.Add(tempPos);clusterRootsUp.Add(tempPos);
					clustersUp++;
					clustersDown++;
					ExpandClusterAtShape (Pos.BOTH, fila, columna);
					return;
				}
			}
		}
	}

	/// <summary>
	/// Picks a random existing root and grows again from it; shared growth uses the upper list,
	/// which holds every shared root.
	/// </summary>
	void ContinueClusterAtShape(Pos upOrDown)
	{
		int col;
		int row;
		UnityEngine.Vector2 pt;
		if (upOrDown == Pos.UP) 
		{
			int rt = UnityEngine.Random.Range(0, clusterRootsUp.Count);
			pt = clusterRootsUp [rt];                        
			
		} 
		else if (upOrDown == Pos.DOWN) 
		{
			int rt = UnityEngine.Random.Range(0, clusterRootsDown.Count);
			pt = clusterRootsDown [rt];
		} 
		else 
		{
			int rt = UnityEngine.Random.Range(0, clusterRootsUp.Count);
			pt = clusterRootsUp [rt];
		}
		// The locals are named the other way round, but pt.x, the stored row, is still passed as
		// the row argument.
		col = (int)pt.x;row = (int)pt.y;

      
		ExpandClusterAtShape (upOrDown, col, row);                
	}

	void CopyRandomTileFrom(Pos downOrUp, Pos upOrDown)
	{
		int r, c, index;
		while (true) 
		{
			r = UnityEngine.Random.Range(0, GRID_ROWS);
			c = UnityEngine.Random.Range(0, GRID_COLS);
			index = r * GRID_COLS + c;
			if (upOrDown == Pos.DOWN) 
			{
				if (gridCodesUp [index] == TileTypeSizeM.Filled &&
				gridCodesDown [index] == TileTypeSizeM.Empty					
					) 
				{
					gridCodesDown [index] = TileTypeSizeM.Filled;
					piecesDown++;
					break;
				}
			}
		}
	}	
	
	
	/// <summary>
	/// Sends the grid size, the color mode, both tile sets and the correct grid's index to the
	/// scene.
	/// </summary>
	protected override LevelParams GetCurrentLevelParamsCustom ()
	{
        return new SizeMattersLevelParams()
        {
            gridRows = GRID_ROWS,
            gridColumns = GRID_COLS,
            mixedShapes = useMixedColorShapes,
            tileSetUp = tileSetUp,
            tileSetDn = tileSetDn,
            correctIndex = (int)correctIndex
        };
	}

	#region implemented abstract members of MiniGame  
    /// <summary>
    /// The player picks between two grids.
    /// </summary>
    public override int MultipleChoiceFactor => 2; // due to grids are multiple choice.   

    /// <summary>
    /// upOrDownIndex must be a Pos value: 2 for the upper grid, 1 for the lower.
    /// </summary>
    public void ManageTouchAt(int upOrDownIndex)
	{        
        Pos sel = (Pos)upOrDownIndex;  
		if (sel == correctIndex)
			ManageCorrectTouchAt (sel); 		
		else       
			ManageWrongTouchAt (sel);		        
	}               

	private void ManageCorrectTouchAt (Pos upOrDown) 
	{        
		// The base class handles the outcome first, then the scene gets a DelayedTouch with the
		// result and the chosen grid.
		ManageCorrectTouch ();
        Dictionary<string, object> eventData = new Dictionary<string, object>(2);
        eventData.Add(GameScene.kGameScene_Touch_outcome, true);
        eventData.Add(GameScene.kGameScene_TouchedObjIndex, upOrDown);        
        DispatchEvent(new DelayedTouch(eventData));
    }

	private void ManageWrongTouchAt(Pos upOrDown)
    {
		// Same event as a correct touch, with the outcome set to false.
		ManageWrongTouch ();         
        Dictionary<string, object> eventData = new Dictionary<string, object>(2);
        eventData.Add(GameScene.kGameScene_Touch_outcome, false);
        eventData.Add(GameScene.kGameScene_TouchedObjIndex, upOrDown);        
        DispatchEvent(new DelayedTouch(eventData));      
	}

	#endregion
}

/// <summary>
/// Filled marks grown cells only during generation; coloring in GenerateLevel replaces it with A or
/// B.
/// </summary>
public static class TileTypeSizeM
{
	public static readonly int Empty = 0;
	public static readonly int Filled = -1;
	public static readonly int A = 1;
	public static readonly int B = 2;
}
public struct Point2 {

	public int x;
	public int y;

	public Point2(int _x, int _y)
	{
		x = _x;
		y = _y;
	}

}
