/*
 * Contract that builds an IExecutableCommand from a given BasicCommand.
 */
namespace Brimenex.Commands
{
	public interface IExecutableCommandFactory {
		IExecutableCommand Create(BasicCommand _cmd);
	}
}
