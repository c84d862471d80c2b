namespace Brimenex.Logging
{
	/// <summary>
	/// Keys of the context dictionaries that the online commands attach to their log lines.
	/// </summary>
	public static class ExecutorParams
	{
		public const string kChainedCommandDictKey_BasicCommand = "brimenex:basic-command";
	}
}
