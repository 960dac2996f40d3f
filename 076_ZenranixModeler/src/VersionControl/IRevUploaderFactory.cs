/*
 * Creates an IRevUploader bound to the given project.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.VersionControl
{
    public interface IRevUploaderFactory
    {
        IRevUploader CreateRevUploader(IProject project);
    }
}
