/*
 * Declares checking whether a file needs conversion and converting it only when needed, with
 * progress reporting.
 */
using Zenranix.Common;
using Zenranix.Modeler.VersionControl.Api.RevisionMetadata;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.VersionControl
{
    public interface IRevConverter
    {
        bool IsConversionNeeded(string filePath);
        void SilentlyConvertIfNeeded(IProgressInfo info, string filePath);
    }
}
