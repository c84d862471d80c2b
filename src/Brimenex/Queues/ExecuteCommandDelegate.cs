/*
 * Callback signature that takes one BasicCommand and returns nothing.
 */
using Brimenex.Commands;

namespace Brimenex.Queues
{
	public delegate void ExecuteCommandDelegate(BasicCommand _command);
}
