/*
 * Contract wrapping a BasicCommand that can be retrieved and executed.
 */
namespace Brimenex.Commands
{
	public interface IExecutableCommand {
		BasicCommand GetBasicCommand();

		void Execute();
	}
}
