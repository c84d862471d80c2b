using Brimenex.Commands;
using Brimenex.ConnectionMode;
using Brimenex.Servercomm;
using System;

namespace Brimenex.Core
{
	///<summary>
	/// Interface defining the interaction between the offline emulator and Luminus Server.
	/// Will either log/queue/handle AbstractCommand objects supposed to be sent to the server.
	/// Possibly extensible with AbstractCommand specific methods as well.
	///</summary>
	public abstract class AbstractServerCom
	{
        /// <summary>
        /// Initiates the sending of the command to the server through HTTP and waits for a response. Returns this response as string.
        /// </summary>
        /// <param name="_command">AbstractCommand to eventually send to the server.</param>
        /// <returns>
        /// The body of response returned by Luminus server as a string.
        /// </returns>
        public abstract string sendRequestForCommand(BasicCommand _command);

        /// <summary>
        /// Initiates the sending of the command to the server through HTTP and adds the HTTP response body to the response queue.
        /// </summary>
        /// <param name="_command">AbstractCommand to eventually send to the server.</param>
        /// <param name="_callback">Callback that gets invoked when the HTTP request gets a response.</param>
        public abstract void sendRequestForCommand(BasicCommand _command, Action<string> _callback);
	}
}
