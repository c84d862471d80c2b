using Brimenex.Commands;

namespace Brimenex.Core.Config
{
	/// <summary>
	/// Configures the executor of tasks in Luminus.
	/// An example of executor configuration is below.
	/// 
	/// <code>
	/// <![CDATA[
	/// Luminus.Instance.Setup (
	///   new DefaultConfig () {
	///	    new ProcessorRunnerRecipe (
	/// 	  (container, parameters) =>
	/// 	    new SeparateThreadRunner (
	///               parameters.EventDispatcher
	///             )
	/// 	)
	/// 	}
	/// );
	/// ]]>
	/// </code>
	/// </summary>
	public class ProcessorRunnerRecipe : AbstractConfigRecipe
	{
		public ProcessorRunnerRecipe ()
		{
			// The default runner gets the dispatcher from the parameters of the lookup that first
			// resolves it.
			m_container["processor_runner"] = new ComposableConfigContainer.Creator (
				(container, parameters) => {
					return new SeparateThreadRunner (parameters.EventDispatcher);
				});
		}

		/// <summary>
		/// Lets the game substitute its own runner; the creator is stored as given.
		/// </summary>
		public ProcessorRunnerRecipe (ComposableConfigContainer.Creator _lazyProcessorRunner)
		{
			m_container["processor_runner"] = _lazyProcessorRunner;
		}
	}
}
