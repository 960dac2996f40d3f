/*
 * Registers the nanoflow document kind. It creates nanoflow identifiers from a module and name,
 * and it reports that nanoflow changes allow updating a running project.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows
{
    [Service]
    public class NanoflowDocumentType : MicroflowBaseDocumentType<Nanoflow>
    {
        public override LocalizableString Name => "Nanoflow";

        public override Identifier CreateIdentifier(IModule module, string name)
        {
            return new NanoflowIdentifier(module.Identifier, name);
        }

        public override bool AllowUpdatingRunningProject(IProject project, IEnumerable<Guid> changedDocumentsIDs, bool documentsWereDeleted)
        {
            // Returns true whatever the project, changed ids or deletions.
            return true;
        }
    }
}
