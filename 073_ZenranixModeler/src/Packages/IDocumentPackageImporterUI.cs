/*
 * Interactive counterpart of IDocumentPackageImporter that selects a document package and imports
 * it into the target folder.
 */
using Ionic.Zip;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Packages
{
    internal interface IDocumentPackageImporterUI
    {
        void SelectAndImportDocument(IFolder target);
    }
}
