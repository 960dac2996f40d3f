/*
 * Creates each Version Selector form and passes in the services it was built with, so callers
 * supply only the data for that form.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;

namespace Zenranix.VersionSelector
{
	[Service]
	class FormFactory : IFormFactory
	{
		private readonly IDialogs dialogs;
		private readonly IModelerUninstaller modelerUninstaller;
		private readonly IProductNameProvider productNameProvider;

		public FormFactory(IDialogs dialogs, IModelerUninstaller modelerUninstaller, IProductNameProvider productNameProvider)
		{
			this.dialogs = dialogs;
			this.modelerUninstaller = modelerUninstaller;
			this.productNameProvider = productNameProvider;
		}
		
		public ManagementForm CreateManagementForm(IModelerCollection modelerCollection, string okCaption = "OK", string cancelCaption = "Cancel")
		{
			// The factory passes itself so the management form can open the add-custom-version
			// dialog.
			return new ManagementForm(dialogs, modelerUninstaller, this, modelerCollection, okCaption, cancelCaption);
		}

		public VersionNotFoundForm CreateVersionNotFoundForm(IModelerCollection modelers, string projectFilePath, string projectVersion)
		{
			// projectFilePath receives whatever location text the caller gives, such as App Store
			// or Team Server for URLs.
			return new VersionNotFoundForm(dialogs, productNameProvider, this, modelers, projectFilePath, projectVersion);
		}

		public AddCustomModelerForm CreateAddCustomModelerForm(List<string> existingVersions)
		{
			return new AddCustomModelerForm(dialogs, existingVersions);
		}

		public InformationForm CreateInformationForm(string message)
		{
			return new InformationForm(message);
		}
	}
}
