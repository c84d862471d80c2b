namespace ValleRia.Games.Gamification {
/// <summary>
/// GameCircle settings: whether WhisperSync storage is on and where its popups show.
/// </summary>
public class GameCircleConfig : GameServiceConfig {
	public bool EnableWhisperSync { get; set; }
	public PopupLocation PopupPanelLocation { get; set; }
}

}	// ValleRia.Games.Gamification
