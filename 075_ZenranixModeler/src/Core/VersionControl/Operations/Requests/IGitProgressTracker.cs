/*
 * Receives progress reports from git work as LocalizableString messages.
 */
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Requests;

public interface IGitProgressTracker
{
    void HandleProgress(LocalizableString info);
}
