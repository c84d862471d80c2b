/*
 * Runs a grid-based touch level. Timings and board settings are read from Vars once, and the
 * doors, two lights and a board view are built from the inspector widgets. For each level the
 * board is rebuilt and a close-then-open hatch sequence plays. Touches are mapped from screen or
 * camera coordinates to grid cells using a square around each cell centre. A press shrinks and
 * highlights the first hit cell, a drag restores or re-shrinks it, and a release on the last
 * dragged object dispatches a VectorMultiTouch with every hit cell. Initialize must run before
 * UpdateUI or any touch, because those use the objects it creates.
 */
using UnityEngine;
using ZENLALIA.Model;
using ZENLALIA.Model.Events;
using ZENLALIA.Utils;
using ZENLALIA;

public class SoloScene : GameScene {
	public AudioClip SND_ID_GATES_OPEN;
	public AudioClip SND_ID_GATES_CLOSE;
	
	public UISprite doorDown;
	public UISprite doorUp;
	
	public UIPanel gridFloorContainer;
	
	public UIAtlas gridTilesAtlas;
	public UIAtlas itemsAtlas;
	
	public UISprite lightRight;
	public UISprite lightWrong;

	public Transform spriteContainer;

	public UISprite teethUp;
	
	public UISprite background;
	
	/// <summary>
	/// Durations read once in Initialize; the hatch open and close durations also set how long the
	/// necessary-animations flag stays false.
	/// </summary>
	float m_AnimsCloseHatchDoorsDur;
	float m_AnimsIntervalsItemFadeInDuration;
	float m_AnimsOpenHatchDoorsDur;
	float m_AnimsSpecialLevelTransition;
	float m_AnimsLightFadeOff;
	float m_AnimsLightFadeOn;

	GameObject m_CurrentTouchedObject;
	GameObject m_TouchMarker;
	SoloDoors m_Doors;
	GameObject m_FirstTouchedObject;
	const string SND_SOLO_HATCH = "SND_SOLO_HATCH";
	bool m_IsDragging;
	SoloLevelParams m_LevelParams;
	SoloLight m_LightRight;
	SoloLight m_LightWrong;
	Range m_SilhouetteProgress;
	SoloBoardView m_SoloBoardView;
	
	Point2 m_correctCoordinates;
	
	/// <summary>
	/// Guards Initialize, so the doors, lights and board view are created only on the first call.
	/// </summary>
	bool m_HasInitialized = false;
	Point2 m_FirstTouchedObjectCoordinates = new Point2();

	/// <summary>
	/// Stays true until the first BeginAnimations, so the hatch sound plays only on the first level
	/// shown by this scene instance.
	/// </summary>
	bool m_firstTime = true;

	public SoloLevelParams levelParameters { get { return m_LevelParams; } }

	// Screen has been animated in and can start playing.
	public void AnimationEndAfter(float elapsedTime) {
		ScheduleNecessaryAnimsOverTrue(elapsedTime);
	}
	
	public void AnimationStart() {
		SetNecessaryAnimsOverFalse();
	}
	
	/// <summary>
	/// Both the base class's interaction flag and this scene's touch flag must be set.
	/// </summary>
	public bool CanTouch() {
		return InteractionsAllowed && isTouchEnabled;
	}

	// Fetches all the necessary values from the game's 
	// configuration file through Analytics.
	public override void Initialize() {
		if (!m_HasInitialized)
		{
			base.Initialize();
			animsIntervalsInitScreenPresentation = Vars.i.GetFloat("Solo_anims_intervals_init_screen_presentation");
			animsIntervalsInitScreenDisableSkip = Vars.i.GetFloat("Solo_anims_intervals_init_screen_disable_skip");
			animsIntervalsFadeIn = Vars.i.GetFloat("Solo_anims_intervals_fade_in");
			animsIntervalsCrossDelay = Vars.i.GetFloat("Solo_anims_intervals_cross_delay");
			animsIntervalsFadeOut = Vars.i.GetFloat("Solo_anims_intervals_fade_out");
			m_AnimsCloseHatchDoorsDur = Vars.i.GetFloat("Solo_anims_close_hatch_duration");
			m_AnimsIntervalsItemFadeInDuration = Vars.i.GetFloat("Solo_anims_item_fade_in_duration");
			m_AnimsLightFadeOff = Vars.i.GetFloat("Solo_bulb_off_dur");
			m_AnimsLightFadeOn = Vars.i.GetFloat("Solo_bulb_on_dur");
			m_AnimsOpenHatchDoorsDur = Vars.i.GetFloat("Solo_anims_open_hatch_duration");
			m_AnimsSpecialLevelTransition = Vars.i.GetFloat("Solo_anims_move_lvl_transition_total_duration");
			m_SilhouetteProgress = Vars.i.GetRange("Solo_silhouette_progress");
			
			// Board view gets a fixed 600x600 area, and its maximum grid size and padding array
			// come from config.
			m_Doors = new SoloDoors(this, doorDown, doorUp, teethUp, SND_ID_GATES_CLOSE, SND_ID_GATES_OPEN);
			m_LightRight = new SoloLight(lightRight);
			m_LightWrong = new SoloLight(lightWrong);
			m_SoloBoardView = new SoloBoardView(this, gridTilesAtlas, itemsAtlas, gridFloorContainer.gameObject, spriteContainer.gameObject, new Point2(600, 600), Vars.i.GetInt("Solo_max_grid_size"), Vars.i.GetFloatArray("Solo_grid_padding_array"));
			ZENLALIA.HolidayMgr.Instance.UpdateSoloScene(background, this.gameUI);
			m_HasInitialized = true;
		}
	}
	
