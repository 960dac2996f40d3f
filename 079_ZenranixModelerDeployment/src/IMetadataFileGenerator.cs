/*
 * Contract for generating a metadata file for a non-null project.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Deployment
{
    public interface IMetadataFileGenerator
    {
        void GenerateMetadataFile([NotNull] IProject project);
    }
}
