/*
 * Registers DomainModel as a document type whose display name is the localizable text "Domain
 * model".
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Documentation;

namespace Zenranix.Modeler.DomainModels
{
	[Service]
	internal class DomainModelDocumentType : DocumentType<DomainModel>
	{
		public override LocalizableString Name => "Domain model";

	}
}
