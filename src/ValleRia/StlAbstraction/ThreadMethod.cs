namespace ValleRia.StlAbstraction
{
	/// <summary>
	/// This method will be provided <b>_thisThread</b> as its 
	/// only parameter, when its time to launch on a new thread.
	/// <br> <br>
	/// This should be a loop that keeps running until 
	/// <code>
	/// _thisThread.IsCancelled is true
	/// </code>
	/// </summary>
	public delegate void ThreadMethod(IThread _thisThread);
}
