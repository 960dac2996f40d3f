/*
 * Factory contract producing a select-app-service dialog on each call.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
	public interface ISelectAppServiceFormFactory
	{
		ISelectAppServiceForm Create();
	}
}
