/*
 * Registers one command parser instance, by default a CommandParser with simple parameter parsing,
 * returned by every lookup of CommandParserKey.
 */
using Brimenex.Commands.Parsing;
using Brimenex.Commands.Parsing.Json;

namespace Brimenex.Core.Config
{
	public class CommandParserRecipe: AbstractConfigRecipe
	{
		public const string CommandParserKey = "command_parser";
		
		/// <summary>
		/// The default parser is created once here, when the recipe is constructed.
		/// </summary>
		public CommandParserRecipe() : this(new CommandParser(new SimpleParametersParserFactory()))
		{
			
		}
		
		public CommandParserRecipe(ICommandParser _commandParser) :base()
		{
			m_container[CommandParserKey] = new ComposableConfigContainer.Creator(delegate(IComposableConfigContainer container, ConfigParameters parameters) {
				return _commandParser;
			});
		}
	}
}
