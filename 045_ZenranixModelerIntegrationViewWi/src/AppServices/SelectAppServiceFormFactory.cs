/*
 * Each Create call returns a fresh SelectAppServiceForm, so every dialog opens with the App Store
 * source and nothing selected.
 */
using Zenranix.Modeler.Integration.View.Windows.ViewPlugins;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View.Windows.AppServices
{
	[Service]
	class SelectAppServiceFormFactory : ISelectAppServiceFormFactory
	{
		public ISelectAppServiceForm Create()
		{
			return new SelectAppServiceForm();
		}
	}
}
