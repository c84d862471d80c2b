using Brimenex.Core;

namespace Brimenex.State
{
	/// <summary>
	/// Lazy Implementation of the IRuntimeEnvMgr
	/// The accessing of the inner IRuntimeEnvManager is delayed
	/// until a query has to be executed on the mgr. This class
	/// is useful if the state objects where the objects get state get externally
	/// injected
	/// </summary>
	public class LazyRuntimeEnvMgr : IRuntimeEnvMgr
	{
		private static LazyRuntimeEnvMgr instance = new LazyRuntimeEnvMgr();

		public static LazyRuntimeEnvMgr Instance
		{
			get { return instance; }
		}

		private LazyRuntimeEnvMgr() {}

		/// <summary>
		/// Looked up on every call, so it always uses the current Luminus manager. Calls before
		/// Luminus is ready fail here instead of at construction.
		/// </summary>
		private IRuntimeEnvMgr Mgr { get { return Luminus.Instance.RuntimeEnvMgr; } }

		public string GetVar( string _varID )
		{
			return Mgr.GetVar(_varID);
		}

		public string GetVar( string _varID, string _fallback )
		{
			return Mgr.GetVar(_varID, _fallback);
		}

		public bool HasVar( string _varID )
		{
			return Mgr.HasVar(_varID);
		}

		public string[] GetAllVarKeys()
		{
			return Mgr.GetAllVarKeys();
		}

		public void AddVar( string _varID, string _value )
		{
			Mgr.AddVar(_varID, _value);
		}
	}
}