	// Called when the player has dragged out of the board and needs to update the tiles.
	public void OnDragOver(GameObject touchedObject) {
		// Brings the touch into the centred space used by the grid cell positions. Without a
		// touch, the camera's last world position is divided by the root's x scale. With a touch,
		// screen pixels are mapped so the screen centre is 0: x=540 on a 1080-pixel-wide screen
		// gives 0, and x=1080 gives half of currentScreenWidth.
		Vector2 worldPosition = UICamera.lastWorldPosition/transform.root.localScale.x;
		if ( Input.touchCount != 0 ) {
			worldPosition = Input.touches[0].position;
			worldPosition.x = (worldPosition.x/Screen.width - 0.5f) * ResolutionHelper.currentScreenWidth;
			worldPosition.y = (worldPosition.y/Screen.height - 0.5f) * ResolutionHelper.currentScreenHeight;
		}
		// Fixed vertical offset applied before hit-testing; OnPress applies the same offset, so
		// both methods agree on the cell.
		worldPosition.y += 54.0f;
		
		// Add element for debugging purposes; it takes the place of the previous touch's.
		Destroy(m_TouchMarker);
		GameObject go = m_TouchMarker = new GameObject( worldPosition.ToString() );
		go.transform.parent = spriteContainer.transform;
		go.transform.localPosition = worldPosition;
		
		const int TOUCHED_CELLS_LEN = 5;
		System.Collections.Generic.List<Vector2> allTouchedCells = new System.Collections.Generic.List<Vector2>(TOUCHED_CELLS_LEN);
		float interm_threshold = Vars.i.GetFloat("Solo_touch_threshold");
		// Half the cell pitch scaled by the threshold. For example, tile 100, padding 20 and
		// threshold 1 give 60, so each cell accepts a ±60 square around its centre and
		// neighbouring squares just meet. A threshold above 1 makes them overlap, so one touch can
		// hit several cells.
		float max_dist_to_desired_cell = (m_SoloBoardView.tileDimensionInPixels + m_SoloBoardView.tilePadding) / 2.0f * interm_threshold;
		// We use this to calculate, given the position of the touch relative to the grid, which cell(s) have been touched.
		Vector2[] gridPositions = m_SoloBoardView.gridPositions;
		for ( int row = 0; row < GRID_ROWS; ++row ) {
			for ( int col = 0; col < GRID_COLS; ++col ) {
				// gridPositions is column-major (col * GRID_ROWS + row), while hits are stored as
				// (row, col).
				Vector2 originalCellPosition = gridPositions[col * GRID_ROWS + row];
				if ( worldPosition.x > originalCellPosition.x - max_dist_to_desired_cell && worldPosition.x < originalCellPosition.x + max_dist_to_desired_cell &&
				     worldPosition.y > originalCellPosition.y - max_dist_to_desired_cell && worldPosition.y < originalCellPosition.y + max_dist_to_desired_cell ) {
					allTouchedCells.Add(new Vector2(row, col));
				}
			}
		}
		
		// Only reduce the tile at the position touched first.
		if ( touchedObject != m_FirstTouchedObject ) {
			m_SoloBoardView.RestoreTileAt(m_FirstTouchedObjectCoordinates.x, m_FirstTouchedObjectCoordinates.y);	
		}
		else {
			m_SoloBoardView.ReduceTileAt(m_FirstTouchedObjectCoordinates.x, m_FirstTouchedObjectCoordinates.y);
			m_SoloBoardView.HighlightTileAt(m_FirstTouchedObjectCoordinates.x, m_FirstTouchedObjectCoordinates.y);
		}
		
		// Updated on every drag, so the release branch of OnPress checks the object the finger was
		// last dragged over.
		m_CurrentTouchedObject = touchedObject;
	}
	
