/*
 * Gives each recipe a fresh, empty container; subclass constructors fill it, and
 * ComposableConfig.Add reads it through ConfigContainer.
 */
namespace Brimenex.Core.Config
{
	public abstract class AbstractConfigRecipe : IConfigRecipe
	{
		protected ComposableConfigContainer m_container;

		public AbstractConfigRecipe() 
		{
			m_container = new ComposableConfigContainer();
		}

		public virtual IComposableConfigContainer ConfigContainer 
		{
			get {
				return m_container;
			}
		}
	}
}
