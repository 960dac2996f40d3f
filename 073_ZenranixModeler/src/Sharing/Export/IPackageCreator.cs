/*
 * Contract for writing a shareable package of a non-null document into a stream.
 */
using System.IO;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Sharing.Export
{
    internal interface IPackageCreator
    {
        void CreatePackage([NotNull] INamedDocument document, Stream packageStream);
    }
}