	public void SimulatePress(bool isDown) {}
	
	public void OnPress(GameObject touchedObject, bool isDown) {
		// While the intro can be skipped, a press only skips it and is not treated as a board
		// touch.
		if (waitingForNextPhaseSkip && !GAME_IS_OVER)
		{
			SkipIntro();
			return;
		}
		if (!InteractionsAllowed || !isTouchEnabled)
		{
			return;
		}
		
		// Same coordinate mapping and cell hit-test as OnDragOver.
		Vector2 worldPosition = UICamera.lastWorldPosition/transform.root.localScale.x;
		if ( Input.touchCount != 0 ) {
			worldPosition = Input.touches[0].position;
			worldPosition.x = (worldPosition.x/Screen.width - 0.5f) * ResolutionHelper.currentScreenWidth;
			worldPosition.y = (worldPosition.y/Screen.height - 0.5f) * ResolutionHelper.currentScreenHeight;
		}
		worldPosition.y += 54.0f;

		// Add element for debugging purposes; it takes the place of the previous touch's.
		Destroy(m_TouchMarker);
		GameObject go = m_TouchMarker = new GameObject( worldPosition.ToString() );
		go.transform.parent = spriteContainer.transform;
		go.transform.localPosition = worldPosition;
		
		const int TOUCHED_CELLS_LEN = 5;
		System.Collections.Generic.List<Vector2> allTouchedCells = new System.Collections.Generic.List<Vector2>(TOUCHED_CELLS_LEN);
		float interm_threshold = Vars.i.GetFloat("Solo_touch_threshold");
		float max_dist_to_desired_cell = (m_SoloBoardView.tileDimensionInPixels + m_SoloBoardView.tilePadding) / 2.0f * interm_threshold;
		// We use this to calculate, given the position of the touch relative to the grid, which cell(s) have been touched.
		Vector2[] gridPositions = m_SoloBoardView.gridPositions;
		for ( int row = 0; row < GRID_ROWS; ++row ) {
			for ( int col = 0; col < GRID_COLS; ++col ) {
				Vector2 originalCellPosition = gridPositions[col * GRID_ROWS + row];
				if ( worldPosition.x > originalCellPosition.x - max_dist_to_desired_cell && worldPosition.x < originalCellPosition.x + max_dist_to_desired_cell &&
				     worldPosition.y > originalCellPosition.y - max_dist_to_desired_cell && worldPosition.y < originalCellPosition.y + max_dist_to_desired_cell ) {
					allTouchedCells.Add(new Vector2(row, col));
				}
			}
		}
		
		if (isDown) {
			m_CurrentTouchedObject = touchedObject;
			m_FirstTouchedObject = touchedObject;
			// A press outside every cell still records both objects, but leaves
			// m_FirstTouchedObjectCoordinates at its previous values, which OnDragOver then uses.
			if (allTouchedCells.Count == 0) {
				return;
			}
			
			// Rows form the outer loop, so the first hit is the lowest row, then the lowest
			// column; only that cell is shrunk and highlighted.
			m_FirstTouchedObjectCoordinates.x = (int)allTouchedCells[0].x;
			m_FirstTouchedObjectCoordinates.y = (int)allTouchedCells[0].y;
			m_SoloBoardView.ReduceTileAt((int)allTouchedCells[0].x, (int)allTouchedCells[0].y);
			m_SoloBoardView.HighlightTileAt((int)allTouchedCells[0].x, (int)allTouchedCells[0].y);
			SoundManager.instance.PlaySoundOnce("SND_SOLO_BUTTON_CLICK");
		}
		else {
			// The highlight goes on every release. Only a release over the last recorded object
			// restores the tile at the release position's first hit cell and sends all hit cells
			// for the game logic to judge.
			m_SoloBoardView.RemoveTileHighlight();
			if (touchedObject == m_CurrentTouchedObject){
				if (m_CurrentTouchedObject == touchedObject && allTouchedCells.Count > 0) {
					m_SoloBoardView.RestoreTileAt((int)allTouchedCells[0].x, (int)allTouchedCells[0].y);
					DispatchEvent ( new VectorMultiTouch(allTouchedCells) );
				}
			}
		}
	}
	
