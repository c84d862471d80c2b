namespace ValleRia.StlAbstraction
{
	/// <summary>
	/// File open modes of this layer. They are not System.IO.FileMode, so convert by name.
	/// </summary>
	public enum FileMode
	{ 
		/// <summary> 
		/// Opens the file if it exists and seeks to the end of the file, or 
		/// creates a new file. 
		/// </summary> 
		Append, 

		/// <summary> 
		/// Specifies that the operating system should create a new file. 
		/// </summary> 
		Create, 

		/// <summary> 
		/// Creates a new file, only if it does not already exist. 
		/// </summary> 
		CreateNew, 

		/// <summary> 
		/// Opens an existing file. 
		/// </summary> 
		Open, 

		/// <summary> 
		/// Opens the file if it exists. Otherwise, creates a new file. 
		/// </summary> 
		OpenOrCreate, 

		/// <summary> 
		/// Opens an existing file. When the file is opened, it should be truncated 
		/// so that its size is zero bytes. 
		/// </summary> 
		Truncate 
	}
}
