/*
 * Registers a lazy CompositeHandler over the given handlers, using the event dispatcher from the
 * first lookup's parameters, as ComposableConfig.GetErrorHandler passes.
 */
using System.Collections.Generic;
using Brimenex.Errors.Handlers;

namespace Brimenex.Core.Config
{
	public class ErrorHandlerRecipe : AbstractConfigRecipe
	{
		public ErrorHandlerRecipe(List<BaseHandler> _handlers)
		{
			m_container[ComposableConfig.ErrorHandlerKey] = new ComposableConfigContainer.Creator(delegate(IComposableConfigContainer container, ConfigParameters parameters) {
				return new CompositeHandler(_handlers, parameters.EventDispatcher);
			});
		}
	}
}
