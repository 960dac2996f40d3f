/*
 * Registers data sets as a named document type in the resources category, with a display name, the
 * "Action" namespace, and identifiers built from the module identifier and the data set name; it
 * also lets a running project be updated whatever changed.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Internationalization;
using static System.String;
using static Zenranix.Modeler.Common.ActionMode;

namespace Zenranix.Modeler.DataStorage.DataSets
{
    /// <summary>
    /// Service class for DataSetDocumentType service.
    /// </summary>
    [Service]
    public class DataSetDocumentType : NamedDocumentType<DataSet>
    {
        public override LocalizableString Name
        {
            get { return "Data set"; }
        }

        public override INamedDocumentCategory Category => DocumentTypeRegistry.ResourcesCategory;

        public override string Namespace
        {
            get { return "Action"; }
        }

        public override Identifier CreateIdentifier(IModule module, string name)
        {
            return new DataSetIdentifier(module.Identifier, name);
        }

        /// <summary>
        /// Returns true for any change, including deletions, so data set edits never block updating
        /// a running project.
        /// </summary>
        public override bool AllowUpdatingRunningProject(IProject project, System.Collections.Generic.IEnumerable<System.Guid> changedDocumentsIDs, bool documentsWereDeleted)
        {
            return true;
        }
    }
}
