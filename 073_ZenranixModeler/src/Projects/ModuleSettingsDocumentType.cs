/*
 * Registered as a service, this type describes the "Settings" document type backed by
 * Core.ModuleSettings, with no interface type. It never allows a running project to be updated
 * when such documents change.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects
{
	[Service]
	public class ModuleSettingsDocumentType : IDocumentType
	{
		public LocalizableString Name => "Settings";
		public System.Type Type => typeof(Core.ModuleSettings);
		public System.Type InterfaceType => null;

		/// <summary>
		/// Returns false for every project and change set, even when no documents were deleted.
		/// </summary>
		public bool AllowUpdatingRunningProject(Core.IProject project, System.Collections.Generic.IEnumerable<System.Guid> changedDocumentsIDs, bool documentsWereDeleted) => false;
	}
}
