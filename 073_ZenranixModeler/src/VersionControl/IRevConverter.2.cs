/*
 * Tells whether a file needs conversion, and converts it when needed, reporting progress through
 * IProgressInfo.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.ModelSDK.Extensions;

namespace Zenranix.Modeler.VersionControl
{
    public interface IRevConverter
    {
        bool IsConversionNeeded(string filePath);
        void SilentlyConvertIfNeeded(IProgressInfo info, string filePath);
    }
}
