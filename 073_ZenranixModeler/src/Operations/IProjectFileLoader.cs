/*
 * Loads a project from a file path into a LoadResult and reports progress through an
 * IProgressInfo.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage.DbConnectors;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Operations
{
    public interface IProjectFileLoader
    {
        /// <summary>
        /// The debugLogEnabled argument defaults to false, so callers must pass true to ask for
        /// debug logging.
        /// </summary>
        LoadResult Load(IProgressInfo info, string filePath, bool debugLogEnabled = false);
    }
}
