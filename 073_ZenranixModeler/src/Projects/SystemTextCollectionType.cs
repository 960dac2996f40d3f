/*
 * Registers, as a service, the project document type for system texts. It creates a
 * SystemTextCollection for a project and marks the document as holding user interface texts, which
 * CollectTexts uses to pick text providers. It lets a running project be updated regardless of
 * which documents changed.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using static Zenranix.Modeler.Storage.Database;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects
{
    [Service]
    internal class SystemTextCollectionType : ProjectDocumentType<SystemTextCollection>
    {
        public override ProjectDocument CreateDocument(IProject project)
        {
            return new SystemTextCollection(project);
        }

        public override float Weight => 4;

        public override LocalizableString Name => "System texts";

        public override bool HasUserInterfaceTexts => true;

        public override bool AllowUpdatingRunningProject(IProject project, IEnumerable<Guid> changedDocumentsIDs, bool documentsWereDeleted)
        {
            return true;
        }
    }
}