	protected override void ShowLevelLost() {
		m_LightWrong.TurnOn(m_AnimsLightFadeOn);
		// Delay works out to fadeOut - closeDur - 0.2. A lost fade-out of 1.5 and a close of 0.5
		// give 0.8, so the doors finish at 1.3, 0.2 before the fade-out ends; ShowLevelWon uses
		// the same formula with the win fade-out.
		CallFunc(new System.Action(CloseHatchDoors), 0.2f + animsIntervalsLostFadeOut - m_AnimsCloseHatchDoorsDur - 0.4f);
		base.ShowLevelLost();
	}

	protected override void ShowLevelWon() {
		m_LightRight.TurnOn(m_AnimsLightFadeOn);
		CallFunc(new System.Action(CloseHatchDoors), 0.2f + animsIntervalsWinFadeOut - m_AnimsCloseHatchDoorsDur - 0.4f);
		base.ShowLevelWon();
	}

	public override void SkipIntro()
	{
		// Cancels every animation running on this scene's GameObject, ending the presentation at
		// once.
		Anims.Cancel(this.gameObject);
		waitingForNextPhaseSkip = false;
	}
	
	public override bool UpdateUI(LevelParams parameters) {
		// Get current values.
		m_LevelParams = (SoloLevelParams)parameters;
		
		// Configure board.
		m_SoloBoardView.soloBoard = ((SoloLevelParams)parameters).soloBoard;
		// Grid size must be set before Rebuild, and the touch hit-test loops also read it.
		GRID_COLS = m_LevelParams.gridColumns;
		GRID_ROWS = m_LevelParams.gridRows;
		m_SoloBoardView.Rebuild();
				
		// Zero duration shuts the doors instantly; BeginAnimations then opens them through
		// CallFunc with no delay.
		CloseHatchDoors(0.0f);
		CallFunc(new System.Action(BeginAnimations), 0.0f);
		
		// Disable lights.
		m_LightRight.TurnOff(m_AnimsLightFadeOff);
		m_LightWrong.TurnOff(m_AnimsLightFadeOff);
		
		m_SoloBoardView.RemoveTileHighlight();
		isTouchEnabled = true;
		return true;
	}

	void BeginAnimations() {
		AnimationStart();
		// The total ends up holding only the open duration, so the necessary animations count as
		// over once the doors finish opening.
		float total = m_AnimsSpecialLevelTransition;
		total = 0; // after removing buddy/nextlevel transition just init screen presentation
		if(m_firstTime)
		{
			m_firstTime = false;
			SoundManager.instance.PlaySoundOnce(SND_SOLO_HATCH);
		}
		OpenHatchDoors(m_AnimsOpenHatchDoorsDur);
		total += m_AnimsOpenHatchDoorsDur;
		// Controls are enabled as the doors start opening, not after they finish.
		EnableControls();
		ScheduleNecessaryAnimsOverTrue(total);
	}
	
	/// <summary>
	/// Parameterless overload so CallFunc can schedule a close using the configured duration.
	/// </summary>
	void CloseHatchDoors() { CloseHatchDoors(m_AnimsCloseHatchDoorsDur); }
	void CloseHatchDoors(float time) {
		// Each door move clears the necessary-animations flag and schedules it back after the
		// move's duration; OpenHatchDoors follows the same pattern.
		SetNecessaryAnimsOverFalse();
		m_Doors.Close(time);
		ScheduleNecessaryAnimsOverTrue(time);
	}
	
	void OpenHatchDoors(float time) {
		SetNecessaryAnimsOverFalse();
		m_Doors.Open(time);
		ScheduleNecessaryAnimsOverTrue(time);
	}

	/// <summary>
	/// Sends the level's correct touch as a one-cell VectorMultiTouch, the same event a real
	/// release dispatches.
	/// </summary>
	protected override void DoSimulateCorrectAnswer() {
		System.Collections.Generic.List<Vector2> allTouchedCells = new System.Collections.Generic.List<Vector2>();
		allTouchedCells.Add(levelParameters.correctTouches);
		DispatchEvent(new VectorMultiTouch(allTouchedCells));
	}

	protected override void DoSimulateWrongAnswer() {
		System.Collections.Generic.List<Vector2> vectorTouches = new System.Collections.Generic.List<Vector2>();
		// wrongTouches is cast to Vector2 before being sent as the single simulated cell.
		vectorTouches.Add((Vector2)levelParameters.wrongTouches);
		DispatchEvent(new VectorMultiTouch(vectorTouches));
	}

	/// <summary>
	/// Reports a non-gradual answer, while SpeedMatchScene returns true.
	/// </summary>
	public override bool AnswerIsGradual { get { return false; } }
}
