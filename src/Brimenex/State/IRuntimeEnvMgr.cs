namespace Brimenex.State {


/// <summary>
/// Provides access to a set of 'variables' that store the current state of the environment in which the app works. Those
/// variables DO NOT persist on app restart and are intended rather for 'modes' of execution of the app that do not persist on restart.
/// Examples of such 'runtime' variables are: is the app in 'AI demo mode' variable, is it in 'training mode' variable, etc.
/// </summary>

public interface IRuntimeEnvMgr {

	/// <summary>
	/// Gets the value of the variable by its passed ID.
	/// </summary>
	/// <param name="_varID">variable ID</param>
	/// <returns>variable value or null if the variable is not found</returns>
	string GetVar(string _varID);

	/// <summary>
	/// Gets the value of the variable by its passed ID or returns a fallback value if variable is not found.
	/// </summary>
	/// <param name="_varID">variable ID</param>
	/// <param name="_fallback">the value to return if variable is not found</param>
	/// <returns>variable value or the fallback</returns>
	string GetVar(string _varID, string _fallback);

	
	/// <summary>
	/// Queryies if variable by the passed ID exists in the manager.
	/// </summary>
	/// <param name="_varID">variable ID</param>
	/// <returns>true if variable is found and false if variable is not registered in the manager</returns>
	bool HasVar(string _varID);
	
	/// <summary>
	/// Gets all the variable IDs in the manager.
	/// </summary>
	/// <returns>a string array containing all variable IDs</returns>
	string[] GetAllVarKeys();

	/// <summary>
	/// Adds a variable to the manager.
	/// </summary>
	/// <param name="_varID">ID for variable to add</param>
	/// <param name="_value">value of the variable</param>
	void AddVar (string _varID, string _value);
}

} // Brimenex.State
