/*
 * Registers ProjectConversion as a document type named "Project conversion" with no interface
 * type, and answers false to AllowUpdatingRunningProject whatever the arguments.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Projects.Conversions
{
    [Service]
    public class ProjectConversionDocumentType : IDocumentType
    {
        public LocalizableString Name => "Project conversion";

        public Type Type => typeof(ProjectConversion);

        public Type InterfaceType => null;

        public bool AllowUpdatingRunningProject(IProject project, IEnumerable<Guid> changedDocumentsIDs, bool documentsWereDeleted)
            => false;
    }
}
