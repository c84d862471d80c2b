namespace ValleRia.IO {

/// <summary>
/// Provides an interface to abstract platform access to file system paths. Used
/// under conjunction with <see cref="MultiplatformDependentBehaviorProvider"/>.
/// <para />For iOS see:
/// http://docs.unity3d.com/ScriptReference/Application-temporaryCachePath.html
/// </summary>
public interface IPathProvider {
	
	/// <summary>
	/// Gets the app's path.
	/// </summary>
	string Path { get; }
}
	
}	// ValleRia.IO
