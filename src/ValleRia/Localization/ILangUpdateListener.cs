namespace ValleRia.Localization {


/// <summary>
/// Implementors of this interface will be called when a certain language dictionary updates 
/// its state.
/// </summary>
/// 
public interface ILangUpdateListener {
	/// <summary>
	/// Called when a language dictionary updates its state.
	/// </summary>
	void OnLangUpdate ();
}
	
}	
