/// <summary>
/// Dialog outcomes and Android dialog theme choices for native popups.
/// </summary>
public enum MNDialogResult {
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED,
	CLOSED
}

public enum MNAndroidDialogTheme {
	ThemeDeviceDefaultDark,	
	ThemeDeviceDefaultLight,	
	ThemeHoloDark,	
	ThemeHoloLight,	
	ThemeTraditional
}
